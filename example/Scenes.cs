// The level builders: each makes its scene's objects and wires the scripts' fields as the level holds them.
// "05 CreateID" has no script in src/ and is not built.
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Each builder is stored in Engine.Levels under the exact name that Application.LoadLevel is
/// called with, including names typed after the "load" command.
/// </summary>
public static class Scenes
{
	public static void Register()
	{
		Engine.Levels["01 MainMenu"] = MainMenu;
		Engine.Levels["02 TemplateSelection"] = TemplateSelection;
		Engine.Levels["03 DataEntry"] = DataEntry;
		Engine.Levels["04 PhotoCreation"] = PhotoCreation;
		Engine.Levels["06 Library"] = Library;
	}

	/// <summary>
	/// The template marker is placed at this same spot in TemplateSelection, DataEntry and Library,
	/// and the Library dialogs also use TemplateX, so changing either constant moves all of them
	/// together.
	/// </summary>
	const float TemplateX = 2.5f, TemplateY = 0.5f;

	static void MainMenu()
	{
		Transform view = Make.View();
		view.gameObject.AddComponent<MainMenuPrep>();
		// The background is 1024 by 768 pixels, and ScreenScale is attached to it.
		Make.Sprite<YGSprite>("Background", view, 0, 0, 1024, 768).gameObject.AddComponent<ScreenScale>();
		Transform logo = Make.Sprite<YGSprite>("Logo", view, 0, 2.6f, 600, 200).transform;
		logo.gameObject.AddComponent<TBTap>();
		logo.gameObject.AddComponent<TBLongPress>();
		ScreenSizeScaler scaler = Make.Sprite<YGSprite>("Title", view, 0, 1.6f, 500, 80).gameObject.AddComponent<ScreenSizeScaler>();
		// Entries are listed in ascending screen height: 480, 800, 1200.
		scaler.scaleRate = new List<ScaleRate> {
			new ScaleRate { screenHeight = 480, scale = 0.5f },
			new ScaleRate { screenHeight = 800, scale = 0.8f },
			new ScaleRate { screenHeight = 1200, scale = 1f } };
		Make.Sprite<YGSprite>("Spinner", view, 5.8f, -3.4f, 64, 64).gameObject.AddComponent<SpinnerControl>();

		Transform menu = Make.Node("Menu", view, 0, 0).transform;
		// These two are plain texts with no TapButton; they start at x 10, far to the right of
		// centre, and are handed to ButtonIntro instead.
		YGSprite create = Make.Text("Create ID", menu, 10, 0.4f, "Create ID");
		YGSprite library = Make.Text("My IDs", menu, 10, -0.6f, "My IDs");
		URLLoad link = Make.Button("Visit Our Site", menu, -4.5f, -3.4f).gameObject.AddComponent<URLLoad>();
		link.URL = "http://localhost/";
		// Resources.Load returns the shared prefab object, so this link uses the root-level
		// Confirm dialog rather than one built inside this view.
		link.confirmDialog = ((GameObject)Resources.Load("Dialogs/Confirm")).GetComponent<DialogBox>();
		ButtonIntro intro = Make.Node("ButtonIntro", view, 3, 0).AddComponent<ButtonIntro>();
		intro.buttons = new[] { create, library };

		Transform notice = Make.Sprite<YGSprite>("Notice", view, -4, 3.2f, 420, 120).transform;
		// The hint's own text is empty; CrossPlatformText is given only the Android wording.
		Make.Text("Hint", notice, 0, 0.2f, "").gameObject.AddComponent<CrossPlatformText>().androidText = "Press back to leave";
		Make.Button("Close", notice, 0, -0.3f).gameObject.AddComponent<DestroyDialog>();

		// The backdrop covers 1280 by 800 pixels but starts fully transparent; LogoIntro is given
		// the button intro, the logo and a one-button EULA dialog, whose single button lands at x
		// 0.
		LogoIntro logoIntro = Make.Sprite<YGSprite>("Backdrop", view, 0, 0, 1280, 800).gameObject.AddComponent<LogoIntro>();
		logoIntro.GetComponent<YGSprite>().alpha = 0;
		logoIntro.buttons = intro;
		logoIntro.logo = logo;
		logoIntro.eula = Make.Dialog("EULA", view, 0, 0, "Do you accept the licence agreement?", "Accept");
	}

