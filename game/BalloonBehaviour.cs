/*
 * Balloon that drifts with a velocity picked in Awake and destroys itself above y = 110; a hit
 * reports through the colour's own manager method, awards _points and destroys it.
 */
using UnityEngine;

public class BalloonBehaviour : ShootableBehaviour {
	
	public enum BalloonColor
	{
		RED,
		BLUE,
		GREEN
	}
	public int _points					= 50;
	private float _fallSpeed;
	private float _fallDownSpeed		= 1.0f;
	public bool _mirrored				= false;
	public float _maxY					= 6.0f;
	public float _minY					= 10.0f;
	private float _speedX					= 7.0f;
	private float _speedY					= 6.0f;
	private MainManager _manager;
	public BalloonColor _balloonColor = BalloonColor.RED;
		
	public void Awake() {
		_manager = GameObject.Find("Manager").GetComponent<MainManager>();
		// x drift is drawn from -2 to 2, and y speed from _maxY to _minY, which with the defaults
		// 6 and 10 gives a rise of 6 to 10 units per second.
		_speedX = Random.Range(-2.0f,2.0f);
		_speedY = Random.Range(_maxY,_minY);
	}
	
	public override void GetShot (Vector3 pos) {
		collider.enabled = false;
		
		if(_balloonColor == BalloonColor.RED)
		{
			_manager.OnBalloonRedShot(gameObject.transform.position);
		}
		else if(_balloonColor == BalloonColor.GREEN)
		{
			_manager.OnBalloonGreenShot(gameObject.transform.position);
		}
		else
		{
			_manager.OnBalloonBlueShot(gameObject.transform.position);
		}
		
		_manager.LaunchPoints(transform.position, _points);
			
		DestroyImmediate(gameObject);
		
	}
	
	public void Update() {
		Vector3 pos = transform.position;
		pos.x += Time.deltaTime * _speedX;
		pos.y += Time.deltaTime * _speedY;
		transform.position = pos;
		if(pos.y > 110) {
			DestroyImmediate(gameObject);
		}
	}

}
