// Issue 7: the ID library: the list with thumbnails, opening, deleting and saving a card.
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class LibraryTests : AppTest
{
	/// <summary>
	/// The cards folder sits under data/UserData/IDPhotos in the test folder. Images written here
	/// become the library's rows.
	/// </summary>
	string Cards { get { return Path.Combine(Dir, "data", "UserData", "IDPhotos"); } }

	static LibrarySelectButton[] Rows()
	{
		// The rows are the active clones of the row prefab, and each one carries a
		// LibrarySelectButton.
		return All("LibraryRow(Clone)").Select(r => r.GetComponent<LibrarySelectButton>()).ToArray();
	}

	void Open(string file)
	{
		// Finds the one row whose file name matches and fires its tap directly. It then advances
		// 120 frames before the checks that follow.
		Rows().Single(r => Path.GetFileName(r.filename) == file).GetComponent<TapButton>().TapEvent.FireEvent();
		App.Frames(120);
	}

	[Fact]
	public void TheListShowsEachCardWithItsDateAndThumbnail()
	{
		Png(Cards, "a.png", 1344, 960);
		Png(Cards, "b.png", 400, 300);
		Png(Cards, "c.png", 300, 600);
		Png(Cards, "d.png", 600, 500);
		Run("load 06 Library");
		LibrarySelectButton[] rows = Rows();
		Assert.Equal(4, rows.Length);
		// Adjacent rows sit 1.16 world units apart vertically, in descending y order.
		Near(1.16f, rows[0].transform.position.y - rows[1].transform.position.y);
		Near(1.16f, rows[1].transform.position.y - rows[2].transform.position.y);
		foreach (LibrarySelectButton row in rows)
		{
			// Each label shows the file's creation time as month-day-year, then a line break, then
			// the 24-hour time.
			Assert.Equal(File.GetCreationTime(row.filename).ToLocalTime().ToString("MM-dd-yyyy\nHH:mm"), row.label.Text);
		}
		string thumbs = Path.Combine(Dir, "cache", "UserData", "IDThumbs");
		// Thumbnails keep their aspect ratio within 100 pixels: 400x300 becomes 100x75, and
		// 300x600 becomes 50x100. The row's thumbnail sprite uses the thumbnail's size.
		Assert.Equal(new Vector2(100, 75), Size(Path.Combine(thumbs, "b.png")));
		Assert.Equal(new Vector2(50, 100), Size(Path.Combine(thumbs, "c.png")));
		Assert.Equal(new Vector2(100, 75), rows.Single(r => r.filename.EndsWith("b.png")).thumbnailPic.size);
		// The original card keeps its full size after its thumbnail is made.
		Assert.Equal(new Vector2(1344, 960), Size(Path.Combine(Cards, "a.png")));
		Assert.False(Shown("Delete") || Shown("Save"));

		Open("a.png");
		// An opened card is fitted to a height of 480. 1344x960 scales by 0.5 to 672x480, 300x600
		// scales by 0.8 to 240x480, and 600x500 scales by 0.96 to 576x480.
		Assert.Equal(new Vector2(672, 480), Find("Photo(Clone)").GetComponent<YGSprite>().size);
		Assert.Equal(Find("TemplateMarker").transform.position, Find("Photo(Clone)").transform.position);
		Assert.True(Shown("Delete") && Shown("Save"));
		Open("c.png");
		Assert.Equal(new Vector2(240, 480), Find("Photo(Clone)").GetComponent<YGSprite>().size);
		Open("d.png");
		Assert.Equal(new Vector2(576, 480), Find("Photo(Clone)").GetComponent<YGSprite>().size);
	}

	[Fact]
	public void DeleteAsksThenRemovesTheCard()
	{
		Png(Cards, "a.png", 400, 300);
		Png(Cards, "b.png", 400, 300);
		Run("load 06 Library");
		Open("a.png");
		// The confirmation hides Delete and Save. Answering No brings them back and leaves the
		// file in place.
		Run("tap Delete");
		Assert.True(Shown("Confirm Delete"));
		Assert.False(Shown("Delete") || Shown("Save"));
		Run("tap No");
		Assert.False(Shown("Confirm Delete"));
		Assert.True(Shown("Delete") && Shown("Save"));

		// Answering Yes deletes the file, clears the photo and both buttons, and rebuilds the list
		// from the cards that remain.
		Run("tap Delete", "tap Yes");
		Assert.False(File.Exists(Path.Combine(Cards, "a.png")));
		Assert.False(Shown("Confirm Delete") || Shown("Photo(Clone)") || Shown("Delete") || Shown("Save"));
		Assert.Equal(new[] { "b.png" }, Rows().Select(r => Path.GetFileName(r.filename)));
	}

	[Fact]
	public void SaveCopiesTheCardIntoTheGallery()
	{
		Png(Cards, "a.png", 400, 300);
		Run("load 06 Library");
		Open("a.png");
		// Discards earlier output, so the next Output call holds only the save's messages.
		Output();
		Run("tap Save");
		// Carriage returns are stripped, so the check matches either newline style.
		Assert.Contains("[progress] Saving...\n[progress] closed", Output().Replace("\r", ""));
		string saved = Directory.GetFiles(Path.Combine(Dir, "Gallery")).Single();
		// The gallery copy's name ends in _ID_, then digit groups for the date and time, then
		// .png. The copy keeps the card's 400x300 size.
		Assert.Matches(@"_ID_\d\d-\d\d-\d{4}-\d\d-\d\d-\d\d\.png$", saved);
		Assert.Equal(new Vector2(400, 300), Size(saved));
		Assert.True(Shown("Saved"));
		Assert.False(Shown("Delete") || Shown("Save"));
		Run("tap OK");
		Assert.False(Shown("Saved"));
		Assert.True(Shown("Delete") && Shown("Save"));
	}

	[Fact]
	public void AnEmptyFolderGivesAnEmptyList()
	{
		Run("load 06 Library");
		Assert.Empty(Rows());
		// Loading with no cards still creates the cards folder and prints no error.
		Assert.True(Directory.Exists(Cards));
		Assert.DoesNotContain("[error]", Output());
	}
}
