using GoogleMobileAds.Api;
using UnityEngine;
using UnityEngine.Events;

public class AdMobMediationController : MonoBehaviour
{
    [SerializeField] private string adUnitId_Android = "YOUR_ADMOB_ANDROID_AD_UNIT_ID";
    [SerializeField] private string adUnitId_iOS = "YOUR_ADMOB_IOS_AD_UNIT_ID";
    //SDK key for AppLovin MAX SDK
    //https://dash.applovin.com/documentation/mediation/unity/getting-started/integration#step-1.11-add-the-applovin-sdk-key-to-your-app
    public string appLovinKey = "YOUR_APPLOVIN_SDK_KEY";
    public UnityEvent OnRewardedVideoLoaded;
    public UnityEvent OnRewardedBasedVideoFailedToLoad;
    public UnityEvent OnRewardBasedVideoOpened;
    public UnityEvent OnRewardBasedVideoStarted;
    public UnityEvent OnRewardBasedVideoRewarded;
    public UnityEvent OnRewardBasedVideoClosed;
    public UnityEvent OnRewardBasedVideoLeftApplication;

    private RewardBasedVideoAd mRewardedBasedVideo;
    private bool rewardBasedEventHandlersSet;
    private AdRequest m_request;

    public bool hasReward;
    public bool isRewardReady;

    private void Start()
    {
        if (Debug.isDebugBuild)
            AppLovin.SetVerboseLoggingOn("true");

        AppLovin.InitializeSdk();
        RequestRewardBasedVideo();
    }

    /// <summary>
    /// rewardビデオの初期設定とロード
    /// </summary>
    private void RequestRewardBasedVideo()
    {
#if UNITY_ANDROID
        string adUnitId = adUnitId_Android;
#elif UNITY_IOS
        string adUnitId = adUnitId_iOS;
#else
        string adUnitId = "unexpected_platform";
#endif
        // Get singleton reward based video ad reference.
        this.mRewardedBasedVideo = RewardBasedVideoAd.Instance;

        m_request = m_request ?? new AdRequest.Builder().Build();

        if (!rewardBasedEventHandlersSet)
        {
            // Called when an ad request has successfully loaded.
            mRewardedBasedVideo.OnAdLoaded += HandleRewardBasedVideoLoaded;
            // Called when an ad request failed to load.
            mRewardedBasedVideo.OnAdFailedToLoad += HandleRewardBasedVideoFailedToLoad;
            // Called when an ad is shown.
            mRewardedBasedVideo.OnAdOpening += HandleRewardBasedVideoOpened;
            // Called when the ad starts to play.
            mRewardedBasedVideo.OnAdStarted += HandleRewardBasedVideoStarted;
            // Called when the user should be rewarded for watching a video.
            mRewardedBasedVideo.OnAdRewarded += HandleRewardBasedVideoRewarded;
            // Called when the ad is closed.
            mRewardedBasedVideo.OnAdClosed += HandleRewardBasedVideoClosed;
            // Called when the ad click caused the user to leave the application.
            mRewardedBasedVideo.OnAdLeavingApplication += HandleRewardBasedVideoLeftApplication;

            rewardBasedEventHandlersSet = true;
        }

        mRewardedBasedVideo.LoadAd(m_request, adUnitId);
    }

    private void HandleRewardBasedVideoLoaded(object sender, System.EventArgs e)
    {
        OnRewardedVideoLoaded.Invoke();
        Debug.Log("OnRewardedVideoLoaded()", this);
    }

    private void HandleRewardBasedVideoFailedToLoad(object sender, AdFailedToLoadEventArgs e)
    {
        OnRewardedBasedVideoFailedToLoad.Invoke();
        Debug.Log("OnRewardedBasedVideoFailedToLoad()", this);
        Invoke("RequestRewardBasedVideo", 10f);
    }

    private void HandleRewardBasedVideoOpened(object sender, System.EventArgs e)
    {
        OnRewardBasedVideoOpened.Invoke();
        Debug.Log("OnRewardBasedVideoOpened()", this);
    }

    private void HandleRewardBasedVideoStarted(object sender, System.EventArgs e)
    {
        OnRewardBasedVideoStarted.Invoke();
        Debug.Log("OnRewardBasedVideoStarted()", this);
    }

    private void HandleRewardBasedVideoRewarded(object sender, Reward e)
    {
        isRewardReady = true;
        OnRewardBasedVideoRewarded.Invoke();
        Debug.Log("OnRewardBasedVideoRewarded()", this);
    }

    private void HandleRewardBasedVideoClosed(object sender, System.EventArgs e)
    {
        if (isRewardReady)
        {
            isRewardReady = false;
            hasReward = true;
        }

        OnRewardBasedVideoClosed.Invoke();
        Debug.Log("OnRewardBasedVideoClosed()", this);

        RequestRewardBasedVideo();
    }

    private void HandleRewardBasedVideoLeftApplication(object sender, System.EventArgs e)
    {
        OnRewardBasedVideoLeftApplication.Invoke();
        Debug.Log("OnRewardBasedVideoLeftApplication()", this);
    }

    /// <summary>
    /// 動画表示。Completed後動画を閉じるまで、OFFにしてください
    /// </summary>
    public void ShowRewardedVideo()
    {
        hasReward = false;
        isRewardReady = false;
        if (mRewardedBasedVideo.IsLoaded())
        {
            Debug.Log("ShowRewardedVideo()", this);
            mRewardedBasedVideo.Show();
        }
    }

    public bool isVideoReady()
    {
        if (mRewardedBasedVideo == null)
            return false;

        return mRewardedBasedVideo.IsLoaded();
    }
}
