/*
 * Snowman whose state is its sprite's current animation. Animation 1 is played on a hit. While
 * animation 0 plays, a timer triggers animation 2 every _nextWaveTime seconds.
 */
using UnityEngine;

public class SnowmanBehaviour : ShootableBehaviour {
	
	private int _points					= 25;
	public float _nextWaveTime			= 5.0f;
	
	private MainManager _manager;
	private PackedSprite _sprite;
	private float _nextWaveTimer		= 0.0f;
	
	public void Awake() {
		_manager = GameObject.Find("Manager").GetComponent<MainManager>();
		_sprite = GetComponent<PackedSprite>();
	}
	
	public void Update() {
		// Turns the collider back on whenever the animation is not 1, so leaving animation 1 makes
		// it shootable again.
		if(_sprite.CurAnimIndex == 1) {
			//schon tot
		} else if(!collider.enabled) {	//collider ist aus, wenn tot
			collider.enabled = true;
		}
		
		if(_sprite.CurAnimIndex == 0) {
			//anbimieren
			_nextWaveTimer -= Time.deltaTime;
			if(_nextWaveTimer <= 0) {
				_nextWaveTimer = _nextWaveTime;
				_sprite.PlayAnim(2);
			}
		}
	}
	
	public override void GetShot (Vector3 pos) {
		
		collider.enabled = false;
		_manager.LaunchPoints(transform.position, _points);
		_sprite.PlayAnim(1);
	}
	
}
