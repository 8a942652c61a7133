using UnityEngine;
using System.Collections;

public class ButtonIntro : MonoBehaviour
{
	public YGSprite[] buttons;
	public float delay = 0.3f;
	public float duration = 0.8f;

	bool running = false;

	public static bool played = false;

	public void StartIntro()
	{
		// Update the view so the buttons move into a visible position
		GUIView view = GUIView.GetParentView(transform);
		view.SnapAnchors();
		
		// If the intro has already played, just put the buttons in their
		// "normal" spot without the intro effect
		if (!played)
		{
		    StartCoroutine( ButtonIntroAnimation() );
		}
		else
		{
			foreach(YGSprite button in buttons)
			{
				Vector3 pos = button.WorldPosition;
				// Without the intro, buttons jump straight to this object's x.
				pos.x = transform.position.x;
				button.WorldPosition = pos;
			}
		}
	}

	IEnumerator ButtonIntroAnimation()
	{
		// Stops a second intro from starting while buttons are still being staggered.
		if (running)
		{
			yield break;
		}
		running = true;

		float endX = transform.position.x;

		foreach(YGSprite button in buttons)
		{
			yield return new WaitForSeconds(delay);
			StartCoroutine(ButtonAnimation(button, endX));
		}

		running = false;
		// Set once the last button starts moving, not when it finishes. It is static, so later
		// scenes skip the intro.
		played = true;
	}

	IEnumerator ButtonAnimation(YGSprite button, float endX)
	{
		float startX = button.WorldPosition.x;
		float lerp = 0;
		float x = 0;
		while (lerp < 1)
		{
			// Steps by frame time, so a button lands in about duration seconds: 0.8 is roughly 48
			// frames at 60fps.
			lerp += Time.deltaTime / duration;
			x = Easing.EaseInOutBack(startX, endX, lerp);
			Vector3 pos = button.WorldPosition;
			pos.x = x;
			button.WorldPosition = pos;
			yield return null;
		}
		// Snaps exactly to endX, since the last step leaves lerp above 1.
		Vector3 finalPos = button.WorldPosition;
		finalPos.x = endX;
		button.WorldPosition = finalPos;
	}

	void OnDisable()
	{
		StopAllCoroutines();
		running = false;
	}
}
