/*
 * Bird that flies along x on a sine path around its first-frame height and destroys itself past
 * the bound ahead of it; a hit awards points, reports OnBirdShot and destroys it.
 */
using UnityEngine;

public class BirdBehaviour : ShootableBehaviour {
	
	public int _points					= 50;
	private float _fallSpeed;
	private float _fallDownSpeed		= 1.0f;
	private bool _alive					= true;
	public bool _mirrored				= false;
	public float _maxX					= 250;
	public float _minX					= -250;
	public float _speedX				= 7;
	public float _realSpeedX			= 7;

	private float _startSinOffset;
	private MainManager _manager;
	/// <summary>
	/// Sentinel: the first Update replaces it with the real y, which then centres the wave.
	/// </summary>
	private float _startY				= 10000000;
		
	public void Awake() {
		_manager = GameObject.Find("Manager").GetComponent<MainManager>();
		_startSinOffset = Random.Range(0.0f,10000.0f);
		// Each bird's speed lies between _speedX and 1.5 times it, e.g. 7 to 10.5.
		_realSpeedX = Random.Range(_speedX, _speedX * 1.5f);
	}
	
	public override void GetShot (Vector3 pos) {
		collider.enabled = false;
		_alive = false;
		_manager.LaunchPoints(transform.position, _points);
		_manager.OnBirdShot(transform.position);
		
		DestroyImmediate(gameObject);
		
	}
	
	public void Update() {
		
		if(_startY > 1000000)
			_startY = transform.position.y;
		
		if(_alive) {
			float mirFac = !_mirrored? -1 : 1;
			float speedX = mirFac * _realSpeedX; 
			
			Vector3 pos = transform.position;
			pos.x += Time.deltaTime * speedX;
			
			// The height follows x rather than time: amplitude 5, one wave per 2π·20 ≈ 126 units
			// of x.
			float newY = _startY + Mathf.Sin(pos.x/20) * 5;
			pos.y = newY;
			transform.position = pos;
			
			if(speedX > 0) {
				if(pos.x > _maxX) {
					DestroyImmediate(gameObject);
				}
			} else {
				if(pos.x < _minX) {
					DestroyImmediate(gameObject);
				}
			}
			
		}
		
	}
		
}
