/*
 * Once MainManager._startingDone is set, this object falls faster each frame and is destroyed
 * below y = -82. A hit reports OnWeihnachtskugelShot and 50 points, then destroys it.
 */
using UnityEngine;

public class PackerlFallDownBehaviour : ShootableBehaviour {
	
	private int _points					= 50;
	private float _speed	 			= 0.0f;
	private float _gravity				= -25;
	
	private MainManager _manager;
		
	public void Awake() {
		_manager = GameObject.Find("Manager").GetComponent<MainManager>();
	}
	
	public void Update() {
		if(!MainManager._startingDone)
			return;
		
		Vector3 pos = transform.position;
		// Speed starts at 0 and drops by 25 per second, so after 1 s it falls at 25 units per
		// second.
		_speed += _gravity * Time.deltaTime;
		pos.y += _speed * Time.deltaTime;
		transform.position = pos;
		
		if(pos.y < - 82) {
			DestroyImmediate(gameObject);
		}
	}
	
	public override void GetShot (Vector3 pos) {
		
		collider.enabled = false;
		_manager.OnWeihnachtskugelShot(transform.position);
		_manager.LaunchPoints(transform.position, _points);
		DestroyImmediate(gameObject);
		
	}
}
