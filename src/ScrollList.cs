/*
 * Scrolls content along one axis by moving a marker transform that the content is parented under.
 * Awake hooks drag events from the ScrollRegion. Start waits for the region to be ready, and
 * Register then creates the marker, places it and fires ReadyEvent. ResetScroll measures how far
 * the content overflows the region and sizes the scroll bar. Drags then pass through DeltaScroll,
 * which moves contentBounds and the marker together and refuses any move that would pull an edge
 * of the content inside the view. A release along the scroll axis starts a decaying momentum
 * scroll.
 */
using UnityEngine;
using System.Collections.Generic;
using Galsaria;

[RequireComponent(typeof(ScrollRegion))]
public class ScrollList : ScrollableComponent {

	
	public enum ANCHOR_POSITION {TOP_LEFT, BOTTOM_LEFT}
	
	public enum SCROLL_DIRECTION {VERTICAL, HORIZONTAL}
	
	public ANCHOR_POSITION anchorPosition = ANCHOR_POSITION.BOTTOM_LEFT;
	
	public SCROLL_DIRECTION scrollDirection = SCROLL_DIRECTION.HORIZONTAL;
	

	public ScrollBar scrollBar;

	/// <summary>
	/// Fired at the end of Register; Marker is null until then, so listeners should build content
	/// only after this event.
	/// </summary>
	public ReadyEventDispatcher ReadyEvent = new ReadyEventDispatcher();
	
	public Transform Marker { get { return subViewMarker; } }
	
	
	/// <summary>
	/// Both start at the marker's initial position; ResetScroll then moves maxScroll along the
	/// scroll axis by the amount the content overflows the region.
	/// </summary>
	private Vector3 minScroll, maxScroll;
	
	private ScrollRegion region;
	
	private Transform subViewMarker;
	
	/// <summary>
	/// Set by ResetScroll and shifted by each accepted DeltaScroll, so it tracks the content as the
	/// marker moves.
	/// </summary>
	private Bounds contentBounds;
	
	private Vector3 initialMarkerPos;
	
	private Vector3 currentMarkerPos;
	
	private bool flicking;
	
	public Vector3 InitialMarkerPos
	{
		get {return initialMarkerPos;}
	}
	
	protected override void Awake() {
		region = GetComponent<ScrollRegion>();
		region.ScrollEvent.AddListener(ScrollHandler);
		
		if(scrollBar != null) scrollBar.scrollDirection = this.scrollDirection;
		
		base.Awake();
	}
	
	void Start() {
		region.ReadyEvent.AddListener(MatchAndRegister);
	}
	
	/// <summary>
	/// Shrinks the step by 5% each frame, so a step of 0.5 falls to about 0.3 after ten frames. The
	/// loop stops when the step is near zero, when DeltaScroll refuses a move, or when SCROLL_START
	/// clears flicking.
	/// </summary>
	System.Collections.IEnumerator MomentumScroll(Vector3 scroll)
	{
		flicking = true;
		while(flicking && !Mathf.Approximately(scroll.sqrMagnitude, 0))
		{
			scroll *= 0.95f;
			if(!DeltaScroll(scroll)) break;
			yield return null;
		}
		flicking = false;
	}
	
