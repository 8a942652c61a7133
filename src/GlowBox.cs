using UnityEngine;
using System.Collections;

public class GlowBox : MonoBehaviour {
	public float duration = 0.5f;

	YGSprite sprite;

	/// <summary>
	/// Flashes the sprite: its alpha runs from 1 to 0 over duration.
	/// </summary>
	public void Glow() {
		if (sprite == null) {
			sprite = GetComponent<YGSprite>();
		}
		StopAllCoroutines();
		StartCoroutine(GlowAnimation());
	}

	IEnumerator GlowAnimation() {
		float lerp = 0;
		while (lerp < 1) {
			sprite.SetAlpha(Easing.Linear(1, 0, lerp));
			lerp += Time.deltaTime / duration;
			yield return null;
		}
		sprite.SetAlpha(0);
	}
}
