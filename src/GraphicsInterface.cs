/*
 * Draws the in-game overlay with immediate-mode GUI and reacts to the static Simulator.state.
 * Start initializes the text, window and game managers and derives layout from screen width. While
 * playing, Update eases the score panel and icons into place and counts the shown score up toward
 * Simulator.desireScore. OnGUI draws the perfect banner and, in the post state, a popup. Each
 * window callback's yes/no buttons write the next Simulator.state and set Time.timeScale back to
 * 1.
 */
using UnityEngine;
using System;
using UnityEngine.UI;

[Serializable]
public class GraphicsInterface : MonoBehaviour
{

    /// <summary>
    /// Other code sets these flags to ask OnGUI for banners; Start clears all three.
    /// </summary>
    [NonSerialized]
    public static bool showGameOver;
    [NonSerialized]
    public static bool showBonus;
    [NonSerialized]
    public static bool showPerfect;

    public Text infoBoss;
    public Image infoImage;
    public Texture2D GUIHeartTexture;
    public Texture2D GUICounterTexture;
    public Texture2D GUINuclearTexture;
    public GUISkin interfaceBossInfo;
    public GUISkin interfaceWindowPopup;
    public Simulator simulator;
    public Ship ship;

    public Texture blackAlpha;

    public Texture firebarBottom;
    public Texture firebarScale;

    public GUIStyle style;

    Texture captainTexture;
    float textureHeight;   
    float textureWidth; 
    int initX; int initY;
    int finalY;
    float margin;
    Rect rectScore;
    Rect rectBonus;
    float scoreInitX;
    float scoreFinalX;
    float scoreWidth;
    
    int counter;
    
    int showBonusCounter = 300000;

    object[] bossTextures;


    Rect healthBar;

    bool isFirstFade;

    bool showingFade;


    public GraphicsInterfaceCanvas canvasGI;

    public virtual void Start() {
        float textureInitHeight = .04f;

        // Run here so their static data is ready before OnGUI and the window callbacks read
        // TextLibrary strings, WindowManager rectangles and GameManager values.
        TextLibrary.Initialize();
        WindowManager.Initialize();
        GameManager.Initialize();

        showGameOver = false;
        showBonus = false;
        showPerfect = false;
        showingFade = false;

        // WindowBossInfo indexes these sprites by simulator.bossLevel - 1.
        bossTextures = Resources.LoadAll("Textures-boss", typeof(Sprite));

        float screenWidth = Screen.width;
        // Layout scales against a 480-pixel-wide reference: at 960 pixels wide scale is 2, so
        // icons are 20 by 20.
        float scale = screenWidth / 480;

        textureHeight = 10 * scale;
        textureWidth = 10 * scale; 

        //Initial and final location for icons counter and other thigs
        initX = Screen.width / 19+4;
        initY = -20;
        // Casting .04f to int gives 0, so icons slide from y -20 down to 0.
        finalY = (int) textureInitHeight;


        margin = (Screen.width / 40) + textureWidth;

        scoreWidth =(21 * Screen.width) / 100;
        // At 960 wide, margin is 960/40 + 20 = 44 and scoreWidth is 201, so the panel starts at x
        // 916, nearly off screen, and eases in to 759.
        scoreInitX = Screen.width - margin;
        scoreFinalX = Screen.width - scoreWidth;

        rectScore = new Rect(scoreInitX,0,scoreWidth, 90);
        rectBonus = new Rect(scoreInitX, 0, scoreWidth, 90);

        int barWidth = Screen.width/4;
        int halfBarWidth = barWidth/2;
        int barHeight = barWidth/20;

        // At 960 wide the bar is 240 by 12, placed at x 640 - 120 - 40 = 480 and y 19.2.
        healthBar = new Rect(2*Screen.width/3 - halfBarWidth-(halfBarWidth/3), barHeight*1.6f, barWidth, barHeight);
    }


    public virtual void UpdateScore () {
		// Each call covers 10% of the remaining distance to scoreFinalX, so the panel slows as it
		// arrives; the bonus rect stays a ninth of the screen width to its left.
		if (scoreInitX != scoreFinalX) {
			scoreInitX = Mathf.Lerp (scoreInitX, scoreFinalX, 0.1f);
			rectScore.x = scoreInitX;
			rectBonus.x = scoreInitX - Screen.width / 9;
		}

		// The shown score halves the gap while it exceeds 100, then climbs by 10: from 0 toward
		// 400 it reads 200, 300, then 310, 320 and so on; the clamp stops a final +10 from
		// overshooting a gap under 10.
		if (GameManager.currentScore < Simulator.desireScore && counter % 1 == 0) {
            if (Simulator.desireScore-GameManager.currentScore<=100)
			    GameManager.currentScore += 10;
            else
                GameManager.currentScore += (Simulator.desireScore-GameManager.currentScore) / 2;
            if (GameManager.currentScore > Simulator.desireScore)
                GameManager.currentScore = Simulator.desireScore;
		}
	}
	
