/*
 * Runs one level of the game. Awake copies the level-start values from GameManager, works out the
 * submarine quota and the boss flags, and schedules spawning with Invoke and InvokeRepeating.
 * Update drives a state machine on the static state field. While playing, it calls
 * CheckFinalLevel, which compares SUBMARINES_DEFEATED with SUBMARINES_LEVEL_LIMIT and then
 * schedules either a progress save or the next level. GenerateSubmarine and GenerateBoss place
 * squadron prefabs at a random side and depth. They add each squadron's plane count to the public
 * static counters, which Awake resets; this class only ever raises SUBMARINES_ACTIVES and
 * SUBMARINES_GENERATED.
 */
using UnityEngine;
using System;

[Serializable]
public class Simulator : MonoBehaviour
{
	[NonSerialized]
	public static int STATE_PLAYING = 1;
	[NonSerialized]
	public static int STATE_LEVEL_COMPLETED = 2;
	[NonSerialized]
	public static int STATE_NEXT_LEVEL = 3;
	[NonSerialized]
	public static int STATE_BACK_TO_MENU = 4;
	[NonSerialized]
	public static int STATE_GAME_COMPLETED = 5;
	[NonSerialized]
	public static int STATE_PAUSED = 6;
	[NonSerialized]
	public static int STATE_BOSS_INFO = 7;
	[NonSerialized]
	public static int STATE_SAVE_PROGRESS = 8;
	[NonSerialized]
	public static int STATE_POST = 9;
	[NonSerialized]
	public static int STATE_RETRY = 10;
	[NonSerialized]
	public static int STATE_HELP = 100;
	[NonSerialized]
	public static int STATE_STOPED = 101;
	[NonSerialized]
	public static int SCORE_SUBMARINE = 10;
	[NonSerialized]
	public static int SCORE_BOSS = 34;
	[NonSerialized]
	public static int LAYER_SUBMARINE = 256;
	[NonSerialized]
	public static int LAYER_SHIP = 512;
	[NonSerialized]
	public static int SIDE_LEFT = 0;
	[NonSerialized]
	public static int SIDE_RIGHT = 1;
	[NonSerialized]
	public static int WAY_0 = 0;
	[NonSerialized]
	public static int WAY_1 = 1;
	[NonSerialized]
	public static int WAY_2 = 2;
	[NonSerialized]
	public static int LEVELS_PER_ROUND = 50;
	[NonSerialized]
	public static int SUBMARINES_LEVEL_LIMIT;
	[NonSerialized]
	public static int SUBMARINES_AT_ONCE_LIMIT = 4;
	[NonSerialized]
	public static int SUBMARINES_ACTIVES = 0;
	[NonSerialized]
	public static int SUBMARINES_GENERATED = 0;
	[NonSerialized]
	public static int SUBMARINES_DEFEATED = 0;
	[NonSerialized]
	public static int BOSS_DEFEATED = 0;
	[NonSerialized]
	public static float CREATION_RIGHT = 28;
	[NonSerialized]
	public static float CREATION_LEFT = -28;
	[NonSerialized]
	public static int SCORE_BONUS = 0;
	[NonSerialized]
	public static bool IS_PERFECT = true;
	[NonSerialized]
	public static bool SHIP_ALIVE = true;
	[NonSerialized]
	public static int NUCLEAR_DESTROYED = 0;
	[NonSerialized]
	public static int COUNTER_EFFECTIVE = 0;
	[NonSerialized]
	public static float BOUND_RIGHT = 20;
	[NonSerialized]
	public static float BOUND_LEFT = -20;
	[NonSerialized]
	public static float BOUND_TOP = 10;
	[NonSerialized]
	public static float BOUND_BOTTOM;
	[NonSerialized]
	public static int STATE_OPENING = 0;
	[NonSerialized]
	public static int state;
	public GUITextureCanvas fade;
	public GUITextControl loading;
	public GUITextControl levelInfo;
	public GameObject submarine_0;
	public GameObject submarine_1;
	public GameObject submarine_2;
	public GameObject submarine_3;
	public GameObject submarine_4;
	public GameObject submarine_bonus;
	public GameObject boss_1;
	public GameObject boss_2;
	public GameObject boss_3;
	public GameObject boss_4;
	public GameObject boss_5;
	public GameObject boss_6;
	public GameObject boss_7;
	public GameObject boss_8;
	public GameObject boss_9;
	public GameObject boss_10;
	[NonSerialized]
	public int bossLevel;
	public bool isBossLevel = false;
	public int initialScoreThisLevel;
	[NonSerialized]
	public static int initialLifesThisLevel;
	public int initialCountersThisLevel;
	[NonSerialized]
	public static int initialNuclearsThisLevel;
	public GraphicsInterfaceCanvas canvasGUI;
	private float sideLeft;
	private float sideRight;
	private float way_0_Y;
	private float way_1_Y;
	private float way_2_Y;
	/// <summary>
	/// Seconds between repeated GenerateSubmarine calls.
	/// </summary>
	private float rate;
	[NonSerialized]
	public static bool bigBomb = false;
	[NonSerialized]
	public static bool bigBombFirst = false;
	[NonSerialized]
	public static int desireScore = 0;
	private bool isMiniBossLevel = false;
	private bool nextLevelRequest = false;
	private bool scoreDuplication = false;
	private bool requestFinishLevel = false;
	private bool showedPerfect = false;
	private bool playedLevelCompleted = false;
	private bool allowCheckAchievement;
	/// <summary>
	/// Last score sent to CustomPlayGameServices. It starts at 0, so the first positive score is
	/// submitted.
	/// </summary>
	private int auxScore;
	
