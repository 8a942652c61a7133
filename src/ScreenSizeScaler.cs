using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class ScaleRate {
	public int screenHeight;
	public float scale;
}

public class ScreenSizeScaler : MonoBehaviour {
	public List<ScaleRate> scaleRate = new List<ScaleRate>();
	// Use this for initialization
	void Start () {
		float scale = 1.0f;
		
		// sort scale rate from high to low for height
		scaleRate.Sort( (x,y) => y.screenHeight.CompareTo(x.screenHeight) );
		
		foreach(ScaleRate rate in scaleRate) {
			if(Screen.height <= rate.screenHeight) {
				scale = rate.scale;
			}
		}
		// A sprite keeps its own scale when no threshold matches or the matched scale is exactly
		// 1.
		if(scale != 1.0f) {
			YGSprite sprite = GetComponent<YGSprite>();
			sprite.scale = new Vector2(scale, scale);
			sprite.RefreshMesh();
		}
	}
}
