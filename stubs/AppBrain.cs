// Stand-in for the AppBrain ad service: showing an interstitial prints a line.
using System;

namespace AppBrainSdk {
	public static class AppBrain {
		public static void Init(){
		}

		public static AppBrainAds GetAds(){
			return new AppBrainAds();
		}
	}

	public class AppBrainAds {
		public void ShowInterstitial(bool value){
			Console.WriteLine("AppBrain interstitial shown");
		}
	}
}