	public virtual void Awake()
	{
		// The managers are initialized before any of their current values are read below.
		GameManager.Initialize();
		TextLibrary.Initialize();
		WindowManager.Initialize();
		initialScoreThisLevel = GameManager.currentScore;
		initialLifesThisLevel = GameManager.currentLifes;
		initialCountersThisLevel = GameManager.currentCounters;
		initialNuclearsThisLevel = GameManager.currentNuclears;
		scoreDuplication = false;
		requestFinishLevel = false;
		showedPerfect = false;
		SHIP_ALIVE = true;
		playedLevelCompleted = false;
		SCORE_BONUS = 0;
		IS_PERFECT = true;
		SUBMARINES_LEVEL_LIMIT = GameManager.currentLevel * 4;
		SUBMARINES_GENERATED = 0;
		SUBMARINES_ACTIVES = 0;
		SUBMARINES_DEFEATED = 0;
		// Every tenth level is a boss level.
		isBossLevel = (GameManager.currentLevel % 10) == 0;
		// Applies the first decimal digit helper to the level modulo 100; level 140 gives 40, and
		// a boss level whose digit is 4 is a mini boss level.
		bossLevel = CustomTools.GetFirstDecimalDigit(GameManager.currentLevel % (LEVELS_PER_ROUND * 2));
		isMiniBossLevel = isBossLevel && bossLevel == 4;
		if (isBossLevel && !isMiniBossLevel)
		{
			// This remap applies only to full boss levels; mini boss levels keep bossLevel 4.
			if (bossLevel == 0 && GameManager.currentLevel > 1)
			{
				bossLevel = 5;
			}
		}
		else if (isMiniBossLevel)
		{
			// The cast truncates, so level 40 would give a limit of 60.
			SUBMARINES_LEVEL_LIMIT = (int) (GameManager.currentLevel * 1.5f);
		}
		sideLeft = -10;
		sideRight = -sideLeft;
		way_0_Y = 5;
		way_1_Y = 7;
		way_2_Y = 8;
		rate = 4;
		desireScore = GameManager.currentScore;
		// The fade is set to its "on" color before being deactivated, so it is ready when
		// something reactivates it.
		fade.SetColorOn();
		fade.gameObject.SetActive(false);
		if (isBossLevel && !isMiniBossLevel)
		{
			// Only full boss levels get a boss here; mini boss levels spawn boss_4 through
			// GenerateSubmarine instead.
			Invoke("GenerateBoss", 2);
		}
		nextLevelRequest = false;
		loading.Initialize();
		loading.Invisible();
		levelInfo.Invisible();
		// The first spawn attempt comes at 1.5 s, then every rate seconds from 4 s on (4, 8, 12…).
		// Each attempt may still be refused by the limits.
		Invoke("GenerateSubmarine", 1.5f);
		InvokeRepeating("GenerateSubmarine", rate, rate);
		// Reachability is read once, so achievement polling stays off for the whole level if there
		// was no network at Awake.
		allowCheckAchievement = Application.internetReachability != NetworkReachability.NotReachable;
		if (allowCheckAchievement)
		{
			InvokeRepeating("CheckAchievement", 5, 3);
		}
		NUCLEAR_DESTROYED = 0;
		COUNTER_EFFECTIVE = 0;
	}
	
