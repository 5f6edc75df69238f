using UnityEngine;

// Examples showing how to use FingerGestures in your scripts

// You can attach this behaviour to any object to have it move to the
// position where a finger goes down on the screen
//
// Make sure you attach a FingerGestures behaviour to your scene before using this
// ----------------------------------------------------------------------------------------------
// MoveToFinger.cs
// ----------------------------------------------------------------------------------------------
public class MoveToFinger : MonoBehaviour
{
	/// <summary>
	/// Subscribes only while enabled, so a disabled object stops following the finger.
	/// </summary>
	void OnEnable()
	{
		FingerGestures.OnFingerDown += OnFingerDown;
	}
	
	void OnDisable()
	{
		FingerGestures.OnFingerDown -= OnFingerDown;
	}
	
	void OnFingerDown( int fingerIndex, Vector2 fingerPos )
	{
		transform.position = GetWorldPos( fingerPos );
	}

	/// <summary>
	/// Projects the screen point at the current z distance between object and camera, so the object
	/// keeps its depth while following the finger.
	/// </summary>
	Vector3 GetWorldPos( Vector2 screenPos )
	{
		Camera cam = Camera.main;
		return cam.ScreenToWorldPoint( new Vector3( screenPos.x, screenPos.y, Mathf.Abs( transform.position.z - cam.transform.position.z ) ) );		
	}
}
