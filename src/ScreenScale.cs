/*
 * Uniformly stretches this sprite so its height fills the parent view camera's orthographic
 * height, at 100 sprite units per world unit.
 */
using UnityEngine;

public class ScreenScale : MonoBehaviour {
	void Start () {
		Camera cam = GUIView.GetParentView( transform ).Cam;
		float requiredHeight = (cam.orthographicSize / 0.01f) * 2.0f;
		YGSprite sprite = GetComponent<YGSprite>();
		Vector2 size = sprite.size;
		float factor = requiredHeight/size.y;
		sprite.SetSize( size * factor );
	}
}