	public virtual void Start()
	{
		canvasGUI.HideAll();
		// Boss levels start in STATE_OPENING. Other levels start in STATE_HELP, where Update takes
		// no state-specific action.
		if (isBossLevel)
		{
			MusicManager.Play(0);
			state = STATE_OPENING;
		}
		else
		{
			state = STATE_HELP;
			Debug.Log("Helpppp");
			canvasGUI.LaunchHelp();
		}
	}
	
	public virtual void OnDrawGizmos()
	{
		// Editor-only markers: yellow at the corners of the bounds, red at the spawn x positions.
		Gizmos.color = Color.yellow;
		Gizmos.DrawSphere(new Vector3(BOUND_LEFT, BOUND_TOP, 0), 1);
		Gizmos.DrawSphere(new Vector3(BOUND_RIGHT, BOUND_BOTTOM, 0), 1);
		Gizmos.color = Color.red;
		Gizmos.DrawSphere(new Vector3(CREATION_LEFT, BOUND_TOP - 5, 0), 1);
		Gizmos.DrawSphere(new Vector3(CREATION_RIGHT, BOUND_BOTTOM + 5, 0), 1);
	}
	
	public virtual void Update()
	{
		if (state == STATE_OPENING)
		{
			if (!isBossLevel)
			{
				state = STATE_PLAYING;
			}
			else
			{
				// Runs on every frame while a boss level remains in STATE_OPENING.
				canvasGUI.HideAll();
				canvasGUI.LaunchFinalBoss();
			}
		}
		else if (state != STATE_BOSS_INFO)
		{
			if (state == STATE_PLAYING)
			{
				if (bigBomb && bigBombFirst)
				{
					bigBombFirst = false;
				}
				else if (bigBomb)
				{
					bigBomb = false;
				}
				CheckFinalLevel();
			}
		}
		if (state == STATE_NEXT_LEVEL)
		{
			GraphicsInterface.showPerfect = false;
			// nextLevelRequest makes sure NextLevel is scheduled and the next-level screen
			// launched only once, even though the state persists across frames.
			if (!nextLevelRequest)
			{
				Invoke("NextLevel", 1);
				nextLevelRequest = true;
				Debug.Log("otro next");
				canvasGUI.LaunchNextLevel(GameManager.currentLevel + 1);
			}
		}
		else if (state == STATE_BACK_TO_MENU)
		{
			GameManager.BackToMenu();
		}
		// Submits only when the score has risen since the last submission, not on every frame.
		if (auxScore < GameManager.currentScore)
		{
			CustomPlayGameServices.SubmitScore(GameManager.currentScore);
			auxScore = GameManager.currentScore;
		}
	}
	
