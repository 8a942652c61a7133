// Issue 5: choosing a template and entering the card's data.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class TemplateAndDataTests : AppTest
{

	[Fact]
	public void TheListShowsTemplatesInNameOrderAndOkayCarriesTheChoice()
	{
		Run("load 02 TemplateSelection");
		// Template rows are listed by title in name order, 1.16 units apart.
		GameObject[] rows = All("TemplateRow(Clone)");
		Assert.Equal(new[] { "Agent ID", "Visitor Pass" }, rows.Select(r => r.GetComponent<TemplateSelectButton>().label.Text));
		Near(1.16f, rows[0].transform.position.y - rows[1].transform.position.y);
		Transform preview = Find("Agent(Clone)").transform;
		// The Agent preview is a 1344x600 sprite shown at local scale 0.6.
		Assert.Equal(new Vector2(1344, 600), preview.GetComponent<YGSprite>().size);
		Near(0.6f, preview.localScale.x);
		Assert.True(Shown("Okay"));

		Run("tap Visitor Pass");
		Assert.False(Shown("Agent(Clone)"));
		// The Visitor preview replaces it, scaled to 672/960 x 1.2, which is 0.84.
		Near(672 / 960f * 1.2f, Find("Visitor(Clone)").transform.localScale.x);
		Vector3 at = Find("Visitor(Clone)").transform.position;

		Run("tap Okay");
		// Okay stores the chosen template under selectedTemplate. It keeps the preview at the same
		// world point under TemplateMarker and lists that template's fields as rows.
		Assert.Equal("Visitor Pass", ((IDTemplate)Mule.Get("selectedTemplate", null)).title);
		Transform carried = Find("Visitor(Clone)").transform;
		Assert.Equal("TemplateMarker", carried.parent.name);
		Assert.Equal(at, carried.position);
		Assert.Equal(new[] { "First Name", "Last Name", "Address", "Expires" }, All("FieldRow(Clone)").Select(r => r.GetComponent<DataEntryButton>().title.Text));
	}

	[Fact]
	public void TheBarcodeIsNewEachTimeTheTemplateIsShown()
	{
		Run("load 02 TemplateSelection");
		// The barcode is regenerated each time the template is shown. It takes the form of hex
		// groups of 8, 4 and 2.
		string first = Get<YGTextSprite>("barcode").Text;
		Run("tap Agent ID");
		string second = Get<YGTextSprite>("barcode").Text;
		Assert.Matches("^[0-9A-F]{8}-[0-9A-F]{4}-[0-9A-F]{2}$", second);
		Assert.NotEqual(first, second);
	}

	DataEntryButton Row(string title)
	{
		return All("FieldRow(Clone)").Select(r => r.GetComponent<DataEntryButton>()).Single(b => b.title.Text == title);
	}

	[Fact]
	public void TypedDataIsCutToTheLimitShownOnTheCardAndSaved()
	{
		Run("load 02 TemplateSelection", "tap Okay");
		Assert.Equal(8, All("FieldRow(Clone)").Length);
		Assert.Equal("SMITH", Row("Last Name").data.Text);
		// Expires defaults to 1826 days from today and is shown both in its row and on the card.
		string expires = DateTime.Now.AddDays(1826).ToString("MM-dd-yyyy");
		Assert.Equal(expires, Row("Expires").data.Text);
		Assert.Equal(expires, Get<YGTextSprite>("expirationDate").Text);

		Run("tap First Name");
		// Tapping a field opens the keyboard with the field's text. A second tap on the same field
		// reuses the same keyboard.
		TouchScreenKeyboard keyboard = Engine.Keyboard;
		Assert.Equal("JOHN", keyboard.text);
		Run("tap First Name");
		Assert.Same(keyboard, Engine.Keyboard);
		// Typed text is cut to ten characters, both in the row and on the card.
		Run("type ABCDEFGHIJKL");
		Assert.Equal("ABCDEFGHIJ", Row("First Name").data.Text);
		Assert.Equal("ABCDEFGHIJ", Get<YGTextSprite>("firstName").Text);
		Assert.False(Shown("Instructions"));

		Run("tap Done");
		// Done puts the entries under userData, writes them to userdata.plist and moves on to the
		// photo step.
		Dictionary<string, object> data = (Dictionary<string, object>)Mule.Get("userData", null);
		Assert.Equal("ABCDEFGHIJ", data["firstName"]);
		Assert.Contains("<key>firstName</key>", File.ReadAllText(Path.Combine(Dir, "data", "userdata.plist")));
		Assert.True(Shown("Choose Photo"));

		// A new Session reads the saved entries back, so another template starts with the same
		// data.
		App = new Session(Dir);
		Run("load 02 TemplateSelection", "tap Visitor Pass", "tap Okay");
		Assert.Equal("ABCDEFGHIJ", Row("First Name").data.Text);
		Assert.Equal("ABCDEFGHIJ", Get<YGTextSprite>("firstName").Text);
		Assert.Equal("1 MAIN ST", Row("Address").data.Text);
		Run("tap Close");
		Assert.False(Shown("Instructions"));
		Run("tap Address", "type 2 HIGH ST");
		Assert.Equal("2 HIGH ST", Row("Address").data.Text);
		Assert.DoesNotContain("[error]", Output());
	}
}
