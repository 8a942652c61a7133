using UnityEngine;

public class ScrollBar : ScrollableComponent {

	public YGSprite scrollBar;
	public YGSprite thumb;
	public ScrollList region;
	

	public ScrollList.SCROLL_DIRECTION scrollDirection = ScrollList.SCROLL_DIRECTION.HORIZONTAL;
    public Rect GetWorldRect()
    {
        return new Rect(0, 0, 0, 0);    // no idea, move on
    }

    /// <summary>
    /// percent is a fraction of the bar's length along the scroll axis; the other axis keeps the
    /// thumb's current size.
    /// </summary>
    public void SetThumbSize(float percent)
    {
        Vector2 size = thumb.size;
		if(scrollDirection == ScrollList.SCROLL_DIRECTION.HORIZONTAL) {
			size.x = scrollBar.size.x * percent;
		}else if(scrollDirection == ScrollList.SCROLL_DIRECTION.VERTICAL) {
			size.y = scrollBar.size.y * percent;
		}
        thumb.SetSize( size );
    }

    /// <summary>
    /// thumbLoc 0 is the start of the range: the left edge for horizontal scrolling and the top for
    /// vertical. The computed position stays in a local copy and is not written back to the thumb.
    /// </summary>
    public void UpdateScroll(float thumbLoc)
    {
        Vector3 thumbLocWs = this.thumb.transform.position;
        Rect range = this.GetWorldRect();
        if(scrollDirection == ScrollList.SCROLL_DIRECTION.HORIZONTAL) {
			thumbLocWs.x = range.xMin + Mathf.Lerp( 0, range.width, thumbLoc);
		}else if(scrollDirection == ScrollList.SCROLL_DIRECTION.VERTICAL) {
			thumbLocWs.y = range.yMax - Mathf.Lerp( 0, range.height, thumbLoc);
		}
    }

    public void Reset()
    {
        this.UpdateScroll(0f);
    }
}
