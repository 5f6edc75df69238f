/*
 * Settings for one spawn box, whose extent is the object's position and scale.
 */
using UnityEngine;

public class BetterSpawnerArea : MonoBehaviour
{
	public int _points = 100;
	public float _minScaleFactor = 1;
	public float _maxScaleFactor = 1;
}