	private bool ScrollHandler(YGEvent evt)
	{
		switch(evt.type)
		{
		case YGEvent.TYPE.SCROLL_START:
			if(flicking)
			{
				// StopCoroutine with a name only stops coroutines that were started by name, so
				// the string form of StartCoroutine below is needed.
				StopCoroutine("MomentumScroll");
				flicking = false;
			}
			break;
			
		case YGEvent.TYPE.SCROLL_END:
			if((scrollDirection == SCROLL_DIRECTION.HORIZONTAL 	&& (evt.direction == YGEvent.DIRECTION.RIGHT 	|| evt.direction == YGEvent.DIRECTION.LEFT)) 	|| (scrollDirection == SCROLL_DIRECTION.VERTICAL 	&& (evt.direction == YGEvent.DIRECTION.UP 	|| evt.direction == YGEvent.DIRECTION.DOWN)))
			{
				StartCoroutine("MomentumScroll", (Vector3)evt.deltaPosition * 0.01f);
			}
			break;
			
		case YGEvent.TYPE.SCROLL:
			// The larger component decides the axis; a drag of (3,-5) counts as vertical and is
			// ignored by a horizontal list.
			SCROLL_DIRECTION direction = Mathf.Abs(evt.deltaPosition.x) > Mathf.Abs(evt.deltaPosition.y) ? SCROLL_DIRECTION.HORIZONTAL : SCROLL_DIRECTION.VERTICAL;
			
			if(direction != scrollDirection) return false;
			
			Vector3 delta = evt.deltaPosition * 0.01f;
			
			DeltaScroll(delta);
			
			region.ResetContents(evt);
			
			break;
		}
		return false;
	}
	
	public void ResetScroll()
	{
		var bounds = GetTotalBounds();
		ResetScroll(bounds);
	}
	public void ResetScroll(Bounds scrollSize)
	{
	 	// The fraction of the content that is visible; it stays 1 when the content fits inside the
	 	// region.
	 	float visible = 1;
	
		minScroll = maxScroll = InitialMarkerPos;
		
		if(scrollSize.extents == Vector3.zero)
		{
			if(scrollBar != null)
			{
				scrollBar.SetThumbSize(visible);
				scrollBar.Reset();
			}
			Debug.LogWarning("region empty");
			return;
		}
		
		var regionSize = region.GetWorldBounds();
		contentBounds = scrollSize;
		
		if(scrollDirection == SCROLL_DIRECTION.HORIZONTAL)
		{
			if(contentBounds.size.x > regionSize.size.x)
			{
				// For example, content 12 wide in a region 8 wide sets maxScroll.x to the initial
				// x minus 4, and sets visible to about 0.67.
				maxScroll.x -= contentBounds.size.x - regionSize.size.x;
				
				maxScroll.y = minScroll.y;
				maxScroll.z = minScroll.z;
				
				visible = Mathf.Clamp01(regionSize.size.x / contentBounds.size.x);
			}
		}
		else if(scrollDirection == SCROLL_DIRECTION.VERTICAL)
		{
			if(contentBounds.size.y > regionSize.size.y)
			{

				maxScroll.y += contentBounds.size.y - regionSize.size.y;
				
				maxScroll.x = minScroll.x;
				maxScroll.z = minScroll.z;
				
				visible = Mathf.Clamp01(regionSize.size.y / contentBounds.size.y);
			}
		}
		
		if(scrollBar != null)
		{
			scrollBar.SetThumbSize(visible);
			scrollBar.Reset();
		}

		// Removing the handler before adding it leaves one subscription, however often ResetScroll
		// runs.
		View.RefreshEvent -= ReregisterColliders;
		View.RefreshEvent += ReregisterColliders;
	}
	
	public Bounds GetTotalBounds()
	{
		return region.GetTotalBounds();
	}
	
	public Bounds GetWorldBounds()
	{
		return region.GetWorldBounds();
	}
	
	Vector3 ClampPosition(Vector3 pos)
	{
		pos.x = Mathf.Clamp(pos.x, Mathf.Min(minScroll.x, maxScroll.x), Mathf.Max(minScroll.x, maxScroll.x));
		pos.y = Mathf.Clamp(pos.y, Mathf.Min(minScroll.y, maxScroll.y), Mathf.Max(minScroll.y, maxScroll.y));
		return pos;
	}
	
