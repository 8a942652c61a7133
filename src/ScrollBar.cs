/*
 * Keeps a scroll thumb sized and placed inside a bar sprite. ScrollList's scroll state arrives
 * through SetThumbSize and UpdateScroll, with Reset returning the thumb to the start. Only the
 * axis named by scrollDirection changes.
 */
using UnityEngine;

public class ScrollBar : ScrollableComponent {

	public YGSprite scrollBar;
	public YGSprite thumb;
	public ScrollList region;
	

	public ScrollList.SCROLL_DIRECTION scrollDirection = ScrollList.SCROLL_DIRECTION.HORIZONTAL;
    public Rect GetWorldRect()
    {
        // Sprite size is scaled by 0.01 into world units, and the rect is centred on the bar's
        // position.
        Vector2 size = scrollBar.size * 0.01f;
        Vector3 pos = scrollBar.transform.position;
        return new Rect(pos.x - size.x / 2, pos.y - size.y / 2, size.x, size.y);
    }

    public void SetThumbSize(float percent)
    {
        Vector2 size = thumb.size;
		if(scrollDirection == ScrollList.SCROLL_DIRECTION.HORIZONTAL) {
			// percent is the visible fraction: 0.25 makes the thumb a quarter of the bar's length.
			size.x = scrollBar.size.x * percent;
		}else if(scrollDirection == ScrollList.SCROLL_DIRECTION.VERTICAL) {
			size.y = scrollBar.size.y * percent;
		}
        thumb.SetSize( size );
    }

    /// <summary>
    /// thumbLoc 0 is the start of the range: the left edge for horizontal scrolling and the top for
    /// vertical.
    /// </summary>
    public void UpdateScroll(float thumbLoc)
    {
        Vector3 thumbLocWs = this.thumb.transform.position;
        Rect range = this.GetWorldRect();
        if(scrollDirection == ScrollList.SCROLL_DIRECTION.HORIZONTAL) {
			thumbLocWs.x = range.xMin + Mathf.Lerp( 0, range.width, thumbLoc);
		}else if(scrollDirection == ScrollList.SCROLL_DIRECTION.VERTICAL) {
			// Vertical positions count down from the top edge, so 0 is yMax and 1 is yMin.
			thumbLocWs.y = range.yMax - Mathf.Lerp( 0, range.height, thumbLoc);
		}
        this.thumb.transform.position = thumbLocWs;
    }

    public void Reset()
    {
        this.UpdateScroll(0f);
    }
}
