/*
 * Drives the main menu through the shared GameTest harness. Player.Start opens the menu, Do
 * replays waits, clicks and keys, and the checks read texts, logged lines, PlayerPrefs and
 * GameManager statics. NewRun resets between runs inside one test, so a save or purchase made
 * before it is what the next menu sees.
 */
using System.Globalization;
using UnityEngine;
using Xunit;

public class MenuTests : GameTest
{
	[Fact]
	public void MenuOpensFadingInWithTextsAndMusic()
	{
		Player.Start();
		Assert.Equal("Play", TextOf("txtPlay"));
		Assert.Equal("Scores", TextOf("txtScores"));
		// With no saved progress the Continue button is absent.
		Assert.Null(Named("Continue"));
		Assert.True(Logged("music: menu music (loop)"));
		Assert.True(Named("Fade").GetComponent<UnityEngine.UI.Image>().color.a > 0.9f);
		// The fade image starts almost opaque and is gone after 1.2 seconds.
		Do("wait 1.2");
		Assert.Null(Named("Fade"));
	}

	[Fact]
	public void PlayStartsANewGameAndLoadsLevelOne()
	{
		Player.Start();
		UnityEngine.UI.Text loading = Find<MainMenu>().loadingText;
		Do("wait 1.2", "click Play");
		// The new game's lives and nuclears are set at the click, but the level scene only exists
		// after the 1.2-second wait.
		Assert.Equal(10, GameManager.currentLifes);
		Assert.Equal(10, GameManager.currentNuclears);
		Assert.Null(Find<Simulator>());
		Do("wait 1.2");
		Assert.NotNull(Find<Simulator>());
		Assert.Equal(1, GameManager.currentLevel);
		Assert.Equal("Level 1\nLoading...", loading.text);
	}

	[Fact]
	public void ContinueResumesTheSaveKeptInThePrefsFile()
	{
		Player.Start();
		// Continue with no save loads nothing.
		Find<MainMenu>().ClickOnContinue();
		Do("wait 1.2");
		Assert.Null(Find<Simulator>());
		GameManager.currentLevel = 4; GameManager.currentScore = 250; GameManager.currentLifes = 7;
		GameManager.SaveProgress();
		// Level 4 is saved here, yet the resumed game reports level 5.
		NewRun();
		Player.Start();
		// Purchases succeed only when billing answers paid.
		StoreBilling.AnswerPaidForTest(true);
		Do("click Shop", "click OneLife", "click CloseShop", "click Continue", "wait 1.2");
		Assert.NotNull(Find<Simulator>());
		Assert.Equal(5, GameManager.currentLevel);
		Assert.Equal(250, GameManager.currentScore);
		Assert.Equal(7, GameManager.currentLifes); // a resumed game discards what was bought
		Assert.Equal(0, PlayerPrefs.GetInt("boughtLifes"));
	}

	[Fact]
	public void ScoresSignInAndShowTheBestSubmittedScore()
	{
		StartLevel();
		GameManager.currentScore = 340;
		// Escape pauses, QuitPause returns to the menu, and Scores signs in and submits the
		// current score of 340.
		Do("wait 0.1", "key Escape", "click QuitPause", "click Scores");
		Assert.True(Logged("games service: signed in"));
		Assert.True(Logged("games service: leaderboard best score 340"));
	}

	[Fact]
	public void ShopCreditsOnlyPaidPurchasesToTheNextNewGame()
	{
		Player.Start();
		// Without a paid answer each purchase logs "unpaid" and credits nothing.
		Do("click Shop", "click OneLife", "click FiveMines");
		Assert.True(Logged("unpaid"));
		Assert.Equal(0, PlayerPrefs.GetInt("boughtLifes") + PlayerPrefs.GetInt("boughtMines"));
		StoreBilling.AnswerPaidForTest(true);
		// FiveLifes plus OneLife stores 6 lives, and the two mine packs add 6 more.
		Do("click FiveLifes", "click OneLife", "click OneMine", "click FiveMines", "click CloseShop");
		Assert.Null(Named("panelShop"));
		Assert.Equal(6, PlayerPrefs.GetInt("boughtLifes"));
		Do("click Play");
		// The 6 bought lives and 6 bought mines raise both lives and nuclears from 10 to 16, leave
		// counters at 10, and clear the stored purchases.
		Assert.Equal(16, GameManager.currentLifes);
		Assert.Equal(16, GameManager.currentNuclears);
		Assert.Equal(10, GameManager.currentCounters);
		Assert.Equal(0, PlayerPrefs.GetInt("boughtMines"));
	}

	[Fact]
	public void MoreGamesAndPrivacyPolicyOpenTheirAddresses()
	{
		Player.Start();
		Do("click MoreGames", "click Privacy");
		Assert.True(Logged("open url: http://games-store.example/games/android/"));
		Assert.True(Logged("open url: http://privacy.example/app/battleship-vs-submarine#seventh"));
	}

	[Fact]
	public void EscapeInTheMenuQuits()
	{
		Player.Start();
		Do("key Escape");
		Assert.True(Application.quit);
	}

	[Fact]
	public void TextsFollowTheMachineLanguage()
	{
		CultureInfo culture = CultureInfo.CurrentUICulture;
		// CurrentUICulture is process state, so the finally block restores it even when an
		// assertion fails.
		try
		{
			// German has no translation here and shows the English "Play".
			foreach (var (name, play) in new[] { ("es-ES", "Jugar"), ("fr-FR", "Jouer"), ("tr-TR", "Oyna"), ("de-DE", "Play") })
			{
				NewRun();
				CultureInfo.CurrentUICulture = new CultureInfo(name);
				Player.Start();
				Assert.Equal(play, TextOf("txtPlay"));
			}
		}
		finally { CultureInfo.CurrentUICulture = culture; }
	}
}
