/*
 * Start creates and loads the banner for bannerId, and Show must follow Start.
 */
using GoogleMobileAds.Api;

public class AdMobManager : UniqueObject<AdMobManager>{
	public string bannerId;

	private BannerView banner;

	void Start(){
		banner = new BannerView(bannerId);
		banner.LoadAd(new AdRequest.Builder().Build());
	}

	public void Show(){
		banner.Show();
	}
}
