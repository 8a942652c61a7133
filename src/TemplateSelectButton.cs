/*
 * Sends a thumbnail's template to the TemplateManager when the button is tapped.
 * TemplateManager.AddButtons sets the template field at runtime.
 */
using UnityEngine;

public class TemplateSelectButton : MonoBehaviour {

	const string THUMBNAIL_SUFFIX = "_sm.png";
	
	const int ATLAS_INDEX = 2;
	
	public YGAtlasSprite image;
	public YGTextSprite label;
	[System.NonSerialized]
	public IDTemplate template;
	
	private TapButton button;
	private TemplateManager templateManager;

	void Awake()
	{
		button = GetComponent<TapButton>();
		button.TapEvent.AddListener(SelectTemplate);
	}
	
	void SelectTemplate()
	{
		
		// The manager is found by a scene search on the first tap and cached for later taps.
		if(templateManager == null) {
			templateManager = (TemplateManager)GameObject.FindObjectOfType(typeof(TemplateManager));
		}
		
		Beeper.Beep();
		templateManager.SetSelected(template);
	}
}
