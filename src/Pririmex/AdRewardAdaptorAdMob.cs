/*
 * Wraps the GoogleMobileAds rewarded-video singleton as an AdRewardAdaptor. createInstance builds
 * a host GameObject and stores the ad unit id. Initalize subscribes handlers to the singleton's
 * events, Prepare requests an ad, and Show plays it. The rewarded event only marks the current
 * showing as earned. The closed event then reports REWARDED to completeDelegate and calls Prepare
 * to load the next ad. A failed load calls Prepare again ten seconds later.
 */
using GoogleMobileAds.Api;
using System;
using UnityEngine;

namespace Pririmex
{
    /// <summary>
    /// アドアダプタAdMob
    /// </summary>
    public class AdRewardAdaptorAdMob : AdRewardAdaptor
    {
        private RewardBasedVideoAd rewardBasedVideo;
        private string adId;
        private bool isReward;

        /// <summary>
        /// インスタンスの作成
        /// </summary>
        /// <param name="adId">AdMobの広告ユニットID</param>
        /// <returns>アドアダプタAdMob</returns>
        public static AdRewardAdaptorAdMob createInstance(string adId)
        {
            GameObject obj = new GameObject("AdRewardAdaptorAdMobObject");
            AdRewardAdaptorAdMob inst = obj.AddComponent<AdRewardAdaptorAdMob>();
            inst.adId = adId;
            // The AppLovin SDK is initialized as soon as the instance is created, before Initalize
            // runs.
            AppLovin.InitializeSdk();
            return inst;
        }

        /// <summary>
        /// アド名を返す。
        /// </summary>
        /// <returns>アド名</returns>
        public override string GetAdName()
        {
            return "AdMob";
        }

        /// <summary>
        /// リモートコンフィグキーを返す
        /// </summary>
		/// <returns>リモートコンフィグキー</returns>
        public override string GetRemoteConfigKey()
        {
            return "AD_REWARD_WEIGHT_ADMOB";
        }

        /// <summary>
        /// アドの初期化
        /// </summary>
        public override void Initalize()
        {
            // Each call adds another set of handlers to the same singleton, so calling Initalize
            // twice makes every event run its handler twice.
            rewardBasedVideo = RewardBasedVideoAd.Instance;
            //広告イベントの追加
            rewardBasedVideo.OnAdLoaded += HandleRewardBasedVideoLoaded;
            rewardBasedVideo.OnAdFailedToLoad += HandleRewardBasedVideoFailedToLoad;
            rewardBasedVideo.OnAdOpening += HandleRewardBasedVideoOpened;
            rewardBasedVideo.OnAdStarted += HandleRewardBasedVideoStarted;
            rewardBasedVideo.OnAdRewarded += HandleRewardBasedVideoRewarded;
            rewardBasedVideo.OnAdClosed += HandleRewardBasedVideoClosed;
            rewardBasedVideo.OnAdLeavingApplication += HandleRewardBasedVideoLeftApplication;
        }

        /// <summary>
		/// アド表示準備完了チェック
		/// </summary>
		/// <returns>準備が整っていたらtrue</returns>
		public override bool IsReady()
        {
            // rewardBasedVideo is set only by Initalize, so Initalize must run before IsReady,
            // Prepare or Show.
            bool ret = rewardBasedVideo.IsLoaded();
            Debug.Log("[AdMob] IsLoaded ret = " + ret);
            return ret;
        }

        /// <summary>
        /// 動画準備
        /// </summary>
        public override void Prepare()
        {
            Debug.Log("[AdMob] LoadAd() adId = " + adId);
            // A new AdRequest is built for every load, whether it is the first load, a retry or a
            // reload after a close.
            AdRequest request = new AdRequest.Builder().Build();
            rewardBasedVideo.LoadAd(request, adId);
        }

        /// <summary>
        /// 動画表示
        /// </summary>
        public override void Show()
        {
            Debug.Log("[AdMob] Show()");
            // The flag is cleared for each showing so that a reward from an earlier showing cannot
            // count for this one.
            isReward = false;
            rewardBasedVideo.Show();
        }

        public void HandleRewardBasedVideoLoaded(object sender, EventArgs args)
        {
            Debug.Log("[AdMob] HandleRewardBasedVideoLoaded event received");
        }

        public void HandleRewardBasedVideoFailedToLoad(object sender, AdFailedToLoadEventArgs args)
        {
            Debug.Log("[AdMob] HandleRewardBasedVideoFailedToLoad event received with message: " + args.Message);
            // Invoke finds Prepare by its name string, so a run of failed loads retries every ten
            // seconds for as long as loads keep failing.
            Invoke("Prepare", 10f);
        }

        public void HandleRewardBasedVideoOpened(object sender, EventArgs args)
        {
            Debug.Log("[AdMob] HandleRewardBasedVideoOpened event received");
        }

        public void HandleRewardBasedVideoStarted(object sender, EventArgs args)
        {
            Debug.Log("[AdMob] HandleRewardBasedVideoStarted event received");
        }

        public void HandleRewardBasedVideoClosed(object sender, EventArgs args)
        {
            Debug.Log("[AdMob] HandleRewardBasedVideoClosed event received");
            if (isReward)
            {
                // There is no null check here, but isReward can only be true when completeDelegate
                // was non-null in the rewarded handler.
                completeDelegate(Result.REWARDED);
            }
            // The next ad starts loading after every close, whether or not a reward was earned.
            Prepare();
        }

        public void HandleRewardBasedVideoRewarded(object sender, Reward args)
        {
            string type = args.Type;
            double amount = args.Amount;
            Debug.Log("[AdMob] HandleRewardBasedVideoRewarded event received for " + amount.ToString() + " " + type);
            // If no delegate is set, the reward is only logged and the close reports nothing.
            if (completeDelegate != null)
            {
                isReward = true;
            }
        }

        public void HandleRewardBasedVideoLeftApplication(object sender, EventArgs args)
        {
            Debug.Log("[AdMob] HandleRewardBasedVideoLeftApplication event received");
        }
    }
}