    public virtual void UpdateInterfaceIcons () {
        // The int cast truncates toward zero, which lets the ease finish: -20 becomes -18, then
        // -16, and at the end -1 lerps to -0.9 and truncates to 0, equal to finalY.
        initY = (int) Mathf.Lerp(initY, finalY, 0.1f);
    }

    public virtual void Update () {
        if (Simulator.state == Simulator.STATE_PLAYING) {
            // The counter only advances during STATE_PLAYING and wraps to 0 after passing 10001.
            counter++;
            if (counter > 10001) counter = 0;
			UpdateScore ();
            UpdateInterfaceIcons();
        }

    }

    public virtual void TimeScaleZero () {
        Time.timeScale = 0;
    }

	public virtual void Post () {
        Application.OpenURL(GameManager.GenerateScoreString());
	}
	
	
	/// <summary>
	/// GUILayout.Window calls this on each GUI event while the post popup shows; both answers move
	/// to STATE_RETRY, and only yes records the ranked score and calls Post.
	/// </summary>
	public virtual void WindowPost (int windowID) {
        GUI.skin = interfaceWindowPopup;
		SetSkinFont (GUI.skin,FontsManager.FONT_SMALL);
		GUILayout.Label(TextLibrary.GetString(TextLibrary.TEXT_POST));
		if (GUI.Button(WindowManager.rectButtonYesBig,TextLibrary.GetString(TextLibrary.TEXT_YES))) {
            GameManager.SetRankedScore();
			Post ();
			Simulator.state = Simulator.STATE_RETRY;
			Time.timeScale = 1;
		}
        if (GUI.Button(WindowManager.rectButtonNoBig, TextLibrary.GetString(TextLibrary.TEXT_NO)))
        {
            Simulator.state = Simulator.STATE_RETRY;
            Time.timeScale = 1;
        }
	}
	
	
	/// <summary>
	/// Both buttons finish the level, resume time, return to playing and request an interstitial;
	/// only yes calls GameManager.SaveProgress first.
	/// </summary>
	public virtual void WindowSave (int windowID) {
        GUI.skin = interfaceWindowPopup;
		SetSkinFont (GUI.skin,FontsManager.FONT_SMALL);
		GUILayout.Label(TextLibrary.GetString(TextLibrary.TEXT_SAVE));
		if (GUI.Button(WindowManager.rectButtonYes,TextLibrary.GetString(TextLibrary.TEXT_YES))) {
			GameManager.SaveProgress ();
			simulator.RequestFinishLevel();
            Time.timeScale = 1;
            Simulator.state = Simulator.STATE_PLAYING;
            AdmobLauncherInterstitial.RequestIntesticial();
		}
        if (GUI.Button(WindowManager.rectButtonNo, TextLibrary.GetString(TextLibrary.TEXT_NO)))
        {
            simulator.RequestFinishLevel();
            Time.timeScale = 1;
            Simulator.state = Simulator.STATE_PLAYING;
            AdmobLauncherInterstitial.RequestIntesticial();
        }
	}
	
	/// <summary>
	/// Yes switches to the back-to-menu state, no resumes play.
	/// </summary>
	public virtual void WindowBackToMenu (int windowID) {
        GUI.skin = interfaceWindowPopup;
		SetSkinFont (GUI.skin,FontsManager.FONT_SMALL);
		GUILayout.Label(TextLibrary.GetString(TextLibrary.TEXT_BACK_MENU));
		if (GUI.Button(WindowManager.rectButtonYes,TextLibrary.GetString(TextLibrary.TEXT_YES))) {
			Simulator.state = Simulator.STATE_BACK_TO_MENU;
			Time.timeScale = 1;
		}
		if (GUI.Button(WindowManager.rectButtonNo,TextLibrary.GetString(TextLibrary.TEXT_NO))) {
            Simulator.state = Simulator.STATE_PLAYING;
			Time.timeScale = 1;
		}
	}
	
