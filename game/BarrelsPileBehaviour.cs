/*
 * Pile that takes _lifepoints hits; each one reports OnBarrelShot and 25 points, and only the hit
 * that uses up the last life destroys it.
 */
using UnityEngine;

public class BarrelsPileBehaviour : ShootableBehaviour {
	
	public int _lifepoints	= 4;
	private int _startLifePoints;
	private MainManager _manager;
	private int _points = 25;
		
	public void Awake() {
		_startLifePoints = _lifepoints;
		_manager = GameObject.Find("Manager").GetComponent<MainManager>();
	}
	
	public override void GetShot (Vector3 pos) {

		_lifepoints--;
		_manager.OnBarrelShot(transform.position);
		_manager.LaunchPoints(transform.position, _points);
		
		if(_lifepoints <= 0) {
			collider.enabled = false;
			DestroyImmediate(gameObject);
		} else {
			// Plays the animation indexed by the hits taken so far, e.g. index 1 after the first
			// of 4 hits.
			GetComponent<PackedSprite>().PlayAnim(_startLifePoints - _lifepoints);
		}
	}
	
}
