// Stand-in for the Google Mobile Ads (AdMob) Unity SDK, an ad service: a plain stand-in with no
// network. Loading marks an ad ready and raises the loaded event (it fails for an empty ad unit id or
// while offline); showing a ready ad raises opening, started, rewarded and closed, and uses the ad up.
using System;
using UnityEngine;

namespace GoogleMobileAds.Api
{
    public class AdRequest
    {
        public class Builder
        {
            public AdRequest Build() { return new AdRequest(); }
        }
    }

    public class AdFailedToLoadEventArgs : EventArgs
    {
        public string Message { get; set; }
    }

    public class Reward : EventArgs
    {
        public string Type { get; set; } = "reward";
        public double Amount { get; set; } = 1;
    }

    public class RewardBasedVideoAd
    {
        internal static RewardBasedVideoAd instance;

        /// <summary>Host-side: loads fail while offline.</summary>
        public static bool offline;
        private bool loaded;

        public static RewardBasedVideoAd Instance { get { return instance ??= new RewardBasedVideoAd(); } }

        public event EventHandler<EventArgs> OnAdLoaded, OnAdOpening, OnAdStarted, OnAdClosed, OnAdLeavingApplication;
        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
        public event EventHandler<Reward> OnAdRewarded;

        public void LoadAd(AdRequest request, string adUnitId)
        {
            loaded = !offline && !string.IsNullOrEmpty(adUnitId);
            if (loaded) OnAdLoaded?.Invoke(this, EventArgs.Empty);
            else OnAdFailedToLoad?.Invoke(this, new AdFailedToLoadEventArgs { Message = offline ? "offline" : "no ad unit id" });
        }

        public bool IsLoaded() { return loaded; }

        public void Show()
        {
            if (!loaded) return;
            loaded = false;
            OnAdOpening?.Invoke(this, EventArgs.Empty);
            OnAdStarted?.Invoke(this, EventArgs.Empty);
            OnAdRewarded?.Invoke(this, new Reward());
            OnAdClosed?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>Host-side: the user taps the showing ad and leaves the game.</summary>
        public void Click() { OnAdLeavingApplication?.Invoke(this, EventArgs.Empty); }
    }

    public class BannerView
    {
        private readonly string adUnitId;
        private bool loaded;

        public BannerView(string adUnitId) { this.adUnitId = adUnitId; }

        public void LoadAd(AdRequest request) { loaded = !string.IsNullOrEmpty(adUnitId); }

        public void Show() { Debug.Log(loaded ? "[AdMob SDK] banner shown: " + adUnitId : "[AdMob SDK] no banner loaded"); }
    }

    public class InterstitialAd
    {
        private readonly string adUnitId;
        private bool loaded;

        public InterstitialAd(string adUnitId) { this.adUnitId = adUnitId; }

        public void LoadAd(AdRequest request) { loaded = !string.IsNullOrEmpty(adUnitId); }

        public bool IsLoaded() { return loaded; }

        public void Show()
        {
            if (!loaded) return;
            loaded = false;
            Debug.Log("[AdMob SDK] interstitial shown: " + adUnitId);
        }
    }
}
