/*
 * Shark that crosses along x at a random speed from _speedX to 1.5 times it and destroys itself
 * past the bound ahead of it. Each hit awards points and reports OnSharkShot, but never removes
 * it.
 */
using UnityEngine;

public class SharkBehaviour : ShootableBehaviour {
	
	public int _points					= 50;
	private bool _alive					= true;
	public bool _mirrored				= false;
	public float _maxX				    = 250;
	public float _minX					= -250;
	public float _speedX				= 7;
	public float _realSpeedX			= 7;
	
	private MainManager _manager;
	
	
	public void Awake() {
		_manager = GameObject.Find("Manager").GetComponent<MainManager>();
		_realSpeedX = Random.Range(_speedX, _speedX * 1.5f);
	}
	
	public override void GetShot (Vector3 pos) {
		_manager.LaunchPoints(transform.position, _points);
		_manager.OnSharkShot(transform.position);
		
	}
	
	public void Update() {
		if(_alive) {
			// Unmirrored sharks move toward negative x, so they are checked against _minX.
			float mirFac = !_mirrored? -1 : 1;
			float speedX = mirFac * _realSpeedX; 
			
			Vector3 pos = transform.position;
			pos.x += Time.deltaTime * speedX;
			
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
