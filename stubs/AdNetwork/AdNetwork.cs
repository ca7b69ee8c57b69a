// Stand-in for the ad network SDK (rewarded video, interstitial, banner): plain, a video is always ready and
// finishes at once.
using System;
using UnityEngine;

namespace AdNetwork
{
	public class RewardAd
	{
		public event Action onFinished;

		public bool isPreparedMovieReward() { return true; }

		public void playMovieReward()
		{
			Host.Out.WriteLine("[ad] reward video played");
			if (onFinished != null) onFinished();
		}
	}

	public static class Interstitial
	{
		public static void Show() { Host.Out.WriteLine("[ad] interstitial shown"); }
	}

	public static class Banner
	{
		public static void Show() { Host.Out.WriteLine("[ad] banner shown"); }
		public static void Hide() { Host.Out.WriteLine("[ad] banner hidden"); }
	}
}
