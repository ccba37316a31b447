/*
 * Wraps three ad sources behind one lazily created singleton: an AdMob banner and interstitial, a
 * Chartboost interstitial and Unity Ads video placements. init builds and loads the AdMob objects,
 * and every Show or Hide method relies on the fields it sets, so init has to run first.
 * Interstitials are throttled by a call counter and fall back from AdMob to Chartboost to Unity
 * Ads. Rewarded videos store their arguments in fields that the completion callback later reads to
 * grant hints or extra time.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using UnityEngine.Advertisements;
using GoogleMobileAds.Api;
using ChartboostSDK;

public class AdsController  {

	/// <summary>
	/// Together with typeId and layerId, set by ShowRewardedAd and read by HandleShowResult after
	/// the video ends: hintValue is added to the stored hints, typeId 0 means a hint reward and any
	/// other value a time bonus, and layerId 0 means the menu counter, otherwise the in-game one.
	/// </summary>
	[System.NonSerialized]
	private int hintValue;

	[System.NonSerialized]
	private int typeId;

	[System.NonSerialized]
	private int layerId;

	[System.NonSerialized]
	private BannerView admob_banner;

	[System.NonSerialized]
	private InterstitialAd admob_interstitial;

	[System.NonSerialized]
	private AdRequest request_banner;

	[System.NonSerialized]
	private AdRequest request_interstitial;

	/// <summary>
	/// Counts ShowInterstitial calls over the lifetime of the singleton; it is never reset.
	/// </summary>
	private int showInter;

	private string str_admob_banner_id = "YOUR_ADMOB_BANNER_ID";
	private string str_admob_interstitial_id = "YOUR_ADMOB_INTERSTITIAL_ID";

	
	private static AdsController _instance = null;

	public static AdsController Instance
	{
		get
		{
			if ( _instance == null )
			{
				_instance = new AdsController();
			}
			return _instance;
		}
	}
	
	public void init (){
		admob_interstitial = new InterstitialAd(str_admob_interstitial_id);
		request_interstitial = new AdRequest.Builder().Build();
		admob_interstitial.LoadAd(request_interstitial);
		
		admob_banner = new BannerView(str_admob_banner_id, AdSize.Banner, AdPosition.Bottom);  
		request_banner = new AdRequest.Builder().Build();
		admob_banner.LoadAd(request_banner);
	}
	
	//========================================================================================================
	//================================================ ADMOB =================================================
	//========================================================================================================
	void RequestAdmobBanner () {
		admob_banner.LoadAd(request_banner);
	}
	
	/// <summary>
	/// Shows the banner, then starts another load with the same stored request.
	/// </summary>
	public void ShowAdmobBanner(){
		admob_banner.Show();
		RequestAdmobBanner();
	}

	public void HideAdmobBanner(){
		admob_banner.Hide();
	}
	
	void RequestAdmobInterstitial () {
		admob_interstitial.LoadAd(request_interstitial);
	}
	
	/// <summary>
	/// An ad is tried only on calls 1, 5, 9 and so on, where showInter % 4 == 1. AdMob goes first
	/// if loaded and is reloaded after showing, then a cached Chartboost ad, and otherwise the
	/// Unity Ads video placement.
	/// </summary>
	public void ShowInterstitial(){
		showInter += 1;
		
		if(showInter % 4 == 1){
			if(admob_interstitial.IsLoaded())
			{
				admob_interstitial.Show();
				RequestAdmobInterstitial();
			}else if(Chartboost.hasInterstitial(CBLocation.Default))
			{
				Chartboost.showInterstitial(CBLocation.Default);
			}else 
			{
				Advertisement.Show("video");
			}
		}
	}
	
	public void ShowRewardedAd(int value, int type, int layer)
	{
		hintValue = value;
		typeId = type;
		layerId = layer;
		// If the placement is not ready, nothing is shown and no reward follows, though the three
		// fields above are still overwritten.
		if (Advertisement.IsReady("rewardedVideo"))
		{
			var options = new ShowOptions { resultCallback = HandleShowResult };
			Advertisement.Show("rewardedVideo", options);
		}
	}

	private void HandleShowResult(ShowResult result)
	{
		switch (result)
		{
		// Both reward types add hintValue to the stored hints. Type 0 then refreshes the menu
		// counter (layer 0) or the in-game counter, and any other type turns on the time bonus
		// that the next game setup reads.
		case ShowResult.Finished:
			GameDatas.Instance.setHint(GameDatas.Instance.getHint() + hintValue);
			ResourcesManager.Instance.PlaySoundRewarded();
			if(typeId == 0){
				//Hint
				if(layerId == 0){
					//Main menu
					GameMenuController.Instance.UpdateHint();
				}else{
					//Game Play
					ButtonHintController.Instance.UpdateHint();
				}
			}else{
				//Time Plus
				LayerSelectController.Instance.isTimePlus = true;
				LayerSelectController.Instance.HideButtonGetTime();
			}
			break;
		case ShowResult.Skipped:
			break;
		case ShowResult.Failed:
			break;
		}
	}
}
