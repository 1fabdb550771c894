/*
 * Checks gameplay rules by loading levels, setting Simulator and GameManager statics directly,
 * placing weapon prefabs with Spawn and stepping frames. Simulator keeps its counters and level
 * quota in static fields that each level load overwrites, so a test sets them after StartLevel or
 * LoadLevel. Objects count as destroyed when their Unity reference compares false.
 */
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class RuleTests : GameTest
{
	/// <summary>
	/// Places a copy at z = 0 with no rotation.
	/// </summary>
	static GameObject Spawn(GameObject prefab, float x, float y) => Object.Instantiate(prefab, new Vector3(x, y, 0), Quaternion.identity);

	[Fact]
	public void AwakeSetsQuotaAndBossOfTheLevel()
	{
		Player.Start();
		Simulator simulator = LoadLevel(7);
		// Normal levels get four submarines per level: 7 gives 28, 41 gives 164.
		Assert.Equal(28, Simulator.SUBMARINES_LEVEL_LIMIT);
		Assert.False(simulator.isBossLevel);
		LoadLevel(41);
		Assert.Equal(164, Simulator.SUBMARINES_LEVEL_LIMIT);
		simulator = LoadLevel(40);
		// Level 40 is a boss level with a quota of 60 and four bosses. One boss arrives after
		// BossStart, and all four arrive within 30 seconds.
		Assert.Equal(60, Simulator.SUBMARINES_LEVEL_LIMIT);
		Assert.Equal(4, simulator.bossLevel);
		Do("wait 0.02", "click BossStart", "wait 1.6");
		Assert.Equal(1, Count("Boss"));
		Assert.Equal(1, Simulator.SUBMARINES_GENERATED);
		Do("wait 30");
		Assert.Equal(4, Count("Boss"));
		simulator = LoadLevel(100);
		Assert.Equal(5, simulator.bossLevel);
		// Level 100 gets five bosses but keeps the plain quota of 400.
		Assert.Equal(400, Simulator.SUBMARINES_LEVEL_LIMIT);
	}

	[Fact]
	public void SquadronsSpawnOnlyBelowTheActiveAndLevelLimits()
	{
		StartLevel();
		Simulator simulator = Find<Simulator>();
		// Four active submarines block a new squadron. So do four generated ones, which fills the
		// starting level's quota. At three generated, a squadron spawns.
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
		// With GraphicsInterface disabled the level stays open even though the quota of 5 is met.
		// Once it runs again, the displayed score catches up to 5000 and the level completes,
		// advancing to level 2.
		Find<GraphicsInterface>().enabled = false;
		Do("wait 0.5");
		Assert.False(Logged("level completed"));
		Find<GraphicsInterface>().enabled = true;
		Do("wait 9.5");
		Assert.True(Logged("level completed"));
		Assert.Equal(2, GameManager.currentLevel);
	}

	[Fact]
	public void ScoreStringCarriesGameRankingAndSevenTimesTheScore()
	{
		GameManager.currentScore = 120;
		// The asserted pattern is built for a score of 120.
		Assert.Matches(new Regex("^[1p045678j]04[1p045678j]04[1p045678j]840$"), GameManager.GenerateScoreString());
	}

	[Fact]
	public void EnemyWeaponsAtSurfaceCountersExplosionsAndShip()
	{
		StartLevel();
		Squadron(-10, 3);
		GameObject missile = Find<Launcher>().@object;
		// At y = 10.6 a nuclear missile survives the surface but a plain one is destroyed. A
		// missile meeting a counter is absorbed and counted once.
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
		// Once the simulator is stopped, a missile reaching the surface no longer costs a life.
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
		// After one frame, exactly one nuclear explosion and one destroyed nuclear are recorded.
		Do("wait 0.02");
		Assert.Equal(1, Count("NuclearExplosion(Clone)"));
		Assert.Equal(1, Simulator.NUCLEAR_DESTROYED);
		SquadronManager squadron = Squadron(8, 3);
		// The plane is already hit, so a charge at the same spot survives and the defeat count
		// stays at 1.
		squadron.planes[0].ReceivingImpact(8, 3);
		GameObject charge = Spawn(Weapon("buttonCharge"), 8, 3);
		Do("wait 0.02");
		Assert.True(charge);
		Assert.Equal(1, Simulator.SUBMARINES_DEFEATED);
	}

	[Fact]
	public void BossBarFollowsItsHitPointsABossScoresAsOneAndTheNextBossStartsFull()
	{
		ContinueAt(10);
		Do("click BossStart");
		// Steps up to 300 frames until the boss exists.
		for (int i = 0; i < 300 && Named("Boss") == null; i++) Engine.Frame();
		Submarine boss = Named("Boss").GetComponent<Submarine>();
		int hitPoints = boss.hitPoints;
		Do("click NuclearStrike"); // in the frame the boss came, before its Start
		boss.ReceivingImpact(0, 0);
		Do("wait 0.02");
		// The strike plus one impact leaves hitPoints minus 7. With 70 hit points the bar reads
		// 63/70 = 0.9.
		Assert.Equal((hitPoints - 7f) / hitPoints, Named("barHealth").GetComponent<UnityEngine.UI.Image>().fillAmount, 3);
		// The impacts from 8 up to hitPoints - 1 bring total damage to hitPoints - 1, so the next
		// impact kills it.
		for (int i = 8; i < hitPoints; i++) boss.ReceivingImpact(0, 0);
		int score = Simulator.desireScore, bonus = Simulator.SCORE_BONUS;
		boss.ReceivingImpact(0, 0);
		// A boss scores once, as SCORE_BOSS times the bonus plus one.
		Assert.Equal(score + Simulator.SCORE_BOSS * (bonus + 1), Simulator.desireScore);
		// After quitting and continuing, the next boss's bar starts at 1.
		Do("wait 0.02", "key Escape", "click QuitPause", "wait 0.1", "click Continue", "wait 1.2", "click BossStart", "wait 2.1");
		Assert.Equal(1, Named("barHealth").GetComponent<UnityEngine.UI.Image>().fillAmount);
	}

	[Fact]
	public void LastNuclearMissileLeavesTheLaunchHiddenAndMinesNeedNuclears()
	{
		StartLevel();
		GUIButtonControl nuclear = Named("buttonNuclear").GetComponent<GUIButtonControl>();
		// Each missile launch uses one nuclear. After the first launch the button stays, and after
		// the second it is removed at zero.
		GameManager.currentNuclears = 2;
		Do("wait 1", "click buttonMissile", "wait 5.1");
		Assert.NotNull(Named("buttonMissile"));
		Do("click buttonMissile", "wait 6");
		Assert.Equal(0, GameManager.currentNuclears);
		Assert.Null(Named("buttonMissile"));
		// With no nuclears left, tapping the sea places no mine.
		Do("tap 320 48");
		Assert.Equal(0, Count("NuclearMine(Clone)"));
	}
}
