/*
 * Lets the user take or pick a photo on Android, shows it as a sprite under marker, overlays at
 * most one disguise per category on it, and on Done renders a 512x512 snapshot into the next
 * scene. Button taps and picker events start coroutines: ChoseImageCoroutine shrinks large images
 * and calls TextureFromFileAtPath, whose success callback TextureLoaded builds the photo and shows
 * the Done and Rotate buttons. Tapping a disguise selects it. Drag, pinch and rotation gestures
 * then act on it through the shared target field. Each gesture's begin handler sets target and its
 * end handler clears it. OnEnable and OnDisable must add and remove the same handlers in pairs.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class PhotoManager : MonoBehaviour {
	// State
	public enum BOOTHSTATE { IDLE, CHOOSE_PIC, TAKE_PIC, EDIT_PIC };
	
	// Constants
	const int SPACER = 16;

	// Sprite Management
	public GameObject photo;				// prototype photo sprite
	/// <summary>
	/// The loaded photo sprite, null until TextureLoaded runs; while null, CreateSelected does
	/// nothing and Start hides Done and Rotate.
	/// </summary>
	GameObject photoInstance;

	// Edit Controls
	public TapButton takePhoto;				// button to tigger the live camera texture picker
	public TapButton choosePhoto;			// button to tigger the photo library picker
	public TapButton done;					// button to "save" texture & go to main screen
	public TapButton rotate;				// buton to rotate current disguise
	public float rotateDuration = 1.0f;		// how fast will we turn?

	// Instructions
	public DialogBox instructions;			// instructions, to be dismissed early

	// Step 1 - Pic State
	public BOOTHSTATE boothState = BOOTHSTATE.IDLE;	//current state of the booth
	
	// Camera Management
	public Transform marker;				// where we spawn the photo
	/// <summary>
	/// First child of the photo instance; new disguises are parented to it and spawned at its
	/// position, so they move and rotate with the photo.
	/// </summary>
	Transform photoMarker;					// marker inside the photo object
	public ScrollList scrollList;			// scroller for disguises
	public Transform scrollMarker;
	public GameObject disguiseButtonPrefab;	// prototype of a disguise button for scrolling

	// Disguise Layer
	public SelectionBox selectionBox;
	/// <summary>
	/// Keyed by category so each category holds at most one disguise; cleared whenever the photo is
	/// replaced.
	/// </summary>
	Dictionary<Disguise.CATEGORY, Disguise> disguiseDict = new Dictionary<Disguise.CATEGORY, Disguise>();
	/// <summary>
	/// Bounds for a disguise's uniform localScale while pinching.
	/// </summary>
	const float MIN_SCALE = 0.25f;
	const float MAX_SCALE = 2.0f;
	
	// Live taking camera
	Camera photoCam;						// camera used for snapshots
	
	// File upload handling
	public WindowIntro windowIntro;
	
	// Cross-state variables
	Transform selectedWidget;				// which disguise shows selection handles
	Camera cam;								// Camera used for touch input
	/// <summary>
	/// Transform currently driven by drag, pinch or rotation; a non-null value makes RotationBegin
	/// ignore a new rotation.
	/// </summary>
	Transform target;
	GameObject currentSelection;
	/// <summary>
	/// Distance from the finger's world point to the dragged object, so it keeps its grab point
	/// instead of jumping under the finger.
	/// </summary>
	Vector3 targetOffset = Vector3.zero;
	Vector2 photoSize;						// Size of current photo
	/// <summary>
	/// Holds the last clamped scale computed during a pinch.
	/// </summary>
	float photoScale = 1.0f;				// Scale of current photo
	public float pinchScaleFactor = 0.02f;	// "Slowness" of pinching
	bool rotating;							// Disguise is rotating - stop input

	void Start () {
		scrollList.ReadyEvent.AddListener( AddButtons );
		takePhoto.TapEvent.AddListener( TakePhoto );
		choosePhoto.TapEvent.AddListener( ChoosePhoto );
		done.TapEvent.AddListener( Done );
		rotate.TapEvent.AddListener( Rotate );
		
		// The snapshot camera copies the parent view camera's projection and stays disabled until
		// DoneSnapshot renders with it.
		photoCam = gameObject.GetComponent<Camera>();
		Camera parent = GUIView.GetParentView( transform ).Cam;
		photoCam.orthographicSize = parent.orthographicSize;
		photoCam.nearClipPlane = parent.nearClipPlane;
		photoCam.farClipPlane = parent.farClipPlane;
		photoCam.orthographic = parent.orthographic;
		photoCam.enabled = false;
		
		// Dialog Box
		if (photoInstance == null) {
			// Done and Rotate only make sense with a photo loaded; TextureLoaded turns them back
			// on.
			done.gameObject.SetActiveRecursively( false );
			rotate.gameObject.SetActiveRecursively( false );
			instructions.SetVisible( false );
		}
		
		// The camera button is hidden when Unity lists no webcam device or AndroidUtils reports no
		// camera.
		if (WebCamTexture.devices.Length == 0 || !AndroidUtils.HasCamera()) {
			takePhoto.gameObject.SetActiveRecursively( false );
		}
	}
	
	/// <summary>
	/// Runs when scrollList raises ReadyEvent: creates one labelled button per GameObject under the
	/// Resources folder "Disguises" and stacks them downward from the list marker.
	/// </summary>
	void AddButtons() {
		UnityEngine.Object[] prefabs = Resources.LoadAll( "Disguises", typeof( GameObject ) );
		List<Disguise> selection = new List<Disguise>( prefabs.Length );
		int spots = 0;
		scrollMarker = scrollList.Marker;
		
		foreach(UnityEngine.Object obj in prefabs) {
			Disguise data = ((GameObject)obj).GetComponent<Disguise>();
			selection.Add( data );
			GameObject button = (GameObject)Instantiate( disguiseButtonPrefab );
			
			YGSprite frame = button.GetComponent<YGSprite>();
			button.transform.parent = scrollMarker;
			Vector3 buttonLoc = scrollMarker.position;
			// Each spot moves one frame height plus SPACER down, scaled by 0.01 to world units;
			// with a 128-tall frame a step is (128+16)*0.01 = 1.44, so the third button (spots 2)
			// sits 2.88 below the marker.
			buttonLoc.y -= (frame.size.y + SPACER) * spots * 0.01f;
			button.transform.position = buttonLoc;
			DisguiseSelectButton selectButton = button.GetComponent<DisguiseSelectButton>();
			selectButton.label.Text = data.title;
			selectButton.disguise = data;
			
			spots++;
		}
		// The buttons are created after the list was set up, so its colliders are registered again
		// to include them.
		scrollList.ReregisterColliders( scrollMarker.gameObject );
		GUIView.GetParentView( transform ).RefreshEvent += scrollList.ResetScroll;
	}

	void OnEnable() {
		// Touch picking and drag conversion use this camera, so it is cached before any gesture
		// handler can fire.
		cam = GUIView.GetParentView( transform ).Cam;

        FingerGestures.OnTap 				+= FingerGestures_OnTap;
        
        FingerGestures.OnDragBegin 			+= FingerGestures_OnDragBegin;
        FingerGestures.OnDragMove			+= FingerGestures_OnDragMove;
        FingerGestures.OnDragEnd			+= FingerGestures_OnDragEnd;
        
		FingerGestures.OnRotationBegin 		+= FingerGestures_OnRotationBegin;
		FingerGestures.OnRotationMove 		+= FingerGestures_OnRotationMove;
		FingerGestures.OnRotationEnd 		+= FingerGestures_OnRotationEnd;
		
		FingerGestures.OnPinchBegin			+= FingerGestures_OnPinchBegin;
		FingerGestures.OnPinchMove 			+= FingerGestures_OnPinchMove;
		FingerGestures.OnPinchEnd 			+= FingerGestures_OnPinchEnd;
		
		EtceteraAndroidManager.albumChooserCancelledEvent += PickerCancel;
		EtceteraAndroidManager.albumChooserSucceededEvent += ChoseImage;
		EtceteraAndroidManager.photoChooserCancelledEvent += PickerCancel;
		EtceteraAndroidManager.photoChooserSucceededEvent += ChoseImage;
		EtceteraAndroidManager.albumChooserPicasaEvent += PicasaStart;
    }
    
    void OnDisable() {
        FingerGestures.OnTap 				-= FingerGestures_OnTap;
        
        FingerGestures.OnDragBegin 			-= FingerGestures_OnDragBegin;
        FingerGestures.OnDragMove			-= FingerGestures_OnDragMove;
        FingerGestures.OnDragEnd			-= FingerGestures_OnDragEnd;
        
		FingerGestures.OnRotationBegin 		-= FingerGestures_OnRotationBegin;
		FingerGestures.OnRotationMove 		-= FingerGestures_OnRotationMove;
		FingerGestures.OnRotationEnd 		-= FingerGestures_OnRotationEnd;
		
		FingerGestures.OnPinchBegin			-= FingerGestures_OnPinchBegin;
		FingerGestures.OnPinchMove 			-= FingerGestures_OnPinchMove;
		FingerGestures.OnPinchEnd 			-= FingerGestures_OnPinchEnd;
		
		EtceteraAndroidManager.albumChooserCancelledEvent -= PickerCancel;
		EtceteraAndroidManager.albumChooserSucceededEvent -= ChoseImage;
		EtceteraAndroidManager.photoChooserCancelledEvent -= PickerCancel;
		EtceteraAndroidManager.photoChooserSucceededEvent -= ChoseImage;
		EtceteraAndroidManager.albumChooserPicasaEvent -= PicasaStart;
    }

	// active selection from button press
	public void CreateSelected( Disguise selected ) {
		if(photoInstance == null) {
			return;
		}
		
		if(instructions != null) {
			instructions.SetVisible(false);
		}
		Disguise oldDisguise = null;
		Transform parent = photoMarker;
		Vector3 pos = photoMarker.position;
		Quaternion rot = Quaternion.identity;
		Vector3 scale = Vector3.one;
		// The entry is removed before either branch, so a toggled-off category is left empty and a
		// replaced one is filled again below.
		if(disguiseDict.TryGetValue( selected.category, out oldDisguise )) {
			disguiseDict.Remove( selected.category );
			if(oldDisguise.title == selected.title ) {
				Destroy( oldDisguise.gameObject );
				return;
			}else {
				parent = oldDisguise.transform.parent;
				pos = oldDisguise.transform.position;
				rot = oldDisguise.transform.rotation;
				scale = oldDisguise.transform.localScale;
				Destroy( oldDisguise.gameObject );
				oldDisguise = null;
			}
		}
		GameObject newDisguise = (GameObject)Instantiate( selected.gameObject );
		oldDisguise = newDisguise.GetComponent<Disguise>();
		// Registered under the instance's own category, which matches selected.category because it
		// is a copy of the same object.
		disguiseDict[oldDisguise.category] = oldDisguise;
		newDisguise.transform.parent = parent;
		newDisguise.transform.position = pos;
		newDisguise.transform.rotation = rot;
		newDisguise.transform.localScale = scale;
		
		SelectDisguise( newDisguise );
	}
	
	/// <summary>
	/// Ignores reselecting the current object; null is passed on to selectionBox like any other
	/// selection.
	/// </summary>
	void SelectDisguise( GameObject disguise ) {
		if(disguise == currentSelection) {
			return;
		}
		
		currentSelection = disguise;

		selectionBox.TrackSelection( currentSelection );
	}
	
	// Pick from gallery
	void PickerCancel() {
		Screen.autorotateToPortrait = false;
		Debug.Log("Picker canceled");
		// Returns to IDLE so a new pick or capture can start.
		boothState = BOOTHSTATE.IDLE;
	}

	void PicasaStart() {
		ActivitySpinner.Show("Loading...");
	}
	
	/// <summary>
	/// Handles a picked or captured image: drops the old photo and its disguises, then downsizes
	/// the file if either side exceeds 1024 and loads it as a texture.
	/// </summary>
	IEnumerator ChoseImageCoroutine(string imagePath, Texture2D image = null ) {	
		// Waits one frame before touching the scene, so the work does not run inside the picker
		// event.
		yield return null;
		//new chosen image, destroy instance
		if(photoInstance != null) {
			Destroy (photoInstance);
			photoInstance = null;
			disguiseDict.Clear(); 
			// The marker may have been turned by Rotate; resetting it lets the new photo start
			// upright.
			marker.rotation = Quaternion.identity;
		}
		// Frees the destroyed photo's texture before a new one is loaded; the short wait gives the
		// unload time to run.
		Resources.UnloadUnusedAssets();
		yield return new WaitForSeconds(0.05f);
		Screen.autorotateToPortrait = false;
		ActivitySpinner.Show("Loading...");
		photoSize = ImageDimensions.ImageHelper.GetDimensions( imagePath );
		Debug.Log("chose image: " + imagePath + " : " + photoSize);
		if(photoSize.x > 1024 || photoSize.y > 1024) {
			// Both sides shrink by the same factor so the longer side becomes 1024; a 2048x1536
			// image gets scale 0.5 and photoSize 1024x768, and the file at the path is scaled by
			// that factor.
			float scale = 1024.0f / Mathf.Max( photoSize.x, photoSize.y );
			photoSize.Set( Mathf.FloorToInt(photoSize.x * scale), Mathf.FloorToInt(photoSize.y * scale));
			yield return null;
			EtceteraAndroid.scaleImageAtPath( imagePath, scale );
			yield return null;
		}
		// photoSize now holds the scaled size and reaches TextureLoaded as originalSize.
		yield return StartCoroutine(TextureFromFileAtPath( imagePath, photoSize, TextureLoaded, TextureLoadFailed ));
		ActivitySpinner.Hide();
	}
	
	void ChoseImage( string imagePath, Texture2D image = null ) {
		// Subscribed to both the album and the camera success events.
		StartCoroutine( ChoseImageCoroutine( imagePath, image ));
	}
	
	// Actions
	void Rotate() {
		if(rotating) {
			return;
		}
		Beeper.Beep();
		// Turns the whole marker, so the photo and every disguise parented under it rotate
		// together.
		StartCoroutine( RotationCoroutine( 90 ));
	}

	IEnumerator RotationCoroutine( float degrees ) {
		// The button stays hidden until the animation ends, so another quarter turn cannot start
		// halfway through.
		rotate.gameObject.SetActiveRecursively( false );
		float lerp = 0.0f;
		var eulerRot = marker.rotation.eulerAngles;
		eulerRot.z -= degrees;
		Quaternion startRot = marker.rotation;
		// The target is the current rotation minus the given degrees around z.
		Quaternion finalRot = Quaternion.Euler( eulerRot );
		while(lerp <= 1.0f) {
			marker.rotation = Quaternion.Lerp ( startRot, finalRot, lerp );
			// lerp grows by frame time over rotateDuration, so the turn takes about rotateDuration
			// seconds whatever the frame rate.
			lerp += Time.deltaTime / rotateDuration;
			yield return null;
		}
		// The loop can stop with lerp past 1, so the exact final rotation is set afterwards.
		marker.rotation = finalRot;
		rotate.gameObject.SetActiveRecursively( true );
	}

	/// <summary>
	/// Success callback of TextureFromFileAtPath: builds a new photo sprite under marker with the
	/// loaded texture, sizes it to originalSize and shows Done and Rotate.
	/// </summary>
	public void TextureLoaded(Texture2D texture, Vector2 originalSize ) {
		// Replace any previous photo instance
		if(photoInstance != null) {
			Destroy (photoInstance);
			disguiseDict.Clear(); 
			marker.rotation = Quaternion.identity;
		}
		photoInstance = (GameObject)Instantiate( photo );
		photoInstance.transform.parent = marker;
		photoInstance.transform.position = marker.position;
		photoInstance.renderer.material.mainTexture = texture;
		if(photoInstance.transform.childCount > 0) {
			// photoMarker is only replaced when the new photo has a child.
			photoMarker = photoInstance.transform.GetChild(0);
		}
		YGSprite sprite = photoInstance.GetComponent<YGSprite>();
		float scale = 1.0f;
		// The longer side is divided into 512; 1024x768 gives 0.5 and 300x600 gives about 0.853.
		if(originalSize.x > originalSize.y) {
			scale = 512.0f/originalSize.x;
		} else {
			scale = 512.0f/originalSize.y;
		}
		sprite.scale.Set(scale, scale);
		sprite.SetSize( originalSize );
		ActivitySpinner.Hide();
		done.gameObject.SetActiveRecursively( true );
		rotate.gameObject.SetActiveRecursively( true );
		if(windowIntro != null) {
			windowIntro.StartIntro();
			// Cleared after starting so the intro only runs after the first loaded photo.
			windowIntro = null;
		}
	}
	
	public void TextureLoadFailed( string error) {
		ActivitySpinner.Hide();
		EtceteraAndroid.showAlert("Error Loading Texture.", error, "OK" );
		Debug.Log("textureLoadFailed: " + error );
	}

	void ChoosePhoto() {
		Beeper.Beep();
		boothState = BOOTHSTATE.CHOOSE_PIC;
		// The file name joins a sortable timestamp, with colons swapped for dashes, and a new
		// GUID, so each request gets a distinct png name.
		EtceteraAndroid.promptForPictureFromAlbum( 0, 0, System.String.Format( "{0}-{1}.png", System.DateTime.Now.ToString("s").Replace(":", "-"), System.Guid.NewGuid() ));
	}
	
	void TakePhoto() {
		Beeper.Beep();
		boothState = BOOTHSTATE.TAKE_PIC;
		EtceteraAndroid.promptToTakePhoto( 0, 0, System.String.Format( "{0}-{1}.png", System.DateTime.Now.ToString("s").Replace(":", "-"), System.Guid.NewGuid() ));
	}
	
	/// <summary>
	/// Renders the area around marker into a 512x512 texture, stores it with Mule under
	/// "photoTexture" and loads the "05 CreateID" scene.
	/// </summary>
	IEnumerator DoneSnapshot() {
		Beeper.Beep();
		ActivitySpinner.Show( string.Empty );
		// Waits a frame so the spinner is drawn before the frame spent rendering.
		yield return null;
		photoCam.enabled = true;
		photoCam.transform.parent = marker;
		// Parented to marker and placed 10 units behind it on z, so the camera follows the
		// marker's position and rotation.
		photoCam.transform.position = marker.position - new Vector3(0,0,10);
		// A half height of 2.56 shows 5.12 world units, which at the 0.01 scale used in this file
		// is 512 units of sprite size, the size of the render texture.
		photoCam.orthographicSize = 2.56f;
		RenderTexture renderTex = RenderTexture.GetTemporary( 512, 512, 32 );
		// ReadPixels copies from RenderTexture.active, so it has to be set before the read and
		// cleared afterwards.
		RenderTexture.active = renderTex;
		photoCam.targetTexture = renderTex;
		photoCam.Render();
		photoCam.targetTexture = null;
		Texture2D result = new Texture2D( 512, 512, TextureFormat.ARGB32, false );
		result.ReadPixels( new Rect( 0, 0, 512, 512 ), 0, 0, false );
		// Uploads the pixels to the GPU and marks the texture as no longer readable.
		result.Apply(false, true );
		RenderTexture.active = null;
		RenderTexture.ReleaseTemporary( renderTex );
		photoCam.enabled = false;
		Mule.Set( "photoTexture", result );
		ActivitySpinner.Hide();
		Application.LoadLevel( "05 CreateID" );
	}
	
	void Done() {
		StartCoroutine( DoneSnapshot() );
	}
	
	public static IEnumerator TextureFromFileAtPath( string filePath, Vector2 originalSize, System.Action<Texture2D,Vector2> successCallback, System.Action<string> errorCallback = null ) {
		yield return null;
		ActivitySpinner.Show("Loading...");
		yield return null;
		using(WWW www = new WWW( String.Format("file://{0}", filePath))) {
			yield return www;
			yield return null;
			ActivitySpinner.Hide();
			if(www.error != null && errorCallback != null) {
				errorCallback( www.error );
			}

			// create a texture in ARGB32 format the size of the image
			Texture2D tex = new Texture2D(1, 1, TextureFormat.ARGB32, false);
			
			// attempt to load the image data into the texture (if the data is
			//  corrupt or not actually an image this will fail)
			www.LoadImageIntoTexture( tex );
			
			// return our texture in the success callback
			if(tex != null && www.error == null) {
				successCallback( tex, originalSize );
			}
		}
		
		ActivitySpinner.Hide();
	}
	
	// EVENT HANDLERS
	#region finger
	private void FingerGestures_OnTap(Vector2 fingerPos)
	{
		// A tap on empty space, or on anything without a collider, clears the selection.
		target = PickTransform(fingerPos);
		if (target)
		{
			SelectDisguise(target.gameObject);
		} else {
			SelectDisguise(null);
		}
	}
	
	private void FingerGestures_OnDoubleTap(Vector2 fingerPos)
	{
	}
	
	private void FingerGestures_OnLongPress(Vector2 fingerPos)
	{
	}
	
	private void FingerGestures_OnSwipe(Vector2 fingerPos, FingerGestures.SwipeDirection direction, float velocity)
	{
	}
	
	/// <summary>
	/// Only the disguise already selected by a tap can be dragged; any other hit clears target and
	/// the drag is ignored.
	/// </summary>
	private void FingerGestures_OnDragBegin(Vector2 fingerPos, Vector2 startPos)
		{
			target = PickTransform(startPos);
			if(!target) {
				return;
			}
			if (target.gameObject != currentSelection) {
				target = null;
				return;
			}
			if (target != null) 
			{
				// The object's z distance from the camera is the depth needed to map the screen
				// point onto its plane.
				float zDist = Mathf.Abs(target.position.z - cam.transform.position.z);
				
				Vector3 desiredP = cam.ScreenToWorldPoint(new Vector3(startPos.x, startPos.y, zDist));
				targetOffset = target.transform.position - desiredP;
			} else
			{
				targetOffset = Vector3.zero;
			}
	}
	
	private void FingerGestures_OnDragMove(Vector2 fingerPos, Vector2 delta)
		{
			if(target) {
				float zDist = Mathf.Abs(target.position.z - cam.transform.position.z);
				
				Vector3 desiredP = cam.ScreenToWorldPoint(new Vector3(fingerPos.x, fingerPos.y, zDist));
				// Adds the offset saved at drag start, so the object moves by the finger's motion
				// instead of snapping its centre to the finger.
				target.position = desiredP + targetOffset;
			}
	}
	
	private void FingerGestures_OnDragEnd(Vector2 fingerPos)
		{
			if(target) {
				target = null;
			}
		}
	
	private void FingerGestures_OnPinchBegin(Vector2 fingerPos1, Vector2 fingerPos2)
	{
		// Pinching scales the selected disguise wherever the fingers are.
		if(currentSelection != null) {
			target = currentSelection.transform;
		}
	}
	
	private void FingerGestures_OnPinchMove(Vector2 fingerPos1, Vector2 fingerPos2, float delta)
	{
		if(target == null) {
			return;
		}
		YGSprite sprite = target.gameObject.GetComponent<YGSprite>();
		// Displayed width is the sprite size times its own scale times localScale; the pinch delta
		// is read in those units.
		float size = sprite.size.x * target.localScale.x * sprite.scale.x;
		float desiredDelta = size + delta;
		// Turns the change into a ratio: width 200 and delta 20 give 220/200 = 1.1, so localScale
		// 1.0 becomes 1.1, then it is clamped to 0.25..2.
		delta = desiredDelta / size;
		photoScale = target.localScale.x * delta;
		photoScale = Mathf.Clamp( photoScale, MIN_SCALE, MAX_SCALE );
		target.localScale = Vector3.one * photoScale;
	}
	
	private void FingerGestures_OnPinchEnd(Vector2 fingerPos1, Vector2 fingerPos2)
	{
		target = null;
	}
	
	private void FingerGestures_OnRotationBegin(Vector2 fingerPos1, Vector2 fingerPos2)
	{
		// don't allow rotation while moving
		if(target) {
			return;
		}
		Debug.Log(string.Format("RotationBegin {0} : {1}", fingerPos1, fingerPos2));
		if(currentSelection != null) {
			target = currentSelection.transform;
		}
	}
	
	private void FingerGestures_OnRotationMove(Vector2 fingerPos1, Vector2 fingerPos2, float delta)
	{
		Debug.Log(string.Format("RotationMove {0} : {1} : {2}", fingerPos1, fingerPos2, delta));
		if(target) {
			// Applies each frame's delta in degrees around z to the selected disguise.
			target.Rotate( 0, 0, delta );
		}
	}
	
	private void FingerGestures_OnRotationEnd(Vector2 fingerPos1, Vector2 fingerPos2, float delta)
	{
		Debug.Log(string.Format("RotationEnd {0} : {1} : {2}", fingerPos1, fingerPos2, delta));
		target = null;
	}
	#endregion
	
	
	/// <summary>
	/// Returns the transform of the first physics collider hit by a ray from the screen point, or
	/// null if nothing is hit.
	/// </summary>
	Transform PickTransform(Vector2 screenPos) {
		Ray ray = cam.ScreenPointToRay(screenPos);
		
		RaycastHit info;
		if( ! Physics.Raycast(ray, out info))
			return null;
		
		return info.transform;
	}
}
