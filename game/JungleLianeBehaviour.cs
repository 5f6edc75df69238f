/*
 * Vine that stays hidden for a random delay, then shows near the camera's x and swings about z
 * from -90 to 90 degrees. After the swing it hides again for _nextTimeMin to _nextTimeMax seconds.
 * It does not override GetShot, so a hit runs the base's empty method.
 */
using UnityEngine;

public class JungleLianeBehaviour : ShootableBehaviour {
	
	public int _points                  = 150;
	private float _swingSpeed			= 60;
	public float _nextTimeMin			= 3;
	public float _nextTimeMax			= 7;
		
	private MainManager _manager;
	private PackedSprite _sprite;
	private float _nextShowTime;
	private bool _isShown				= false;
	private float _currentAngle			= -90.0f;
	
	public void Awake() {
		_sprite = GetComponent<PackedSprite>();
		_nextShowTime = Random.Range(0.0f, 2.0f);
		gameObject.renderer.enabled = false;
		gameObject.collider.enabled = false;
		gameObject.transform.rotation = Quaternion.AngleAxis(90, new Vector3(0,0,1));
	}
		
	/// <summary>
	/// Only delays picked after the current swing use these values; a delay already counting down
	/// is kept.
	/// </summary>
	public void SetMinMaxTime(float minTime, float maxTime) {
		_nextTimeMin = minTime;
		_nextTimeMax = maxTime;
	}
	
	public void Update() {
		if(!_isShown) {
			_nextShowTime -= Time.deltaTime;
			if(_nextShowTime <= 0) {
				gameObject.transform.rotation = Quaternion.AngleAxis(90, new Vector3(0,0,1));
				Vector3 newPos = transform.position;
				newPos.x = Camera.main.transform.position.x + Random.Range(-5.0f, 5.0f);
				transform.position = newPos;
				
				_isShown = true;
				gameObject.renderer.enabled = true;
				gameObject.collider.enabled = true;
				_currentAngle = -90;
			}
			
		} else {
			// At 60 degrees per second, one swing from -90 to 90 takes 3 seconds.
			_currentAngle += Time.deltaTime * _swingSpeed;
			float mirFac = 1.0f;
			// A negative x scale flips the rotation, so the swing runs the other way for a
			// mirrored object.
			if(gameObject.transform.localScale.x < 0) {
				mirFac = -1;
			}
			gameObject.transform.rotation = Quaternion.AngleAxis(_currentAngle * mirFac, new Vector3(0,0,1));
			
			if(_currentAngle >= 90) {
				gameObject.renderer.enabled = false;
				gameObject.collider.enabled = false;
				_isShown = false;
				_nextShowTime = Random.Range(_nextTimeMin, _nextTimeMax);
			}
		}
	}
	
}
