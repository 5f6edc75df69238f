/*
 * Slides the camera along X between swipe stops, easing through a Fader read with GetValueSin;
 * OnScrollLeft and OnScrollRight move one stop at a time within _countLeft and _countRight.
 */
using Irrelevant;
using UnityEngine;

public class CameraBehaviour : MonoBehaviour
{
	public int _countLeft = -1; // paddies behind background are invisible
	public int _countRight = 1;
	public float _oneSwipeDistance = 25f;
	public float _fadeTime = 1f;
	
	int _currentCount = 0;
	float _startX;
	Fader _fader;

	public void Awake()
	{
		_startX = transform.position.x;
		_fader = new Fader();
		_fader.SetTo( _startX );
	}

	// Use this for initialization
	public void Start()
	{
	}
	
	// Update is called once per frame
	public void Update()
	{
		_fader.Update( Time.deltaTime );
		Vector3 newPos = transform.position;
		newPos.x = _fader.GetValueSin();
		transform.position = newPos;
	}
	
	public void OnScrollLeft() {
		if( _currentCount > _countLeft ) {
			_currentCount--;
			// Stops are measured from the start X; start 0, count -1 and distance 25 target x -25.
			float scrollTo = _startX + _currentCount*_oneSwipeDistance;
			_fader.FadeTo( scrollTo, _fadeTime );
		}
	}
	
	public void OnScrollRight() {
		if( _currentCount < _countRight ) {
			_currentCount++;
			float scrollTo = _startX + _currentCount*_oneSwipeDistance;
			_fader.FadeTo( scrollTo, _fadeTime );
		}
	}
}
