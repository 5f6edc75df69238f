/*
 * Shootable coconut: a hit turns off its collider, reports OnCoconutShot and 25 points at its
 * position, then destroys it immediately.
 */
using UnityEngine;

public class CoconutBehaviour : ShootableBehaviour {

	private MainManager	_manager;
	private int _points = 25;
		
	public void Awake() {
		_manager = GameObject.Find("Manager").GetComponent<MainManager>();
	}
	
	public override void GetShot (Vector3 pos) {

		collider.enabled = false;
		_manager.OnCoconutShot(transform.position);
		_manager.LaunchPoints(transform.position, _points);
		
		DestroyImmediate(gameObject);
		
	}
	
}
