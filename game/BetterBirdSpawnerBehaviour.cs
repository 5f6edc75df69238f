/*
 * Gives each spawned bird its spawn area's points and marks it mirrored when it starts unflipped
 * at the area's left edge.
 */
using UnityEngine;

public class BetterBirdSpawnerBehaviour : BetterSpawnerBehaviour
{
	protected override void OnObjectSpawned ( GameObject obj, BetterSpawnerArea area, bool flipped )
	{
		base.OnObjectSpawned ( obj, area, flipped );
		
		BirdBehaviour birdBehaviour = obj.GetComponent<BirdBehaviour>();
		birdBehaviour._points = area._points;
		
		if( ! flipped )
			birdBehaviour._mirrored = true;
		
	}
}
