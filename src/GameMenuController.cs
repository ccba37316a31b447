/*
 * Main menu. Start draws the hint counter, initialises the ads, hides the banner and caches a
 * Chartboost interstitial. Each frame, a click is hit-tested against three button colliders: best
 * scores, rate and rewarded hint. Each button plays the button sound before its action.
 * AdsController calls UpdateHint after a rewarded video to refresh the counter.
 */
using UnityEngine;

public class GameMenuController : MonoBehaviour {
	private static GameMenuController _instance;
	public static GameMenuController Instance {
		get{
			if(_instance == null)
			{
				_instance = FindObjectOfType<GameMenuController>();
			}
			return _instance;
		}
	}
	
	public GameObject layer_Best;
	
	public Collider2D col2_btn_Rate;
	public Collider2D col2_btn_Best;
	public Collider2D col2_btn_GetHint;
	
	/*Game Hint*/
	public SpriteRenderer spr_hint_digit_0;
	public SpriteRenderer spr_hint_digit_1;
	public int hint_digit_0;
	public int hint_digit_1;
	
	void Start () {
		UpdateHint();
		
		// init has to come before HideAdmobBanner, which uses the banner that init creates.
		AdsController.Instance.init();
		AdsController.Instance.HideAdmobBanner();
		//Chartboost
		ChartboostSDK.Chartboost.cacheInterstitial(ChartboostSDK.CBLocation.Default);
	}
	
	void Update () {
		TouchBegan();
	}
	
	private void TouchBegan(){
		if (Input.GetMouseButtonDown (0)) {
			Vector2 touchPos = Camera.main.ScreenToWorldPoint (Input.mousePosition);
			if (col2_btn_Best == Physics2D.OverlapPoint (touchPos)) {
				//Open layer best
				ResourcesManager.Instance.PlaySoundButton();
				ShowLayerBest();
			}
			if (col2_btn_Rate == Physics2D.OverlapPoint (touchPos)) {
				//Rate game
				ResourcesManager.Instance.PlaySoundButton();
				RateGame();
			}
			if (col2_btn_GetHint == Physics2D.OverlapPoint (touchPos)) {
				//Get hint
				ResourcesManager.Instance.PlaySoundButton();
				GetHint();
			}
			
		}
	}
	
	/// <summary>
	/// Hides the select layer before opening the best-scores layer, then calls ShowLayer and
	/// ResetLayer on it.
	/// </summary>
	private void ShowLayerBest(){
		LayerSelectController.Instance.HideLayer();
		layer_Best.SetActive(true);
		layer_Best.GetComponent<LayerBestController>().ShowLayer();
		layer_Best.GetComponent<LayerBestController>().ResetLayer();
	}
	
	private void RateGame(){
		Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.numbergame");
	}
	
	private void GetHint(){
		// Asks for one hint (value 1), of type 0 (hint), with layer 0 so the menu counter is the
		// one refreshed.
		AdsController.Instance.ShowRewardedAd(1,0,0);
	}
	
	public void UpdateHint(){
		int hint = GameDatas.Instance.getHint();
		// Counts of 100 or more show as 99.
		if(hint < 100){
			hint_digit_1 = GameDatas.Instance.getHint()%10;
			hint_digit_0 = (GameDatas.Instance.getHint() - hint_digit_1)/10;
		}else{
			hint_digit_0 = 9;
			hint_digit_1 = 9;
		}
		spr_hint_digit_0.sprite = ResourcesManager.Instance.SP_Digit[hint_digit_0];
		spr_hint_digit_1.sprite = ResourcesManager.Instance.SP_Digit[hint_digit_1];
	}
}
