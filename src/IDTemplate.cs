using UnityEngine;
using System.Collections.Generic;

public class IDTemplate : MonoBehaviour {
	public string title;
	public List<DataField> fields = new List<DataField>();
	public string artPath;

	/// <summary>
	/// Puts the template's art on its renderer and sizes its sprite to the art.
	/// </summary>
	public void Load() {
		Texture2D art = (Texture2D) Resources.Load(artPath);
		renderer.material.mainTexture = art;
		GetComponent<YGSprite>().SetSize(new Vector2(art.width, art.height));
	}

	public void Display(Dictionary<string, object> data) {
		foreach (DataField field in fields) {
			object value;
			if (data.TryGetValue(field.label.name, out value)) {
				field.label.Text = (string) value;
			}
		}
	}
}
