// Issue 6: the photo booth: the picture, the disguises, the gestures and the snapshot.
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class PhotoTests : AppTest
{
	// The photo marker stands at world (2, 0.5): screen (840, 450).
	Transform Pick(int width, int height)
	{
		// Writes a PNG of the given size into the test folder and picks it through the chooser.
		// The single active Photo clone is the shown picture.
		Run("tap Choose Photo", "pick " + Png(Dir, "in.png", width, height));
		return Find("Photo(Clone)").transform;
	}

	/// <summary>
	/// Placed disguises are clones named after their row's title.
	/// </summary>
	static Transform Disguise(string title) { return Find(title + "(Clone)").transform; }

	[Fact]
	public void APickedPictureIsScaledOnDiskAndShown()
	{
		Run("load 04 PhotoCreation");
		// Before any picture, Done, Rotate and the instructions are hidden, while Take Photo is
		// shown.
		Assert.False(Shown("Done") || Shown("Rotate") || Shown("Instructions"));
		Assert.True(Shown("Take Photo"));

		// A 3264x2448 pick is copied into cache at 1024x768, and the source file is left as it
		// was. The sprite uses that size at scale 0.5, so it spans 512x384 at the marker (2, 0.5).
		Transform photo = Pick(3264, 2448);
		string copy = Directory.GetFiles(Path.Combine(Dir, "cache"), "*.png").Single();
		Assert.Equal(new Vector2(1024, 768), Size(copy));
		Assert.Equal(new Vector2(3264, 2448), Size(Path.Combine(Dir, "in.png")));
		YGSprite sprite = photo.GetComponent<YGSprite>();
		Assert.Equal(new Vector2(1024, 768), sprite.size);
		Assert.Equal(new Vector2(0.5f, 0.5f), sprite.scale);
		Assert.Equal(new Vector3(2, 0.5f, 0), photo.position);
		Assert.True(Shown("Done") && Shown("Rotate") && Shown("Instructions"));

		Run("tap Top Hat");
		Assert.False(Shown("Instructions"));
		// After fetch the spinner stays busy until the pick arrives.
		Run("tap Choose Photo", "fetch");
		Assert.True(ActivitySpinner.busy);
		Run("pick " + Png(Dir, "in.png", 400, 300));
		Assert.False(ActivitySpinner.busy);
		Assert.Equal(new Vector2(400, 300), Find("Photo(Clone)").GetComponent<YGSprite>().size);
		// A 400x300 picture keeps its pixel size and is scaled by 512/400, matching the 512 width
		// of the first picture. The new picture removes the placed hat and keeps the instructions
		// hidden.
		Near(512 / 400f, Find("Photo(Clone)").GetComponent<YGSprite>().scale.x);
		Assert.False(Shown("Top Hat(Clone)"));
		Assert.False(Shown("Instructions"));

		// Cancelling the camera returns the booth to IDLE and keeps the current photo.
		Run("tap Take Photo", "cancel");
		PhotoManager manager = Get<PhotoManager>("PhotoManager");
		Assert.Equal(PhotoManager.BOOTHSTATE.IDLE, manager.boothState);
		Assert.True(Shown("Photo(Clone)"));

		Output();
		// Loading a missing file goes to the failure callback, which shows an alert and leaves the
		// current photo's size unchanged.
		manager.StartCoroutine(PhotoManager.TextureFromFileAtPath(Path.Combine(Dir, "gone.png"), new Vector2(64, 48), manager.TextureLoaded, manager.TextureLoadFailed));
		App.Frames(10);
		Assert.Contains("[alert] Error Loading Texture.", Output());
		Assert.Equal(new Vector2(400, 300), Find("Photo(Clone)").GetComponent<YGSprite>().size);
	}

	[Fact]
	public void WithNoCameraTakePhotoIsHidden()
	{
		// Without a camera device Take Photo is hidden, but Choose Photo stays.
		Engine.HasCamera = false;
		Run("load 04 PhotoCreation");
		Assert.False(Shown("Take Photo"));
		Assert.True(Shown("Choose Photo"));
	}

	[Fact]
	public void DisguisesToggleReplaceTheirCategoryAndStack()
	{
		// With no picture yet, tapping a disguise places nothing. The rows appear in this order.
		Run("load 04 PhotoCreation", "tap Top Hat");
		Assert.False(Shown("Top Hat(Clone)"));
		Assert.Equal(new[] { "Glasses", "Top Hat", "Cowboy Hat", "Moustache" }, All("DisguiseRow(Clone)").Select(r => r.GetComponent<DisguiseSelectButton>().label.Text));

		Pick(400, 300);
		Run("tap Close");
		Assert.False(Shown("Instructions"));
		Run("tap Top Hat");
		Transform hat = Disguise("Top Hat");
		// A placed disguise hangs under PhotoMarker, and the selection box takes a size of
		// 210x130. Tapping the same row again removes it.
		Assert.Equal("PhotoMarker", hat.parent.name);
		Assert.Equal(new Vector2(210, 130), Get<YGSprite>("SelectionBox").size);
		Run("tap Top Hat");
		Assert.False(Shown("Top Hat(Clone)"));

		// The cowboy hat replaces the top hat and takes over its pose. The 60,50 pixel drag
		// becomes 0.6,0.5 world units from (2, 0.5), which gives (2.6, 1), with the 30-degree
		// twist.
		Run("tap Top Hat", "twist 30", "drag 840 450 900 500", "tap Cowboy Hat");
		Assert.False(Shown("Top Hat(Clone)"));
		Transform cowboy = Disguise("Cowboy Hat");
		Assert.Equal(new Vector3(2.6f, 1, -0.1f), cowboy.position);
		Near(30, cowboy.rotation.eulerAngles.z);
		Assert.Equal(cowboy.position, Find("SelectionBox").transform.position);

		Run("tap Glasses", "tap Moustache");
		// Disguises from different rows stay on together.
		Assert.True(Shown("Cowboy Hat(Clone)") && Shown("Glasses(Clone)") && Shown("Moustache(Clone)"));
		Assert.DoesNotContain("[error]", Output());
	}

	[Fact]
	public void GesturesWorkOnTheSelectedDisguise()
	{
		Run("load 04 PhotoCreation");
		Pick(400, 300);
		// A touch away from every disguise clears the selection. The finger marker goes to that
		// point: (100-840)/100+2 = -5.4 and (700-450)/100+0.5 = 3, at z -2.
		Run("tap Glasses", "touch 100 700");
		Assert.False(Shown("SelectionBox"));
		Assert.Equal(new Vector3(-5.4f, 3, -2), Find("Finger").transform.position);

		// With nothing selected, a drag leaves the glasses at the marker.
		Run("drag 850 450 950 450");
		Transform glasses = Disguise("Glasses");
		Assert.Equal(new Vector3(2, 0.5f, -0.1f), glasses.position);
		// After the glasses are touched, the drag that starts on them moves them by (1, -1), and
		// the later drag from 100,100 leaves them where they are.
		Run("touch 850 450");
		Assert.True(Shown("SelectionBox"));
		Run("drag 850 450 950 350", "drag 100 100 300 300");
		Assert.Equal(new Vector3(3, -0.5f, -0.1f), glasses.position);

		// Pinching 100 grows the scale from 1 to 1.5. Large pinches stop at 2 and at 0.25.
		Run("pinch 100");
		Near(1.5f, glasses.localScale.x);
		Run("pinch 1000");
		Near(2, glasses.localScale.x);
		Run("pinch -1000");
		Near(0.25f, glasses.localScale.x);
		// A twist of -20 reads as 340 in Euler angles. Twisting after selecting the moustache
		// turns only the moustache.
		Run("twist -20");
		Near(340, glasses.rotation.eulerAngles.z);
		Run("tap Moustache", "twist 15");
		Near(15, Disguise("Moustache").rotation.eulerAngles.z);
		Near(340, glasses.rotation.eulerAngles.z);
	}

	[Fact]
	public void RotateTurnsThePhotoAndDoneTakesTheSnapshot()
	{
		Run("load 04 PhotoCreation");
		Pick(400, 300);
		// While the turn animates, Rotate is hidden. After 70 frames Rotate is back and the marker
		// is at 270 degrees.
		Find("Rotate").GetComponent<TapButton>().TapEvent.FireEvent();
		App.Frames(30);
		Assert.False(Shown("Rotate"));
		App.Frames(40);
		Assert.True(Shown("Rotate"));
		Near(270, Find("Marker").transform.rotation.eulerAngles.z);

		Run("tap Done");
		// Done stores a 512x512 snapshot under photoTexture, with the camera at orthographic size
		// 2.56, which is half of 512 pixels at 100 per unit. It then requests the next level,
		// which this build lacks.
		Texture2D snapshot = (Texture2D)Mule.Get("photoTexture", null);
		Assert.Equal(512, snapshot.width);
		Assert.Equal(512, snapshot.height);
		Assert.Equal(2.56f, Get<Camera>("PhotoManager").orthographicSize);
		Assert.Contains("Level '05 CreateID' is not in this build", Output());
	}
}
