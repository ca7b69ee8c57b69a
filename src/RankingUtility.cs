/*
 * Signs the user in through Unity's Social API backed by Google Play Games, records the outcome in
 * isavailable, and posts scores to the board SetLeaderboardID last chose.
 */
using UnityEngine;
using GooglePlayGames;
using GooglePlayGames.BasicApi;
using System.Collections.Generic;

public class RankingUtility {

	public static bool isavailable = false;

	private static List<string> iOSLeaderBoardIDs = new List<string>() {
		"YOUR_IOS_LEADERBOARD_ID_MAXWINS",
		"YOUR_IOS_LEADERBOARD_ID_MAXWINSLEVELUP"
	};

	private static List<string> androidLeaderBoardIDs = new List<string>() {
		"YOUR_ANDROID_LEADERBOARD_ID_MAXWINS",
		"YOUR_ANDROID_LEADERBOARD_ID_MAXWINSLEVELUP"
	};

	private static string leaderboardID = string.Empty;

	public static void Auth() {
		// Returns at once after a successful sign-in; after a failure isavailable is false, so
		// calling again retries.
		if(isavailable) {
			return;
		}
		PlayGamesClientConfiguration config = new PlayGamesClientConfiguration.Builder().Build();
		PlayGamesPlatform.InitializeInstance(config);
		PlayGamesPlatform.DebugLogEnabled = true;
		PlayGamesPlatform.Activate();
		Social.localUser.Authenticate(ProcessAuthentication);
	}

	private static void ProcessAuthentication(bool success) {
		if(success) {
			Debug.Log("Authenticated, checking achievements");
			isavailable = true;
		} else {
			Debug.Log("Failed to authenticate");
			isavailable = false;
		}
	}

	public static void ShowLeaderboardUI() {
		Social.ShowLeaderboardUI();
	}

	/// <summary>
	/// Only 0 and 1 are valid indexes into androidLeaderBoardIDs; others throw
	/// ArgumentOutOfRangeException.
	/// </summary>
	public static void SetLeaderboardID(int lid) {
		leaderboardID = androidLeaderBoardIDs[lid];
	}

	/// <summary>
	/// SetLeaderboardID must run first, or the score goes out with the initial empty ID.
	/// </summary>
	public static void ReportScore(long score) {
		Social.ReportScore(score, leaderboardID, (bool success) => {
			Debug.Log(success ? "Post score success" : "Post score failed");
		});
	}
}
