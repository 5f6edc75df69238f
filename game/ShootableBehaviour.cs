/*
 * Base class for the shot targets; its GetShot is empty, and subclasses may override it.
 */
using UnityEngine;

public class ShootableBehaviour : MonoBehaviour {
		
	public virtual void GetShot (Vector3 pos) {}
	
}
