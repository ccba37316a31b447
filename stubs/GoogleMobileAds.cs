// Stand-in for the AdMob ad service: a banner and an interstitial that print when they are shown
// or hidden. An interstitial is loaded from LoadAd until it is shown.
using System;

namespace GoogleMobileAds.Api {
	public enum AdSize {
		Banner
	}

	public enum AdPosition {
		Bottom
	}

	public class AdRequest {
		public class Builder {
			public AdRequest Build(){
				return new AdRequest();
			}
		}
	}

	public class BannerView {
		public BannerView(string adUnitId, AdSize size, AdPosition position){
		}

		public void LoadAd(AdRequest request){
		}

		public void Show(){
			Console.WriteLine("AdMob banner shown");
		}

		public void Hide(){
			Console.WriteLine("AdMob banner hidden");
		}
	}

	public class InterstitialAd {
		bool loaded;

		public InterstitialAd(string adUnitId){
		}

		public void LoadAd(AdRequest request){
			loaded = true;
		}

		public bool IsLoaded(){
			return loaded;
		}

		public void Show(){
			loaded = false;
			Console.WriteLine("AdMob interstitial shown");
		}
	}
}
