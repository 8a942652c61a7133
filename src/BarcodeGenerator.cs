/*
 * Shows a random code on the attached text sprite: the first `characters` characters of a new
 * upper-cased GUID.
 */
using UnityEngine;

public class BarcodeGenerator : MonoBehaviour {
	public int characters = 16;
	
	void Start () {
		YGTextSprite label = GetComponent<YGTextSprite>();
		string guid = System.Guid.NewGuid().ToString().ToUpper();
		// The GUID string is 36 characters including hyphens, so a count above 36 makes Substring
		// throw.
		label.Text = guid.Substring(0, characters);
	}
}
