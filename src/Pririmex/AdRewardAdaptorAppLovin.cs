/*
 * Adapts AppLovin's static rewarded-interstitial calls to AdRewardAdaptor. Initalize sets the SDK
 * key, registers this GameObject by name as the ad listener and initializes the SDK. AppLovin
 * events then arrive as strings in onAppLovinEventReceived. A reward-approved event marks the
 * current showing as earned. A hidden event reports REWARDED to completeDelegate and loads the
 * next ad. A failed load calls Prepare again ten seconds later.
 */
using UnityEngine;

namespace Pririmex
{
    /// <summary>
    /// AppLovin用のアダプタ
    /// </summary>
    public class AdRewardAdaptorAppLovin : AdRewardAdaptor
    {
        private NendUnityPlugin.AD.Video.NendAdRewardedVideo rewardedVideoAd;
        private string sdkKey;
        private bool isReward;

        /// <summary>
        /// インスタンスの作成
        /// </summary>
        /// <param name="sdkKey">AppLovinのSDKキー</param>
        /// <returns>アドアダプタAppLovin</returns>
        public static AdRewardAdaptorAppLovin createInstance(string sdkKey)
        {
            GameObject obj = new GameObject("AdRewardAdaptorAppLovinObject");
            AdRewardAdaptorAppLovin inst = obj.AddComponent<AdRewardAdaptorAppLovin>();
            inst.sdkKey = sdkKey;
            return inst;
        }

        /// <summary>
        /// アド名を返す。
        /// </summary>
        /// <returns>アド名</returns>
        public override string GetAdName()
        {
            return "AppLovin";
        }

        /// <summary>
        /// リモートコンフィグキーを返す
        /// </summary>
		/// <returns>リモートコンフィグキー</returns>
        public override string GetRemoteConfigKey()
        {
            return "AD_REWARD_WEIGHT_APPLOVIN";
        }

        /// <summary>
        /// アドの初期化
        /// </summary>
        public override void Initalize()
        {
            Debug.Log("[AppLovin] SetSdkKey");
            AppLovin.SetSdkKey(sdkKey);
            Debug.Log("[AppLovin] SetUnityAdListener name = " + name);
            // name is this GameObject's name as set in createInstance, and the listener is looked
            // up by that name to deliver events to onAppLovinEventReceived.
            AppLovin.SetUnityAdListener(name);
            Debug.Log("[AppLovin] InitializeSdk");
            AppLovin.InitializeSdk();
        }

        /// <summary>
		/// アド表示準備完了チェック
		/// </summary>
		/// <returns>準備が整っていたらtrue</returns>
		public override bool IsReady()
        {
            // Readiness is asked of the SDK each time; the LOADEDREWARDED event is only logged and
            // stores nothing.
            bool ret = AppLovin.IsIncentInterstitialReady();
            Debug.Log("[AppLovin] AppLovin.IsIncentInterstitialReady ret = " + ret);
            return ret;
        }

        /// <summary>
        /// 動画準備
        /// </summary>
        public override void Prepare()
        {
            Debug.Log("[AppLovin] LoadRewardedInterstitial");
            AppLovin.LoadRewardedInterstitial();
        }

        /// <summary>
        /// 動画表示
        /// </summary>
        public override void Show()
        {
            Debug.Log("[AppLovin] ShowRewardedInterstitial");
            // The flag is cleared for each showing so that an earlier approval cannot count for
            // this one.
            isReward = false;
            AppLovin.ShowRewardedInterstitial();
        }

        /// <summary>
        /// ゲームオブジェクト名はAdRewardAdaptorAppLovinObjectにすること
        /// </summary>
        public void onAppLovinEventReceived(string ev)
        {
            // Events are matched with Contains in this order, and the first branch that matches
            // handles the event; anything unmatched is only logged.
            if (ev.Contains("REWARDAPPROVEDINFO"))
            {
                Debug.Log("[AppLovin] onAppLovinEventReceived REWARDAPPROVEDINFO");
                isReward = true;
            }
            else if (ev.Contains("LOADEDREWARDED"))
            {
                Debug.Log("[AppLovin] onAppLovinEventReceived LOADEDREWARDED");
            }
            else if (ev.Contains("LOADREWARDEDFAILED"))
            {
                Debug.Log("[AppLovin] onAppLovinEventReceived LOADREWARDEDFAILED");
                // Invoke finds Prepare by its name string, so a failed load retries every ten
                // seconds for as long as loads keep failing.
                Invoke("Prepare", 10f);
            }
            else if (ev.Contains("HIDDENREWARDED"))
            {
                Debug.Log("[AppLovin] onAppLovinEventReceived HIDDENREWARDED");
                // The reward is reported on a hide only when REWARDAPPROVEDINFO came since Show.
                if (completeDelegate != null && isReward)
                {
                    completeDelegate(Result.REWARDED);
                }
                // The next ad loads after every hide, whether or not a reward was approved.
                Prepare();
            }
            else
            {
                Debug.Log("[AppLovin] onAppLovinEventReceived " + ev);
            }
        }
    }
}
