// Issue 4: the main menu's first-start gate and intro, the link dialog, the small components and the
// touch toolbox.
using System.IO;
using UnityEngine;
using Xunit;

public class MenuTests : AppTest
{
	static float X(string name) { return Find(name).transform.position.x; }
	static float Alpha(string name) { return Get<YGSprite>(name).alpha; }

	[Fact]
	public void FirstStartShowsTheAgreementThenPlaysTheIntro()
	{
		// With no saved acceptance, the agreement shows at start, the backdrop is transparent and
		// Create ID sits at x 10. Portrait autorotation is off.
		Assert.True(Shown("EULA"));
		Assert.Equal(0, Alpha("Backdrop"));
		Assert.Equal(10, X("Create ID"));
		Assert.False(Screen.autorotateToPortrait);

		// Accepting hides the agreement and writes eulaClick=1 to the player prefs file in the
		// data folder.
		Find("Accept").GetComponent<TapButton>().TapEvent.FireEvent();
		Assert.False(Shown("EULA"));
		Assert.Contains("eulaClick=1", File.ReadAllText(Path.Combine(Dir, "data", "playerprefs.txt")));
		// The backdrop fades in: it is about 0.25 after 30 frames and exactly 0.5 after 65. Create
		// ID has not moved yet at the 30-frame mark.
		App.Frames(30);
		Near(0.25f, Alpha("Backdrop"), 0.02f);
		Assert.Equal(10, X("Create ID"));
		App.Frames(35);
		Near(0.5f, Alpha("Backdrop"), 0);
		App.Frames(30);
		// After 95 frames Create ID has started moving while My IDs still sits at 10, so the
		// buttons move one after the other. By 215 frames both rest at x 3.
		Assert.NotEqual(10, X("Create ID"));
		Assert.Equal(10, X("My IDs"));
		App.Frames(120);
		Assert.Equal(3, X("Create ID"));
		Assert.Equal(3, X("My IDs"));
	}

	[Fact]
	public void ALaterVisitSkipsTheIntroAndANewRunSkipsTheAgreement()
	{
		// Once the agreement is accepted, reloading the menu in the same run shows the end state
		// at once: logo alpha 0.2, backdrop 0.5 and Create ID at x 3.
		Run("tap Accept", "wait 2", "load 01 MainMenu");
		Assert.False(Shown("EULA"));
		Assert.Equal(0.2f, Alpha("Logo"));
		Assert.Equal(0.5f, Alpha("Backdrop"));
		Assert.Equal(3, X("Create ID"));

		// A new Session on the same folder reads the saved acceptance, so the agreement stays
		// hidden. The logo starts at full alpha, and the intro completes within two seconds.
		App = new Session(Dir);
		Assert.False(Shown("EULA"));
		Assert.Equal(1, Alpha("Logo"));
		Run("wait 2");
		Assert.Equal(0.5f, Alpha("Backdrop"));
		Assert.Equal(3, X("My IDs"));
	}

	[Fact]
	public void TheLinkAsksBeforeOpeningThePage()
	{
		Run("tap Visit Our Site");
		Assert.False(Shown("Create ID"));
		// The confirmation dialog is parented under Menu and hides the menu buttons while it is
		// open.
		Assert.Equal("Menu", Find("Confirm(Clone)").transform.parent.name);
		Run("tap Cancel");
		Assert.False(Shown("Confirm(Clone)"));
		Assert.True(Shown("Create ID"));
		// Cancel closes the dialog and brings the menu back without opening the page. Visit Page
		// prints the web view line with the address.
		Assert.DoesNotContain("[web view]", Output());

		Run("tap Visit Our Site", "tap Visit Page");
		Assert.False(Shown("Confirm(Clone)"));
		Assert.True(Shown("Visit Our Site"));
		Assert.Contains("[web view] http://localhost/", Output());
	}

