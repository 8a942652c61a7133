// Stand-in for the GUI framework's sprites (YGSprite, YGAtlasSprite, YGTextSprite, Yarg.SpriteCoordinates).
// A sprite is centred on its object and spans size x scale x the object's scale x 0.01 world units;
// nothing is drawn.
using System;
using UnityEngine;

namespace Yarg
{
	[Serializable]
	public class SpriteCoordinates { }
}

[RequireComponent(typeof(Renderer))]
public class YGSprite : MonoBehaviour
{
	public Vector2 size;
	public Vector2 scale = Vector2.one;
	public float alpha = 1;

	public void SetSize(Vector2 newSize)
	{
		size = newSize;
		RefreshMesh();
	}

	public void SetAlpha(float newAlpha) { alpha = newAlpha; }

	public void RefreshMesh() { }

	public Vector3 WorldPosition
	{
		get { return transform.position; }
		set { transform.position = value; }
	}

	internal Bounds WorldBounds
	{
		get
		{
			Vector3 s = transform.lossyScale;
			return new Bounds(transform.position, new Vector3(size.x * scale.x * s.x, size.y * scale.y * s.y, 0) * 0.01f);
		}
	}
}

public class YGAtlasSprite : YGSprite
{
	public Yarg.SpriteCoordinates sprite;
}

public class YGTextSprite : YGAtlasSprite
{
	[SerializeField] string text = "";

	public string Text
	{
		get { return text; }
		set { text = value; }
	}
}
