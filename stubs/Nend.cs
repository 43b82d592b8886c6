// Stand-in for the nend Unity plugin's rewarded video (NendUnityPlugin.AD.Video), an ad service: a
// plain stand-in with no network. Load makes the video ready (it fails without a spot id and api key,
// or while offline); showing a ready one raises shown, started, completed (unless the user closes it
// early) and closed, and uses it up.
namespace NendUnityPlugin.AD.Video
{
    public class NendAdVideo
    {
        public delegate void NendAdVideoEventHandler(NendAdVideo instance);
        public delegate void NendAdVideoFailedEventHandler(NendAdVideo instance, int errorCode);

        public event NendAdVideoEventHandler AdLoaded, AdFailedToPlay, AdShown, AdStarted, AdStopped, AdCompleted, AdClicked, InformationClicked, AdClosed;
        public event NendAdVideoFailedEventHandler AdFailedToLoad;

        protected string spotId, apiKey;
        private bool loaded;

        /// <summary>Host-side: loads fail while offline; the user closes the next videos before their end.</summary>
        public static bool offline, userClosesEarly;

        internal static void Reset() { offline = userClosesEarly = false; }

        public bool IsLoaded() { return loaded; }

        public void Load()
        {
            loaded = !offline && !string.IsNullOrEmpty(spotId) && !string.IsNullOrEmpty(apiKey);
            if (loaded) AdLoaded?.Invoke(this);
            else AdFailedToLoad?.Invoke(this, 1);
        }

        public void Show()
        {
            if (!loaded) { AdFailedToPlay?.Invoke(this); return; }
            loaded = false;
            AdShown?.Invoke(this);
            AdStarted?.Invoke(this);
            if (!userClosesEarly) AdCompleted?.Invoke(this);
            AdClosed?.Invoke(this);
        }
    }

    public class NendAdRewardedVideo : NendAdVideo
    {
        public static NendAdRewardedVideo NewVideoAd(string spotId, string apiKey)
        {
            return new NendAdRewardedVideo { spotId = spotId, apiKey = apiKey };
        }
    }
}
