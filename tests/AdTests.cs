using System;
using System.Collections.Generic;
using System.Reflection;
using Pririmex;
using UnityEngine;
using Xunit;

public class AdTests
{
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
        for (int i = 0; i < 3; i++) Play.Tap("動画再生");
        Assert.Equal(3, rewards.Count);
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
        controler.AddAdaptor(new GameObject("Broken").AddComponent<BrokenAdaptor>()).AddAdaptor(AdRewardAdaptorNend.createInstance("802557", "key")).Init();
        Assert.Contains("no network", Play.log.ToString());
        Assert.True(controler.IsReadyAny());
    }

    [Fact]
    public void MediationControllerLoadsShowsAndRewards()
    {
        Play.Start();
        AdMobMediationController ad = new GameObject("Mediation").AddComponent<AdMobMediationController>();
        List<string> events = new List<string>();
        ad.OnRewardedVideoLoaded.AddListener(() => events.Add("loaded"));
        ad.OnRewardBasedVideoOpened.AddListener(() => events.Add("opened"));
        ad.OnRewardBasedVideoStarted.AddListener(() => events.Add("started"));
        ad.OnRewardBasedVideoLeftApplication.AddListener(() => events.Add("left"));
        GameScene.Run(0.1f);
        ad.ShowRewardedVideo();
        GoogleMobileAds.Api.RewardBasedVideoAd.Instance.Click();
        Assert.Equal(new[] { "loaded", "opened", "started", "loaded" }, events.GetRange(0, 4));
        Assert.Equal("left", events[^1]);
        Assert.True(ad.hasReward && ad.isVideoReady());

        AdMobMediationController unset = new GameObject("Unset").AddComponent<AdMobMediationController>();
        typeof(AdMobMediationController).GetField("adUnitId_Android", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(unset, "");
        unset.OnRewardedBasedVideoFailedToLoad.AddListener(() => events.Add("failed"));
        GameScene.Run(0.1f);
        unset.ShowRewardedVideo();
        Assert.Equal("failed", events[^1]);
        Assert.False(unset.hasReward);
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
        GameScene.Run(0.5f);
        Assert.False(houseAd.IsValid());
        houseAd.Show();
        GameScene.Run(0.1f);
        Assert.True(houseAd.IsValid());
        Pririmex.Ads.HouseAdManager manager = UnityEngine.Object.FindObjectOfType<Pririmex.Ads.HouseAdManager>();
        Assert.Equal(("house-1", "market://details?id=shop"), (manager.adId, manager.storeUrl));
        houseAd.Unload();
        Assert.False(houseAd.IsValid());
        Assert.Null(UnityEngine.Object.FindObjectOfType<Pririmex.Ads.HouseAdManager>());
    }
}
