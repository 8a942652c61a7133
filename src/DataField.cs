using UnityEngine;

/// <summary>
/// One field of a template: its label's object name is the data key and its text the default.
/// </summary>
[System.Serializable]
public class DataField {
	public string title;
	public YGTextSprite label;
	public int limit;
}
