/*
 * Shootable target that, on a hit, turns off its collider, awards _points, reports OnAppleShot at
 * its position and destroys itself at once.
 */
using UnityEngine;

public class ShootFallDownBehaviour : ShootableBehaviour {
	
	public int _points					= 25;
	private float _fallSpeed;
	private float _fallDownSpeed		= 1.0f;
	private bool _alive					= true;
	private MainManager _manager;
		
	public void Awake() {
		_manager = GameObject.Find("Manager").GetComponent<MainManager>();
	}
	
	public override void GetShot (Vector3 pos) {
		
		collider.enabled = false;
		_alive = false;
		_manager.LaunchPoints(transform.position, _points);
		_manager.OnAppleShot(transform.position);
		
		DestroyImmediate(gameObject);
		
	}
}