	public virtual void GenerateSubmarine()
	{
		if (SUBMARINES_ACTIVES < SUBMARINES_AT_ONCE_LIMIT && SUBMARINES_GENERATED < SUBMARINES_LEVEL_LIMIT)
		{
			SquadronManager squadron = null;
			// Integer Range excludes the upper bound, giving 0 to 5. Cases 2, 3 and 4 all spawn
			// submarine_2 (3 in 6); submarine_0, submarine_1 and the bonus each get 1 in 6.
			int r = UnityEngine.Random.Range(0, 6);
			GameObject o = null;
			if (isMiniBossLevel)
			{
				// Mini boss levels spawn only boss_4 in this method.
				r = 10;
			}
			switch (r)
			{
			case 0:
				o = Instantiate(submarine_0, new Vector3(GetSubmarineX(submarine_0), GetSubmarineY(), 0), Quaternion.identity);
				squadron = o.GetComponent<SquadronManager>();
				SUBMARINES_ACTIVES += squadron.planes.Length;
				SUBMARINES_GENERATED += squadron.planes.Length;
				break;
			case 1:
				o = Instantiate(submarine_1, new Vector3(GetSubmarineX(submarine_1), GetSubmarineY(), 0), Quaternion.identity);
				squadron = o.GetComponent<SquadronManager>();
				SUBMARINES_ACTIVES += squadron.planes.Length;
				SUBMARINES_GENERATED += squadron.planes.Length;
				break;
			case 2:
				o = Instantiate(submarine_2, new Vector3(GetSubmarineX(submarine_2), GetSubmarineY(), 0), Quaternion.identity);
				squadron = o.GetComponent<SquadronManager>();
				SUBMARINES_ACTIVES += squadron.planes.Length;
				SUBMARINES_GENERATED += squadron.planes.Length;
				break;
			case 3:
				o = Instantiate(submarine_2, new Vector3(GetSubmarineX(submarine_2), GetSubmarineY(), 0), Quaternion.identity);
				squadron = o.GetComponent<SquadronManager>();
				SUBMARINES_ACTIVES += squadron.planes.Length;
				SUBMARINES_GENERATED += squadron.planes.Length;
				break;
			case 4:
				o = Instantiate(submarine_2, new Vector3(GetSubmarineX(submarine_2), GetSubmarineY(), 0), Quaternion.identity);
				squadron = o.GetComponent<SquadronManager>();
				SUBMARINES_ACTIVES += squadron.planes.Length;
				SUBMARINES_GENERATED += squadron.planes.Length;
				break;
			case 6:
			case 5:
				o = Instantiate(submarine_bonus, new Vector3(GetSubmarineX(submarine_1), GetSubmarineY(), 0), Quaternion.identity);
				squadron = o.GetComponent<SquadronManager>();
				SUBMARINES_ACTIVES += squadron.planes.Length;
				SUBMARINES_GENERATED += squadron.planes.Length;
				break;
			case 10:
				o = Instantiate(boss_4, new Vector3(GetSubmarineX(boss_4), GetSubmarineY(), 0), Quaternion.identity);
				squadron = o.GetComponent<SquadronManager>();
				SUBMARINES_ACTIVES += squadron.planes.Length;
				SUBMARINES_GENERATED += squadron.planes.Length;
				break;
			}
			// A squadron spawned at CREATION_RIGHT (x = 28) fails x < 28 and heads left; one
			// spawned at CREATION_LEFT heads right.
			squadron = o.GetComponent<SquadronManager>();
			if (squadron)
			{
				if (!(squadron.transform.position.x < CREATION_RIGHT))
				{
					squadron.SquadronDirection(GameManager.DIRECTION_LEFT);
					squadron.SetLeader(GameManager.DIRECTION_LEFT);
				}
				else
				{
					squadron.SquadronDirection(GameManager.DIRECTION_RIGHT);
					squadron.SetLeader(GameManager.DIRECTION_RIGHT);
				}
			}
		}
	}
	
