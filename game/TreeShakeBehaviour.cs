/*
 * Rocks the object about z by Mathf.Sin(_timer) times _maxAuslenkung degrees. _timer grows by
 * _speedFactor per second, so the default period is about 63 s.
 */
using UnityEngine;

public class TreeShakeBehaviour : MonoBehaviour {

	public float _speedFactor			= 0.1f;
	public float _maxAuslenkung			= 10;
	public Vector3 _anchor;
	
	public float _timer					= 0;
	
	
	public void Update() {
		_timer += Time.deltaTime * _speedFactor;
		
		float curAngle = Mathf.Sin(_timer) * _maxAuslenkung;
		
		Quaternion rot = Quaternion.AngleAxis(curAngle, Vector3.forward);
		gameObject.transform.rotation = rot;
	}
}
