/*
 * End-to-end tests that play whole levels through the Player and the Engine frame loop, using
 * scripted taps, clicks, keys and waits, and then read the game's static counters, the logged
 * sounds and music, the HUD texts and the panels that come up. Helpers build a squadron and fire a
 * missile straight at the ship to take lives away, so that game-over, retry and ranking paths can
 * be reached quickly. Several tests set static fields such as the defeated count, the score bonus
 * or the edition flag to force a level ending or an achievement, and NewRun starts the program
 * afresh on the stored prefs.
 */
using System.Linq;
using System.Reflection.Emit;
using UnityEngine;
using Xunit;

public class LevelTests : GameTest
{
	/// <summary>
	/// The screen point these tests tap to drop a charge, written as a Do command.
	/// </summary>
	const string Charge = "tap 694 48";

	/// <summary>A missile fired from below the ship, by a launcher of a squadron put there.</summary>
	static void EnemyShotAtShip()
	{
		Squadron(0, 8);
		// The missile starts at y = 10, and the half-second wait lets it rise into the ship.
		Object.Instantiate(Find<Launcher>().@object, new Vector3(0, 10, 0), Quaternion.identity);
		Do("wait 0.5");
	}

	/// <summary>
	/// With only one life left, the single hit from EnemyShotAtShip ends the game.
	/// </summary>
	static void GameOver()
	{
		StartLevel();
		GameManager.currentLifes = 1;
		EnemyShotAtShip();
	}

	[Fact]
	public void NormalLevelStartsBehindItsTutorialPanel()
	{
		Player.Start();
		Do("wait 1.2", "click Play", "wait 1.2");
		Assert.NotNull(Named("panelTutorial"));
		// The level stays stopped while the tutorial panel is up, and clicking TutorialPlay
		// removes the panel and starts play.
		Assert.Equal(Simulator.STATE_STOPED, Simulator.state);
		Do("click TutorialPlay");
		Assert.Null(Named("panelTutorial"));
		Assert.Equal(Simulator.STATE_PLAYING, Simulator.state);
	}

	[Fact]
	public void BossLevelShowsItsBossPanelThenPlaysWithTheHealthBar()
	{
		ContinueAt(10);
		Assert.NotNull(Named("panelFinalBoss"));
		Assert.Equal(TextLibrary.GetString(TextLibrary.TEXT_FIRST_BOSS_ID + 1), TextOf("txtFinalBoss"));
		// The boss panel holds time at scale 0 until BossStart is clicked.
		Assert.Equal(0, Time.timeScale);
		Assert.True(Logged("music: boss music (loop)"));
		Do("click BossStart", "wait 2.1");
		Assert.Equal(1, Time.timeScale);
		Assert.Equal(Simulator.STATE_PLAYING, Simulator.state);
		Assert.Equal(1, Count("Boss"));
		Assert.NotNull(Named("barHealth"));
	}

	[Fact]
	public void SquadronsEnterFromTheSideCrossAndTurnBackAtBothEnds()
	{
		StartLevel();
		Do("wait 1.5");
		SquadronManager squadron = Find<SquadronManager>();
		Assert.Equal(Simulator.SUBMARINES_GENERATED, squadron.planes.Length);
		// The squadron starts more than 27 units out to one side and first flies toward the other
		// side, so its direction is the opposite sign of x.
		float x = squadron.transform.position.x, way = -System.Math.Sign(x);
		Assert.True(System.Math.Abs(x) > 27);
		for (int turn = 0; turn < 3; turn++, way = -way)
		{
			// the formation faces the way it goes: its planes trail behind the leader on its -x
			Assert.Equal(way, System.Math.Sign((squadron.transform.rotation * new Vector3(1, 0, 0)).x));
			float before = squadron.transform.position.x;
			Do("wait 1");
			Assert.Equal(way, System.Math.Sign(squadron.transform.position.x - before));
			// Together with the one-second check, this waits long enough for the squadron to reach
			// the far end and turn back before the next turn is checked.
			Do("wait 18");
		}
	}

