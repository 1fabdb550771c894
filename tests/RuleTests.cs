using System.Globalization;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class RuleTests : GameTest
{
	static Simulator LoadLevel(int level)
	{
		GameManager.currentLevel = level;
		Engine.LoadLevel(GameManager.LOAD_LEVELS);
		return Find<Simulator>();
	}

	static GameObject Weapon(string button) => Named(button).GetComponent<GUIButtonControl>().weapon;

	static GameObject Spawn(GameObject prefab, float x, float y) => Object.Instantiate(prefab, new Vector3(x, y, 0), Quaternion.identity);

	[Fact]
	public void AwakeSetsQuotaAndBossOfTheLevel()
	{
		Player.Start();
		Simulator simulator = LoadLevel(7);
		Assert.Equal(28, Simulator.SUBMARINES_LEVEL_LIMIT);
		Assert.False(simulator.isBossLevel);
		simulator = LoadLevel(40);
		Assert.Equal(60, Simulator.SUBMARINES_LEVEL_LIMIT);
		Assert.Equal(4, simulator.bossLevel);
		Do("wait 0.02", "click BossStart", "wait 1.6");
		Assert.Equal(1, Count("Boss"));
		Assert.Equal(0, Simulator.SUBMARINES_GENERATED);
		simulator = LoadLevel(100);
		Assert.Equal(5, simulator.bossLevel);
		Assert.Equal(400, Simulator.SUBMARINES_LEVEL_LIMIT);
	}

	[Fact]
	public void SquadronsSpawnOnlyBelowTheActiveAndLevelLimits()
	{
		StartLevel();
		Simulator simulator = Find<Simulator>();
		Simulator.SUBMARINES_ACTIVES = 4;
		simulator.GenerateSubmarine();
		Simulator.SUBMARINES_ACTIVES = 0;
		Simulator.SUBMARINES_GENERATED = 4;
		simulator.GenerateSubmarine();
		Assert.Null(Find<SquadronManager>());
		Simulator.SUBMARINES_GENERATED = 3;
		simulator.GenerateSubmarine();
		Assert.True(Simulator.SUBMARINES_ACTIVES > 0);
		Assert.NotNull(Find<SquadronManager>());
	}

	[Fact]
	public void LevelEndsOnceTheQuotaIsReachedWithTheScoreCaughtUp()
	{
		StartLevel();
		Simulator.SUBMARINES_DEFEATED = 3;
		Do("wait 0.5");
		Assert.False(Logged("level completed"));
		Simulator.SUBMARINES_DEFEATED = 5;
		Simulator.desireScore = 5000;
		GameManager.currentScore = 0;
		Find<GraphicsInterface>().enabled = false;
		Do("wait 0.5");
		Assert.False(Logged("level completed"));
		Find<GraphicsInterface>().enabled = true;
		Do("wait 9.5");
		Assert.True(Logged("level completed"));
		Assert.Equal(2, GameManager.currentLevel);
	}

	[Fact]
	public void SaveNoGoesOnWithoutSavingAndBossLevelsAskToo()
	{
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
	public void ScoreCountsUpByHalvesThenTensWithoutPassingTheTarget()
	{
		var hud = new GameObject("hud").AddComponent<GraphicsInterface>();
		GameManager.currentScore = 0;
		Simulator.desireScore = 150;
		hud.UpdateScore();
		Assert.Equal(75, GameManager.currentScore);
		hud.UpdateScore();
		Assert.Equal(85, GameManager.currentScore);
		Simulator.desireScore = 88;
		hud.UpdateScore();
		Assert.Equal(88, GameManager.currentScore);
	}

	[Fact]
	public void NewGameSpendsBoughtExtrasLoadGameDiscardsThemSaveKeepsTheNextLevel()
	{
		GameManager.Initialize();
		Assert.False(GameManager.allowContinue);
		Assert.Equal(1, GameManager.storedScore);
		PlayerPrefs.SetInt("boughtLifes", 3);
		PlayerPrefs.SetInt("boughtMines", 2);
		GameManager.NewGame();
		Assert.Equal(13, GameManager.currentLifes);
		Assert.Equal(12, GameManager.currentNuclears);
		Assert.Equal(10, GameManager.currentCounters);
		GameManager.currentLevel = 9;
		GameManager.SaveProgress();
		Assert.Equal(10, GameManager.storedLevel);
		PlayerPrefs.SetInt("boughtLifes", 4);
		GameManager.LoadGame();
		Assert.Equal(10, GameManager.currentLevel);
		Assert.Equal(13, GameManager.currentLifes);
		Assert.Equal(0, PlayerPrefs.GetInt("boughtLifes"));
	}

	[Fact]
	public void ScoreStringCarriesGameRankingAndSevenTimesTheScore()
	{
		GameManager.currentScore = 120;
		Assert.Matches(new Regex("^[1p045678j]04[1p045678j]04[1p045678j]840$"), GameManager.GenerateScoreString());
	}

	[Fact]
	public void LanguageIsSpanishFrenchTurkishOrElseEnglish()
	{
		CultureInfo culture = CultureInfo.CurrentUICulture;
		try
		{
			foreach (var (name, language) in new[] { ("fr-FR", "fr"), ("tr-TR", "tr"), ("de-DE", "en") })
			{
				CultureInfo.CurrentUICulture = new CultureInfo(name);
				GameManager.SetLanguage();
				Assert.Equal(language, GameManager.LANGUAGE);
			}
		}
		finally { CultureInfo.CurrentUICulture = culture; }
	}

	[Fact]
	public void EnemyWeaponsAtSurfaceCountersExplosionsAndShip()
	{
		StartLevel();
		Squadron(-10, 3);
		GameObject missile = Find<Launcher>().@object;
		GameObject nuclear = Spawn(missile, 10, 10.6f);
		nuclear.tag = "missile_nuclear";
		nuclear.GetComponent<ImpactManagerForComplex>().isNuclearMissile = true;
		GameObject plain = Spawn(missile, 15, 10.6f);
		Spawn(Weapon("buttonCounters"), -15, 6);
		GameObject absorbed = Spawn(missile, -15, 6);
		Do("wait 0.1");
		Assert.True(nuclear);
		Assert.False(plain);
		Assert.False(absorbed);
		Assert.Equal(1, Simulator.COUNTER_EFFECTIVE);
		Simulator.state = Simulator.STATE_STOPED;
		Spawn(missile, 0, 10.5f);
		Do("wait 0.1");
		Assert.Equal(10, GameManager.currentLifes);
	}

	[Fact]
	public void ChargesSetOffNuclearMinesAndMissilesAndIgnoreDeadSubmarines()
	{
		StartLevel();
		Spawn(Weapon("buttonCharge"), -15, 5);
		Spawn(Weapon("buttonMine"), -15, 5);
		Spawn(Weapon("buttonCharge"), 15, 5);
		Spawn(Weapon("buttonNuclear"), 15, 5);
		Do("wait 0.02");
		Assert.Equal(1, Count("NuclearExplosion(Clone)"));
		Assert.Equal(1, Simulator.NUCLEAR_DESTROYED);
		SquadronManager squadron = Squadron(8, 3);
		squadron.planes[0].ReceivingImpact(8, 3);
		GameObject charge = Spawn(Weapon("buttonCharge"), 8, 3);
		Do("wait 0.02");
		Assert.True(charge);
		Assert.Equal(1, Simulator.SUBMARINES_DEFEATED);
	}

	[Fact]
	public void BossHealthBarFollowsItsHitPoints()
	{
		ContinueAt(10);
		Do("click BossStart", "wait 2.1");
		Submarine boss = Named("Boss").GetComponent<Submarine>();
		boss.ReceivingImpact(0, 0);
		Do("wait 0.02");
		Assert.Equal((boss.hitPoints) / (boss.hitPoints + 1f), Named("barHealth").GetComponent<UnityEngine.UI.Image>().fillAmount, 3);
	}

	[Fact]
	public void LastNuclearMissileLeavesTheLaunchHiddenAndMinesNeedNuclears()
	{
		StartLevel();
		GUIButtonControl nuclear = Named("buttonNuclear").GetComponent<GUIButtonControl>();
		GameManager.currentNuclears = 2;
		Do("wait 1", "click buttonMissile", "wait 5.1");
		Assert.NotNull(Named("buttonMissile"));
		Do("click buttonMissile", "wait 6");
		Assert.Equal(0, GameManager.currentNuclears);
		Assert.Null(Named("buttonMissile"));
		Do("tap 320 48");
		Assert.Equal(0, Count("NuclearMine(Clone)"));
	}
}
