/*
 * Spawns _toSpawnObject after random delays at an edge of a randomly chosen BetterSpawnerArea,
 * scales it by that area's factor range and hands it to OnObjectSpawned so subclasses can
 * configure it.
 */
using UnityEngine;

public class BetterSpawnerBehaviour : MonoBehaviour
{
	public float _timeElapsedSinceLast = 0;
	
	public GameObject _toSpawnObject;
	
	public BetterSpawnerArea[] _spawningAreas;
	public float _minTimeBetweenSpawn = 4f;
	public float _maxTimeBetweenSpawn = 8f;

	// Update is called once per frame
	public void Update ()
	{
		_timeElapsedSinceLast -= Time.deltaTime;
		
		if( _timeElapsedSinceLast <= 0 ) {
			
			Vector3 randomVector = new Vector3();
			
			
			// mirror the objects?
			bool flipped = false;
			// A coin flip picks the side: flipped spawns at the area's right edge, otherwise at
			// the left edge, turned 180 degrees about Y.
			if( Random.Range( 0f, 1f ) < 0.5f )
				flipped = true;
			
			// select random spawning area:
			BetterSpawnerArea spawningArea = _spawningAreas[ Random.Range( 0, _spawningAreas.Length ) ];
			// The box is the area's position plus or minus half its localScale; position x 0 with
			// scale x 100 gives edges at -50 and 50.
			Vector3 minVector = spawningArea.transform.position - spawningArea.transform.localScale/2;
			Vector3 maxVector = spawningArea.transform.position + spawningArea.transform.localScale/2;
			
			if( flipped )
				randomVector.x = maxVector.x;
			else
				randomVector.x = minVector.x;
			randomVector.y = Random.Range( minVector.y, maxVector.y );
			randomVector.z = Random.Range( minVector.z, maxVector.z );
			
			_timeElapsedSinceLast = Random.Range( _minTimeBetweenSpawn, _maxTimeBetweenSpawn );
			
			GameObject spawnedObject = (GameObject)Instantiate( _toSpawnObject, randomVector, Quaternion.identity );
			
			float variation = Random.Range( spawningArea._minScaleFactor, spawningArea._maxScaleFactor );
			Vector3 originalScale = spawnedObject.transform.localScale;
			// Only x and y are scaled; z scale is forced to 1.
			spawnedObject.transform.localScale = new Vector3( originalScale.x * variation, originalScale.y * variation, 1 );

			if( ! flipped )
				spawnedObject.transform.rotation = Quaternion.AngleAxis( 180, new Vector3( 0, 1, 0 ) );
			
			OnObjectSpawned( spawnedObject, spawningArea, flipped );
			
		}
	}
	
	protected virtual void OnObjectSpawned( GameObject obj, BetterSpawnerArea area, bool flipped )
	{
		
	}
}
