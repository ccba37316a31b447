/*
 * Runs one game session. StartGame adds the component for the chosen mode, which implements
 * GamePlayInterface, resets the shared board and calls PrepareGame. It then polls isLoaded each
 * frame before the first quest and the scoreboard start. RestartGame repeats the setup with the
 * component already attached. Taps reach the mode's Check only while isReady is true, which a
 * number block sets once its digits hide, and the game is not finished. BackToMenu destroys the
 * mode component, so the next StartGame adds a fresh one.
 */
using System;
using UnityEngine;
using System.Collections;

public class GamePlayController : MonoBehaviour {
	private static GamePlayController _instance;
	public static GamePlayController Instance {
		get{
			if(_instance == null)
			{
				_instance = FindObjectOfType<GamePlayController>();
			}
			return _instance;
		}
	}
	
	public GameObject scene_GameMenu;
	public GameObject obj_poolNumbers;

	private GamePlayInterface gamePlay;
	
	public LayerFinishGameController layer_FinishGame;
	
	public Collider2D col2_btn_Pause;
	
	/// <summary>
	/// Set by the mode's PrepareGame once its numbers are built; both setup coroutines wait on it.
	/// </summary>
	public bool isLoaded = false;
	public GMode game_mode;
	public enum GMode : int {
		StepUp,
		Random,
		Reverse,
		Timed,
		Result,
		Array,
		Ninjutsu
	}
	public GDifficult game_difficult;
	public enum GDifficult : int {
		Normal,
		Quarter,
		Appear
	}
	
	/*Game Play*/
	public GUIText gui_TextMode;
	public GUIText gui_TextDifficult;
	public bool isStart;
	public bool isFinish;
	/// <summary>
	/// Cleared by NextQuest while the questboard shows and set by BlockNumber once digits hide;
	/// CheckQuest ignores taps while false.
	/// </summary>
	public bool isReady;
	public bool isPause;
	
	/// <summary>
	/// Seconds for each Appear flash phase: 5, or 6 with the time bonus.
	/// </summary>
	public float timeShowBlock;
	
	/// <summary>
	/// Set by a finished rewarded time ad. It adds a second here and 20 % questboard time in Array
	/// mode, and FinishGame and BackToMenu clear it.
	/// </summary>
	public bool isTimePlus = false;
	
	void Update () {
		// GetMouseButton is true on every frame while held, so the isPause check keeps a held
		// press from pausing again.
		if (Input.GetMouseButton(0)) {
			Vector2 touchPos = Camera.main.ScreenToWorldPoint (Input.mousePosition);
			TouchBegan(touchPos);
		}
	}
	
	private void TouchBegan(Vector2 touchPos){
		if (col2_btn_Pause == Physics2D.OverlapPoint (touchPos)) {
			if(!isPause)
			{
				PauseGame();
			}
		}
	}
	
	//=================================================================================================
	#region Resources Game
	private IEnumerator PrepareResources () {
		if(isTimePlus)
		{
			timeShowBlock = 6;
		}else
		{
			timeShowBlock = 5;
		}
		
		//Reset Game
		isStart = false;
		isFinish = false;
		isLoaded = false;
		isReady = false;
		isPause = false;
		
		obj_poolNumbers.SetActive(true);
		
		//Prepare main game
		GenerateNumbers.Instance.StartGame();
		QuestboardController.Instance.StartGame();
		ButtonHintController.Instance.UpdateHint();
		
		//Select Mode
		switch(game_mode){
		case GMode.StepUp:
			this.gameObject.AddComponent<GameStepUpController>();
			gui_TextMode.text = "Mode: Step Up";
			break;
		case GMode.Random:
			this.gameObject.AddComponent<GameRandomController>();
			gui_TextMode.text = "Mode: Random";
			break;
		case GMode.Reverse:
			this.gameObject.AddComponent<GameReverseController>();
			gui_TextMode.text = "Mode: Reverse";
			break;
		case GMode.Timed:
			this.gameObject.AddComponent<GameTimedController>();
			gui_TextMode.text = "Mode: Timed";
			break;
		case GMode.Result:
			this.gameObject.AddComponent<GameResultController>();
			gui_TextMode.text = "Mode: Result";
			break;
		case GMode.Array:
			this.gameObject.AddComponent<GameArrayController>();
			gui_TextMode.text = "Mode: Array";
			break;
		}
		
		//Select difficult
		switch(game_difficult){
		case GDifficult.Normal:
			gui_TextDifficult.text = "Difficult: Normal";
			break;
		case GDifficult.Quarter:
			gui_TextDifficult.text = "Difficult: Quarter";
			break;
		case GDifficult.Appear:
			gui_TextDifficult.text = "Difficult: Appear";
			break;
		}
		
		// Looks up the mode component just added through the shared interface.
		gamePlay = (GamePlayInterface)this.gameObject.GetComponent(typeof(GamePlayInterface));
		gamePlay.PrepareGame();
		
		//Wait to start
		while(!isStart){
			if(isLoaded){
				//Start game
				isStart = true;
				StartQuest();
				ScoreboardController.Instance.StartGame();
			}
			yield return null;
		}
	}

