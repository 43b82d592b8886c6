// Stand-in for the AppLovin Unity SDK, an ad service: a plain stand-in with no network. A rewarded
// interstitial loads at once (it fails without an SDK key or while offline); showing a ready one uses
// it up, and approves the reward unless the user closes it early. Events go by name to the listener
// object's onAppLovinEventReceived, as the SDK sends them.
using UnityEngine;

public class AppLovin
{
    private static string sdkKey, listener;
    private static bool ready;

    /// <summary>Host-side: loads fail while offline; the user closes the next videos before their end.</summary>
    public static bool offline, userClosesEarly;

    internal static void Reset() { sdkKey = listener = null; ready = offline = userClosesEarly = false; }

    public static void SetVerboseLoggingOn(string verboseLogging) { Debug.Log("[AppLovin SDK] verbose logging " + verboseLogging); }

    public static void InitializeSdk() { Debug.Log("[AppLovin SDK] initialized"); }

    public static void SetSdkKey(string key) { sdkKey = key; }

    public static void SetUnityAdListener(string gameObjectName) { listener = gameObjectName; }

    public static bool IsIncentInterstitialReady() { return ready; }

    public static void LoadRewardedInterstitial()
    {
        ready = !offline && !string.IsNullOrEmpty(sdkKey);
        Send(ready ? "LOADEDREWARDED" : "LOADREWARDEDFAILED");
    }

    public static void ShowRewardedInterstitial()
    {
        if (!ready) return;
        ready = false;
        if (!userClosesEarly) Send("REWARDAPPROVEDINFO");
        Send("HIDDENREWARDED");
    }

    private static void Send(string ev)
    {
        GameObject target = listener == null ? null : GameObject.Find(listener);
        if (target != null) target.SendMessage("onAppLovinEventReceived", ev);
    }
}
