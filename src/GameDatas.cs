/*
 * Stores the hint count, a first-connect flag and high scores in PlayerPrefs, saving after every
 * write. Keys that were never written read as 0. Writing the first-connect flag or the high-score
 * count also reports a Google Play achievement through GameSocialController.
 */
using UnityEngine;

public class GameDatas {
	private static GameDatas _instance;
	public static GameDatas Instance {
		get{
			if(_instance == null)
			{
				_instance = new GameDatas();
			}
			return _instance;
		}
	}

	#region First Connect GooglePlay
	public void setFirstConnectGP(int value){
		PlayerPrefs.SetInt("FirstConnectGP", value);
		PlayerPrefs.Save();

		GameSocialController.Instance.UnlockGPAchievement(0, 1);
	}
	
	public int getFirstConnectGP(){
		return PlayerPrefs.GetInt("FirstConnectGP");
	}
	#endregion
	
	#region Hint
	public void setHint(int value){
		PlayerPrefs.SetInt("Hint", value);
		PlayerPrefs.Save();
	}
	
	public int getHint(){
		return PlayerPrefs.GetInt("Hint");
	}
	#endregion
	
	#region Highscore
	public void setHighscore(int modeId, int difficultId, int value){
		// The key joins the two ids; for example, mode 1 with difficulty 2 gives "Highscore12".
		string str_Highscore = "Highscore" + modeId.ToString() + difficultId.ToString(); 
		PlayerPrefs.SetInt(str_Highscore, value);

		// Every saved high score raises HighscoreTimes by one, and setHighscoreTimes passes the
		// new total to achievement 1.
		setHighscoreTimes(getHighscoreTimes()+1);

		PlayerPrefs.Save();
	}
	
	public int getHighscore(int modeId, int difficultId){
		string str_Highscore = "Highscore" + modeId.ToString() + difficultId.ToString(); 
		return PlayerPrefs.GetInt(str_Highscore);
	}

	public void setHighscoreTimes(int value){
		PlayerPrefs.SetInt("HighscoreTimes", value);
		PlayerPrefs.Save();

		GameSocialController.Instance.UnlockGPAchievement(1, value);
	}
	
	public int getHighscoreTimes(){
		return PlayerPrefs.GetInt("HighscoreTimes");
	}
	#endregion
}
