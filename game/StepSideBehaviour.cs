/*
 * Side target that stays hidden for a delay drawn from the manager's _sideAppearMinTime to
 * _sideAppearMaxTime, then plays animation 1 visible and shootable. It hides again when the
 * current animation is back to 0, or when hit. A hit also reports OnBirdShot and awards points.
 */
using UnityEngine;

public class StepSideBehaviour : ShootableBehaviour {
	
	public int _points					= 50;
		
	private MainManager _manager;
	private PackedSprite _sprite;
	
	private float _nextShowTime;
	private bool _isShown = false;

	public void Awake() {
		_manager = GameObject.Find("Manager").GetComponent<MainManager>();
		_sprite = GetComponent<PackedSprite>();
		// Only the first delay gets up to 3 extra seconds, so instances with the same range do not
		// all appear together.
		_nextShowTime = Random.Range(_manager._sideAppearMinTime, _manager._sideAppearMaxTime) + Random.Range(0.0f,3.0f);
		gameObject.renderer.enabled = false;
		gameObject.collider.enabled = false;
	}
	
	public override void GetShot (Vector3 pos)
	{
		collider.enabled = false;
		_manager.OnBirdShot(gameObject.transform.position);
		_manager.LaunchPoints(transform.position, _points);
			
		gameObject.renderer.enabled = false;
		gameObject.collider.enabled = false;
		_isShown = false;
		
		_nextShowTime = Random.Range(_manager._sideAppearMinTime, _manager._sideAppearMaxTime);
	}
	
	public void Update() {
		if(!_isShown) {
			_nextShowTime -= Time.deltaTime;
			if(_nextShowTime <= 0) {
				_isShown = true;
				_sprite.PlayAnim(1);
				gameObject.renderer.enabled = true;
				gameObject.collider.enabled = true;
			}
			
		} else {
			if(_sprite.GetCurAnim().index == 0) {
				gameObject.renderer.enabled = false;
				gameObject.collider.enabled = false;
				_isShown = false;
				
				_nextShowTime = Random.Range(_manager._sideAppearMinTime, _manager._sideAppearMaxTime);
			}
		}
	}
	
}
