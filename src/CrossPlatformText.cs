/*
 * On wake, sets the attached text sprite to the androidText value.
 */
using UnityEngine;

public class CrossPlatformText : MonoBehaviour {
	public string androidText;
	public string iosText;

	void Awake () {
		YGTextSprite text = GetComponent<YGTextSprite>();
		text.Text = androidText;
	}
}
