// Stand-in for the GUI framework's scrolling parts (ScrollableComponent, ScrollRegion, YGEvent, YG2DBody).
// The framework's touch bookkeeping (colliders, 2D bodies) has nothing to do here.
using UnityEngine;

public class YGEvent
{
	public enum TYPE { SCROLL_START, SCROLL, SCROLL_END }
	public enum DIRECTION { NONE, UP, DOWN, LEFT, RIGHT }

	public TYPE type;
	public DIRECTION direction;
	public Vector2 deltaPosition;
}

public class YG2DBody : MonoBehaviour
{
	public void MatchTransform3D() { }
}

public class ScrollableComponent : MonoBehaviour
{
	protected GUIView View { get; private set; }

	protected virtual void Awake() { View = GUIView.GetParentView(transform); }

	public void ReregisterColliders() { }
	public void ReregisterColliders(GameObject root) { }

	public static GameObject Create() { return new GameObject("ScrollableComponent"); }
}

/// <summary>Its rect runs size x 0.01 right and up from its position.</summary>
public class ScrollRegion : MonoBehaviour
{
	public class SubView
	{
		public Bounds viewBounds;
	}

	public Vector2 size;
	public Galsaria.ReadyEventDispatcher ReadyEvent = new Galsaria.ReadyEventDispatcher();
	public YGEventDispatcher ScrollEvent = new YGEventDispatcher();
	public SubView subView;
	public Transform SubViewTform { get; private set; }

	void Start() { ReadyEvent.FireEvent(); }

	public void MatchSubView()
	{
		SubViewTform = new GameObject(name + "_subview").transform;
		SubViewTform.parent = transform;
		SubViewTform.position = transform.position;
		Bounds bounds = GetWorldBounds();
		bounds.size = new Vector3(bounds.size.x, bounds.size.y, 2);
		subView = new SubView { viewBounds = bounds };
	}

	public Bounds GetWorldBounds()
	{
		Vector3 s = size * 0.01f;
		return new Bounds(transform.position + s * 0.5f, s);
	}

	/// <summary>The bounds of the live sprites under the sub view; zero size when none.</summary>
	public Bounds GetTotalBounds()
	{
		Bounds total = new Bounds();
		bool any = false;
		foreach (YGSprite sprite in SubViewTform.gameObject.GetComponentsInChildren<YGSprite>())
		{
			if (any) total.Encapsulate(sprite.WorldBounds);
			else total = sprite.WorldBounds;
			any = true;
		}
		return total;
	}

	/// <summary>The view camera's point on the view's plane.</summary>
	public Vector3 ScreenToWorld(Vector2 screen)
	{
		GUIView view = GUIView.GetParentView(transform);
		Camera cam = view.Cam;
		return cam.ScreenToWorldPoint(new Vector3(screen.x, screen.y, view.transform.position.z - cam.transform.position.z));
	}

	public void ResetContents(YGEvent evt) { }
}