	static void TemplateSelection()
	{
		Transform view = Make.View();
		TemplateManager manager = Make.Node("TemplateManager", view, 0, 0).AddComponent<TemplateManager>();
		manager.thumbnailButton = (GameObject)Resources.Load("Rows/TemplateRow");
		// The list is anchored at (-4.8, -3) and is 320 by 500 pixels, so Make.List puts its bar
		// at x = -4.8 + 3.2 + 0.2 = -1.4 and y = -3 + 2.5 = -0.5.
		manager.scrollList = Make.List("TemplateList", view, -4.8f, -3, 320, 500);
		manager.templateMarker = Make.Node("TemplateMarker", view, TemplateX, TemplateY).transform;
		manager.okayButton = Make.Button("Okay", view, 4.5f, -3.4f);
	}

	static void DataEntry()
	{
		Transform view = Make.View();
		DataManager manager = Make.Node("DataManager", view, 0, 0).AddComponent<DataManager>();
		manager.dataField = (GameObject)Resources.Load("Rows/FieldRow");
		manager.done = Make.Button("Done", view, 4.5f, -3.4f);
		manager.templateMarker = Make.Node("TemplateMarker", view, TemplateX, TemplateY).transform;
		manager.scrollList = Make.List("FieldList", view, -4.8f, -3, 320, 500);
		// With no button names, Make.Dialog builds no buttons; the close button is added
		// afterwards, 0.8 units below the dialog's centre.
		manager.instructions = Make.Dialog("Instructions", view, TemplateX, -2.5f, "Tap a field to change it");
		manager.instructions.closeButton = Make.Button("Close", manager.instructions.transform, 0, -0.8f);
	}

	static void PhotoCreation()
	{
		Transform view = Make.View();
		GameObject booth = Make.Node("PhotoManager", view, 0, 0);
		// The manager's node carries its own Camera, in addition to the one Make.View creates.
		booth.AddComponent<Camera>();
		PhotoManager manager = booth.AddComponent<PhotoManager>();
		manager.photo = (GameObject)Resources.Load("Photo");
		manager.takePhoto = Make.Button("Take Photo", view, -1, -3.4f);
		manager.choosePhoto = Make.Button("Choose Photo", view, 1.6f, -3.4f);
		manager.done = Make.Button("Done", view, 4.5f, -3.4f);
		manager.rotate = Make.Button("Rotate", view, 4.5f, 3.4f);
		manager.instructions = Make.Dialog("Instructions", view, 2, -2.4f, "Pick a disguise, then drag, pinch or twist it");
		manager.instructions.closeButton = Make.Button("Close", manager.instructions.transform, 0, -0.8f);
		manager.marker = Make.Node("Marker", view, 2, 0.5f).transform;
		manager.scrollList = Make.List("DisguiseList", view, -4.8f, -3, 320, 500);
		manager.disguiseButtonPrefab = (GameObject)Resources.Load("Rows/DisguiseRow");
		// The selection box starts at zero size, and its depth is set afterwards because
		// Make.Sprite always places at z 0.
		manager.selectionBox = Make.Sprite<YGSprite>("SelectionBox", view, 0, 0, 0, 0).gameObject.AddComponent<SelectionBox>();
		manager.selectionBox.transform.localPosition = new Vector3(0, 0, -0.5f);
		manager.windowIntro = Make.Node("WindowIntro", view, 0, 0).AddComponent<WindowIntro>();
		// Only the instructions dialog is given to WindowIntro.
		manager.windowIntro.windows = new[] { manager.instructions.gameObject };
		// At z -2, the finger sprite sits in front of the dialogs, which are at z -1.
		Make.Sprite<YGSprite>("Finger", view, 0, 0, 40, 40).gameObject.AddComponent<MoveToFinger>().transform.localPosition = new Vector3(0, 0, -2);
	}

	static void Library()
	{
		Transform view = Make.View();
		Librarian librarian = Make.Node("Librarian", view, 0, 0).AddComponent<Librarian>();
		librarian.libraryButton = (GameObject)Resources.Load("Rows/LibraryRow");
		// With two buttons, Make.Dialog spaces them at x = (i - 0.5) × 2.6, which gives -1.3 and
		// 1.3 from the dialog's centre.
		librarian.deleteDialog = Make.Dialog("Confirm Delete", view, TemplateX, 0, "Delete this ID?", "Yes", "No");
		librarian.savedDialog = Make.Dialog("Saved", view, TemplateX, 0, "Saved to your gallery", "OK");
		librarian.scrollList = Make.List("LibraryList", view, -4.8f, -3, 320, 500);
		librarian.templateMarker = Make.Node("TemplateMarker", view, TemplateX, TemplateY).transform;
		librarian.deleteButton = Make.Button("Delete", view, 1.5f, -3.4f);
		librarian.saveButton = Make.Button("Save", view, 4.5f, -3.4f);
		// The same Photo prefab is loaded in PhotoCreation.
		librarian.photoPrefab = (GameObject)Resources.Load("Photo");
	}
}
