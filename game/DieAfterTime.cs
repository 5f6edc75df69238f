/*
 * Counts _time down each frame and destroys the object once it reaches zero.
 */
using UnityEngine;

public class DieAfterTime : MonoBehaviour
{
	public float _time = 3f;
	
	public void Update()
	{
		_time -= Time.deltaTime;
		if( _time <= 0 )
			DestroyImmediate( gameObject );
	}
}
