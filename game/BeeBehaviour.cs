/*
 * Bees that award points above them and report OnBeesShot on every hit, but are never disabled or
 * destroyed here.
 */
using UnityEngine;

public class BeeBehaviour : ShootableBehaviour {

	private MainManager	_manager;
	public int _points = 50;
		
	public void Awake() {
		_manager = GameObject.Find("Manager").GetComponent<MainManager>();
	}
	
	public override void GetShot (Vector3 pos) {
		_manager.LaunchPoints(transform.position + new Vector3(0, 3, -3), _points);
		_manager.OnBeesShot(transform.position);
	}
}
