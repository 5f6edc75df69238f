/*
 * Copies the spawn area's points onto each spawned shark and marks it mirrored when it starts
 * unflipped at the area's left edge.
 */
using UnityEngine;

public class BetterSharkSpawnerBehaviour : BetterSpawnerBehaviour
{
	protected override void OnObjectSpawned ( GameObject obj, BetterSpawnerArea area, bool flipped )
	{
		base.OnObjectSpawned ( obj, area, flipped );
		
		SharkBehaviour sharkBehaviour = obj.GetComponent<SharkBehaviour>();
		sharkBehaviour._points = area._points;
		
		if( !flipped )
		{
			Debug.Log( "IsFlipped!" );
			sharkBehaviour._mirrored = true;
		}
	}
}
