/*
 * Moves the cloud rightward at a speed picked once in Awake and wraps it to _minX when the next
 * step would pass _maxX.
 */
using UnityEngine;

public class CloudBehaviour : MonoBehaviour
{
	public float _minX = -230f;
	public float _maxX = 200f;
	public float _speedMin = 5f;
	public float _speedMax = 10f;
	float _realSpeed = 1f;

	// Use this for initialization
	public void Awake()
	{
		_realSpeed = Random.Range( _speedMin, _speedMax );
	}
	
	// Update is called once per frame
	public void Update()
	{
		float totalMove = _realSpeed*Time.deltaTime;		
		Vector3 position = gameObject.transform.position;
		
		// The wrap drops the rest of the step, landing exactly on _minX.
		if( position.x + totalMove > _maxX ) {
			position.x = _minX;
		} else {
			position.x += totalMove;
		}		
		
		gameObject.transform.position = position;
	}
}
