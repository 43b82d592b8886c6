// Stand-in for the AppLovin Unity SDK, an ad service: a plain stand-in with no network. A rewarded
// interstitial loads at once (it fails without an SDK key); showing a ready one uses it up. Events go
// by name to the listener object's onAppLovinEventReceived, as the SDK sends them.
using UnityEngine;

public class AppLovin
{
    private static string sdkKey, listener;
    private static bool ready;

    internal static void Reset() { sdkKey = listener = null; ready = false; }

    public static void SetVerboseLoggingOn(string verboseLogging) { Debug.Log("[AppLovin SDK] verbose logging " + verboseLogging); }

    public static void InitializeSdk() { Debug.Log("[AppLovin SDK] initialized"); }

    public static void SetSdkKey(string key) { sdkKey = key; }

    public static void SetUnityAdListener(string gameObjectName) { listener = gameObjectName; }

    public static bool IsIncentInterstitialReady() { return ready; }

    public static void LoadRewardedInterstitial()
    {
        ready = !string.IsNullOrEmpty(sdkKey);
        Send(ready ? "LOADEDREWARDED" : "LOADREWARDEDFAILED");
    }

    public static void ShowRewardedInterstitial()
    {
        if (!ready) return;
        ready = false;
        Send("REWARDAPPROVEDINFO");
        Send("HIDDENREWARDED");
    }

    private static void Send(string ev)
    {
        GameObject target = listener == null ? null : GameObject.Find(listener);
        if (target != null) target.SendMessage("onAppLovinEventReceived", ev);
    }
}
