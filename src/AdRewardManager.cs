using Pririmex;

/// <summary>
/// Builds the rewarded-ad controller with every network's adaptor on this object, where the menu's
/// SendMessage("Show") reaches it.
/// </summary>
public class AdRewardManager : UniqueObject<AdRewardManager>{
	public string adMobId;
	public string appLovinKey;
	public string nendSpotId;
	public string nendApiKey;
	public string unityAdsId;

	void Start(){
		AdRewardControler controler = gameObject.AddComponent<AdRewardControler>();
		controler.AddAdaptor(AdRewardAdaptorAdMob.createInstance(adMobId))
			.AddAdaptor(AdRewardAdaptorAppLovin.createInstance(appLovinKey))
			.AddAdaptor(AdRewardAdaptorNend.createInstance(nendSpotId,nendApiKey))
			.AddAdaptor(AdRewardAdaptorUnityAds.createInstance(unityAdsId));
		controler.Init();
	}
}
