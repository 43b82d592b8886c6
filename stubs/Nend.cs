// Stand-in for the nend Unity plugin's rewarded video (NendUnityPlugin.AD.Video), an ad service: a
// plain stand-in with no network. Load makes the video ready (it fails without a spot id and api key);
// showing a ready one raises shown, started, completed and closed, and uses it up.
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

        public bool IsLoaded() { return loaded; }

        public void Load()
        {
            loaded = !string.IsNullOrEmpty(spotId) && !string.IsNullOrEmpty(apiKey);
            if (loaded) AdLoaded?.Invoke(this);
            else AdFailedToLoad?.Invoke(this, 1);
        }

        public void Show()
        {
            if (!loaded) { AdFailedToPlay?.Invoke(this); return; }
            loaded = false;
            AdShown?.Invoke(this);
            AdStarted?.Invoke(this);
            AdCompleted?.Invoke(this);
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
