using UnityEngine;

namespace Pririmex.Ads
{
    /// <summary>
    /// Lives in the HouseAd scene and keeps the ad to show and its store address.
    /// </summary>
    public class HouseAdManager : MonoBehaviour
    {
        public string adId;
        public string storeUrl;

        public void setParam(string adId, string storeUrl)
        {
            this.adId = adId;
            this.storeUrl = storeUrl;
        }
    }
}