	private IEnumerator PrepareRestart () {
		if(isTimePlus)
		{
			timeShowBlock = 6;
		}else
		{
			timeShowBlock = 5;
		}

		
		//Reset Game
		isStart = false;
		isFinish = false;
		isLoaded = false;
		isReady = false;
		isPause = false;
		
		obj_poolNumbers.SetActive(true);
		
		//Prepare main game
		GenerateNumbers.Instance.StartGame();
		QuestboardController.Instance.StartGame();
		ButtonHintController.Instance.UpdateHint();
		
		// Reuses the mode component from the last StartGame; no new component is added.
		gamePlay.PrepareGame();
		
		//Wait to start
		while(!isStart){
			if(isLoaded){
				//Start game
				isStart = true;
				StartQuest();
				ScoreboardController.Instance.StartGame();
			}
			yield return null;
		}
	}
	
	public void StartGame () {
		StartCoroutine(PrepareResources());
	}

	public void RestartGame () {
		StartCoroutine(PrepareRestart());
	}
	
	private void StartQuest () {
		gamePlay.NextQuest();
	}
	
	public void Hint(){
		gamePlay.Hint();
	}
	
	public void CheckQuest (int value) {
		if(isReady && !isFinish){
			gamePlay.Check(value);
		}
	}
	
	private void PauseGame() {
		// A pause counts toward the interstitial throttle, shows the banner, and hides the number
		// pool so blocks can't be seen or tapped.
		AdsController.Instance.ShowInterstitial();
		
		isPause = true;
		obj_poolNumbers.SetActive(false);
		AdsController.Instance.ShowAdmobBanner();
		ScoreboardController.Instance.PauseGame();
		layer_FinishGame.gameObject.SetActive(true);
		layer_FinishGame.PauseGame();
	}

	public void ResumeGame () {
		layer_FinishGame.gameObject.SetActive(false);
		AdsController.Instance.HideAdmobBanner();
		obj_poolNumbers.SetActive(true);
		ScoreboardController.Instance.ResumeGame();
		isPause = false;
	}

	public void FinishGame (){
		// Clears the time bonus and awards one hint for every finished game. The finish layer gets
		// the mode and difficulty as ints along with the score.
		isTimePlus = false;
		isFinish = true;
		ResourcesManager.Instance.PlaySoundFinish();
		AdsController.Instance.ShowAdmobBanner();
		AdsController.Instance.ShowInterstitial();

		GameDatas.Instance.setHint(GameDatas.Instance.getHint() + 1);
		ButtonHintController.Instance.UpdateHint();

		ScoreboardController.Instance.FinishGame();
		layer_FinishGame.gameObject.SetActive(true);
		layer_FinishGame.FinishGame((int)game_mode, (int)game_difficult, ScoreboardController.Instance.score);
	}

	public void BackToMenu () {
		isTimePlus = false;
		AdsController.Instance.ShowInterstitial();
		// Destroying the mode component lets the next StartGame attach a fresh one for whichever
		// mode is chosen.
		gamePlay.DestroyGame();
		gamePlay = null;
		
		//show layer select game_mode
		scene_GameMenu.SetActive(true);
		AdsController.Instance.HideAdmobBanner();
		
		GameMenuController.Instance.UpdateHint();
		
		LayerSelectController.Instance.ResetLayer();
		LayerSelectController.Instance.ShowLayer();
		//========This gameobject below======
		this.gameObject.SetActive(false);
	}
	#endregion
}
