/*
 * Describes one disguise by title and category, exposes its atlas sprite coordinates, and sizes
 * its box collider to match the sprite.
 */
using UnityEngine;
using Yarg;

public class Disguise : MonoBehaviour
{
	public enum CATEGORY
	{
		HAT,
		GLASSES,
		MOUSTACHE
	}

	public string title;
	public CATEGORY category;

	YGAtlasSprite sprite;

	public SpriteCoordinates spriteCoords
	{
		get
		{
			// The sprite is fetched lazily, so the coordinates can be read even before Start runs.
			if (sprite == null)
			{
				sprite = GetComponent<YGAtlasSprite>();
			}

			return sprite.sprite;
		}
	}

	// Use this for initialization
	void Start () {
		sprite = GetComponent<YGAtlasSprite>();
		BoxCollider collider = GetComponent<BoxCollider>();
		// The sprite size is scaled by 0.01, so a 200 by 100 sprite gives a 2 by 1 collider.
		collider.size = sprite.size * 0.01f;
	}
}
