// Stand-in for the Play Games plugin: sign-in, achievements and leaderboards. There is no account
// here, so sign-in answers false; each achievement, score and leaderboard call prints what it was
// given.
using System;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames
{
	public class PlayGamesPlatform : ISocialPlatform, ILocalUser
	{
		public static bool DebugLogEnabled;
		public static PlayGamesPlatform Instance { get; } = new PlayGamesPlatform();

		public static void Activate()
		{
			Social.Active = Instance;
		}

		public ILocalUser localUser => this;

		public void Authenticate(Action<bool> callback)
		{
			Authenticate(this, callback);
		}

		public void Authenticate(ILocalUser user, Action<bool> callback)
		{
			Console.WriteLine("[play games] sign-in: no account");
			callback?.Invoke(false);
		}

		public void ReportProgress(string achievementID, double progress, Action<bool> callback)
		{
			Console.WriteLine("[play games] achievement " + achievementID + " " + progress + "%");
			callback?.Invoke(false);
		}

		public void ReportScore(long score, string board, Action<bool> callback)
		{
			Console.WriteLine("[play games] score " + score + " to " + board);
			callback?.Invoke(false);
		}

		public void ShowLeaderboardUI()
		{
			Console.WriteLine("[play games] leaderboards shown");
		}
	}
}

// Stand-in: this namespace holds one type only, so that GPGSAuthScript's using compiles.
namespace GooglePlayGames.BasicApi
{
	public static class BasicApi
	{
	}
}
