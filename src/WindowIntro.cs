using UnityEngine;
using System.Collections;

/// <summary>
/// Slides its windows in from offset world units to their right, one after another, with the
/// motion ButtonIntro gives the menu buttons.
/// </summary>
public class WindowIntro : MonoBehaviour {
	public GameObject[] windows;
	public float offset = 8f;
	public float delay = 0.3f;
	public float duration = 0.8f;

	public void StartIntro() {
		StartCoroutine(WindowIntroAnimation());
	}

	IEnumerator WindowIntroAnimation() {
		foreach (GameObject window in windows) {
			window.SetActiveRecursively(true);
			StartCoroutine(WindowAnimation(window.transform, window.transform.position.x));
			yield return new WaitForSeconds(delay);
		}
	}

	IEnumerator WindowAnimation(Transform window, float endX) {
		float startX = endX + offset;
		float lerp = 0;
		while (lerp < 1) {
			Vector3 pos = window.position;
			pos.x = Easing.EaseInOutBack(startX, endX, lerp);
			window.position = pos;
			lerp += Time.deltaTime / duration;
			yield return null;
		}
		Vector3 finalPos = window.position;
		finalPos.x = endX;
		window.position = finalPos;
	}
}
