// Stand-in for the Google Mobile Ads plug-in, an ad service: no ad is fetched; the banner prints what it would show.
using UnityEngine;

namespace GoogleMobileAds.Api {

	public enum AdPosition { Top, Bottom }

	public class AdSize {
		public static readonly AdSize Banner = new AdSize(320, 50);
		public int width, height;

		public AdSize(int width, int height) {
			this.width = width;
			this.height = height;
		}
	}

	public class AdRequest {
		public class Builder {
			public AdRequest Build() {
				return new AdRequest();
			}
		}
	}

	public class BannerView {
		string adUnitId;
		AdSize size;
		AdPosition position;

		public BannerView(string adUnitId, AdSize size, AdPosition position) {
			this.adUnitId = adUnitId;
			this.size = size;
			this.position = position;
		}

		public void LoadAd(AdRequest request) {
		}

		public void Show() {
			GoogleMobileAds.Common.AdLog.banner(adUnitId, size, position);
		}
	}
}

namespace GoogleMobileAds.Common {

	// The namespace src/ names: here the stand-in writes what the banner would show.
	public static class AdLog {
		public static void banner(string adUnitId, GoogleMobileAds.Api.AdSize size, GoogleMobileAds.Api.AdPosition position) {
			Debug.Log("banner ad " + adUnitId + " " + size.width + "x" + size.height + " shown at the " + position);
		}
	}
}