	/// <summary>
	/// Tries the move on a copy of contentBounds first and commits it only when neither test corner
	/// ends up inside the view. Returns false for a refused move, and MomentumScroll stops on that.
	/// </summary>
	public bool DeltaScroll(Vector3 delta)
	{
		var bounds = contentBounds;
		var origin = subViewMarker.transform.position;
		
		float delta_p = 0;
		Vector3 bounds_max = Vector3.zero;
		Vector3 bounds_min = Vector3.zero;
		
		if(scrollDirection == SCROLL_DIRECTION.VERTICAL)
		{
			delta.x = 0;
			
			bounds.center -= delta;
			
			bounds_max = bounds.max;
			
			bounds_min = bounds.min;
			
			// Both test points now lie on the right edge: the top-right and bottom-right corners.
			bounds_min.x = bounds_max.x;
			
			delta_p = (origin.y - initialMarkerPos.y) / contentBounds.size.y;
		}
		else if(scrollDirection == SCROLL_DIRECTION.HORIZONTAL)
		{
			delta.y = 0;
			delta.x *= -1;
			
			bounds.center -= delta;
			
			bounds_max = bounds.max;
			bounds_min = bounds.min;
			// Both test points now lie on the top edge: the top-right and top-left corners.
			bounds_min.y = bounds_max.y;
			
			// The scroll fraction is taken from the marker position before this move and clamped
			// to 0..1 for the bar.
			delta_p = (initialMarkerPos.x - origin.x) / contentBounds.size.x;
		}
		
		var viewBounds = region.subView.viewBounds;
		
		if(viewBounds.Contains(bounds_max)) return false;
		if(viewBounds.Contains(bounds_min)) return false;
		
		contentBounds = bounds;
		if(scrollBar != null) scrollBar.UpdateScroll(Mathf.Clamp01(delta_p));

		SetScroll(delta);
		return true;
	}
	
	
	public void SetScroll(Vector3 pos)
	{
		// Each YG2DBody under the marker is re-synced so that its collider follows the moved
		// transform.
		subViewMarker.transform.localPosition -= pos;
		var colliders = subViewMarker.gameObject.GetComponentsInChildren<YG2DBody>();
		for (int i = 0; i < colliders.Length; i++)
			colliders[i].MatchTransform3D();
	}
	public void MatchAndRegister() 
	{
		// Register is added as a listener here, so it runs on a later ready event from the region.
		region.MatchSubView();
		
		region.ReadyEvent.AddListener(Register);
	}
	
	void Register() 
	{
		// Maps the list's own position through screen space into the region's world space, then
		// keeps the list's depth offset from the view.
		var pos2d = View.WorldToScreen(transform.position);
		
		initialMarkerPos = region.ScreenToWorld(pos2d);
		
		initialMarkerPos.z += transform.position.z - View.transform.position.z;
		
		subViewMarker = ScrollableComponent.Create().transform;
		// The cast to uint prints a negative instance id as an unsigned number.
		subViewMarker.name = string.Format("{0}_marker_{1}", gameObject.name, (uint)GetInstanceID());
		subViewMarker.transform.parent = region.SubViewTform;
		
		if(anchorPosition == ANCHOR_POSITION.TOP_LEFT)
		{
			// Top-left anchoring raises the marker by one hundredth of the region height.
			initialMarkerPos.y += region.size.y * 0.01f;
		}
	
		subViewMarker.transform.position = initialMarkerPos;
		
		ReadyEvent.FireEvent();
	}
	
	public void AddToSubView(GameObject element)
	{
		// The element keeps its offset from the list; an element at (3,1,0) with the list at
		// (1,1,0) sits at local (2,0,0) under the marker.
		Vector3 delta = element.transform.position - transform.position;
		element.transform.parent = subViewMarker;
		element.transform.localPosition = delta;
		ReregisterColliders(element);
	}
	
	void OnDrawGizmos()
	{
		Bounds b = new Bounds(Vector3.zero, Vector3.one);
		
		b.SetMinMax(minScroll, maxScroll);
		
		Gizmos.color = new Color(0,1,1, 0.5f);
		// Draws only contentBounds, so the content's current position can be seen in the editor.
		Gizmos.DrawCube(contentBounds.center, contentBounds.size);
	}
}
