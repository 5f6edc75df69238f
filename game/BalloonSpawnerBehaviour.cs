/*
 * Spawns a red, green or blue balloon at a random position inside the configured box after a
 * random delay, repeating for as long as the component updates.
 */
using UnityEngine;

public class BalloonSpawnerBehaviour : MonoBehaviour
{
	float _timeElapsedSinceLast;
	
	public GameObject _balloonRed;
	public GameObject _balloonGreen;
	public GameObject _balloonBlue;
	
	public float _maxX = 135f;
	public float _minX = -150f;
	public float _minY = -23f;
	public float _maxY = -23f;
	public float _minZ = 90;
	public float _maxZ = 120;
	public float _minPoints = 35f;
	public float _maxPoints = 100f;
	public float _minTimeBetweenSpawn = 4f;
	public float _maxTimeBetweenSpawn = 8f;

	// Update is called once per frame
	public void Update ()
	{
		// The countdown starts at zero, so the first balloon spawns on the first frame.
		_timeElapsedSinceLast -= Time.deltaTime;
		
		if( _timeElapsedSinceLast <= 0 ) {
			
			Vector3 randomVector = new Vector3();
			randomVector.x = Random.Range( _minX, _maxX );
			randomVector.y = Random.Range( _minY, _maxY );
			randomVector.z = Random.Range( _minZ, _maxZ );
			
			_timeElapsedSinceLast = Random.Range( _minTimeBetweenSpawn, _maxTimeBetweenSpawn );
			
			GameObject spawnedBalloon = null;
			
			float random = Random.Range( 0f, 1f );
			
			// Each colour has roughly a one-in-three chance: below 0.33 red, below 0.66 green,
			// otherwise blue.
			if( random < 0.33f )
				spawnedBalloon = (GameObject)Instantiate( _balloonRed, randomVector, Quaternion.identity );
			else if( random < 0.66f )
				spawnedBalloon = (GameObject)Instantiate( _balloonGreen, randomVector, Quaternion.identity );
			else
				spawnedBalloon = (GameObject)Instantiate( _balloonBlue, randomVector, Quaternion.identity );

			BalloonBehaviour balloonBehaviourScript = spawnedBalloon.GetComponent<BalloonBehaviour>();
			
			float compute = ( _maxPoints - _minPoints ) * ( ( randomVector.z - _minZ ) / ( _maxZ - _minZ ) );
			compute = (int)compute / 5 * 10f;
			// Every spawned balloon gets 100 points regardless of colour or position.
			balloonBehaviourScript._points = 100;

		}
	}
	

}
