// Stand-in for the GUI framework's views, buttons and event dispatchers (GUIView, TapButton,
// Galsaria.EventDispatcher and ReadyEventDispatcher, YGEventDispatcher). Taps come from the host.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Galsaria
{
	public class EventDispatcher
	{
		readonly List<Action> listeners = new List<Action>();
		public virtual void AddListener(Action listener) { listeners.Add(listener); }
		public virtual void FireEvent() { foreach (Action listener in listeners.ToArray()) listener(); }
	}

	/// <summary>Once fired it stays ready, and a listener added later runs at once.</summary>
	public class ReadyEventDispatcher : EventDispatcher
	{
		bool ready;

		public override void AddListener(Action listener)
		{
			if (ready) listener();
			else base.AddListener(listener);
		}

		public override void FireEvent()
		{
			ready = true;
			base.FireEvent();
		}
	}
}

public class YGEventDispatcher
{
	readonly List<Func<YGEvent, bool>> listeners = new List<Func<YGEvent, bool>>();
	public void AddListener(Func<YGEvent, bool> listener) { listeners.Add(listener); }
	public void FireEvent(YGEvent evt) { foreach (Func<YGEvent, bool> listener in listeners.ToArray()) listener(evt); }
}

public class TapButton : MonoBehaviour
{
	/// <summary>Fired by the host for a tap on the button.</summary>
	public Galsaria.EventDispatcher TapEvent = new Galsaria.EventDispatcher();

	public void SetVisible(bool visible) { gameObject.SetActiveRecursively(visible); }
}

public class GUIView : MonoBehaviour
{
	/// <summary>Fired on the view's first frame and after each SnapAnchors.</summary>
	public event Action RefreshEvent;
	bool refreshed;

	public Camera Cam
	{
		get
		{
			Camera cam = GetComponent<Camera>();
			return cam != null ? cam : gameObject.GetComponentsInChildren<Camera>()[0];
		}
	}

	public static GUIView GetParentView(Transform t)
	{
		for (; t != null; t = t.parent)
		{
			GUIView view = t.GetComponent<GUIView>();
			if (view != null) return view;
		}
		return null;
	}

	void LateUpdate()
	{
		if (refreshed) return;
		refreshed = true;
		SnapAnchors();
	}

	/// <summary>These scenes have no anchors to snap; the view refreshes.</summary>
	public void SnapAnchors()
	{
		if (RefreshEvent != null) RefreshEvent();
	}

	public Vector2 WorldToScreen(Vector3 position) { return Cam.WorldToScreenPoint(position); }
}
