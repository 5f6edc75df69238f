/*
 * Shootable barrel: a hit turns off its collider, reports OnBarrelShot and 25 points at its
 * position to the manager, then destroys it immediately.
 */
using UnityEngine;

public class BarrelBehaviour : ShootableBehaviour {

	private MainManager	_manager;
	private int _points = 25;
		
	public void Awake() {
		_manager = GameObject.Find("Manager").GetComponent<MainManager>();
	}
	
	public override void GetShot (Vector3 pos) {

		collider.enabled = false;
		_manager.OnBarrelShot(transform.position);
		_manager.LaunchPoints(transform.position, _points);
		
		DestroyImmediate(gameObject);
		
	}
	
}