	public virtual void WindowRetry (int windowID) {
        GUI.skin = interfaceWindowPopup;
        SetSkinFont (GUI.skin,FontsManager.FONT_SMALL);
		GUILayout.Label(TextLibrary.GetString(TextLibrary.TEXT_RETRY));
		if (GUI.Button(WindowManager.rectButtonYes,TextLibrary.GetString(TextLibrary.TEXT_YES))) {
            // Puts score, lives, counters and nuclears back to the simulator's initial values for
            // this level before the scene reloads, so the retry discards the failed attempt's
            // changes.
            GameManager.currentScore = simulator.initialScoreThisLevel;
            GameManager.currentLifes = Simulator.initialLifesThisLevel;
            GameManager.currentCounters = simulator.initialCountersThisLevel;
            GameManager.currentNuclears = Simulator.initialNuclearsThisLevel;
           
                Application.LoadLevel(GameManager.LOAD_LEVELS);
                Time.timeScale = 1;
		}
		if (GUI.Button(WindowManager.rectButtonNo,TextLibrary.GetString(TextLibrary.TEXT_NO))) {
			Simulator.state = Simulator.STATE_BACK_TO_MENU;
			Time.timeScale = 1;
		}
	}
    public virtual void WindowBossInfo (int windowID) {
        GUI.skin = interfaceBossInfo;
        SetSkinFont(GUI.skin,FontsManager.FONT_SMALL);
        // bossLevel is 1-based here: level 1 reads element 0 of bossTextures and text id
        // TEXT_FIRST_BOSS_ID + 1.
        captainTexture = ((Sprite) (bossTextures[simulator.bossLevel-1])).texture;
        GUI.DrawTexture(WindowManager.rectScreen,captainTexture,ScaleMode.StretchToFill);
        GUI.Label(WindowManager.rectTextOnImageAndText,TextLibrary.GetString(TextLibrary.TEXT_FIRST_BOSS_ID + simulator.bossLevel));
        // Time is frozen on every GUI pass while this window is drawn; only the close button sets
        // it back to 1 and resumes play.
        Time.timeScale = 0;
        if (GUI.Button(WindowManager.rectButtonClose,WindowManager.closeTexture)) {
            Time.timeScale = 1;
            Simulator.state = Simulator.STATE_PLAYING;
        }
    }
    public virtual void OnGUI () {
        // The perfect banner is skipped during opening, boss info, next level, back to menu,
        // stopped and paused states.
        if (Simulator.state != Simulator.STATE_OPENING && Simulator.state != Simulator.STATE_BOSS_INFO && Simulator.state != Simulator.STATE_NEXT_LEVEL && Simulator.state != Simulator.STATE_BACK_TO_MENU && Simulator.state != Simulator.STATE_STOPED) {
           
            SetFont(FontsManager.FONT_SMALL);

            if (Simulator.state != Simulator.STATE_PAUSED) {
                if (showPerfect) {
                    SetFont(FontsManager.FONT_BIG);
                    GUI.Label(WindowManager.rectPopupWindow,TextLibrary.GetString(TextLibrary.TEXT_PERFECT),style);
                    SetFont(FontsManager.FONT_SMALL);
                    // The second line starts 58% of the popup height lower: for a 200-pixel-tall
                    // popup, 116 pixels below the banner's top.
                    GUI.Label(new Rect(
                        WindowManager.rectPopupWindow.x,
                        WindowManager.rectPopupWindow.y+(WindowManager.rectPopupWindow.height*58)/100,
                        WindowManager.rectPopupWindow.width,
                        WindowManager.rectPopupWindow.height),
                        TextLibrary.GetString(TextLibrary.TEXT_DOUBLE),style);
                }   else if (showGameOver) {
                    
                }
            }
        }
        
        if (Simulator.state == Simulator.STATE_OPENING) return;
        if (Simulator.state == Simulator.STATE_BOSS_INFO) return;
        if (Simulator.state == Simulator.STATE_SAVE_PROGRESS) return;
        if (Simulator.state == Simulator.STATE_RETRY) return;
        
        if (Simulator.state == Simulator.STATE_POST) {
            GUI.skin = interfaceWindowPopup;
            // blackAlpha covers the whole screen first so the popup sits on a dimmed backdrop;
            // window id 0 runs WindowPost for its contents.
            GUI.DrawTexture(WindowManager.rectScreen, blackAlpha);
            GUILayout.Window(0, WindowManager.rectPopupWindowBig, WindowPost, string.Empty);
        }
    }
	
	public virtual void SetFont (int fontId) {
		// Changes the font on the shared inspector style, so later labels drawn with style keep it
		// until the next SetFont.
		style.font = FontsManager.fonts[fontId];
	}
	
	public virtual void SetSkinFont (GUISkin skin, int fontId) {
		// The skin is changed in place, so the font stays on that GUISkin for later draws as well.
		skin.label.font = FontsManager.fonts[fontId];
		skin.window.font = FontsManager.fonts[fontId];
        skin.button.font = FontsManager.fonts[fontId];
    }
    
    public virtual void FadeOffFinished () {
    }

    public virtual void FadeOnFinished () {

    }

}
