/*
 * Tapping this button opens the on-screen keyboard to edit one data field. Each frame, the typed
 * text is cut to the field's limit and mirrored into the data label. When the keyboard closes, the
 * trimmed text goes to the parent by field name and a beep plays.
 */
using UnityEngine;
using System.Collections;

public class DataEntryButton : MonoBehaviour {
	public YGTextSprite title;
	public YGTextSprite data;
	[System.NonSerialized]
	public string fieldName;

	public DataField dataField;
	public DataManager parent;

	private TapButton button;
	private TouchScreenKeyboard keyboard;
	
	void Awake () {
		TouchScreenKeyboard.autorotateToLandscapeLeft = true;
		TouchScreenKeyboard.autorotateToLandscapeRight = true;
		button = GetComponent<TapButton>();
		button.TapEvent.AddListener(EnterData);
	}

	void EnterData()
	{
		// A non-null keyboard means an entry is underway, so repeat taps are ignored.
		if (keyboard == null)
		{
			StartCoroutine( KeyboardEntry() );
		}
	}

	void OnDisable()
	{
		StopAllCoroutines();
		// Clearing the handle after stopping the coroutine lets a later tap start a fresh entry.
		keyboard = null;
	}

	IEnumerator KeyboardEntry()
	{
		string input = string.Empty;
		yield return null;
		keyboard = TouchScreenKeyboard.Open(data.Text, TouchScreenKeyboardType.Default, false);
		while (!keyboard.done)
		{
			// With a limit of 10 and 12 typed characters, the first 10 are kept and written back,
			// so the keyboard text can't grow past the limit.
			input = keyboard.text.Substring(0, Mathf.Min(keyboard.text.Length, dataField.limit));
			keyboard.text = input;
			data.Text = input;
			yield return null;
		}
		input = keyboard.text.Substring(0, Mathf.Min(keyboard.text.Length, dataField.limit));
		data.Text = input;

		if (parent != null) {
			parent.SetData(fieldName, input);
		}
		Beeper.Beep();
		keyboard = null;
	}
}
