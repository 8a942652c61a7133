// The host's part: the app's folders, the levels and assets, and the user's input played as commands
// (see ../shared/DESIGN.md, "The example").
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;

public sealed class Session
{
	/// <summary>
	/// This is the same number of frames that "wait 2" runs, since wait counts 60 frames per
	/// second.
	/// </summary>
	const int FramesAfterCommand = 120;

	/// <summary>Starts the app on DIR: a fresh engine, the levels and assets, then "01 MainMenu".</summary>
	public Session(string dir)
	{
		// The intro "played" flags are static fields outside the engine, so they are cleared by
		// hand to let the intros play again on a fresh engine.
		Engine.Reset();
		ButtonIntro.played = false;
		LogoIntro.played = false;
		Engine.DataPath = Path.Combine(dir, "data");
		Engine.CachePath = Path.Combine(dir, "cache");
		EtceteraAndroid.GalleryPath = Path.Combine(dir, "Gallery");
		// Only the data and cache folders are made here; the gallery folder is created when an
		// image is first saved to it.
		Directory.CreateDirectory(Engine.DataPath);
		Directory.CreateDirectory(Engine.CachePath);
		// Levels must be registered and assets built before LoadLevel looks up "01 MainMenu".
		Scenes.Register();
		Engine.Build(Assets.Import);
		Application.LoadLevel("01 MainMenu");
		Frames(FramesAfterCommand);
	}

	public void Frames(int count)
	{
		for (int i = 0; i < count; i++) Engine.Step();
	}

