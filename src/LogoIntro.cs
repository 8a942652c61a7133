/*
 * Plays the main-menu intro. Until the EULA is accepted, its button hides the dialog, starts the
 * fade and records acceptance in PlayerPrefs. After that, the dialog is destroyed and the static
 * played flag lets the fade run once per session, with later visits jumping to the final alphas.
 * Both paths end by calling buttons.StartIntro.
 */
using UnityEngine;
using System.Collections;

public class LogoIntro : MonoBehaviour {
    public ButtonIntro buttons;

    public static bool played = false;
    private YGSprite sprite;
    public Transform logo;
    public YGSprite logoSprite;
    public DialogBox eula;

    public float delay = 0.25f;
    public float duration = 1f;
    public float targetAlpha = 0.5f;
	
    private void Awake() {
        sprite = GetComponent<YGSprite>();
        // This replaces any logoSprite set in the inspector with the logo's own sprite.
        logoSprite = logo.gameObject.GetComponent<YGSprite>();
    }
    private void Start() {
        if (PlayerPrefs.GetInt("eulaClick",0) == 0){
            eula.buttons[0].TapEvent.AddListener
            (
                () => {
                    eula.gameObject.SetActiveRecursively(false);
                    StartCoroutine(LogoIntroAnimation());
                    PlayerPrefs.SetInt("eulaClick",1);
                    PlayerPrefs.Save();
                }
            );
        } else {
            Destroy(eula.gameObject);
            if (!played){
                StartCoroutine(LogoIntroAnimation());
            } else {
                StartCoroutine(SkipIntro());
            }
        }
    }

    private IEnumerator SkipIntro(){
        // Only the skip path sets the logo's alpha; the animation leaves it alone.
        logoSprite.SetAlpha(0.2f);
        sprite.SetAlpha(targetAlpha);
        yield return null;
        buttons.StartIntro();
    }

    private IEnumerator LogoIntroAnimation(){
        float lerp = 0;
        Vector3 start = logo.position;
        Vector3 end = transform.position;
        end.z = start.z;

        while (lerp < 1)
        {
            // With duration 1 at 60 fps, this takes about 60 frames; lerp can pass 1, so the alpha
            // is set exactly afterwards.
            lerp += Time.deltaTime / duration;
            sprite.SetAlpha(Easing.Linear(0, targetAlpha, lerp));
            yield return null;
        }
        sprite.SetAlpha(targetAlpha);
        lerp = 0;
        buttons.StartIntro();
        played = true;
    }

    private void OnDisable(){
        // If the object is disabled mid-fade, played stays false and the fade plays again next
        // time.
        StopAllCoroutines();
    }
}