	[Fact]
	public void ChargeDropsBelowTheShipAndItsButtonCoolsDown()
	{
		StartLevel();
		Do("wait 3", Charge);
		GameObject charge = Named("Charge(Clone)");
		Assert.True(Logged("sound: charge"));
		// The charge appears 0.4 below the ship, checked to one decimal place.
		Assert.Equal(Named("Ship").transform.position.y - 0.4f, charge.transform.position.y, 1);
		Do("wait 0.3");
		// While the button cools down its alpha sits at 0.1, so a tap at 0.3 s spawns nothing and
		// a tap after another second drops the second charge.
		Assert.Equal(0.1f, Find<GUIButtonControl>().GetComponent<GUITexture>().color.a, 3);
		Do(Charge);
		Assert.Equal(1, Count("Charge(Clone)"));
		Do("wait 1", Charge);
		Assert.Equal(2, Count("Charge(Clone)"));
	}

	[Fact]
	public void CountersMineNuclearMissileAndNuclearStrike()
	{
		StartLevel();
		SquadronManager squadron = Squadron(-10, 6);
		// Taps the counters and mine buttons, then fires the nuclear missile, which uses one of
		// the ten nuclears and removes its button.
		Do("wait 1", "tap 440 48", "tap 320 48", "click buttonMissile");
		Assert.InRange(Named("Counters(Clone)").transform.position.y, 10.4f, 10.5f);
		Assert.InRange(Named("NuclearMine(Clone)").transform.position.y, 11, 11.2f);
		Assert.Equal(1, Count("NuclearMissile(Clone)"));
		Assert.Equal(9, GameManager.currentNuclears);
		Assert.Null(Named("buttonMissile"));
		int planes = Object.FindSceneObjectsOfType(typeof(Submarine)).Length;
		Do("click NuclearStrike");
		Assert.Equal(planes, Simulator.SUBMARINES_DEFEATED); // six hits each, but each dies once
		Assert.False(squadron);
	}

	[Fact]
	public void WeaponButtonIsDisabledAtStartWithoutCounters()
	{
		ContinueAt(1, 0);
		Do("click TutorialPlay", "wait 1", "tap 440 48");
		GUIButtonControl counters = Named("buttonCounters").GetComponent<GUIButtonControl>();
		// The counters button starts disabled and dimmed to alpha 0.1, and tapping it spawns no
		// counters.
		Assert.False(counters.enabled);
		Assert.Equal(0.1f, counters.GetComponent<GUITexture>().color.a, 3);
		Assert.Equal(0, Count("Counters(Clone)"));
	}

	[Fact]
	public void MachineGunFiresWhileItsTriggerIsHeld()
	{
		StartLevel();
		Do("wait 3", "hold 63 160 0.5");
		// Holding the trigger for half a second, 30 frames, must give at least 20 bullets, and
		// once the hold ends the count stops growing.
		Assert.True(Count("Bullet(Clone)") >= 20);
		Assert.True(Logged("sound: shoot"));
		Assert.True(Logged("sound: machine gun shot"));
		int bullets = Count("Bullet(Clone)");
		Do("wait 0.1");
		Assert.True(Count("Bullet(Clone)") <= bullets);
	}

	[Fact]
	public void ChargeDestroysASubmarineAndScoresWithTheBonus()
	{
		StartLevel();
		Squadron(0, 9);
		Do("wait 3", Charge, "wait 1");
		Assert.Equal(1, Simulator.SUBMARINES_DEFEATED);
		// A single submarine kill scores 10, the quota reads 1 of 4, and the score text is padded
		// to six digits.
		Assert.Equal(10, Simulator.desireScore);
		Assert.True(Logged("sound: underwater explosion"));
		Assert.Equal("1/4", TextOf("lefts"));
		Assert.Equal("000010", TextOf("scores"));
		int n = 1 + Object.FindSceneObjectsOfType(typeof(Submarine)).Length;
		Do("click NuclearStrike", "wait 0.1");
		Assert.Equal(n, Simulator.SUBMARINES_DEFEATED);
		// The k-th kill is worth 10 * k, so n kills total 10 * n(n+1)/2; with n = 4 that is 10 +
		// 20 + 30 + 40 = 100.
		Assert.Equal(10 * n * (n + 1) / 2, Simulator.desireScore);
		Assert.Equal("x" + n, TextOf("txtBonus"));
	}

