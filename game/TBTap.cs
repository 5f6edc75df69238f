using UnityEngine;

// ----------------------------------------------------------------------------------------------
// TBTap.cs
// ----------------------------------------------------------------------------------------------
[AddComponentMenu("FingerGestures/Toolbox/Tap")]
public class TBTap : TBComponent
{
	public int tapCount = 1;

	public TBComponent.Message message = new TBComponent.Message( "OnTap" );
	
	// event-style notifications
	// the order in which the events are invoked is defined by the order of the components in the inspector
	public event EventHandler<TBTap> OnTap = null;

	/// <summary>
	/// Only a tap whose count equals tapCount is handled. Any other count returns false without
	/// storing the finger or notifying anyone.
	/// </summary>
	public bool RaiseTap( int fingerIndex, Vector2 fingerPos, int tapCount )
	{
		if( tapCount != this.tapCount )
			return false;
		
		FingerIndex = fingerIndex;
		FingerPos = fingerPos;

		if( OnTap != null )
		{
			OnTap( this );
		}
		Send( message );

		return true;
	}
}
