using Pririmex;

/// <summary>
/// Builds the rewarded-ad controller with every network's adaptor on this object.
/// </summary>
public class AdRewardManager : UniqueObject<AdRewardManager>{
	public string adMobId;
	public string appLovinKey;
	public string nendSpotId;
	public string nendApiKey;
	public string unityAdsId;

	private AdRewardControler controler;

	void Start(){
		controler = gameObject.AddComponent<AdRewardControler>();
		controler.AddAdaptor(AdRewardAdaptorAdMob.createInstance(adMobId))
			.AddAdaptor(AdRewardAdaptorAppLovin.createInstance(appLovinKey))
			.AddAdaptor(AdRewardAdaptorNend.createInstance(nendSpotId,nendApiKey))
			.AddAdaptor(AdRewardAdaptorUnityAds.createInstance(unityAdsId));
		controler.Init();
	}

	public void Show(){
		if(controler.IsReadyAny()){
			controler.Show();
		}
	}
}