	[Fact]
	public void LaunchersFireAtRandomHitsCostLivesDownToGameOverThenRetryPanel()
	{
		StartLevel();
		GameManager.currentLifes = 2;
		Squadron(0, 8);
		// At most 40 quarter-second waits, ten seconds, for the launchers' random shots to take
		// one life.
		for (int i = 0; i < 40 && GameManager.currentLifes > 1; i++) Do("wait 0.25");
		Assert.Equal(1, GameManager.currentLifes);
		Assert.Null(Named("panelGameOver"));
		for (int i = 0; i < 40 && GameManager.currentLifes > 0; i++) Do("wait 0.25");
		Assert.Equal(0, GameManager.currentLifes);
		Assert.NotNull(Named("panelGameOver"));
		Assert.Equal("Game over", TextOf("txtGameOver"));
		// A missile still rising after game over must not take lives below 0, and the retry panel
		// appears after about four seconds.
		Object.Instantiate(Find<Launcher>().@object, new Vector3(0, 10, 0), Quaternion.identity); // a shot still rising
		Do("wait 0.5");
		Assert.Equal(0, GameManager.currentLifes);
		Do("wait 3.5");
		Assert.NotNull(Named("panelRetry"));
	}

	[Fact]
	public void HudShowsLivesNuclearsQuotaAndCountsTheScoreUp()
	{
		StartLevel();
		Assert.Equal("10", TextOf("lifes"));
		Assert.Equal("10", TextOf("missiles"));
		Assert.Equal("0/4", TextOf("lefts"));
		Assert.Null(Named("txtBonus"));
		Simulator.desireScore = 1000;
		Do("wait 0.02");
		// One frame after the target becomes 1000, the shown score has come halfway, to 500; it
		// reaches the full value within half a second.
		Assert.Equal(500, GameManager.currentScore);
		Do("wait 0.5");
		Assert.Equal("001000", TextOf("scores"));
	}

	[Fact]
	public void EscapePausesContinueResumesQuitGoesToTheMenu()
	{
		StartLevel();
		Do("key Escape");
		Assert.NotNull(Named("panelContinue"));
		Assert.Equal(0, Time.timeScale);
		Do("click Continue");
		Assert.Equal(1, Time.timeScale);
		Assert.Equal(Simulator.STATE_PLAYING, Simulator.state);
		Do("key Escape", "click QuitPause", "wait 0.1");
		Assert.NotNull(Find<MainMenu>());
	}

	[Fact]
	public void RetryRestoresTheLevelStartWithBoughtExtras()
	{
		GameOver();
		GameManager.currentScore = 500;
		PlayerPrefs.SetInt("boughtLifes", 2);
		Do("wait 4", "click Retry");
		// Retry restores the 10 starting lives plus the 2 bought ones, clears the bought count and
		// resets the score.
		Assert.Equal(12, GameManager.currentLifes);
		Assert.Equal(0, GameManager.currentScore);
		Assert.Equal(0, PlayerPrefs.GetInt("boughtLifes"));
		Assert.NotNull(Named("panelTutorial"));
	}

	[Fact]
	public void CompletedLevelPlaysItsMusicAndLoadsTheNext()
	{
		StartLevel();
		// Reaching the quota of 4 ends the level; the next level number shows after about 8 s, and
		// the level loads within another second.
		Simulator.SUBMARINES_DEFEATED = 4;
		Do("wait 0.1");
		Assert.True(Logged("music: level completed (once)"));
		Do("wait 8");
		Assert.Equal("2", TextOf("txtCurrentLevel"));
		Do("wait 1");
		Assert.Equal(2, GameManager.currentLevel);
		Assert.NotNull(Named("panelTutorial"));
	}

	[Fact]
	public void FifthAndBossLevelsAskToSaveYesSavesTheNextNoDoesNot()
	{
		ContinueAt(5);
		Do("click TutorialPlay");
		Simulator.SUBMARINES_DEFEATED = 20;
		Do("wait 2.1");
		Assert.NotNull(Named("panelSaveProgress"));
		// Yes on level 5 stores the next level, 6. No on the boss level leaves the stored level at
		// 10, but play still moves on to 11.
		Do("click SaveYes");
		Assert.Equal(6, PlayerPrefs.GetInt("storedLevel"));
		Assert.True(Logged("ad: interstitial requested"));
		NewRun();
		ContinueAt(10);
		Do("click BossStart");
		Simulator.SUBMARINES_DEFEATED = Simulator.SUBMARINES_LEVEL_LIMIT;
		Do("wait 2.1");
		Assert.NotNull(Named("panelSaveProgress"));
		Do("click SaveNo");
		Assert.Equal(10, PlayerPrefs.GetInt("storedLevel"));
		Assert.True(Logged("ad: interstitial requested"));
		Do("wait 1.1");
		Assert.Equal(11, GameManager.currentLevel);
	}

