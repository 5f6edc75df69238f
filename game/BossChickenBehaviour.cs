/*
 * Boss run by a timer state machine that starts in APPEAR (the enum default). When the timer ends
 * or a hit lands, it plays 'disappear' and moves to DISAPPEAR. Each hit awards points and reports
 * OnBossShot, and the fifth hit destroys it. OnBossChickenWeg is called from the last hit, from
 * OnDisable and when DISAPPEAR runs out.
 */
using UnityEngine;

public class BossChickenBehaviour : ShootableBehaviour {
	
	enum States {
		APPEAR,
		SHOT,
		DISAPPEAR
	}
	
	public int _points					= 40;
	private float _fallSpeed;
	public float _appearTime			= 2f;
	public float _shotTime				= 1f;
	
	public float _timer					= 2;
	private States _state;
	private PackedSprite _sprite;
	private MainManager _manager;
	private int lifePoints 				= 5;
		
	public void Awake() {
		_sprite = gameObject.GetComponent<PackedSprite>();
		_manager = GameObject.Find("Manager").GetComponent<MainManager>();
		collider.enabled = false;
		
	}
	
	public void OnDisable() {
		_manager.OnBossChickenWeg();
	}
	
	public override void GetShot (Vector3 pos) {

		lifePoints--;
		
		if(lifePoints <= 0) {
			collider.enabled = false;
			_manager.LaunchPoints(transform.position + new Vector3(0, 3, -3), _points);
			_manager.OnBossShot(transform.position + new Vector3(0,0,2));
			_manager.OnBossChickenWeg();
			DestroyImmediate(gameObject);
		} else {
			_manager.LaunchPoints(transform.position + new Vector3(0,3,-3), _points);
			_manager.OnBossShot(transform.position + new Vector3(0,0,2));
			// At this point lifePoints is 4 to 1, so the names played are dead4 down to dead1.
			_sprite.PlayAnim("dead" + (lifePoints % 5));
			_timer = _shotTime;
			_state = States.SHOT;
		}
	}
	
	public void Update() {
		_timer -= Time.deltaTime;
		
		switch(_state) {
		case States.APPEAR:
			// _timer starts at 2, already below 2.5, so by default the collider comes on in the
			// first frame.
			if(_timer < 2.5f && !collider.enabled) {
				collider.enabled = true;
			}
			if(_timer < 0) {
				_sprite.PlayAnim("disappear");
				_state = States.DISAPPEAR;
				_timer = 0.5f;
			}
			break;
		case States.SHOT:
			if(_timer < 0) {
				_sprite.PlayAnim("disappear");
				_state = States.DISAPPEAR;
				_timer = 0.5f;
			}
			break;
		case States.DISAPPEAR:
			if(_timer < 0) {
				collider.enabled = false;
				_manager.OnBossChickenWeg();
			}
			break;
		}
		
	}
	
}
