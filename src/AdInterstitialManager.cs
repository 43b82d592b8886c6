/*
 * Start loads an interstitial, and Show displays it only once it is loaded, then loads the next;
 * Show relies on Start having made interstitial.
 */
using GoogleMobileAds.Api;

public class AdInterstitialManager : UniqueObject<AdInterstitialManager>{
	public string interstitialId;

	private InterstitialAd interstitial;

	void Start(){
		RequestInterstitial();
	}

	private void RequestInterstitial(){
		interstitial = new InterstitialAd(interstitialId);
		interstitial.LoadAd(new AdRequest.Builder().Build());
	}

	//一度出したら次を読み込む
	public void Show(){
		if(interstitial.IsLoaded()){
			interstitial.Show();
			RequestInterstitial();
		}
	}
}
