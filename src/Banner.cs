/*
 * Requests a single banner ad at the bottom of the screen when the object starts, using the Google
 * Mobile Ads BannerView with a default ad request.
 */
using UnityEngine;
using GoogleMobileAds.Api;

public class Banner : MonoBehaviour {

	void Start () {
        RequestBanner();
	}
	
	void Update () {
		
	}

    private void RequestBanner()
    {
        string adUnitId = "ca-app-pub-XXXXXXXXXXXXXXXX/XXXXXXXXXX";
        BannerView bannerView = new BannerView(adUnitId, AdSize.Banner, AdPosition.Bottom);
        AdRequest request = new AdRequest.Builder().Build();
        bannerView.LoadAd(request);
    }
}
