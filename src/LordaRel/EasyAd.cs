/*
 * Unity component that passes ad requests to CxApi.Ads, once in Start for the chosen action or
 * later through its public methods, doing nothing while CxApi.IsInitDone() is false.
 */
using UnityEngine;

namespace LordaRel
{
    public class EasyAd : MonoBehaviour
    {
        /// <summary>
        /// None matches no branch in Start, so nothing runs.
        /// </summary>
        public AdAction actionAtStart;

        void Start()
        {   
            // The check happens once; if initialization finishes later, the start action is not
            // retried.
            if (CxApi.IsInitDone()) 
            {
                if (actionAtStart == AdAction.CacheAd) CxApi.Ads.CacheAd();
                if (actionAtStart == AdAction.CacheRewardedVideo) CxApi.Ads.CacheRewardedVideo();
                if (actionAtStart == AdAction.ShowAd) CxApi.Ads.ShowAd();
                if (actionAtStart == AdAction.ShowRewardedVideoAd) CxApi.Ads.ShowRewardedVideo();
                if (actionAtStart == AdAction.ShowMoreGames) CxApi.Ads.ShowGetMoreGames();
            }
        }

        /// <summary>
        /// Each public method repeats the check, so calls made before initialization are dropped.
        /// </summary>
        public void CacheAd()
        {
            if (CxApi.IsInitDone()) CxApi.Ads.CacheAd();
        }

        public void CacheRewardedVideo()
        {
            if (CxApi.IsInitDone()) CxApi.Ads.CacheRewardedVideo();
        }

        public void ShowAd()
        {
            if (CxApi.IsInitDone()) CxApi.Ads.ShowAd();
        }

        public void ShowRewardedVideo()
        {
            if (CxApi.IsInitDone()) CxApi.Ads.ShowRewardedVideo();
        }

        public void ShowGetMoreGames()
        {
            if (CxApi.IsInitDone()) CxApi.Ads.ShowGetMoreGames();
        }        
        public enum AdAction
        {
            None,
            CacheAd,
            CacheRewardedVideo,
            ShowAd,
            ShowRewardedVideoAd,
            ShowMoreGames
        }
    }
}
