// Stand-in for the Chartboost ad service: an interstitial is there once cached, until it is shown,
// which prints a line.
using System;
using System.Collections.Generic;

namespace ChartboostSDK {
	public class CBLocation {
		public static readonly CBLocation Default = new CBLocation();
	}

	public static class Chartboost {
		static readonly HashSet<CBLocation> cached = new HashSet<CBLocation>();

		public static void cacheInterstitial(CBLocation location){
			cached.Add(location);
		}

		public static bool hasInterstitial(CBLocation location){
			return cached.Contains(location);
		}

		public static void showInterstitial(CBLocation location){
			cached.Remove(location);
			Console.WriteLine("Chartboost interstitial shown");
		}
	}
}
