/*
 * xUnit tests that drive the game's ad code through the stub host and the ad stubs. Each test
 * opens or starts the game with Play, or builds its own objects with AddComponent. It then taps
 * rows by their text, calls adaptors or controllers directly and runs frames with GameScene.Run.
 * It checks rewards, readiness and lines in Play.log. The stubs' static switches (offline,
 * userClosesEarly) persist across tests, so a test that sets them sets them back before it runs
 * frames that must succeed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using NendUnityPlugin.AD.Video;
using Pririmex;
using UnityEngine;
using Xunit;

public class AdTests
{
    /// <summary>
    /// Throws from Initalize, so a test can show that the controller's Init logs the exception and
    /// goes on to the next adaptor.
    /// </summary>
    class BrokenAdaptor : AdRewardAdaptor
    {
        public override void Initalize() { throw new InvalidOperationException("no network"); }
    }

    [Fact]
    public void RewardRowShowsAReadyAdAndItsRewardReachesTheEventOncePerShowing()
    {
        Play.Open();
        AdRewardControler controler = GameObject.Find("AdRewardManager").GetComponent<AdRewardControler>();
        List<string> rewards = new List<string>();
        controler.adRewardEvent.AddListener((result, ad) => rewards.Add(result + " " + ad));
        // Three taps must give three rewards, so after each showing some network has to be ready
        // again before the next tap.
        for (int i = 0; i < 3; i++) Play.Tap("動画再生");
        Assert.Equal(3, rewards.Count);
        // Each entry is the reward result and the network's name joined by one space, as built by
        // the listener above.
        Assert.All(rewards, r => Assert.Matches("^REWARDED (AdMob|AppLovin|Nend)$", r));
        Assert.True(controler.IsReadyAny());
        Assert.Contains("[AppLovin] onAppLovinEventReceived LOADEDREWARDED", Play.log.ToString());
    }

    [Fact]
    public void InitGoesOnPastAFailingAdaptorAndUnityAdsIsNeverReady()
    {
        Play.Start();
        AdRewardControler controler = new GameObject("Ads").AddComponent<AdRewardControler>();
        controler.AddAdaptor(AdRewardAdaptorUnityAds.createInstance("1")).Init();
        Assert.False(controler.IsReadyAny());
        // AddAdaptor returns the controller, so the calls chain. Nend gets a spot id and key that
        // are both non-empty, which the stub's Load requires. It only becomes ready if Init gets
        // past the throwing adaptor first.
        controler.AddAdaptor(new GameObject("Broken").AddComponent<BrokenAdaptor>()).AddAdaptor(AdRewardAdaptorNend.createInstance("802557", "key")).Init();
        Assert.Contains("no network", Play.log.ToString());
        Assert.True(controler.IsReadyAny());
    }

    [Fact]
    public void EachNetworkRewardsOnlyAWatchedVideoAndLoadsAgainAfterAFailedLoad()
    {
        Play.Start();
        List<string> rewards = new List<string>();
        GameObject.Find("AdRewardManager").GetComponent<AdRewardControler>().adRewardEvent.AddListener((result, ad) => rewards.Add(ad));
        AdRewardAdaptor[] adaptors = new[] { "AdMob", "AppLovin", "Nend" }.Select(n => GameObject.Find("AdRewardAdaptor" + n + "Object").GetComponent<AdRewardAdaptor>()).ToArray();
        // In the first pass both videos play to their end and reward. In the second the user
        // closes them early, so no completion fires. That is why rewards holds only one entry per
        // network.
        foreach (bool closesEarly in new[] { false, true })
        {
            AppLovin.userClosesEarly = NendAdVideo.userClosesEarly = closesEarly;
            adaptors[1].Show();
            adaptors[2].Show();
        }
        Assert.Equal(new[] { "AppLovin", "Nend" }, rewards);

        // Every load fails while offline. The switches are turned back at once so that only the
        // adaptors' own retries, run during the next 10.1 seconds of frames, can make them ready.
        AppLovin.offline = NendAdVideo.offline = GoogleMobileAds.Api.RewardBasedVideoAd.offline = true;
        foreach (AdRewardAdaptor adaptor in adaptors) adaptor.Prepare();
        AppLovin.offline = NendAdVideo.offline = GoogleMobileAds.Api.RewardBasedVideoAd.offline = false;
        Assert.All(adaptors, adaptor => Assert.False(adaptor.IsReady()));
        GameScene.Run(10.1f);
        Assert.All(adaptors, adaptor => Assert.True(adaptor.IsReady()));
    }

    [Fact]
    public void MediationControllerLoadsShowsAndRewards()
    {
        Play.Start();
        // After this, the host holds no objects and the ad stubs are cleared, so the new
        // controller is the only one the frames touch.
        Host.Reset();
        AdMobMediationController ad = new GameObject("Mediation").AddComponent<AdMobMediationController>();
        List<string> events = new List<string>();
        ad.OnRewardedVideoLoaded.AddListener(() => events.Add("loaded"));
        ad.OnRewardBasedVideoOpened.AddListener(() => events.Add("opened"));
        ad.OnRewardBasedVideoStarted.AddListener(() => events.Add("started"));
        ad.OnRewardBasedVideoRewarded.AddListener(() => events.Add("rewarded"));
        ad.OnRewardBasedVideoClosed.AddListener(() => events.Add("closed"));
        ad.OnRewardBasedVideoLeftApplication.AddListener(() => events.Add("left"));
        GameScene.Run(0.1f);
        ad.ShowRewardedVideo();
        GoogleMobileAds.Api.RewardBasedVideoAd.Instance.Click();
        // The second "loaded" comes after "closed", so the controller loads a new video once one
        // is closed. "left" is raised by the click.
        Assert.Equal(new[] { "loaded", "opened", "started", "rewarded", "closed", "loaded", "left" }, events);
        Assert.True(ad.hasReward && ad.isVideoReady());

        AdMobMediationController unset = new GameObject("Unset").AddComponent<AdMobMediationController>();
        FieldInfo adUnitId = typeof(AdMobMediationController).GetField("adUnitId_Android", BindingFlags.NonPublic | BindingFlags.Instance);
        // With an empty ad unit id the load fails, and showing then must raise the failure event
        // and give no reward.
        adUnitId.SetValue(unset, "");
        unset.OnRewardedBasedVideoFailedToLoad.AddListener(() => events.Add("failed"));
        GameScene.Run(0.1f);
        unset.ShowRewardedVideo();
        Assert.Equal("failed", events[^1]);
        Assert.False(unset.hasReward);
        // Once the id is set, the frames must be enough for the controller to retry and load by
        // itself.
        adUnitId.SetValue(unset, "ca-app-pub-0000000000000000/1000000003");
        GameScene.Run(10.1f);
        Assert.True(unset.isVideoReady());
    }

    [Fact]
    public void BannerAndInterstitialRowsShowTheirAds()
    {
        Play.Open();
        Play.Tap("バナー表示");
        Play.Tap("インタースティシャル表示");
        Assert.Contains("banner shown: ca-app-pub-0000000000000000/1000000001", Play.log.ToString());
        Assert.Contains("interstitial shown: ca-app-pub-0000000000000000/1000000002", Play.log.ToString());
    }

    [Fact]
    public void HouseAdSceneLoadsHeldBackUntilShownThenUnloads()
    {
        Play.Start();
        HouseAdController houseAd = UnityEngine.Object.FindObjectOfType<HouseAdController>();
        houseAd.LoadAsync("house-1", "market://details?id=shop");
        // LoadAsync holds the scene back, so half a second of frames still leaves it invalid. Only
        // after Show does one more frame load it.
        GameScene.Run(0.5f);
        Assert.False(houseAd.IsValid());
        houseAd.Show();
        GameScene.Run(0.1f);
        Assert.True(houseAd.IsValid());
        Pririmex.Ads.HouseAdManager manager = UnityEngine.Object.FindObjectOfType<Pririmex.Ads.HouseAdManager>();
        Assert.Equal(("house-1", "market://details?id=shop"), (manager.adId, manager.storeUrl));
        // Unloading removes the scene's root objects at once, so its manager can no longer be
        // found.
        houseAd.Unload();
        Assert.False(houseAd.IsValid());
        Assert.Null(UnityEngine.Object.FindObjectOfType<Pririmex.Ads.HouseAdManager>());
    }
}
