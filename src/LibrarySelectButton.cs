/*
 * Makes one row of the photo list. A tap passes the row's file to Librarian.LoadPhoto. The first
 * time the row becomes visible, it loads a thumbnail. That thumbnail is a copy of the photo in the
 * temporary cache, scaled by the Android plugin so the longer side is about 100 pixels, and the
 * copy is reused on later loads. Two flags keep a single load running and stop a reload once the
 * thumbnail is shown.
 */
using UnityEngine;
using System.Collections;
using System.IO;

public class LibrarySelectButton : MonoBehaviour {

    [System.NonSerialized]
    public string filename;

    public YGTextSprite label;
    public YGSprite thumbnailPic;

    private TapButton button;
    private bool loadingThumbnail;
    private bool thumbnailLoaded;

    [System.NonSerialized]
    public Librarian parent;

	// Use this for initialization
	private void Awake () {
        button = GetComponent<TapButton>();
        button.TapEvent.AddListener(SelectFile);
	}

    private void SelectFile(){
        if (parent == null){
            // If Librarian never set the parent, the first Librarian found in the scene is used.
            parent = (Librarian)FindObjectOfType(typeof(Librarian));
        }
        Beeper.Beep();
        parent.LoadPhoto(filename);
    }
	
	private void OnBecameVisible () 
    {
        // A second load is not started while one runs, nor once the thumbnail is shown.
        if (!loadingThumbnail && !thumbnailLoaded){
			StartCoroutine(LoadThumbnail());
		}
	}

    private void OnDisable() {
        // The stopped load is cleared, so the row starts another when it is visible again.
        StopAllCoroutines();
        loadingThumbnail = false;
    }

    private void CreateThumbnail(string filename, string thumbName){
        Vector2 size = ImageDimensions.ImageHelper.GetDimensions(filename);
        // For a 1344x960 photo, scale = 100/1344 ≈ 0.074, which gives about 100x71; the scaled
        // size is only logged.
        float scale = 100/Mathf.Max(size.x, size.y);
        size*=scale;
        Debug.Log(size + " : " + scale);
        // The copy overwrites any existing file and is then scaled in place.
        File.Copy(filename, thumbName, true);    
        EtceteraAndroid.scaleImageAtPath(thumbName, scale);
    }

    private void DisplayThumbnail(Texture2D texture, Vector2 size){
        // The size from the loader is replaced by the texture's real dimensions.
        size.Set(texture.width, texture.height);
        thumbnailPic.SetSize(size);
        thumbnailPic.renderer.material.mainTexture = texture;
        thumbnailPic.gameObject.active = true;
        thumbnailLoaded = true;
        loadingThumbnail = false;
    }

    private IEnumerator LoadThumbnail(){
        string thumbPath = Path.Combine(Application.temporaryCachePath,"UserData/IDThumbs");
		if (!Directory.Exists(thumbPath))
			Directory.CreateDirectory(thumbPath);

		loadingThumbnail = true;
		string thumbName = Path.Combine (thumbPath, Path.GetFileName(filename));
		Debug.Log(thumbName);
		
		if (!File.Exists(thumbName)) {
            CreateThumbnail(filename, thumbName);
			// Polls every 0.1 s until the thumbnail file exists; if it never appears, the loop
			// runs until the row is disabled.
			while(!File.Exists(thumbName)) {
                yield return new WaitForSeconds(0.1f);
            }
		}
        StartCoroutine(PhotoManager.TextureFromFileAtPath(thumbName, Vector2.one, DisplayThumbnail));
	}
}
