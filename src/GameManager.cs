/*
 * Holds the game's session state in static fields and saves it through PlayerPrefs, so any scene
 * can read it without a scene object. Initialize does its main setup once per process: it picks
 * the language and store links, starts a fresh run with NewGame, then loads the saved checkpoint
 * and ranked score. During play the current fields change. SaveProgress copies them to PlayerPrefs
 * and the stored fields, and LoadGame copies the stored values back. NextLevel and BackToMenu
 * switch scenes by build index, and GenerateScoreString builds a ranking request from the current
 * score.
 */
using UnityEngine;

[System.Serializable]
public class GameManager  : MonoBehaviour  {
	public static RuntimePlatform PLATFORM;
	public static string URL_DIGITAL_STORE;
	public static string URL_RANKING = string.Empty;
	public static string URL_FULL_GAME = string.Empty;
	public static int ID_GAME = 4;
	public static int ID_RANKING = 4;
	
	// langauges
	// --------------------
	public static string LANGUAGE;
	public static string INFO;
	
	// position_directions
	// --------------------
	public static int DIRECTION_UP = 0;
	public static int DIRECTION_DOWN = 1;
	public static int DIRECTION_LEFT = 2;
	public static int DIRECTION_RIGHT = 3;

	// levels
	// --------------------
	public static int LOAD_MENU = 0;
	public static int LOAD_LEVELS = 1;
	public static int LAST_DEMO_LEVEL = 5;
	public static bool IS_DEMO = false;
	
	// InGame
	// --------------------
	public static int currentLevel;
	public static int currentScore;
	public static int currentLifes;
	public static int currentCounters;
	public static int currentNuclears;
	public static int storedScore;
	public static int storedLevel;
	public static int storedLifes;
	public static int storedCounters;
	public static int storedNuclears;
	public static int rankedScore;
	public static bool allowContinue = false;
		
	private const int INITIAL_LIFES = 10;
	private const int INITIAL_COUNTERS = 10;
	private const int INITIAL_NUCLEARS = 10;

	private static bool isInitialized;
	
	/*
	 * BOUGHT
	 */
	public static int initialScoreThisLevel;
	public static int initialLifesThisLevel;
	public static int initialCountersThisLevel;
	public static int initialNuclearsThisLevel;
	
	public static bool onIphone;

	/// <summary>
	/// Pool of characters that GenerateScoreString picks at random as filler between its id and
	/// score fields.
	/// </summary>
	private static string[] ALPHANUMERIC = new string[]{
		"1",
		"p",
		"0",
		"4",
		"5",
		"6",
		"7",
		"8",
		"6",
		"j",
		"0",
		"4",
		"9"
	};

	public static void Initialize () {
		// The bought keys are checked on every call, even after initialization, so they exist
		// before NewGame reads them.
		if( !PlayerPrefs.HasKey("boughtLifes")){
			//first time
			PlayerPrefs.SetInt( "boughtLifes", 0 );
		}
		if( !PlayerPrefs.HasKey("boughtMines")){

			PlayerPrefs.SetInt( "boughtMines", 0 );
		}
		if( !isInitialized ){
			
			SetLanguage();

			PLATFORM = RuntimePlatform.IPhonePlayer;
			onIphone = ( Application.platform == RuntimePlatform.IPhonePlayer );
			if( Application.platform == RuntimePlatform.IPhonePlayer ){
				URL_DIGITAL_STORE = "http://games-store.example/games/iphone/";
				URL_FULL_GAME = "http://itunes.apple.com/us/app/submarine-crusher-gold/id458644767?l=es&ls=1&mt=8";
			}else{
				URL_DIGITAL_STORE = "http://games-store.example/games/android/";
				URL_FULL_GAME = "https://market.android.com/details?id=com.quavazo.submarineCrusherGold";
			}
			
			// NewGame runs before the saved values are read, so purchased lives and mines go into
			// this fresh run and their keys are reset to zero.
			NewGame();
				
			isInitialized = true;
			
			// A saved level means a checkpoint exists and continuing is allowed; otherwise the
			// stored fields get starting values so LoadGame still gives a playable state.
			if( PlayerPrefs.HasKey( "storedLevel" ) ){
				storedLevel 	= PlayerPrefs.GetInt( "storedLevel" );
				storedScore 	= PlayerPrefs.GetInt( "storedScore" );
				storedLifes 	= PlayerPrefs.GetInt( "storedLifes" );
				storedCounters 	= PlayerPrefs.GetInt( "storedCounters" );
				storedNuclears 	= PlayerPrefs.GetInt( "storedNuclears" );
				allowContinue = true;
			}else{
				storedLevel = 0;
				storedScore = 1;
				storedLifes = INITIAL_LIFES;
				storedCounters = INITIAL_COUNTERS;
				storedNuclears = INITIAL_NUCLEARS;
				allowContinue = false;
			}
			
			if( PlayerPrefs.HasKey( "rankedScore" ) ){
				rankedScore 	= PlayerPrefs.GetInt( "rankedScore" );
			}else{
				rankedScore = 0;
			}
			
		}
	}
	
