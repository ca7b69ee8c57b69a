// Stand-in for Google Play Games (GooglePlayGames.PlayGamesPlatform): no service; activation only prints.
using GooglePlayGames.BasicApi;
using UnityEngine;

namespace GooglePlayGames
{
	public class PlayGamesPlatform
	{
		static PlayGamesPlatform instance;

		public static bool DebugLogEnabled { get; set; }

		public static void InitializeInstance(PlayGamesClientConfiguration configuration)
		{
			instance = new PlayGamesPlatform();
		}

		/// <summary>
		/// Unlike the plugin, activation here does not set Social.Active; it only prints.
		/// </summary>
		public static PlayGamesPlatform Activate()
		{
			if (instance == null) instance = new PlayGamesPlatform();
			Host.Out.WriteLine("[social] Google Play Games activated");
			return instance;
		}
	}
}
