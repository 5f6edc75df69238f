/*
 * Moon target: a hit turns off its collider, awards _points through the manager and plays
 * animation 1; it is neither destroyed nor reported as a shot.
 */
using UnityEngine;

public class MoonBehaviour : ShootableBehaviour {

	private int _points				= 50;
		
	private MainManager _manager;
	private PackedSprite _sprite;

	public void Awake() {
		_sprite = GetComponent<PackedSprite>();
		_manager = GameObject.Find("Manager").GetComponent<MainManager>();
	}	
	public override void GetShot (Vector3 pos) {
		
		collider.enabled = false;
		_manager.LaunchPoints(transform.position, _points);
		_sprite.PlayAnim(1);
		
	}
}
