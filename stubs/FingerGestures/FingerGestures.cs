// Stand-in for the touch-gesture library: the static gesture events the scripts subscribe to, a host
// method per gesture that raises them (the touch screen is the device), and the toolbox base class.
using System;
using UnityEngine;

public static class FingerGestures
{
	public enum SwipeDirection { Right, Left, Up, Down }

	public static event Action<int, Vector2> OnFingerDown;
	public static event Action<Vector2> OnTap;
	public static event Action<Vector2, Vector2> OnDragBegin;
	public static event Action<Vector2, Vector2> OnDragMove;
	public static event Action<Vector2> OnDragEnd;
	public static event Action<Vector2, Vector2> OnPinchBegin;
	public static event Action<Vector2, Vector2, float> OnPinchMove;
	public static event Action<Vector2, Vector2> OnPinchEnd;
	public static event Action<Vector2, Vector2> OnRotationBegin;
	public static event Action<Vector2, Vector2, float> OnRotationMove;
	public static event Action<Vector2, Vector2, float> OnRotationEnd;

	/// <summary>Host: a finger goes down and taps at pos.</summary>
	public static void Touch(Vector2 pos)
	{
		if (OnFingerDown != null) OnFingerDown(0, pos);
		if (OnTap != null) OnTap(pos);
	}

	/// <summary>Host: one finger drags from start to end.</summary>
	public static void Drag(Vector2 start, Vector2 end)
	{
		if (OnDragBegin != null) OnDragBegin(start, start);
		if (OnDragMove != null) OnDragMove(end, end - start);
		if (OnDragEnd != null) OnDragEnd(end);
	}

	/// <summary>Host: two fingers move apart by delta pixels.</summary>
	public static void Pinch(Vector2 finger1, Vector2 finger2, float delta)
	{
		if (OnPinchBegin != null) OnPinchBegin(finger1, finger2);
		if (OnPinchMove != null) OnPinchMove(finger1, finger2, delta);
		if (OnPinchEnd != null) OnPinchEnd(finger1, finger2);
	}

	/// <summary>Host: two fingers twist by degrees.</summary>
	public static void Twist(Vector2 finger1, Vector2 finger2, float degrees)
	{
		if (OnRotationBegin != null) OnRotationBegin(finger1, finger2);
		if (OnRotationMove != null) OnRotationMove(finger1, finger2, degrees);
		if (OnRotationEnd != null) OnRotationEnd(finger1, finger2, degrees);
	}
}

public class TBComponent : MonoBehaviour
{
	public delegate void EventHandler<T>(T sender) where T : TBComponent;

	public int FingerIndex { get; protected set; }
	public Vector2 FingerPos { get; protected set; }

	/// <summary>Sends the message's method to this object with this component as argument; no receiver needed.</summary>
	protected bool Send(Message message)
	{
		gameObject.SendMessage(message.methodName, this);
		return true;
	}
}

[Serializable]
public class Message
{
	public string methodName;
	public Message(string methodName) { this.methodName = methodName; }
}
