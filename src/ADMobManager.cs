using UnityEngine;
using GoogleMobileAds.Api;
using GoogleMobileAds.Common;

public class ADMobManager : MonoBehaviour {

	// Use this for initialization
	void Start () {

		// Banner is anchored to the bottom edge and is created, loaded and shown once, when this
		// object starts.
		BannerView bannerView = new BannerView("ca-app-pub-XXXXXXXXXXXXXXXX/XXXXXXXXXX", AdSize.Banner,
		                                       AdPosition.Bottom);
		AdRequest request = new AdRequest.Builder().Build();
		
		bannerView.LoadAd(request);
		bannerView.Show();
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
