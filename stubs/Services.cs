// Stand-in for the ad, games and billing services the game talks to on a phone.
// None of them reaches a network: each writes what it was asked through Debug.Log.
using UnityEngine;

/// <summary>Ad service stand-in: an interstitial request is only written out.</summary>
public class AdmobLauncherInterstitial
{
	public static void RequestIntesticial()
	{
		Debug.Log("ad: interstitial requested");
	}
}

/// <summary>Games service stand-in: a local sign-in and a leaderboard that keeps the best score.</summary>
public class CustomPlayGameServices
{
	static bool signedIn;
	static int bestScore;

	public static bool IsSignedIn()
	{
		return signedIn;
	}

	public static void SignIn()
	{
		signedIn = true;
		Debug.Log("games service: signed in");
	}

	public static void SubmitScore(int score)
	{
		if (score > bestScore) bestScore = score;
	}

	public static void ShowLeaderboard()
	{
		Debug.Log("games service: leaderboard best score " + bestScore);
	}
}

/// <summary>App-store billing stand-in: every purchase answers unpaid unless a test's own call says otherwise.</summary>
public class StoreBilling
{
	static bool answerPaid;

	/// <summary>For tests only: makes the next purchases answer paid (true) or unpaid (false).</summary>
	public static void AnswerPaidForTest(bool paid)
	{
		answerPaid = paid;
	}

	public static bool Purchase(string productId)
	{
		Debug.Log("billing: " + productId + (answerPaid ? " paid" : " unpaid"));
		return answerPaid;
	}
}
