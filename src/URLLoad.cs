/*
 * Confirms before opening a link. A tap hides the parent object and places a confirmation dialog
 * under it. The dialog's first button opens URL in an Android web view and the second cancels.
 * Both buttons destroy the dialog and reactivate the parent.
 */
using UnityEngine;

public class URLLoad : MonoBehaviour
{
	const string YES 	= "Visit Page";
	const string NO 	= "Cancel";
	const string TITLE 	= "Open Browser?";
	const string MESSAGE = "We need to open your browser for you to view this link.";
	
	public string URL;
	
	private TapButton button;
	
	public DialogBox confirmDialog;
	
	private DialogBox confirmInstance;
	
	void Awake()
	{
		button = GetComponent<TapButton>();
		if(button == null)
		{
			Debug.LogError("no tapbutton component attached");
			// Without a TapButton, no listener is added and the component does nothing.
			return;
		}
		button.TapEvent.AddListener(OnTap);
	}
	
	void VisitURL()
	{
		Destroy(confirmInstance.gameObject);
		transform.parent.gameObject.SetActiveRecursively(true);
		
		EtceteraAndroid.showWebView(URL);
	}
	
	void CancelURL()
	{
		Destroy(confirmInstance.gameObject);
		transform.parent.gameObject.SetActiveRecursively(true);
	}
	
	void OnTap()
	{
		Beeper.Beep();
		transform.parent.gameObject.SetActiveRecursively(false);
		
		GameObject instance = (GameObject)Instantiate(confirmDialog.gameObject);
		instance.transform.parent = transform.parent;
		instance.transform.position = transform.parent.position;
		confirmInstance = instance.GetComponent<DialogBox>();
		// Index 0 is taken as the confirm button and index 1 as cancel, so the dialog prefab needs
		// at least two buttons.
		confirmInstance.buttons[0].TapEvent.AddListener(VisitURL);
		confirmInstance.buttons[1].TapEvent.AddListener(CancelURL);
	}
}