	[Fact]
	public void AchievementIsStoredAndSoundedOnceBehindTheEditionGateAndKeptForTheNextRun()
	{
		StartLevel();
		// A bonus of 20 earns the accuracy achievements, but nothing is stored or sounded while
		// LITE_VERSION is true. Once the flag is off, both are stored and the sound plays once for
		// each.
		Simulator.SCORE_BONUS = 20;
		Do("wait 6");
		Assert.Equal(0, PlayerPrefs.GetInt("UNL_MR_ACCURACY_1"));
		Config.LITE_VERSION = false;
		Do("wait 6");
		Assert.Equal(1, PlayerPrefs.GetInt("UNL_MR_ACCURACY_1"));
		Assert.Equal(1, PlayerPrefs.GetInt("MR_ACCURACY_2"));
		Assert.Equal(2, Engine.lines.Count(l => l == "sound: achievement"));
		NewRun();
		// the program starts anew on the same prefs: Achievement's type initializer runs again
		var initializer = new DynamicMethod("Achievement", null, null, typeof(Achievement), true);
		ILGenerator il = initializer.GetILGenerator();
		// Calls the static constructor directly; C# cannot do that, so a DynamicMethod that skips
		// visibility emits the call and lets Achievement read the stored prefs again.
		il.Emit(OpCodes.Call, typeof(Achievement).TypeInitializer);
		il.Emit(OpCodes.Ret);
		initializer.Invoke(null, null);
		StartLevel();
		Config.LITE_VERSION = false;
		Simulator.SCORE_BONUS = 20;
		Do("wait 6");
		// Achievements already stored are not unlocked again, so no sound plays.
		Assert.False(Logged("sound: achievement"));
	}

	[Fact]
	public void PostOnGameOverStoresTheRankedScoreAndOpensTheRanking()
	{
		GameOver();
		GameManager.currentScore = 120;
		Do("click Post");
		Assert.Contains(GUI.drawn, d => d.StartsWith("window"));
		Rect window = WindowManager.rectPopupWindowBig, yes = WindowManager.rectButtonYesBig;
		// Taps the centre of the Yes button. The GUI rects are measured from the top of the screen
		// and tap points from the bottom, so y is flipped against Screen.height.
		Do("tap " + (int) (window.x + yes.x + yes.width / 2) + " " + (int) (Screen.height - window.y - yes.y - yes.height / 2));
		Assert.Equal(120, PlayerPrefs.GetInt("rankedScore"));
		// Only the start of the log line is checked, so any opened url passes.
		Assert.True(Logged("open url: "));
		Assert.Equal(Simulator.STATE_RETRY, Simulator.state);
	}

	[Fact]
	public void EffectsAreMutedForTheFirstThreeSeconds()
	{
		StartLevel();
		// In the first three seconds a charge still drops but plays no sound; after that the sound
		// plays.
		Do("wait 0.1", Charge);
		Assert.Equal(1, Count("Charge(Clone)"));
		Assert.False(Logged("sound: charge"));
		Do("wait 3", Charge);
		Assert.True(Logged("sound: charge"));
	}

	[Fact]
	public void FontSetFollowsTheScreenWidth()
	{
		Player.Start();
		// A width of 480 picks the small font set, 800 the medium one and 1024 the big one,
		// checked both in the font table and in the playing interface's style.
		foreach (var (screen, fonts) in new[] { ("480 320", "small"), ("800 480", "medium"), ("1024 768", "big") })
		{
			Do("screen " + screen, "wait 1.2", "click Play", "wait 1.2");
			Assert.Equal(fonts + " small", FontsManager.fonts[FontsManager.FONT_SMALL].name);
			Do("click TutorialPlay", "wait 0.1");
			Assert.Equal(fonts + " small", Find<GraphicsInterface>().style.font.name);
			Do("key Escape", "click QuitPause", "wait 0.1");
		}
	}
}
