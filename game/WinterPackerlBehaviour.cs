/*
 * Shootable target: a hit turns off its collider, reports OnPackerlShot and 25 points at its
 * position, then destroys it immediately.
 */
using UnityEngine;

public class WinterPackerlBehaviour : ShootableBehaviour {

	private MainManager	_manager;
	private int _points = 25;

	public void Awake() {
		_manager = GameObject.Find("Manager").GetComponent<MainManager>();
	}
	
	public override void GetShot (Vector3 pos)
	{
		collider.enabled = false;
		_manager.OnPackerlShot(transform.position);
		_manager.LaunchPoints(transform.position, _points);
		
		DestroyImmediate(gameObject);
		
	}
}
