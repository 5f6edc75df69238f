/*
 * Spawns _bird at a random point in the configured box after each random delay of 4 to 8 seconds
 * by default; the countdown starts at zero, so the first spawn comes on the first frame.
 */
using UnityEngine;

public class FrontAppearSpawnerBehaviour : MonoBehaviour
{
	private float _timeElapsedSinceLast;
	
	public GameObject _bird;
	public float _maxX = 135f;
	public float _minX = -150f;
	/// <summary>
	/// Equal min and max Y keep every spawn at y -33.
	/// </summary>
	public float _minY = -33f;
	public float _maxY = -33f;
	public float _minZ = 60f;
	public float _maxZ = 90f;
	public float _minPoints = 35f;
	public float _maxPoints = 100f;
	public float _minTimeBetweenSpawn = 4f;
	public float _maxTimeBetweenSpawn = 8f;
	
	// Update is called once per frame
	public void Update ()
	{
		_timeElapsedSinceLast -= Time.deltaTime;
		
		if( _timeElapsedSinceLast <= 0 ) {
			
			Vector3 randomVector = new Vector3();
			randomVector.x = Random.Range( _minX, _maxX );
			randomVector.y = Random.Range( _minY, _maxY );
			randomVector.z = Random.Range( _minZ, _maxZ );
			
			_timeElapsedSinceLast = Random.Range( _minTimeBetweenSpawn, _maxTimeBetweenSpawn );
			
			Instantiate( _bird, randomVector, Quaternion.identity );
		}
	}
}
