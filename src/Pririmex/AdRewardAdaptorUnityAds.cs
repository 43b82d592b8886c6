/*
 * Registers Unity Ads as an adaptor that only stores an app id and logs it during Initalize. Its
 * IsReady always returns false, and Prepare and Show do nothing, so it never reports a reward.
 */
using UnityEngine;

namespace Pririmex
{
    /// <summary>
    /// ユニティアド用。
    /// </summary>
    public class AdRewardAdaptorUnityAds : AdRewardAdaptor
    {

        private string appId;

        /// <summary>
        /// インスタンスの作成
        /// </summary>
        /// <param name="appId">ユニティアドアプリＩＤ</param>
        /// <returns>AdRewardAdaptorUnityAdsインスタンス</returns>
        public static AdRewardAdaptorUnityAds createInstance(string appId)
        {
            GameObject obj = new GameObject("AdRewardAdaptorUnityAdsObject");
            AdRewardAdaptorUnityAds inst = obj.AddComponent<AdRewardAdaptorUnityAds>();
            // The id is stored only for the log line in Initalize.
            inst.appId = appId;
            return inst;
        }

        /// <summary>
        /// アド名を返す。
        /// </summary>
        /// <returns>アド名</returns>
        public override string GetAdName()
        {
            return "UnityAds";
        }

        /// <summary>
        /// リモートコンフィグキーを返す
        /// </summary>
		/// <returns>リモートコンフィグキー</returns>
        public override string GetRemoteConfigKey()
        {
            return "AD_REWARD_WEIGHT_UNITYADS";
        }

        /// <summary>
        /// アドの初期化
        /// </summary>
        public override void Initalize()
        {
            Debug.Log("[UnityAds] initalize ids = " + appId);
        }

        /// <summary>
		/// アド表示準備完了チェック
		/// </summary>
		/// <returns>準備が整っていたらtrue</returns>
		public override bool IsReady()
        {
            // Because this is always false, AdRewardControler's lottery never adds this adaptor's
            // key, so the controller's Show never picks it, and IsReadyAny ignores it.
            return false;
        }

        /// <summary>
        /// 動画準備
        /// </summary>
        public override void Prepare()
        {
        }

        /// <summary>
        /// 動画表示
        /// </summary>
        public override void Show()
        {
        }
    }
}
