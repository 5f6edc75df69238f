/*
 * Boss ship that crosses along x at a random per-instance speed and destroys itself past the bound
 * ahead of it. Each hit awards points and reports OnBossShipShot. The hit that brings _livePoints
 * to 0 also destroys it.
 */
using UnityEngine;

public class BossShipBehaviour : ShootableBehaviour {
	
	public bool _mirrored				= false;
	public int _points					= 100;
	private bool _alive					= true;
	public float _maxX					= 200;
	public float _minX					= -200;
	public float _speedX				= 7;
	public float _realSpeedX			= 7;
	public int _livePoints				= 5;
	
	private MainManager _manager;
		
	public void Awake() {
		_manager = GameObject.Find("Manager").GetComponent<MainManager>();
		_realSpeedX = Random.Range(_speedX, _speedX * 1.5f);
	}
	
	public override void GetShot (Vector3 pos) {
		
		_manager.LaunchPoints(transform.position + new Vector3(0,0,-10), _points);
		_manager.OnBossShipShot(transform.position);
		_livePoints--;
		if(_livePoints <= 0) {
			DestroyImmediate(gameObject);
		}
	}
	
	public void Update() {
		if(_alive) {
			// Unmirrored ships move toward negative x and mirrored ones toward positive x; only
			// the bound in the direction of travel is checked.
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