	public static void NextLevel () {
		currentLevel++;
		// In demo mode play stops at LAST_DEMO_LEVEL: with the default 5, going from level 4 to 5
		// fails the check, so the level resets to 1 and the menu scene loads.
		if( !IS_DEMO || currentLevel < LAST_DEMO_LEVEL ){
			Application.LoadLevel (LOAD_LEVELS);
		}else{
			currentLevel = 1;
			Application.LoadLevel (LOAD_MENU);
		}
	}
	
	public static void BackToMenu () {
		Application.LoadLevel (LOAD_MENU);
	}
	
	public static void SaveProgress () {
		allowContinue = true;
		// The level after the current one is saved, so continuing resumes at the next level;
		// finishing level 3 stores 4.
		PlayerPrefs.SetInt( "storedLevel", ( currentLevel + 1 ) );
		PlayerPrefs.SetInt( "storedScore", currentScore );
		PlayerPrefs.SetInt( "storedLifes", currentLifes );
		PlayerPrefs.SetInt( "storedCounters", currentCounters );
		PlayerPrefs.SetInt( "storedNuclears", currentNuclears );
		// update values
		storedLevel 	= PlayerPrefs.GetInt( "storedLevel" );
		storedScore 	= PlayerPrefs.GetInt( "storedScore" );
		storedLifes 	= PlayerPrefs.GetInt( "storedLifes" );
		storedCounters	= PlayerPrefs.GetInt( "storedCounters" );
		storedNuclears 	= PlayerPrefs.GetInt( "storedNuclears" );
	}
	public static void SetRankedScore( ){
		// Overwrites the saved ranked score with the current one, whether or not it is higher.
		rankedScore = currentScore;
		PlayerPrefs.SetInt( "rankedScore", rankedScore );
	}
	
	public static void LoadGame () {
		// Copies the checkpoint into the current run; the bought counters are logged and reset to
		// zero but not added here, unlike in NewGame.
		currentLevel 		= storedLevel;
		
		currentScore 		= storedScore;
		currentLifes 		= storedLifes;
		currentCounters 	= storedCounters;
		currentNuclears 	= storedNuclears;
		
		Debug.Log ("load " + PlayerPrefs.GetInt( "boughtLifes" ) + " mines " + PlayerPrefs.GetInt( "boughtMines" ) );
		PlayerPrefs.SetInt( "boughtLifes", 0 );
		PlayerPrefs.SetInt( "boughtMines", 0 );
	}
	
	public static void NewGame () {
		currentLevel = 1;
		currentScore = 0;
		// Purchased lives and mines are added on top of the starting ten and then cleared, so each
		// purchase counts toward one new game.
		currentLifes = INITIAL_LIFES + PlayerPrefs.GetInt( "boughtLifes" );
		currentCounters = INITIAL_COUNTERS;
		currentNuclears = INITIAL_NUCLEARS + PlayerPrefs.GetInt( "boughtMines" );
		
		PlayerPrefs.SetInt( "boughtLifes", 0 );
		PlayerPrefs.SetInt( "boughtMines", 0 );
	}
	
	public static string GenerateScoreString () {
		string str1 = ALPHANUMERIC[Random.Range( 0, ( ALPHANUMERIC.Length - 1 ) )];
		// For an id below 10 this is "0", else the id itself; the id is appended again below, so
		// ID_GAME 4 gives "04".
		string str4 = ID_GAME < 10 ? "0" : "" + ID_GAME;
		string str5 = ALPHANUMERIC[Random.Range( 0, ( ALPHANUMERIC.Length - 1 ) )];
		string str6 = ID_RANKING < 10 ? "0" : "" + ID_RANKING;

		// The score is sent multiplied by 7, so a score of 120 becomes "840".
		string str9 = currentScore * 7 + "";

		// Order: URL_RANKING, a random character, the game id part, a random character, the
		// ranking id part, another random character, then the scaled score.
		return URL_RANKING + str1 + str4 + ("" +  ID_GAME) + str5 + str6 + ("" +  ID_RANKING) + ALPHANUMERIC[Random.Range( 0, ( ALPHANUMERIC.Length - 1 ) )] + str9;
	}
	
	public static void SetLanguage(){
		LANGUAGE = "en";
		// On iPhone the language comes from the saved "language" key, when one is saved, instead
		// of the system language.
		if( Application.platform != RuntimePlatform.IPhonePlayer ){
			// Spanish, French and Turkish system languages map to two-letter codes; any other
			// language stays English.
			if( Application.systemLanguage.ToString() == "Spanish" ){
				LANGUAGE = "es";
			}else if( Application.systemLanguage.ToString() == "French" ){
				LANGUAGE = "fr";
			}else if( Application.systemLanguage.ToString() == "Turkish" ){
				LANGUAGE = "tr";
			}else{
				LANGUAGE = "en";
			}
		}else if( PlayerPrefs.HasKey( "language" ) ){
			LANGUAGE = PlayerPrefs.GetString( "language" );
		}
	}
}