	/// <summary>
	/// Bosses 1 to 5 add their planes to the active, generated and limit counters, so the level
	/// quota grows by the boss's planes. Bosses 6 to 10 leave the counters alone. Boss 10 spawns at
	/// way_2_Y (8); the others at way_1_Y (7).
	/// </summary>
	public virtual void GenerateBoss()
	{
		SquadronManager squadron = null;
		GameObject o = null;
		switch (bossLevel)
		{
		case 1:
			o = Instantiate(boss_1, new Vector3(GetSubmarineX(boss_1), way_1_Y, 0), Quaternion.identity);
			squadron = o.GetComponent<SquadronManager>();
			SUBMARINES_ACTIVES += squadron.planes.Length;
			SUBMARINES_GENERATED += squadron.planes.Length;
			SUBMARINES_LEVEL_LIMIT += squadron.planes.Length;
			break;
		case 2:
			o = Instantiate(boss_2, new Vector3(GetSubmarineX(boss_2), way_1_Y, 0), Quaternion.identity);
			squadron = o.GetComponent<SquadronManager>();
			SUBMARINES_ACTIVES += squadron.planes.Length;
			SUBMARINES_GENERATED += squadron.planes.Length;
			SUBMARINES_LEVEL_LIMIT += squadron.planes.Length;
			break;
		case 3:
			o = Instantiate(boss_3, new Vector3(GetSubmarineX(boss_3), way_1_Y, 0), Quaternion.identity);
			squadron = o.GetComponent<SquadronManager>();
			SUBMARINES_ACTIVES += squadron.planes.Length;
			SUBMARINES_GENERATED += squadron.planes.Length;
			SUBMARINES_LEVEL_LIMIT += squadron.planes.Length;
			break;
		case 4:
			o = Instantiate(boss_4, new Vector3(GetSubmarineX(boss_4), way_1_Y, 0), Quaternion.identity);
			squadron = o.GetComponent<SquadronManager>();
			SUBMARINES_ACTIVES += squadron.planes.Length;
			SUBMARINES_GENERATED += squadron.planes.Length;
			SUBMARINES_LEVEL_LIMIT += squadron.planes.Length;
			break;
		case 5:
			o = Instantiate(boss_5, new Vector3(GetSubmarineX(boss_5), way_1_Y, 0), Quaternion.identity);
			squadron = o.GetComponent<SquadronManager>();
			SUBMARINES_ACTIVES += squadron.planes.Length;
			SUBMARINES_GENERATED += squadron.planes.Length;
			SUBMARINES_LEVEL_LIMIT += squadron.planes.Length;
			break;
		case 6:
			o = Instantiate(boss_6, new Vector3(GetSubmarineX(boss_6), way_1_Y, 0), Quaternion.identity);
			break;
		case 7:
			o = Instantiate(boss_7, new Vector3(GetSubmarineX(boss_7), way_1_Y, 0), Quaternion.identity);
			break;
		case 8:
			o = Instantiate(boss_8, new Vector3(GetSubmarineX(boss_8), way_1_Y, 0), Quaternion.identity);
			break;
		case 9:
			o = Instantiate(boss_9, new Vector3(GetSubmarineX(boss_9), way_1_Y, 0), Quaternion.identity);
			break;
		case 10:
			o = Instantiate(boss_10, new Vector3(GetSubmarineX(boss_10), way_2_Y, 0), Quaternion.identity);
			break;
		}
		squadron = o.GetComponent<SquadronManager>();
		if (squadron)
		{
			if (!(squadron.transform.position.x < CREATION_RIGHT))
			{
				squadron.SquadronDirection(GameManager.DIRECTION_LEFT);
				squadron.SetLeader(GameManager.DIRECTION_LEFT);
			}
			else
			{
				squadron.SquadronDirection(GameManager.DIRECTION_RIGHT);
				squadron.SetLeader(GameManager.DIRECTION_RIGHT);
			}
		}
	}
	
