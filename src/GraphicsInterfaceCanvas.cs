/*
 * Drives the in-game HUD and the modal panels through the shared static Simulator.state and
 * Time.timeScale. Update refreshes the lives, missiles, kills and score counters and the boss bar
 * only while the state is STATE_PLAYING. Each Launch method first calls HideAll so that only one
 * panel is visible. It then stops the simulation, and most Launch methods also freeze time. The
 * Click and Hide handlers resume play or leave the level, and set timeScale back to 1.
 */
using UnityEngine;
using UnityEngine.UI;

using System;

[Serializable]
public class GraphicsInterfaceCanvas : MonoBehaviour
{
	public GameObject panelTutorial;

	public GameObject panelRetry;

	public GameObject panelContinue;

	public GameObject panelGameOver;

	public GameObject panelNextLevel;

	public GameObject panelFinalBoss;

	public GameObject panelSaveProgress;

	public GameObject barHealth;

	public Image barHealthValue;

	public Text txtContinue;

	public Text txtRetry;

	public Text txtQuit;

	public Text txtQuitCont;

	public Text txtLevel;

	public Text txtLoading;

	public Text txtCurrentLevel;

	public Text txtGameOver;

	public Text txtSaveProgress;

	public Text txtYes;

	public Text txtNo;

	public Text txtFinalBoss;

	public Text txtBonus;

	public Text lifes;

	public Text missiles;

	public Text scores;

	public Text lefts;

	public Simulator simulator;

	private int counter;

	private string numOfLifes;

	private string numOfCounters;

	private string numOfNuclears;

	/// <summary>
	/// Static, so other objects can write the boss's remaining health as a 0 to 1 fill fraction
	/// without holding a reference to this canvas.
	/// </summary>
	[NonSerialized]
	public static float bossHealth = 1f;

	public virtual void Start()
	{
		txtContinue.text = TextLibrary.GetString(TextLibrary.TEXT_CONTINUE);
		txtRetry.text = TextLibrary.GetString(TextLibrary.TEXT_RETRY);
		txtQuit.text = TextLibrary.GetString(TextLibrary.TEXT_BACK_MENU);
		txtQuitCont.text = TextLibrary.GetString(TextLibrary.TEXT_BACK_MENU);
		txtLevel.text = TextLibrary.GetString(TextLibrary.TEXT_LEVEL);
		txtGameOver.text = TextLibrary.GetString(TextLibrary.TEXT_GAME_OVER);
		txtSaveProgress.text = TextLibrary.GetString(TextLibrary.TEXT_SAVE);
		txtYes.text = TextLibrary.GetString(TextLibrary.TEXT_YES);
		txtNo.text = TextLibrary.GetString(TextLibrary.TEXT_NO);
		txtLoading.text = TextLibrary.GetString(TextLibrary.TEXT_LOADING);
		gameObject.SetActive(true);
		// The boss bar starts hidden and is only turned on by Update on boss levels.
		barHealth.SetActive(false);
	}

	public virtual void Update()
	{
		if (Simulator.state == Simulator.STATE_PLAYING)
		{
			// Must run before the text assignments below, which read numOfLifes and numOfNuclears;
			// on the first playing frame these would otherwise still be null.
			UpdateGameValues();
			if (Input.GetKeyDown(KeyCode.Escape))
			{
				Pause();
			}
			if (simulator.isBossLevel)
			{
				barHealth.SetActive(true);
				barHealthValue.fillAmount = bossHealth;
			}
			// The multiplier label appears only for bonuses above 1. A bonus of 3, for example,
			// shows "x3".
			if (Simulator.SCORE_BONUS > 1)
			{
				txtBonus.gameObject.SetActive(true);
				txtBonus.text = "x" + Simulator.SCORE_BONUS;
			}
			else
			{
				txtBonus.gameObject.SetActive(false);
			}
			lifes.text = numOfLifes.ToString();
			missiles.text = numOfNuclears.ToString();
			lefts.text = Simulator.SUBMARINES_DEFEATED + "/" + Simulator.SUBMARINES_LEVEL_LIMIT;
			scores.text = CustomTools.GetScoreDigit(GameManager.currentScore);
		}
	}

	/// <summary>
	/// numOfCounters is computed here but is not written to any label in this class.
	/// </summary>
	public virtual void UpdateGameValues()
	{
		numOfLifes = GetStringCustomized(GameManager.currentLifes);
		numOfCounters = GetStringCustomized(GameManager.currentCounters);
		numOfNuclears = GetStringCustomized(GameManager.currentNuclears);
	}

	/// <summary>
	/// Left-pads single digits to two characters: 7 becomes "07", while 12 stays "12".
	/// </summary>
	public virtual string GetStringCustomized(int num)
	{
		if (num >= 10)
		{
			return num.ToString();
		}
		return "0" + num;
	}

