/*
 * Times a game in whole seconds while counting is on and draws the count as four digit sprites
 * taken from ResourcesManager.Instance.SP_Digit. StartGame resets and starts the count, PauseGame
 * and FinishGame stop it, and ResumeGame carries on from the kept fraction.
 */
using UnityEngine;

/// <summary>
/// Times a game: score is the whole seconds played, shown while playing as four digit sprites.
/// </summary>
public class ScoreboardController : MonoBehaviour {
	private static ScoreboardController _instance;
	public static ScoreboardController Instance {
		get{
			if(_instance == null)
			{
				_instance = FindObjectOfType<ScoreboardController>();
			}
			return _instance;
		}
	}
	
	public SpriteRenderer spr_digit_0, spr_digit_1, spr_digit_2, spr_digit_3;
	public int score;
	private float time;
	private bool isCounting;
	private int digit_0, digit_1, digit_2, digit_3;
	
	void Update () {
		if(isCounting){
			time += Time.deltaTime;
			// The cast truncates, so 2.9 seconds played scores 2.
			score = (int)time;
			UpdateScore();
		}
	}
	
	public void StartGame(){
		time = 0;
		score = 0;
		isCounting = true;
		// Drawing here shows 0000 at once, before the first Update.
		UpdateScore();
	}
	
	public void PauseGame(){
		isCounting = false;
	}
	
	public void ResumeGame(){
		isCounting = true;
	}
	
	public void FinishGame(){
		isCounting = false;
	}
	
	/// <summary>
	/// The same split as the finish panel's: 10000 or more shows 9999.
	/// </summary>
	private void UpdateScore(){
		if (score < 10000)
		{
			// For 347: digit_3 7, digit_2 4, digit_1 3, digit_0 0, giving 0347.
			digit_3 = score % 10;
			digit_2 = ((score - digit_3) / 10) % 10;
			digit_1 = ((score - digit_3 - digit_2 * 10) / 100) % 10;
			digit_0 = (score - digit_3 - digit_2 * 10 - digit_1 * 100) / 1000;
		}
		else
		{
			digit_0 = 9;
			digit_1 = 9;
			digit_2 = 9;
			digit_3 = 9;
		}
		spr_digit_0.sprite = ResourcesManager.Instance.SP_Digit[digit_0];
		spr_digit_1.sprite = ResourcesManager.Instance.SP_Digit[digit_1];
		spr_digit_2.sprite = ResourcesManager.Instance.SP_Digit[digit_2];
		spr_digit_3.sprite = ResourcesManager.Instance.SP_Digit[digit_3];
	}
}
