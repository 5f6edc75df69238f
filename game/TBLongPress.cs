using UnityEngine;

// ----------------------------------------------------------------------------------------------
// TBLongPress.cs
// ----------------------------------------------------------------------------------------------
[AddComponentMenu("FingerGestures/Toolbox/LongPress")]
public class TBLongPress : TBComponent
{
	public TBComponent.Message message = new TBComponent.Message( "OnLongPress" );
	
	// event-style notifications
	// the order in which the events are invoked is defined by the order of the components in the inspector
	public event EventHandler<TBLongPress> OnLongPress = null;

	/// <summary>
	/// Stores the finger index and position before notifying, so both event handlers and the sent
	/// message can read them. Always returns true.
	/// </summary>
	public bool RaiseLongPress( int fingerIndex, Vector2 fingerPos )
	{
		FingerIndex = fingerIndex;
		FingerPos = fingerPos;

		if( OnLongPress != null )
		{
			OnLongPress( this );
		}
		Send( message );

		return true;
	}
}
