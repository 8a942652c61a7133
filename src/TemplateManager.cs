/*
 * Builds the template picker. Once the scroll list is ready, AddButtons makes one thumbnail button
 * for each template prefab under Resources/Templates, in name order, and selects the first.
 * SetSelected swaps in a scaled preview and shows the okay button. Okay stores the choice in Mule,
 * moves the preview under Mule.Transform, and loads the data-entry level.
 */
using UnityEngine;
using System.Collections.Generic;
	
public class TemplateManager : MonoBehaviour {

	const int SPACER = 16;
	public GameObject thumbnailButton;
	public ScrollList scrollList;
	public Transform marker;
	public Transform templateMarker;
	public TapButton okayButton;
	
	private IDTemplate template;
	private GameObject previewTemplate;
	
	void Start()
	{
		scrollList.ReadyEvent.AddListener(AddButtons);
		okayButton.TapEvent.AddListener(Okay);
		
		// The okay button stays hidden until SetSelected shows it.
		if(template == null)
		{
			okayButton.gameObject.SetActiveRecursively(false);
			return;
		}
	}
	void AddButtons() 
	{
		List<Object> templates = new List<Object>(Resources.LoadAll("Templates", typeof(GameObject)));
		templates.SortByName();
		
		List<IDTemplate> templateComponents = new List<IDTemplate>(templates.Count);
		
		int i = 0;
		marker = scrollList.Marker;
		foreach(Object o in templates)
		{
			IDTemplate instanceComponent = ((GameObject)o).GetComponent<IDTemplate>();
			
			templateComponents.Add(instanceComponent);
			
			GameObject instance = (GameObject)Instantiate(thumbnailButton);
			YGSprite instanceSprite = instance.GetComponent<YGSprite>();
			
			instance.transform.parent = marker;
			Vector3 markerPosition = marker.position;
			// Buttons are stacked downward; a 100-high sprite puts each button (100+16)*0.01 =
			// 1.16 units below the one before it.
			markerPosition.y -= (instanceSprite.size.y + SPACER) * i * 0.01f;
			
			instance.transform.position = markerPosition;
			
			TemplateSelectButton selectButton = instance.GetComponent<TemplateSelectButton>();
			selectButton.label.Text = instanceComponent.title;
			
			selectButton.template = instanceComponent;
			
			i++;
		}
		
		// The colliders are re-registered after every button is placed, so all of them are in
		// place for the scroll list.
		scrollList.ReregisterColliders(marker.gameObject);
		
		GUIView.GetParentView(transform).RefreshEvent += scrollList.ResetScroll;
		
		// When no templates load, nothing is selected and the okay button stays hidden.
		if(templateComponents.Count > 0) SetSelected(templateComponents[0]);
	}
	
	public void SetSelected(IDTemplate selected)
	{
		template = selected;
		
		// Only one preview exists at a time.
		if(previewTemplate != null) Destroy(previewTemplate);
		
		previewTemplate = (GameObject)Instantiate(selected.gameObject);
		previewTemplate.GetComponent<IDTemplate>().Load();
		previewTemplate.transform.parent = templateMarker;
		previewTemplate.transform.position = templateMarker.position;
		
		YGSprite previewSprite = previewTemplate.GetComponent<YGSprite>();
		// An oversized preview is scaled by its longer side, with an extra 1.2 factor; 1344x800
		// gives 672/1344 = 0.5, so the final scale is 0.6.
		if(previewSprite.size.x > 672f || previewSprite.size.y > 480f)
		{
			float scale = 0;
			if(previewSprite.size.x > previewSprite.size.y)
			{
				scale = 672f / previewSprite.size.x;
			}
			else
			{
				scale = 480f / previewSprite.size.y;
			}
			
			previewTemplate.transform.localScale = new Vector3(scale, scale, scale) * 1.2f;
		}
		
		okayButton.gameObject.SetActiveRecursively(true);
	}
	
	void Okay()
	{
		Beeper.Beep();
		Mule.Set("selectedTemplate", template);

		// The preview is moved under Mule's transform before the level load.
		previewTemplate.transform.parent = Mule.Transform;
		Application.LoadLevel("03 DataEntry");
	}
	
}
