/*
 * After MainManager._startingDone, moves right from _fromX at _speed and spawns _packerlObject
 * copies with a random tilt and animation at random intervals. It deactivates itself once x passes
 * _toX.
 */
using UnityEngine;

public class SantaKlausBehaviour : MonoBehaviour {
	
	public float _fromX						= 0.0f;
	public float _toX						= 100.0f;
	public float _speed						= 2.0f;
	public float _packerlThrowTimeMin		= 1.0f;
	public float _packerlThrowTimeMax		= 2.0f;
	public GameObject _packerlObject;
	
	private float _packerlTimer				= 0.0f;
		
	public void Awake() {
		Vector3 pos = transform.position;
		pos.x = _fromX;
		transform.position = pos;
		// The first throw waits the full maximum; later ones are random within the range.
		_packerlTimer = _packerlThrowTimeMax;
	}
	
	public void Update() {
		
		if(!MainManager._startingDone)
			return;
		
		Vector3 pos = transform.position;
		pos.x += _speed * Time.deltaTime;
		transform.position = pos;
		
		_packerlTimer -= Time.deltaTime;
		if(_packerlTimer <= 0) {
			_packerlTimer = Random.Range(_packerlThrowTimeMin, _packerlThrowTimeMax);
			
			GameObject go = (GameObject) Instantiate(_packerlObject, transform.position + new Vector3(-13, 0, 1), Quaternion.AngleAxis(Random.Range(-20.0f, 20.0f), Vector3.forward));
			
			PackedSprite packedSprite = go.GetComponent<PackedSprite>();
			// The int overload of Random.Range excludes the upper bound, so this plays animation 0
			// or 1.
			packedSprite.PlayAnim(Random.Range(0,2));
			
		}
		
		if(pos.x > _toX) {
			gameObject.active = false;
		}
		
	}
	
}
