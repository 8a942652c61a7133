/*
 * Button that, when tapped, beeps and asks the scene's PhotoManager to create the disguise
 * assigned to it.
 */
using UnityEngine;

public class DisguiseSelectButton : MonoBehaviour {
	const string THUMBNAIL_SUFFIX = "";

	const int ATLAS_INDEX = 2;
	
	public YGAtlasSprite image;
	public YGTextSprite label;
	/// <summary>
	/// This field isn't serialized, so it must be assigned from code before the button is tapped.
	/// </summary>
	[System.NonSerialized]
	public Disguise disguise;

	private TapButton button;
	
	private PhotoManager photoManager;

	void Awake()
	{
		button = GetComponent<TapButton>();
		button.TapEvent.AddListener(SelectDisguise);
	}

	void SelectDisguise()
	{
		// The PhotoManager is searched for on the first tap and then cached.
		if (photoManager == null)
		{
			photoManager = (PhotoManager) FindObjectOfType(typeof(PhotoManager));
		}
		
		Beeper.Beep();
		
		photoManager.CreateSelected(disguise);
	}

}
