/*
 * Runs the main menu: it hooks its handlers onto the FadeTexture events, initializes the static
 * managers, fills the button labels from TextLibrary and then fades the screen open. Starting or
 * continuing prepares GameManager state and fades to black. When the fade-on event fires, it shows
 * the loading text and loads the levels scene, so the game state has to be ready before that fade
 * ends.
 */
using UnityEngine;
using System;
using UnityEngine.UI;

[Serializable]
public class MainMenu : MonoBehaviour
{
    private bool musicPlaying;
    public FadeTexture fade;
    public GameObject btnContinue;
    public Text loadingText;
    public Text startText;
    public Text continueText;
    public Text scoresText;

    public GameObject panelShop;
    public virtual void Start () {
        //Implement Event
        fade.fadeOffFinished += new FadeTexture.FadeOffFinished(FadeOffFinished);
        fade.fadeOnFinished += new FadeTexture.FadeOnFinished(FadeOnFinished);

        loadingText.gameObject.SetActive(false);
        fade.gameObject.SetActive(true);

        // The managers are initialized before allowContinue and TextLibrary.GetString are read
        // below.
        GameManager.Initialize();
        TextLibrary.Initialize();
        WindowManager.Initialize();
        // The screen starts fully covered and then fades off to reveal the menu, and
        // FadeOffFinished hides the fade object.
        fade.SetColorOn();
        fade.FadeOff();

        if (GameManager.allowContinue)
            btnContinue.SetActive(true);
        else
            btnContinue.SetActive(false);

        startText.text = TextLibrary.GetString(TextLibrary.TEXT_PLAY);
        continueText.text = TextLibrary.GetString(TextLibrary.TEXT_CONTINUE);
        scoresText.text = TextLibrary.GetString(TextLibrary.TEXT_SCORES);
        panelShop.SetActive(false);
    }

    public virtual void ShowShop () {
        panelShop.SetActive(true);    
    }

    public virtual void HideShop () {
        panelShop.SetActive(false);
    }

    public virtual void LaunchNewGame () {
        GameManager.NewGame();
    }

    public virtual void LaunchSavedGame () {
        GameManager.LoadGame();
    }

    public virtual void LaunchMoreGames () {
        Application.OpenURL(GameManager.URL_DIGITAL_STORE);
    }

    public virtual void Update () {
        // Escape quits the app from the main menu.
        if (Input.GetKeyDown (KeyCode.Escape))
            Application.Quit();
        // Starts menu music once, on the first frame.
        if (!musicPlaying) {
            MusicManager.Play(SoundsLibrary.MUSIC_MAIN_MENU);
            musicPlaying = true;
        }
    }

    public virtual void FadeOffFinished () {
        fade.gameObject.SetActive(false);
    }

    public virtual void FadeOnFinished () {
        // The loading text is built as the level label, a space, the current level number, a
        // newline and the loading label.
        loadingText.text = TextLibrary.GetString(TextLibrary.TEXT_LEVEL) + " " + GameManager.currentLevel + "\n" + TextLibrary.GetString(TextLibrary.TEXT_LOADING);
        loadingText.gameObject.SetActive(true);
        Application.LoadLevel(GameManager.LOAD_LEVELS);
    }
    
    public virtual void ClickOnStart () {
        fade.gameObject.SetActive(true);
        // New game state is created while the fade runs; loading happens when the fade-on
        // finishes.
        fade.FadeOn();
        LaunchNewGame();
    }

    public virtual void ClickOnScores () {
        // The player is signed in only when not already signed in, and the leaderboard is
        // requested in either case.
        if (!(CustomPlayGameServices.IsSignedIn())) CustomPlayGameServices.SignIn();
        CustomPlayGameServices.ShowLeaderboard();
    }
    
    public virtual void ClickOnContinue () {
        // Continue only works if a save allows it, even if the button is somehow clicked.
        if (GameManager.allowContinue) {
            // Unlike Start, this loads the saved game before the fade begins.
            LaunchSavedGame();
            fade.gameObject.SetActive(true);
            fade.FadeOn();
        }
        
    }
    
    public virtual void ClickOnPrivacyPolicy () {
        Application.OpenURL("http://privacy.example/app/battleship-vs-submarine#seventh");
    }

}
