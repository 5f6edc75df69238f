/*
 * Flower whose hit is reported and scored at the _flowerOben object's position instead of its own.
 * It then plays animation 1 and stays in the scene with its collider off.
 */
using UnityEngine;

public class FlowerBehaviour : ShootableBehaviour {

	public GameObject _flowerOben;
	private int _points = 25;
	
	private MainManager	_manager;

	public void Awake() {
		_manager = GameObject.Find("Manager").GetComponent<MainManager>();
	}
	
	public override void GetShot (Vector3 pos)
	{
		collider.enabled = false;
		_manager.OnFlowerShot(_flowerOben.transform.position);
		_manager.LaunchPoints(_flowerOben.transform.position, _points);
		
		GetComponent<PackedSprite>().PlayAnim(1);
		
		collider.enabled = false;
	}
	
}