	public virtual void Pause()
	{
		Simulator.state = Simulator.STATE_PAUSED;
		LaunchContinue();
		TimeScaleZero();
	}

	public virtual void TimeScaleZero()
	{
		Time.timeScale = 0f;
	}

	/// <summary>
	/// Every panel launcher calls this first, so opening one panel closes whichever was open
	/// before.
	/// </summary>
	public virtual void HideAll()
	{
		Debug.Log("hide all");
		panelTutorial.SetActive(false);
		panelRetry.SetActive(false);
		panelContinue.SetActive(false);
		panelGameOver.SetActive(false);
		panelNextLevel.SetActive(false);
		panelFinalBoss.SetActive(false);
		panelSaveProgress.SetActive(false);
	}

	public virtual void LaunchRetry()
	{
		Simulator.state = Simulator.STATE_STOPED;
		HideAll();
		panelRetry.SetActive(true);
	}

	public virtual void LaunchHelp()
	{
		Simulator.state = Simulator.STATE_STOPED;
		HideAll();
		Debug.Log("muestro help");
		panelTutorial.SetActive(true);
	}

	/// <summary>
	/// Stopping the state here also halts Update's HUD refresh, because Update only runs while
	/// playing.
	/// </summary>
	public virtual void LaunchContinue()
	{
		Simulator.state = Simulator.STATE_STOPED;
		HideAll();
		panelContinue.SetActive(true);
		Time.timeScale = 0f;
	}

	public virtual void LaunchGameOver()
	{
		HideAll();
		panelGameOver.SetActive(true);
	}

	public virtual void LaunchNextLevel(int cl)
	{
		Debug.Log("launch next ");
		HideAll();
		txtCurrentLevel.text = cl.ToString();
		panelNextLevel.SetActive(true);
	}

	public virtual void LaunchSaveProgress()
	{
		HideAll();
		Simulator.state = Simulator.STATE_STOPED;
		panelSaveProgress.SetActive(true);
		Time.timeScale = 0f;
	}

	public virtual void LaunchFinalBoss()
	{
		HideAll();
		Simulator.state = Simulator.STATE_STOPED;
		// Boss titles are read from consecutive text IDs starting at TEXT_FIRST_BOSS_ID. For
		// example, bossLevel 2 reads the entry two past the first.
		txtFinalBoss.text = TextLibrary.GetString(TextLibrary.TEXT_FIRST_BOSS_ID + simulator.bossLevel);
		panelFinalBoss.SetActive(true);
		Time.timeScale = 0f;
	}

	public virtual void HideFinalBoss()
	{
		panelFinalBoss.SetActive(false);
		Simulator.state = Simulator.STATE_PLAYING;
		Time.timeScale = 1f;
	}

	public virtual void ClickOnContinue()
	{
		HideAll();
		Simulator.state = Simulator.STATE_PLAYING;
		Time.timeScale = 1f;
	}

	/// <summary>
	/// Restores the score and counters the level started with. Lives and mines bought in the shop
	/// are added from PlayerPrefs and then zeroed, so a purchase is applied only once before the
	/// level reloads.
	/// </summary>
	public virtual void ClickOnRetry()
	{
		HideAll();
		GameManager.currentScore = simulator.initialScoreThisLevel;
		GameManager.currentLifes = Simulator.initialLifesThisLevel + PlayerPrefs.GetInt("boughtLifes");
		GameManager.currentCounters = simulator.initialCountersThisLevel;
		GameManager.currentNuclears = Simulator.initialNuclearsThisLevel + PlayerPrefs.GetInt("boughtMines");
		PlayerPrefs.SetInt("boughtLifes", 0);
		PlayerPrefs.SetInt("boughtMines", 0);
		Application.LoadLevel(GameManager.LOAD_LEVELS);
		Time.timeScale = 1f;
	}

	/// <summary>
	/// Only changes the state, leaving the Simulator to act on it. timeScale is reset so the scene
	/// is not left frozen after a pause.
	/// </summary>
	public virtual void ClickOnQuit()
	{
		Simulator.state = Simulator.STATE_BACK_TO_MENU;
		Time.timeScale = 1f;
	}

	/// <summary>
	/// Identical to ClickOnSaveNo except for the GameManager.SaveProgress call. Both finish the
	/// level and then request an interstitial ad.
	/// </summary>
	public virtual void ClickOnSaveYes()
	{
		HideAll();
		GameManager.SaveProgress();
		Simulator.state = Simulator.STATE_PLAYING;
		Debug.Log("si");
		simulator.FinishLevel();
		Time.timeScale = 1f;
		AdmobLauncherInterstitial.RequestIntesticial();
	}

	public virtual void ClickOnSaveNo()
	{
		HideAll();
		Simulator.state = Simulator.STATE_PLAYING;
		simulator.FinishLevel();
		Time.timeScale = 1f;
		AdmobLauncherInterstitial.RequestIntesticial();
	}

	public virtual void Main()
	{
	}
}
