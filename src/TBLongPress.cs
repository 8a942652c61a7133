/*
 * Toolbox long-press component: it records the finger index and position, then notifies C# event
 * subscribers and sends its OnLongPress message.
 */
using UnityEngine;

[AddComponentMenu("FingerGestures/Toolbox/LongPress")]
public class TBLongPress : TBComponent
{
	public Message message = new Message("OnLongPress");
	public event EventHandler<TBLongPress>	OnLongPress;

	public bool RaiseLongPress( int fingerIndex, Vector2 fingerPos )
	{
		// The finger is stored before notifying, so handlers reading this component see the
		// current press.
		FingerIndex = fingerIndex;
		FingerPos = fingerPos;
		
		if( OnLongPress != null )
			OnLongPress( this );
		
		Send( message );

		return true;
	}
}