	/// <summary>
	/// The argument is not used. The side is a 50/50 pick between 0 and 1, since integer Range
	/// excludes SIDE_RIGHT + 1.
	/// </summary>
	public virtual float GetSubmarineX(GameObject objectRef)
	{
		int side = UnityEngine.Random.Range(SIDE_LEFT, SIDE_RIGHT + 1);
		if (side == SIDE_LEFT)
		{
			return CREATION_LEFT;
		}
		else
		{
			return CREATION_RIGHT;
		}
	}
	
	/// <summary>
	/// Bands are [5,7], [7,8] and [8,10]. Full boss levels pick only from the first two, keeping
	/// ordinary spawns out of the top band.
	/// </summary>
	public virtual float GetSubmarineY()
	{
		int ways = 3;
		if (isBossLevel && !isMiniBossLevel)
		{
			ways = 2;
		}
		int way = UnityEngine.Random.Range(0, ways);
		switch (way)
		{
		case 0:
			return UnityEngine.Random.Range(way_0_Y, way_1_Y);
		case 1:
			return UnityEngine.Random.Range(way_1_Y, way_2_Y);
		default:
			return UnityEngine.Random.Range(way_2_Y, way_2_Y + 2);
		}
	}
	
	/// <summary>
	/// Setting requestFinishLevel first stops CheckFinalLevel from scheduling again during the 2 s
	/// delay.
	/// </summary>
	public virtual void RequestSaveProgress()
	{
		requestFinishLevel = true;
		Invoke("SaveProgress", 2);
	}
	
	public virtual void RequestFinishLevel()
	{
		requestFinishLevel = true;
		// The 8 s delay runs before FinishLevel launches the next-level screen and schedules
		// NextLevel after 1 more second.
		Invoke("FinishLevel", 8);
	}
	
	public virtual void FinishLevel()
	{
		Debug.Log("final level");
		GraphicsInterface.showPerfect = false;
		requestFinishLevel = true;
		Invoke("NextLevel", 1);
		canvasGUI.LaunchNextLevel(GameManager.currentLevel + 1);
	}
	
	public virtual void SaveProgress()
	{
		GraphicsInterface.showPerfect = false;
		canvasGUI.LaunchSaveProgress();
	}
	
	/// <summary>
	/// Ends the level once the defeated count has reached the quota, and only after
	/// desireScore has caught up with currentScore.
	/// </summary>
	public virtual void CheckFinalLevel()
	{
		if (SUBMARINES_DEFEATED >= SUBMARINES_LEVEL_LIMIT)
		{
			if (state == STATE_PLAYING && !showedPerfect)
			{
				GraphicsInterface.showPerfect = false;
				showedPerfect = true;
			}
			// Completion waits until the score has settled, so the sound and the save or finish
			// run only then. playedLevelCompleted and requestFinishLevel keep each from repeating
			// on later frames.
			if (desireScore == GameManager.currentScore)
			{
				if (!playedLevelCompleted)
				{
					MusicManager.PlayOnce(SoundsLibrary.LEVEL_COMPLETED);
					playedLevelCompleted = true;
				}
				if (!isBossLevel)
				{
					// Every fifth ordinary level saves progress instead of finishing: level 15
					// saves, level 16 finishes. Boss levels, being multiples of ten, always save.
					if (GameManager.currentLevel % 5 == 0)
					{
						if (!requestFinishLevel)
						{
							RequestSaveProgress();
						}
					}
					else if (!requestFinishLevel)
					{
						RequestFinishLevel();
					}
				}
				else if (!requestFinishLevel)
				{
					RequestSaveProgress();
				}
			}
		}
	}
	
	/// <summary>
	/// The game over screen appears at once, and Retry follows 4 s later in either branch.
	/// </summary>
	public virtual void ShipDeath()
	{
		SHIP_ALIVE = false;
		GraphicsInterface.showGameOver = true;
		canvasGUI.LaunchGameOver();
		if (GameManager.currentScore > GameManager.rankedScore)
		{
			Invoke("Retry", 4);
		}
		else
		{
			Invoke("Retry", 4);
		}
	}
	
