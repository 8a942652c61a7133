// Helpers for the level and asset builders: objects, sprites, texts, buttons, dialogs, views and lists.
// Art is blank: sprites carry sizes only, in pixels (0.01 world units each).
using System.Linq;
using UnityEngine;

public static class Make
{
	public static GameObject Node(string name, Transform parent, float x, float y, float z = 0)
	{
		GameObject go = new GameObject(name);
		go.transform.parent = parent;
		go.transform.localPosition = new Vector3(x, y, z);
		return go;
	}

	public static T Sprite<T>(string name, Transform parent, float x, float y, float width, float height) where T : YGSprite
	{
		T sprite = Node(name, parent, x, y).AddComponent<T>();
		sprite.size = new Vector2(width, height);
		return sprite;
	}

	public static YGTextSprite Text(string name, Transform parent, float x, float y, string text)
	{
		YGTextSprite sprite = Sprite<YGTextSprite>(name, parent, x, y, 240, 40);
		sprite.Text = text;
		return sprite;
	}

	/// <summary>A button named, and labelled, with what it shows.</summary>
	public static TapButton Button(string name, Transform parent, float x, float y)
	{
		return Text(name, parent, x, y, name).gameObject.AddComponent<TapButton>();
	}

	/// <summary>A dialog with its message, its buttons side by side, and a GlowBox behind it.</summary>
	public static DialogBox Dialog(string name, Transform parent, float x, float y, string message, params string[] buttons)
	{
		Transform box = Sprite<YGSprite>(name, parent, x, y, 600, 300).transform;
		box.localPosition = new Vector3(x, y, -1);
		Text("Message", box, 0, 0.6f, message);
		GlowBox glow = Sprite<YGSprite>("Glow", box, 0, 0, 620, 320).gameObject.AddComponent<GlowBox>();
		DialogBox dialog = box.gameObject.AddComponent<DialogBox>();
		dialog.glowBox = glow;
		dialog.buttons = buttons.Select((b, i) => Button(b, box, (i - (buttons.Length - 1) / 2f) * 2.6f, -0.8f)).ToArray();
		return dialog;
	}

	/// <summary>A GUIView at the root with its orthographic camera (8 world units = 800 pixels tall).</summary>
	public static Transform View()
	{
		GameObject view = Node("View", null, 0, 0);
		view.AddComponent<GUIView>();
		Camera cam = Node("Camera", view.transform, 0, 0, -10).AddComponent<Camera>();
		cam.orthographicSize = Screen.height * 0.005f;
		Beeper beeper = Node("Beeper", view.transform, 0, 0).AddComponent<AudioSource>().gameObject.AddComponent<Beeper>();
		beeper.beep = new AudioClip("beep");
		return view.transform;
	}

	/// <summary>A vertical list anchored top-left, its region width x height pixels up from (x, y), with a scroll bar.</summary>
	public static ScrollList List(string name, Transform view, float x, float y, float width, float height)
	{
		GameObject go = Node(name, view, x, y);
		ScrollList list = go.AddComponent<ScrollList>();
		go.GetComponent<ScrollRegion>().size = new Vector2(width, height);
		list.anchorPosition = ScrollList.ANCHOR_POSITION.TOP_LEFT;
		list.scrollDirection = ScrollList.SCROLL_DIRECTION.VERTICAL;
		ScrollBar bar = Node(name + "Bar", view, x + width * 0.01f + 0.2f, y + height * 0.005f).AddComponent<ScrollBar>();
		bar.scrollBar = Sprite<YGSprite>("Bar", bar.transform, 0, 0, 20, height);
		bar.thumb = Sprite<YGSprite>("Thumb", bar.transform, 0, 0, 20, height);
		bar.region = list;
		list.scrollBar = bar;
		return list;
	}
}
