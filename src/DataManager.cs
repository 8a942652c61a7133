using UnityEngine;
using System.Collections.Generic;
using System;
using System.IO;
using PlistCS;

public class DataManager : MonoBehaviour {
	public GameObject dataField;
	public TapButton done;
	Transform marker;
	public Transform templateMarker;
	public ScrollList scrollList;
	public DialogBox instructions;
	
	/// <summary>
	/// The gap between field buttons in sprite pixels. Like the sprite size, it is scaled by 0.01
	/// to world units.
	/// </summary>
	const int SPACER = 8;
	
	List<DataEntryButton> currentData = new List<DataEntryButton>();

	Dictionary<string, object> userData = new Dictionary<string, object>();
	string userPlistPath;

	IDTemplate templateInstance;

	void Awake () {
		Resources.UnloadUnusedAssets();
		
		// Set up the save path for this app. The user data
		// is stored as a plist.
		userPlistPath = Path.Combine(Application.persistentDataPath, "userdata.plist");
		Debug.Log("datapath: "+userPlistPath);

		// If the file exists, read it in and start with the previous values
		if (File.Exists(userPlistPath))
		{
			// Replaces the empty dictionary outright. The file must hold a dictionary at its root,
			// or the cast throws.
			userData = (Dictionary<string, object>) Plist.readPlist(userPlistPath);
		}
		
		// Updating the expiration date stored here automatically updates
		// anywhere on any of the templates that display it as a field
		TimeSpan timeFromNow = new TimeSpan(1826,0,0,0);
		// 1826 days is five years counting one leap day. The date is recomputed on every load and
		// overwrites any saved value.
		DateTime expires = System.DateTime.Now + timeFromNow;
		userData["expirationDate"] = expires.ToString("MM-dd-yyyy");
		
		// Set the active template in the display area
		Transform mule = Mule.Transform;
		
		// Move the instance to the template marker
		if (mule.childCount > 0)
		{
			// Only the first child of the Mule is taken as the displayed template instance.
			Transform child = mule.GetChild(0);
			child.parent = templateMarker;
			templateInstance = child.GetComponent<IDTemplate>();
		}
	}
	
	void Start () {
		// When done editing fields for the template, save and move on
		done.TapEvent.AddListener(Done);

		// The scrollList can add buttons upon ready
		scrollList.ReadyEvent.AddListener(AddButtons);
	}
	
	void AddButtons()
	{
		marker = scrollList.Marker;
		// The field list comes from this Mule entry, separate from the instance moved in Awake.
		IDTemplate template = (IDTemplate) Mule.Get("selectedTemplate", null);
		if (template == null)
		{
			Debug.LogError("No template selected");
			return;
		}
		
		int i = 0;
		foreach(DataField field in template.fields)
		{
			GameObject instance = (GameObject) Instantiate(dataField);
			
			DataEntryButton button = instance.GetComponent<DataEntryButton>();
			button.parent = this;
			button.dataField = field;
			
			// When editing a field, the instructions need to go away
			TapButton tap = instance.GetComponent<TapButton>();
			tap.TapEvent.AddListener(delegate { if (instructions != null) instructions.SetVisible(false); });
			currentData.Add(button);
			
			YGSprite sprite = instance.GetComponent<YGSprite>();
			instance.transform.parent = marker;
			
			Vector3 pos = marker.position;
			// Each button sits one sprite height plus SPACER below the last. With a height of 100,
			// the third (i = 2) is 2.16 units down.
			pos.y -= (sprite.size.y + SPACER)*i*0.01f;
			instance.transform.position = pos;
			
			button.title.Text = field.title;
			
			string fieldName = field.label.name;
			button.fieldName = fieldName;
			// Saved values win over the template's label text. Defaults are added so they get
			// saved too.
			if (userData.ContainsKey(fieldName))
			{
				button.data.Text = (string) userData[fieldName];
			}
			else
			{
				button.data.Text = field.label.Text;
				userData.Add (fieldName, field.label.Text);
			}
			
			i++;
		}

		// Colliders are registered only after every button is parented under the marker.
		scrollList.ReregisterColliders(marker.gameObject);

		// When the view is refreshed, reset the scroll
		GUIView view = GUIView.GetParentView(transform);
		view.RefreshEvent += scrollList.ResetScroll;

		UpdateTemplate();
	}

	void UpdateTemplate()
	{
		if(templateInstance == null)
		{
			Debug.Log("template is null");
			return;
		}

		templateInstance.Display(userData);
	}

	public void SetData(string key, string value)
	{
		userData[key] = value;
		UpdateTemplate();
	}
	
	void Done()
	{
		Beeper.Beep();
		
		foreach(DataEntryButton button in currentData)
		{
			// The on-screen text is copied back so the saved file matches what is shown.
			userData[button.fieldName] = button.data.Text;
		}

		// Written before the scene change so the values are there on the next launch.
		Plist.writeXml(userData, userPlistPath);
		
		Mule.Set("userData", userData);
		Application.LoadLevel("04 PhotoCreation");
	}
}
