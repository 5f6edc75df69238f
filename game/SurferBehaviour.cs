/*
 * Surfer that crosses along x at a random speed, rocks about its starting rotation and destroys
 * itself past the bound ahead of it. A hit awards points, reports OnBirdShot and destroys it.
 */
using UnityEngine;

public class SurferBehaviour : ShootableBehaviour {
	
	public int _points					= 50;
	private bool _alive					= true;
	public bool _mirrored				= false;
	public float _maxX					= 250;
	public float _minX					= -250;
	public float _speedX				= 7;
	public float _realSpeedX			= 7;
	
	private MainManager _manager;
	private float _timer;
	private Quaternion _startRot;
	
	public void Awake() {
		_manager = GameObject.Find("Manager").GetComponent<MainManager>();
		_realSpeedX = Random.Range(_speedX, _speedX * 1.5f);
	}
	
	public void Start() {
		// On average, half of the surfers start on animation 1.
		if(Random.value < 0.5f) {
			GetComponent<PackedSprite>().PlayAnim(1);
		}
		_timer = 0.0f;
		// The rocking is applied on top of this rotation, so any initial tilt is kept.
		_startRot = transform.rotation;
		
	}
		
	public override void GetShot (Vector3 pos) {
		collider.enabled = false;
		_alive = false;
		_manager.LaunchPoints(transform.position, _points);
		_manager.OnBirdShot(transform.position);
		
		DestroyImmediate(gameObject);
		
	}
	
	public void Update() {
		if(_alive) {
			float mirFac = !_mirrored? -1 : 1;
			float speedX = mirFac * _realSpeedX; 
			
			Vector3 pos = transform.position;
			pos.x += Time.deltaTime * speedX;
			transform.position = pos;
			
			_timer += Time.deltaTime;
			// Negative halves are clamped to 0, so the tilt swings from 0 to 2 degrees and stays
			// flat for half of each cycle of about 0.31 s (2π/20).
			float speedY = Mathf.Sin(_timer * 20) * 2;
			speedY = Mathf.Max(0, speedY);
			if(!_mirrored) {
				transform.rotation = _startRot * Quaternion.AngleAxis(speedY, new Vector3(0,0,1));
			} else {
				transform.rotation = _startRot * Quaternion.AngleAxis(-speedY, new Vector3(0,0,1));
			}
			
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