	public virtual void Post()
	{
		GraphicsInterface.showGameOver = false;
		state = STATE_POST;
	}
	
	public virtual void Retry()
	{
		canvasGUI.LaunchRetry();
		state = STATE_RETRY;
	}
	
	public virtual void NextLevel()
	{
		canvasGUI.HideAll();
		GameManager.NextLevel();
	}
	
	/// <summary>
	/// Polled every 3 s when allowed. The else-if chains unlock at most one achievement per call.
	/// With SCORE_BONUS at 20 and neither accuracy achievement held, the first is unlocked on one
	/// call and the second on the next.
	/// </summary>
	public virtual void CheckAchievement()
	{
		bool gotOne = false;
		if (state == STATE_NEXT_LEVEL)
		{
			if (!Achievement.UNL_LIEUTENANT && GameManager.currentLevel == 50)
			{
				PlayerPrefs.SetInt("UNL_LIEUTENANT", 1);
				gotOne = true;
				Achievement.UNL_LIEUTENANT = true;
			}
			else if (!Achievement.UNL_COMMANDER && GameManager.currentLevel == 100)
			{
				PlayerPrefs.SetInt("UNL_COMMANDER", 1);
				gotOne = true;
				Achievement.UNL_COMMANDER = true;
			}
			else if (!Achievement.UNL_CAPTAIN && GameManager.currentLevel == 150)
			{
				PlayerPrefs.SetInt("UNL_CAPTAIN", 1);
				gotOne = true;
				Achievement.UNL_CAPTAIN = true;
			}
			else if (!Achievement.UNL_V_ALMIRANT && GameManager.currentLevel == 200)
			{
				PlayerPrefs.SetInt("UNL_V_ALMIRANT", 1);
				gotOne = true;
				Achievement.UNL_V_ALMIRANT = true;
			}
			else if (!Achievement.UNL_ALMIRANT && GameManager.currentLevel == 250)
			{
				PlayerPrefs.SetInt("UNL_ALMIRANT", 1);
				gotOne = true;
				Achievement.UNL_ALMIRANT = true;
			}
		}
		else if (state == STATE_PLAYING)
		{
			if (!Config.LITE_VERSION)
			{
				// Requires at least two more lives than at level start.
				if (!Achievement.UNL_GLORIOUS && (GameManager.currentLifes - initialLifesThisLevel) >= 2)
				{
					PlayerPrefs.SetInt("UNL_GLORIOUS", 1);
					gotOne = true;
					Achievement.UNL_GLORIOUS = true;
				}
				else if (!Achievement.UNL_MR_ACCURACY_1 && SCORE_BONUS >= 10)
				{
					PlayerPrefs.SetInt("UNL_MR_ACCURACY_1", 1);
					gotOne = true;
					Achievement.UNL_MR_ACCURACY_1 = true;
				}
				else if (!Achievement.UNL_MR_ACCURACY_2 && SCORE_BONUS >= 20)
				{
					PlayerPrefs.SetInt("MR_ACCURACY_2", 1);
					gotOne = true;
					Achievement.UNL_MR_ACCURACY_2 = true;
				}
				else if (!Achievement.UNL_SHIELD && NUCLEAR_DESTROYED >= 3)
				{
					PlayerPrefs.SetInt("UNL_SHIELD", 1);
					gotOne = true;
					Achievement.UNL_SHIELD = true;
				}
				else if (!Achievement.UNL_COUNTER && COUNTER_EFFECTIVE >= 10)
				{
					PlayerPrefs.SetInt("UNL_COUNTER", 1);
					gotOne = true;
					Achievement.UNL_COUNTER = true;
				}
			}
		}
		if (gotOne)
		{
			EffectManager.PlaySound(SoundsLibrary.ACHIEVEMENT);
		}
	}
	
	/// <summary>
	/// Only logs a message.
	/// </summary>
	public static void LaunchBonus()
	{
		print("laaaaaaanzo bonus");
	}
}