	/// <summary>Plays one command; false for quit.</summary>
	public bool Run(string line)
	{
		// The rest of the line keeps its inner spacing; for example, "tap  Create ID" gives
		// words[0] = "tap" and rest = "Create ID".
		string[] words = line.Trim().Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0) return true;
		string rest = line.Trim().Substring(words[0].Length).Trim();
		// The quit, show and wait commands return before the try block and run no trailing frames.
		switch (words[0])
		{
		case "quit":
			return false;
		case "show":
			Show();
			return true;
		case "wait":
			// For example, "wait 1.5" runs Math.Round(90) = 90 frames.
			Frames((int)Math.Round(Number(words[1]) * 60));
			return true;
		}
		try
		{
			Play(words, rest);
		}
		catch (Exception e)
		{
			// A failing command is passed to Engine.Fail, and the session carries on; the trailing
			// frames still run.
			Engine.Fail(e);
		}
		Frames(FramesAfterCommand);
		return true;
	}

	/// <summary>
	/// Parsing uses the invariant culture, so "0.5" reads the same on every machine locale.
	/// </summary>
	static float Number(string word) { return float.Parse(word, CultureInfo.InvariantCulture); }

	/// <summary>
	/// The point is read from two consecutive words; for example, "drag 10 20 300 20" drags from
	/// (10, 20) to (300, 20).
	/// </summary>
	static Vector2 Point(string[] words, int at) { return new Vector2(Number(words[at]), Number(words[at + 1])); }

	static void Play(string[] words, string rest)
	{
		// Pinch and twist always place the two fingers 100 pixels left and right of the screen
		// centre.
		Vector2 centre = new Vector2(Screen.width / 2f, Screen.height / 2f);
		switch (words[0])
		{
		case "load": Application.LoadLevel(rest); break;
		case "tap": Tap(rest); break;
		case "type": Type(rest); break;
		case "pick": EtceteraAndroidManager.ChooserSucceeded(false, rest); break;
		case "photo": EtceteraAndroidManager.ChooserSucceeded(true, rest); break;
		case "fetch": EtceteraAndroidManager.ChooserFetching(); break;
		case "cancel": EtceteraAndroidManager.ChooserCancelled(); break;
		case "touch": FingerGestures.Touch(Point(words, 1)); break;
		case "drag": FingerGestures.Drag(Point(words, 1), Point(words, 3)); break;
		case "pinch": FingerGestures.Pinch(centre - new Vector2(100, 0), centre + new Vector2(100, 0), Number(words[1])); break;
		case "twist": FingerGestures.Twist(centre - new Vector2(100, 0), centre + new Vector2(100, 0), Number(words[1])); break;
		// The form is "scroll LIST DY [DX]", and DX defaults to 0.
		case "scroll": Scroll(words[1], Number(words[2]), words.Length > 3 ? Number(words[3]) : 0); break;
		default: Console.WriteLine("[host] unknown command: " + words[0]); break;
		}
	}

	/// <summary>Fires the N-th live button whose name, or a live text on or under it, reads text.</summary>
	static void Tap(string rest)
	{
		// A trailing integer picks the N-th match, so "tap Okay 2" selects the second one. A lone
		// word such as "3" has no space and is matched as text with n = 1. When TryParse fails it
		// leaves n at 0, which is why the else branch resets it to 1.
		int n = 1;
		int space = rest.LastIndexOf(' ');
		if (space > 0 && int.TryParse(rest.Substring(space + 1), out n)) rest = rest.Substring(0, space);
		else n = 1;
		// Matches are counted in the order of Engine.Objects, and only the button object's own
		// active flag is checked.
		TapButton button = Engine.Objects.Where(g => g.active).Select(g => g.GetComponent<TapButton>())
			.Where(b => b != null && Reads(b.gameObject, rest)).Skip(n - 1).FirstOrDefault();
		if (button == null)
		{
			Console.WriteLine("[host] no button reads " + rest);
			return;
		}
		// The tap event is fired directly, without any touch position.
		button.TapEvent.FireEvent();
	}

	static bool Reads(GameObject go, string text)
	{
		// Only a text's first line is compared; for example, "Create ID\nnow" matches "Create ID".
		return go.name == text || go.GetComponentsInChildren<YGTextSprite>().Any(t => t.Text.Split('\n')[0] == text);
	}

	static void Type(string text)
	{
		TouchScreenKeyboard keyboard = Engine.Keyboard;
		if (keyboard == null)
		{
			Console.WriteLine("[host] no keyboard open");
			return;
		}
		// Both the text and the done flag are set on the open keyboard; nothing is read back here.
		keyboard.text = text;
		keyboard.done = true;
	}

	/// <summary>A drag of dy (and dx) pixels on the list's region, released along the drag.</summary>
	static void Scroll(string list, float dy, float dx)
	{
		GameObject go = Engine.Objects.FirstOrDefault(g => g.active && g.name == list && g.GetComponent<ScrollRegion>() != null);
		if (go == null)
		{
			Console.WriteLine("[host] no list " + list);
			return;
		}
		// The event sequence is a start, a single move of the whole delta, and an end carrying
		// that same delta.
		YGEventDispatcher scroll = go.GetComponent<ScrollRegion>().ScrollEvent;
		Vector2 delta = new Vector2(dx, dy);
		scroll.FireEvent(new YGEvent { type = YGEvent.TYPE.SCROLL_START });
		scroll.FireEvent(new YGEvent { type = YGEvent.TYPE.SCROLL, deltaPosition = delta });
		// The larger axis decides the direction, and ties go vertical; for example, dx 50 and dy
		// 40 gives RIGHT, while dx 0 and dy 0 gives DOWN.
		YGEvent.DIRECTION direction = Math.Abs(dx) > Math.Abs(dy)
			? (dx > 0 ? YGEvent.DIRECTION.RIGHT : YGEvent.DIRECTION.LEFT)
			: (dy > 0 ? YGEvent.DIRECTION.UP : YGEvent.DIRECTION.DOWN);
		scroll.FireEvent(new YGEvent { type = YGEvent.TYPE.SCROLL_END, deltaPosition = delta, direction = direction });
	}

	/// <summary>One line per live object with a text, a button or a sprite.</summary>
	static void Show()
	{
		foreach (GameObject go in Engine.Objects.Where(g => g.active))
		{
			YGSprite sprite = go.GetComponent<YGSprite>();
			TapButton button = go.GetComponent<TapButton>();
			if (sprite == null && button == null) continue;
			YGTextSprite text = sprite as YGTextSprite;
			Transform t = go.transform;
			// The line prints the world position but the local scale.
			Vector3 p = t.position, s = t.localScale;
			string line = "  " + go.name + (button != null ? " [button]" : "")
				+ (text != null ? " \"" + text.Text.Replace("\n", "\\n") + "\"" : "")
				+ F(" at ({0:0.##}, {1:0.##}, {2:0.##})", p.x, p.y, p.z)
				+ F(" scale ({0:0.##}, {1:0.##})", s.x, s.y)
				+ F(" rot {0:0.#}", t.rotation.eulerAngles.z);
			// Size is printed in pixels, followed by the sprite's own scale and alpha.
			if (sprite != null) line += F(" size ({0:0.#}, {1:0.#}) x ({2:0.##}, {3:0.##}) alpha {4:0.##}", sprite.size.x, sprite.size.y, sprite.scale.x, sprite.scale.y, sprite.alpha);
			Console.WriteLine(line);
		}
	}

	/// <summary>
	/// Formatting uses the invariant culture, so decimals always print with a point.
	/// </summary>
	static string F(string format, params object[] values) { return string.Format(CultureInfo.InvariantCulture, format, values); }
}
