/*
 * Wraps one NendAdRewardedVideo, built from a spot id and an API key, as an AdRewardAdaptor.
 * Initalize creates the ad object and attaches lambdas to its events. Most of these only log;
 * AdCompleted marks the current showing as earned, AdClosed reports it, and AdFailedToLoad
 * schedules a retry. Prepare loads an ad, IsReady asks the ad object whether one is loaded, and
 * Show clears the earned flag and plays the ad.
 */
using NendUnityPlugin.AD.Video;
using UnityEngine;

namespace Pririmex
{
    /// <summary>
    /// ネンド用
    /// </summary>
    public class AdRewardAdaptorNend : AdRewardAdaptor
    {

        private NendAdRewardedVideo rewardedVideoAd;

        private string spotId;

        private string apiKey;

        /// <summary>
        /// Set by AdCompleted, cleared by Show, and read by AdClosed to decide whether to report a
        /// reward.
        /// </summary>
        private bool isReward;

        /// <summary>
        /// インスタンスの作成
        /// </summary>
        /// <param name="spotId">スポットID</param>
        /// <param name="apiKey">apiKey</param>
        /// <returns>AdRewardAdaptorNendインスタンス</returns>
        public static AdRewardAdaptorNend createInstance(string spotId, string apiKey)
        {
            GameObject obj = new GameObject("AdRewardAdaptorNendObject");
            AdRewardAdaptorNend inst = obj.AddComponent<AdRewardAdaptorNend>();
            inst.spotId = spotId;
            inst.apiKey = apiKey;
            return inst;
        }

        /// <summary>
        /// アド名を返す。
        /// </summary>
        /// <returns>アド名</returns>
        public override string GetAdName()
        {
            return "Nend";
        }

        /// <summary>
        /// リモートコンフィグキーを返す
        /// </summary>
		/// <returns>リモートコンフィグキー</returns>
        public override string GetRemoteConfigKey()
        {
            return "AD_REWARD_WEIGHT_NEND";
        }

        /// <summary>
        /// アドの初期化
        /// </summary>
        public override void Initalize()
        {
            Debug.Log("[Nend] NewVideoAd spotId = " + spotId);
            // rewardedVideoAd stays null until this line, so IsReady, Prepare and Show all need
            // Initalize to run first. A second call creates a new ad object with its own set of
            // handlers.
            rewardedVideoAd = NendAdRewardedVideo.NewVideoAd(spotId, apiKey);

            rewardedVideoAd.AdLoaded += (NendAdVideo instance) =>
            {
                Debug.Log("[Nend] AdLoaded");
            };

            // After a load failure, Prepare is called again 10 seconds later.
            rewardedVideoAd.AdFailedToLoad += (NendAdVideo instance, int errorCode) =>
            {
                Debug.Log("[Nend] AdFailedToLoad errorCode=" + errorCode);
                // Invoke finds Prepare by its name string on this component, so failures keep
                // retrying every ten seconds for as long as they continue.
                Invoke("Prepare", 10f);
            };

            rewardedVideoAd.AdFailedToPlay += (NendAdVideo instance) =>
            {
                Debug.Log("[Nend] AdFailedToPlay");
            };

            rewardedVideoAd.AdShown += (NendAdVideo instance) =>
            {
                Debug.Log("[Nend] AdShown");
            };

            rewardedVideoAd.AdStarted += (NendAdVideo instance) =>
            {
                Debug.Log("[Nend] AdStarted");
            };

            rewardedVideoAd.AdStopped += (NendAdVideo instance) =>
            {
                Debug.Log("[Nend] AdStopped");
            };

            rewardedVideoAd.AdCompleted += (NendAdVideo instance) =>
            {
                Debug.Log("[Nend] AdCompleted");
                // The flag is set even when completeDelegate is null; the delegate check happens
                // later, at close.
                isReward = true;
            };

            rewardedVideoAd.AdClicked += (NendAdVideo instance) =>
            {
                Debug.Log("[Nend] AdClicked");
            };

            rewardedVideoAd.InformationClicked += (NendAdVideo instance) =>
            {
                Debug.Log("[Nend] InformationClicked");
            };

            // The reward is reported on a close only when AdCompleted fired since Show, and then
            // the next ad starts loading.
            rewardedVideoAd.AdClosed += (NendAdVideo instance) =>
            {
                Debug.Log("[Nend] AdClosed");
                if (completeDelegate != null && isReward)
                {
                    completeDelegate(Result.REWARDED);
                }
                // The next ad loads after every close, rewarded or not.
                Prepare();
            };
        }

        /// <summary>
		/// アド表示準備完了チェック
		/// </summary>
		/// <returns>準備が整っていたらtrue</returns>
		public override bool IsReady()
        {
            // Every call is logged, including the calls the controller makes on each readiness
            // check and lottery.
            bool ret = rewardedVideoAd.IsLoaded();
            Debug.Log("[Nend] IsLoaded ret = " + ret);
            return ret;
        }

        /// <summary>
        /// 動画準備
        /// </summary>
        public override void Prepare()
        {
            Debug.Log("[Nend] Load");
            // Load is called from Init through the controller, after each close, and by the
            // ten-second retry.
            rewardedVideoAd.Load();
        }

        /// <summary>
        /// 動画表示
        /// </summary>
        public override void Show()
        {
            Debug.Log("[Nend] Show");
            // Clearing the flag here means that a close without a preceding AdCompleted reports
            // nothing.
            isReward = false;
            rewardedVideoAd.Show();
        }
    }
}
