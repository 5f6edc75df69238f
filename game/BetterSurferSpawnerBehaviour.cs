/*
 * Copies the spawn area's points onto each spawned surfer and marks it mirrored when it starts
 * unflipped at the area's left edge.
 */
using UnityEngine;

public class BetterSurferSpawnerBehaviour : BetterSpawnerBehaviour
{
	protected override void OnObjectSpawned (GameObject obj, BetterSpawnerArea area, bool flipped)
	{
		base.OnObjectSpawned (obj, area, flipped);
		
		SurferBehaviour surferBehaviour = obj.GetComponent<SurferBehaviour>();
		surferBehaviour._points = area._points;
		
		if( !flipped )
			surferBehaviour._mirrored = true;
	}
}
