/*
 * Tapping this button beeps and destroys its parent object, which closes the dialog that holds it.
 */
using UnityEngine;

public class DestroyDialog : MonoBehaviour {
	void Start () {
		TapButton button = GetComponent<TapButton>();
		button.TapEvent.AddListener(DestroyMe);
	}

	void DestroyMe()
	{
		Beeper.Beep();
		Destroy(transform.parent.gameObject);
	}
}