	[Fact]
	public void DialogsGlowEachTimeTheyAreShown()
	{
		Assert.Equal(0, Alpha("Glow"));
		DialogBox eula = Get<DialogBox>("EULA");
		// Hiding and then showing the dialog restarts its glow, which is nearly full after one
		// frame and back to 0 within 60.
		eula.SetVisible(false);
		eula.SetVisible(true);
		App.Frames(1);
		Assert.True(Alpha("Glow") > 0.9f);
		App.Frames(60);
		Assert.Equal(0, Alpha("Glow"));
	}

	[Fact]
	public void SmallComponentsDoTheirPart()
	{
		Assert.Equal("Press back to leave", Get<YGTextSprite>("Hint").Text);
		Near(800, Get<YGSprite>("Background").size.y);
		// The background keeps a 1024:768 aspect at a height of 800, which gives a width of about
		// 1066.67.
		Near(1024 * 800 / 768f, Get<YGSprite>("Background").size.x, 0.01f);
		// At the default screen height the title is scaled to 0.8. After the screen height is set
		// to 1300 and the menu reloads, the scale is 1.
		Assert.Equal(new Vector2(0.8f, 0.8f), Get<YGSprite>("Title").scale);
		Run("tap Close");
		Assert.False(Shown("Notice"));
		Assert.Contains("[sound] beep", Output());

		Engine.ScreenHeight = 1300;
		Run("load 01 MainMenu");
		Assert.Equal(Vector2.one, Get<YGSprite>("Title").scale);
	}

	[Fact]
	public void TheSpinnerTurnsAndChangesDirection()
	{
		Transform spinner = Find("Spinner").transform;
		int flips = 0;
		float last = spinner.rotation.eulerAngles.z, lastStep = 0;
		for (int i = 0; i < 400; i++)
		{
			App.Frames(1);
			// Wraps each frame's angle change into the range -180 to 180, so crossing 0/360 reads
			// as a small step. Each step must be 1.4 to 2.3 degrees, and a sign change between
			// frames counts as a flip.
			float step = Mathf.Repeat(spinner.rotation.eulerAngles.z - last + 180, 360) - 180;
			Assert.InRange(System.Math.Abs(step), 1.4f, 2.3f);
			if (step * lastStep < 0) flips++;
			last += step;
			lastStep = step;
		}
		// Over 400 frames the spinner must reverse direction between two and six times.
		Assert.InRange(flips, 2, 6);
	}

	[Fact]
	public void TheProgressDialogOpensOnce()
	{
		Output();
		// The second Show while busy prints nothing, and Hide prints closed once and clears busy.
		ActivitySpinner.Show("one");
		ActivitySpinner.Show("two");
		Assert.True(ActivitySpinner.busy);
		ActivitySpinner.Hide();
		Assert.False(ActivitySpinner.busy);
		Assert.Equal("[progress] one\n[progress] closed\n", Output().Replace("\r", ""));
	}

	/// <summary>
	/// Records whichever gesture last reached its OnTap or OnLongPress method.
	/// </summary>
	class Receiver : MonoBehaviour
	{
		public TBComponent got;
		void OnTap(TBTap tap) { got = tap; }
		void OnLongPress(TBLongPress press) { got = press; }
	}

	[Fact]
	public void ToolboxGesturesStoreTheFingerAndNotify()
	{
		GameObject logo = Find("Logo");
		Receiver receiver = logo.AddComponent<Receiver>();
		TBTap tap = logo.GetComponent<TBTap>();
		TBTap heard = null;
		tap.OnTap += t => heard = t;
		// Raising a tap calls the C# event and the receiver's OnTap, and stores the finger index
		// and position on the gesture.
		tap.RaiseTap(2, new Vector2(10, 20));
		Assert.Same(tap, heard);
		Assert.Same(tap, receiver.got);
		Assert.Equal(2, tap.FingerIndex);
		Assert.Equal(new Vector2(10, 20), tap.FingerPos);

		TBLongPress press = logo.GetComponent<TBLongPress>();
		press.RaiseLongPress(1, new Vector2(5, 6));
		Assert.Same(press, receiver.got);
		Assert.Equal(new Vector2(5, 6), press.FingerPos);
	}
}
