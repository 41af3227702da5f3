// Stand-in for the ad networks behind LordaRel's CxApi.Ads: no network, it logs what each call does
// and shows only what was cached before.
using UnityEngine;

namespace AdNetworks
{
	public class AdService
	{
		bool _ad, _rewardedVideo;

		public void CacheAd() { _ad = true; Debug.Log("[ads] ad cached"); }
		public void CacheRewardedVideo() { _rewardedVideo = true; Debug.Log("[ads] rewarded video cached"); }
		public void ShowAd() { _ad = Show(_ad, "ad"); }
		public void ShowRewardedVideo() { _rewardedVideo = Show(_rewardedVideo, "rewarded video"); }
		public void ShowGetMoreGames() { Debug.Log("[ads] more games shown"); }

		static bool Show(bool cached, string what)
		{
			Debug.Log(cached ? "[ads] " + what + " shown" : "[ads] no " + what + " cached");
			return false;
		}
	}
}
