// The assets the levels load (Resources): ID templates and their art, disguises, and the row, dialog
// and photo prefabs. Art is blank: textures and sprites carry sizes only.
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Import fills Resources under the path strings that the Scenes builders later pass to
/// Resources.Load, so renaming a key here means renaming it at every place it is loaded.
/// </summary>
public static class Assets
{
	public static void Import()
	{
		// These sizes become the card size once IDTemplate.Load reads the texture named by a
		// template's artPath; for example, the agent card becomes 1344 by 600.
		Resources.Add("Art/Agent", new Texture2D(1344, 600));
		Resources.Add("Art/Visitor", new Texture2D(960, 640));
		// Each field's key becomes its label's object name, which IDTemplate.Display looks up in
		// the data dictionary; the given text is what the card shows when no data arrives for that
		// key.
		Resources.Add("Templates/Agent", Template("Agent", "Agent ID", "Art/Agent",
			Field("firstName", "First Name", "JOHN", 10), Field("secondName", "Last Name", "SMITH", 12),
			Field("height", "Height", "5'10\"", 6), Field("weight", "Weight", "160 LB", 6),
			Field("eyeColor", "Eye Color", "BROWN", 8), Field("dateOfBirth", "Date of Birth", "01-01-1980", 10),
			Field("expirationDate", "Expires", "01-01-2030", 10), Field("idNumber", "ID Number", "007", 9)));
		Resources.Add("Templates/Visitor", Template("Visitor", "Visitor Pass", "Art/Visitor",
			Field("firstName", "First Name", "JANE", 10), Field("secondName", "Last Name", "DOE", 12),
			Field("address", "Address", "1 MAIN ST", 20), Field("expirationDate", "Expires", "01-01-2030", 10)));

		// The global:: prefix is needed because inside this class the name Disguise refers to the
		// helper method below, not to the Disguise type.
		Resources.Add("Disguises/Hat1", Disguise("Top Hat", global::Disguise.CATEGORY.HAT, 200, 120));
		Resources.Add("Disguises/Hat2", Disguise("Cowboy Hat", global::Disguise.CATEGORY.HAT, 260, 110));
		Resources.Add("Disguises/Glasses", Disguise("Glasses", global::Disguise.CATEGORY.GLASSES, 200, 60));
		Resources.Add("Disguises/Moustache", Disguise("Moustache", global::Disguise.CATEGORY.MOUSTACHE, 160, 50));

		// The row variable is reused for each prefab, so each row must be added to Resources
		// before the variable is reassigned.
		GameObject row = Row("TemplateRow");
		TemplateSelectButton template = row.AddComponent<TemplateSelectButton>();
		template.image = Image(row);
		template.label = Label(row);
		Resources.Add("Rows/TemplateRow", row);

		row = Row("FieldRow");
		DataEntryButton field = row.AddComponent<DataEntryButton>();
		// Title and data sit 0.2 world units above and below the row's centre.
		field.title = Make.Text("Title", row.transform, 0, 0.2f, "");
		field.data = Make.Text("Data", row.transform, 0, -0.2f, "");
		Resources.Add("Rows/FieldRow", row);

		row = Row("DisguiseRow");
		DisguiseSelectButton disguise = row.AddComponent<DisguiseSelectButton>();
		disguise.image = Image(row);
		disguise.label = Label(row);
		Resources.Add("Rows/DisguiseRow", row);

		row = Row("LibraryRow");
		LibrarySelectButton card = row.AddComponent<LibrarySelectButton>();
		card.label = Label(row);
		// The thumbnail is created with zero size and starts inactive; only the thumbnail's own
		// object is switched off, not the row.
		card.thumbnailPic = Make.Sprite<YGSprite>("Thumbnail", row.transform, -0.9f, 0, 0, 0);
		card.thumbnailPic.gameObject.active = false;
		Resources.Add("Rows/LibraryRow", row);

		// The dialog has no parent, so it sits at the root; MainMenu takes the DialogBox component
		// from this stored object.
		Resources.Add("Dialogs/Confirm", Make.Dialog("Confirm", null, 0, 0, "Open Browser?", "Visit Page", "Cancel").gameObject);

		YGSprite photo = Make.Sprite<YGSprite>("Photo", null, 0, 0, 0, 0);
		// The marker sits 0.1 units in front of the photo, toward the view camera at z -10.
		photo.gameObject.AddComponent<Photo>().marker = Make.Node("PhotoMarker", photo.transform, 0, 0, -0.1f).transform;
		Resources.Add("Photo", photo.gameObject);
	}

	/// <summary>
	/// Every row is a 280 by 100 pixel sprite carrying a TapButton, which the row's select
	/// component is added beside.
	/// </summary>
	static GameObject Row(string name)
	{
		GameObject row = Make.Sprite<YGSprite>(name, null, 0, 0, 280, 100).gameObject;
		row.AddComponent<TapButton>();
		return row;
	}

	static YGAtlasSprite Image(GameObject row) { return Make.Sprite<YGAtlasSprite>("Image", row.transform, -0.9f, 0, 80, 80); }
	static YGTextSprite Label(GameObject row) { return Make.Text("Label", row.transform, 0.4f, 0, ""); }

	/// <summary>
	/// The label is created without a parent; Template reparents it onto the card.
	/// </summary>
	static DataField Field(string key, string title, string text, int limit)
	{
		return new DataField { title = title, label = Make.Text(key, null, 0, 0, text), limit = limit };
	}

	/// <summary>A template whose labels are named after the UserData fields, and a barcode label.</summary>
	static GameObject Template(string name, string title, string art, params DataField[] fields)
	{
		// The sprite starts at zero size until IDTemplate.Load sizes it from the art.
		YGSprite sprite = Make.Sprite<YGSprite>(name, null, 0, 0, 0, 0);
		IDTemplate template = sprite.gameObject.AddComponent<IDTemplate>();
		template.title = title;
		template.artPath = art;
		template.fields = new List<DataField>(fields);
		// Labels stack downward in steps of half a unit; for example, the agent's eighth field (i
		// = 7) lands at y = 2 - 3.5 = -1.5.
		for (int i = 0; i < fields.Length; i++)
		{
			// The local position is set after reparenting so that it is measured from the card,
			// not from the root.
			fields[i].label.transform.parent = sprite.transform;
			fields[i].label.transform.localPosition = new Vector3(1, 2 - 0.5f * i, -0.1f);
		}
		Make.Text("barcode", sprite.transform, -1.5f, -2.2f, "").gameObject.AddComponent<BarcodeGenerator>();
		return sprite.gameObject;
	}

	static GameObject Disguise(string title, Disguise.CATEGORY category, float width, float height)
	{
		// The sprite's width and height are given in pixels, as in Make.Sprite.
		GameObject go = Make.Sprite<YGAtlasSprite>(title, null, 0, 0, width, height).gameObject;
		go.AddComponent<BoxCollider>();
		Disguise disguise = go.AddComponent<global::Disguise>();
		disguise.title = title;
		disguise.category = category;
		return go;
	}
}
