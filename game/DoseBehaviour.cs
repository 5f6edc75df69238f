/*
 * Shootable target: a hit turns off its collider, reports OnCanShot and _points (default 40) at
 * its position, then destroys the object immediately.
 */
using UnityEngine;

public class DoseBehaviour : ShootableBehaviour {
	
	public int _points			= 40;
	private MainManager _manager;
		
	public void Awake() {
		_manager = GameObject.Find("Manager").GetComponent<MainManager>();
	}
	
	public override void GetShot (Vector3 pos) {
		
		collider.enabled = false;
		_manager.OnCanShot(gameObject.transform.position);
		_manager.LaunchPoints(transform.position, _points);
		
		DestroyImmediate(gameObject);
		
	}
}
