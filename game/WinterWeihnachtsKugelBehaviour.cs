/*
 * Has an empty Awake and no GetShot override, so hits do nothing.
 */
using UnityEngine;

public class WinterWeihnachtsKugelBehaviour : ShootableBehaviour {

	private MainManager	_manager;
	private int _points = 25;

	public void Awake() {
		
	}
}
