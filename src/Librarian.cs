/*
 * Lists the saved PNG photos as scroll-list rows and shows the one a row picks, with delete and
 * save actions. A tapped row calls LoadPhoto, which loads the texture in a coroutine. On success,
 * PhotoLoaded shows the texture in a Photo prefab under templateMarker and reveals the delete and
 * save buttons. Delete opens a confirm dialog, and confirming removes the file, drops the shown
 * photo and rebuilds the list. Save copies the file to the device gallery behind the spinner, then
 * shows the saved dialog. Cancel hides both dialogs and brings the buttons back.
 */
using UnityEngine;
using System.Collections;
using System.IO;

public class Librarian : MonoBehaviour {
	private const int SPACER = 16;

	public GameObject libraryButton;
    public DialogBox deleteDialog;
    public DialogBox savedDialog;

    public ScrollList scrollList;
    private Transform marker;
    public Transform templateMarker;
    
    public TapButton deleteButton;
    public TapButton saveButton;
    
    public GameObject photoPrefab;
    private GameObject photoInstance;
    private string photoPath;
    
    private void Start() {
        // The list is built only when the scroll list reports ready.
        scrollList.ReadyEvent.AddListener(AddButtons);
        deleteButton.TapEvent.AddListener(DeletePhoto);
        saveButton.TapEvent.AddListener(
            () => { 
                Beeper.Beep();
                StartCoroutine(SavePhoto());
            }
        );
        // On the delete dialog, button 0 confirms and button 1 cancels; the saved dialog's button
        // reuses Cancel, which brings the delete and save buttons back.
        deleteDialog.buttons[0].TapEvent.AddListener(ConfirmDelete);
        deleteDialog.buttons[1].TapEvent.AddListener(Cancel);
        savedDialog.buttons[0].TapEvent.AddListener(Cancel);
        
        EnableButtons(false);
        savedDialog.SetVisible(false);
        deleteDialog.SetVisible(false);
    }

    private void EnableButtons(bool enabled) {
        deleteButton.SetVisible(enabled);
        saveButton.SetVisible(enabled);
    }

    private void DeletePhoto() {
		Debug.Log("delete: " + photoPath);
        deleteDialog.SetVisible(true);
        // The action buttons stay hidden while the dialog is open, so no second action can start.
        EnableButtons(false);
    }

    private void ConfirmDelete() {
        Beeper.Beep();
        // File.Exists is false for a null path, so after a failed load nothing is deleted.
        if (File.Exists(photoPath)){
            File.Delete(photoPath);
        }
        deleteDialog.SetVisible(false);
        savedDialog.SetVisible(false);
        EnableButtons(false);
        if (photoInstance != null){
            Destroy(photoInstance);   
        }    
        // Rebuilding the list drops the deleted file's row.
        AddButtons();
    }

    private void Cancel(){
        Beeper.Beep();
        deleteDialog.SetVisible(false);
        savedDialog.SetVisible(false);
        EnableButtons(true);
    }

    private IEnumerator SavePhoto(){
		Debug.Log("save: " + photoPath);
        ActivitySpinner.Show("Saving...");
        // Waiting one frame lets the spinner appear before the gallery save runs.
        yield return null;
        // The gallery name carries the local time down to the second, so saves made in different
        // seconds get different names.
        EtceteraAndroid.saveImageToGallery(photoPath, string.Format("SpyNet_ID_{0}", System.DateTime.Now.ToString("MM-dd-yyyy-HH-mm-ss")));
        yield return null;
        ActivitySpinner.Hide();
        EnableButtons(false);
        savedDialog.SetVisible(true);
    }

    private void AddButtons(){
		// This local shadows the photoPath field, which keeps holding the loaded photo's path.
		string photoPath = Path.Combine(Application.persistentDataPath,"UserData/IDPhotos");
		if (!Directory.Exists(photoPath))
			Directory.CreateDirectory(photoPath);

		string[] filepaths = Directory.GetFiles(photoPath,"*.png");
		
		int i=0;
		marker = scrollList.Marker;
		foreach (Transform child in marker) {
			Destroy (child.gameObject);
		}

		foreach (string file in filepaths) {
			System.DateTime timeCreated = File.GetCreationTime(file);
			timeCreated = timeCreated.ToLocalTime();
			
			GameObject go = (GameObject) Instantiate(libraryButton);
			YGSprite ygs = go.GetComponent<YGSprite>();
			go.transform.parent = marker;
			Vector3 pos = marker.position;
			// Each row sits one sprite height plus 16 below the last, at 0.01 units per pixel;
			// with a height of 84, row 2 is 2*(84+16)*0.01 = 2 units below the marker.
			pos.y -= ((ygs.size.y + SPACER) * i)*.01f;
			go.transform.position = pos;
			
			LibrarySelectButton selectButton = go.GetComponent<LibrarySelectButton>();
            selectButton.label.Text = timeCreated.ToString("MM-dd-yyyy\nHH:mm");
            selectButton.parent = this;
            // The row keeps its file and this Librarian, so a tap can call LoadPhoto with that
            // file.
            selectButton.filename = file;
            i++;
		}
        // The new rows' colliders are registered with the scroll list so they take touches.
        scrollList.ReregisterColliders(marker.gameObject);
        // The handler is taken off before it is added, so a rebuild leaves one ResetScroll per refresh.
        GUIView.GetParentView(transform).RefreshEvent -= scrollList.ResetScroll;
        GUIView.GetParentView(transform).RefreshEvent += scrollList.ResetScroll;
	}

    public void LoadPhoto(string path){
        photoPath = path;
		Debug.Log("load photo: " + path);
        Vector2 size = ImageDimensions.ImageHelper.GetDimensions(path);
        // The buttons stay hidden until PhotoLoaded succeeds.
        EnableButtons(false);

        StartCoroutine(PhotoManager.TextureFromFileAtPath(path, size, PhotoLoaded, PhotoFailed));

    }

    private void PhotoLoaded(Texture2D texture, Vector2 size){
        // Only one photo instance is kept; a new load replaces the old one.
        if (photoInstance != null){
            Destroy(photoInstance);   
        }
        photoInstance = (GameObject)Instantiate(photoPrefab);
        photoInstance.transform.parent = templateMarker;
        photoInstance.transform.position = templateMarker.position;
        // Photos larger than 672x480 are scaled down by the side that overflows the box most;
        // 1344x960 becomes 672x480 and 600x500 becomes 576x480, aspect kept.
        if (size.x > 672 || size.y > 480){
                float ratio = 1;
                // Comparing cross products avoids a division: it asks whether size.x/672 is
                // greater than size.y/480.
                if (size.x * 480 > size.y * 672){
                    ratio = 672/size.x;
                } else {
                    ratio = 480/size.y;
                }
                size *= ratio;
            
        }
        Photo photo = photoInstance.GetComponent<Photo>();
        photo.SetPhoto(texture, size);

        EnableButtons(true);

    }

    private void PhotoFailed(string error){
        // With the path cleared and the buttons still hidden from LoadPhoto, no delete or save can
        // act on the failed file.
        photoPath = null;
		Debug.LogError("Photo loading error");
		Debug.LogError(error);
    }

}
