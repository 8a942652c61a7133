/*
 * Puts a loaded photo texture on this object's material and sizes its sprite to the given
 * dimensions.
 */
using UnityEngine;

public class Photo : MonoBehaviour {

    public Transform marker;

    private YGSprite sprite;

    public void SetPhoto(Texture2D texture, Vector2 size){
        if (sprite == null){
            sprite = GetComponent<YGSprite>();
        }
        renderer.material.mainTexture = texture;
        
        sprite.SetSize(size);
    }
}
