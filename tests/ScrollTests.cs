// Issue 8: long lists scroll within their limits, with momentum, and the scroll bar follows.
using UnityEngine;
using Xunit;

public class ScrollTests : AppTest
{
	/// <summary>
	/// Set by OpenFields, which every test calls except the last.
	/// </summary>
	ScrollList list;
	ScrollRegion region;

	void OpenFields()
	{
		Run("load 02 TemplateSelection", "tap Okay");
		list = Get<ScrollList>("FieldList");
		region = list.GetComponent<ScrollRegion>();
	}

	void Fire(YGEvent.TYPE type, float dx, float dy, YGEvent.DIRECTION direction = YGEvent.DIRECTION.NONE)
	{
		// Raises the scroll event directly on the region's dispatcher, with the given delta and
		// direction.
		region.ScrollEvent.FireEvent(new YGEvent { type = type, deltaPosition = new Vector2(dx, dy), direction = direction });
	}

	float MarkerY { get { return list.Marker.position.y; } }
	Transform Thumb { get { return Find("Thumb").transform; } }

	[Fact]
	public void ADragScrollsToEachLimitAndTheBarFollows()
	{
		OpenFields();
		Bounds content = list.GetTotalBounds(), view = list.GetWorldBounds();
		Assert.Equal(8, All("FieldRow(Clone)").Length);
		// The thumb's height is the 500-pixel bar times the share of the content that fits in the
		// view.
		Near(500 * view.size.y / content.size.y, Get<YGSprite>("Thumb").size.y);
		// At rest, the thumb's position lines up with the top of the view.
		Near(view.max.y, Thumb.position.y);
		float start = MarkerY;

		Fire(YGEvent.TYPE.SCROLL, 0, -40);
		// A -40 pixel scroll moves the content up by 0.4 world units.
		Near(start + 0.4f, MarkerY);
		Run("scroll FieldList -40");
		float bottom = list.GetTotalBounds().min.y;
		// Scrolling far stops with the content's bottom at most 0.4 above the view's bottom, and
		// the thumb sits low in the bar.
		Assert.InRange(view.min.y - bottom, 0, 0.4f);
		Assert.InRange(Thumb.position.y, view.min.y, view.max.y - 1);

		Run("tap ID Number");
		// A field tapped after scrolling still opens the keyboard with its text.
		Assert.Equal("007", Engine.Keyboard.text);
		Run("type 1234");

		Run("scroll FieldList 40");
		float top = list.GetTotalBounds().max.y;
		Assert.InRange(top - view.max.y, 0, 0.4f);
		Fire(YGEvent.TYPE.SCROLL, 0, 60);
		// At the top limit, a further 60-pixel scroll leaves the content where it is.
		Assert.Equal(top, list.GetTotalBounds().max.y);
	}

	[Fact]
	public void MomentumSlowsFivePercentAFrameUntilANewTouch()
	{
		OpenFields();
		Fire(YGEvent.TYPE.SCROLL_START, 0, 0);
		// After a downward release, each frame's movement is 95 percent of the movement in the
		// frame before.
		Fire(YGEvent.TYPE.SCROLL_END, 0, -4, YGEvent.DIRECTION.DOWN);
		float before = MarkerY;
		App.Frames(1);
		float first = MarkerY - before;
		App.Frames(1);
		Near(first * 0.95f, MarkerY - before - first, 0.0001f);

		// A new touch stops the motion at once.
		Fire(YGEvent.TYPE.SCROLL_START, 0, 0);
		float stopped = MarkerY;
		App.Frames(5);
		Assert.Equal(stopped, MarkerY);

		// A release flagged RIGHT starts no motion.
		Fire(YGEvent.TYPE.SCROLL, 100, 10);
		Fire(YGEvent.TYPE.SCROLL_END, 100, 10, YGEvent.DIRECTION.RIGHT);
		App.Frames(5);
		Assert.Equal(stopped, MarkerY);
	}

	[Fact]
	public void TheThumbFillsTheBarWhenEverythingFits()
	{
		Run("load 02 TemplateSelection");
		// When every template fits in the view, the thumb fills the whole 500, and scrolling does
		// not change it.
		Assert.Equal(500, Get<YGSprite>("Thumb").size.y);
		Run("scroll TemplateList -40");
		Assert.Equal(500, Get<YGSprite>("Thumb").size.y);
	}
}
