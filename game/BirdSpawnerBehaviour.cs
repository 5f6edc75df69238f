/*
 * Spawns a bird at the left or right edge after each random delay, snaps its random depth to one
 * of three layers, then sets its size, points and facing from that layer.
 */
using UnityEngine;

public class BirdSpawnerBehaviour : MonoBehaviour
{
	public float _timeElapsedSinceLast = 0f;
	public GameObject _bird;
	
	float _maxX = 190f;
	float _minX = -220f;
	public float _minY = 8f;
	public float _maxY = 46f;
	public float _minZ = 50f;
	public float _maxZ = 140f;
	float _minPoints = 25f;
	float _maxPoints = 100f;
	public float _minTimeBetweenSpawn = 4f;
	public float _maxTimeBetweenSpawn = 8f;
	
	public float _limitFrontLayer = 90;
	public float _limitMiddleLayer = 120;
	public float _positionFrontLayer = 90;
	public float _positionMiddleLayer = 130;
	public float _positionBackLayer = 170;
	
	// Update is called once per frame
	public void Update()
	{
		_timeElapsedSinceLast -= Time.deltaTime;
		
		if( _timeElapsedSinceLast <= 0 ) {
		
			Vector3 randomVector = new Vector3();
		
			bool flipped = false;
			if( Random.Range( 0f, 1f ) < 0.5f )
				flipped = true;

			// Flipped birds start at _maxX; others start at _minX and are rotated and marked
			// mirrored below.
			if( flipped )
				randomVector.x = _maxX;
			else
				randomVector.x = _minX;
			
			randomVector.y = Random.Range( _minY, _maxY );
			randomVector.z = Random.Range( _minZ, _maxZ );
			
			// Depth is snapped: with defaults, z below 90 becomes 90, below 120 becomes 130,
			// otherwise 170.
			if( randomVector.z < _limitFrontLayer )
				randomVector.z = _positionFrontLayer;
			else if( randomVector.z < _limitMiddleLayer )
				randomVector.z = _positionMiddleLayer;
			else
				randomVector.z = _positionBackLayer;
			
			_timeElapsedSinceLast = Random.Range( _minTimeBetweenSpawn, _maxTimeBetweenSpawn );
			
			GameObject spawnedBird = (GameObject)Instantiate( _bird, randomVector, Quaternion.identity );
			
			BirdBehaviour birdBehaviourScript = spawnedBird.GetComponent<BirdBehaviour>();
		
			float compute = ( _maxPoints - _minPoints ) * ( ( randomVector.z - _minZ ) / ( _maxZ - _minZ ) );
			compute = (int)compute / 5 * 10f;
			birdBehaviourScript._points = (int)( _minPoints + compute );
			
			float size = 50;
			// With default layer positions, 90 lands in the first branch (large, 50 points), 130
			// in the second (medium, 100 points) and 170 in the last (small, 150 points).
			if( randomVector.z < 95f ) {
				size = Random.Range( 2.3f, 3f );
				birdBehaviourScript._points = 50;
			}
			else if( randomVector.z < 150f ) {
				size = Random.Range( 1f, 1.5f );
				birdBehaviourScript._points = 100;
			}
			else {
				size = Random.Range( 0.7f, 0.8f );
				birdBehaviourScript._points = 150;
			}
			
			// Z scale stays 1; the starting size of 50 is always replaced by one of the branches.
			spawnedBird.transform.localScale = new Vector3( size, size, 1 );
			
			if( ! flipped ) {
				spawnedBird.transform.rotation = Quaternion.AngleAxis( 180, new Vector3( 0, 1, 0 ) );
				birdBehaviourScript._mirrored = true;
			}
		}
	}
}
