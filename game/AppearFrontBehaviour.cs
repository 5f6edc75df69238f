/*
 * Shootable target that, on a hit, turns off its collider, sends _points and OnBirdShot to the
 * manager at its position, then destroys itself at once.
 */
using UnityEngine;

public class AppearFrontBehaviour : ShootableBehaviour {
	
	public int _points		= 80;
	private float _fallSpeed;
	private float _fallDownSpeed		= 1.0f;
	private bool _alive					= true;
	private MainManager _manager;
		
	public void Awake() {
		_manager = GameObject.Find("Manager").GetComponent<MainManager>();
	}
	
	public override void GetShot (Vector3 pos) {
		
		collider.enabled = false;
		_manager.LaunchPoints(transform.position, _points);
		_manager.OnBirdShot(transform.position);			
		DestroyImmediate(gameObject);
	}
}
