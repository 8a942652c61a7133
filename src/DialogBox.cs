/*
 * Dialog that destroys itself when its optional close button is tapped. It restarts its optional
 * glow box each time it is enabled, and SetVisible shows or hides it with all its children.
 */
using UnityEngine;

public class DialogBox : MonoBehaviour {
	public TapButton[] buttons;
	public TapButton closeButton;
	public GlowBox glowBox;
	
	void Awake () {
		if (closeButton != null)
		{
			closeButton.TapEvent.AddListener( delegate { Destroy(gameObject); });
		}
	}

	void OnEnable()
	{
		if (glowBox != null)
		{
			glowBox.Glow();
		}
	}

	public void SetVisible(bool visible)
	{
		gameObject.SetActiveRecursively(visible);
	}
}
