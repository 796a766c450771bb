// Stand-ins for the online leaderboard (Dreamlo), analytics, the rate prompt and the share sheet
// (IndigoBunting.SocialSharing), not their code: they keep what they need in memory and print what
// would show.
using System;
using System.Collections.Generic;
using UnityEngine;

public class DreamloSocialPlatform
{
	public static DreamloSocialPlatform Instance { get; } = new DreamloSocialPlatform();

	readonly Dictionary<string, long> best = new Dictionary<string, long>();

	/// <summary>Keeps the board's best score.</summary>
	public void ReportScore(long score, string board, Action<bool> callback)
	{
		long old;
		if (!best.TryGetValue(board, out old) || score > old)
			best[board] = score;
		Console.WriteLine("[Leaderboard] {0} reported to {1}", score, board);
		callback(true);
	}

	public void ShowLeaderboardUI(string board)
	{
		long score;
		Console.WriteLine(best.TryGetValue(board, out score) ? "[Leaderboard] " + board + ": best " + score : "[Leaderboard] " + board + ": no scores");
	}
}

public static class AnalyticsHelper
{
	public static void LogEvent(string name) { Console.WriteLine("[Analytics] " + name); }
}

public static class RateHelper
{
	public static string iOSAppId;

	public static void TryShowRateAlert(string message) { Console.WriteLine("[Rate] " + message); }

	public static void Rateus() { Application.OpenURL("https://itunes.apple.com/app/id" + iOSAppId); }
}

namespace IndigoBunting.SocialSharing
{
	public class SocialSharing : MonoBehaviour
	{
		public void ShareTexture2D(string text, Texture2D texture)
		{
			Console.WriteLine("[Share] " + text);
		}
	}
}
