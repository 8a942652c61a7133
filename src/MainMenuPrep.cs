/*
 * Before the main menu starts, turns off portrait autorotation and frees unreferenced assets.
 */
using UnityEngine;

public class MainMenuPrep : MonoBehaviour {
    private void Awake() {
        Screen.autorotateToPortrait = false;
        Resources.UnloadUnusedAssets();
    }
}
