/*
 * Array game mode. PrepareGame fills a pool with 1 to 63. Each round draws a set of quest numbers
 * without replacement, shows them on the questboard for a limited time, and then expects them
 * tapped in order. Check advances through the round and starts the next round, or finishes the
 * game once the pool is empty.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class GameArrayController : MonoBehaviour, GamePlayInterface {
	public List<int> lst_Numbers;
	private List<int> lst_Quest;
	
	private int numOfQuest;
	private int currentQuest;
	private float timeFlash;
	private IEnumerator waitToHide;
	
	int index = -1;
	public void PrepareGame () {
		index = -1;
		//Generate list
		lst_Numbers = new List<int>();
		// isLoaded is set on the last pass, and GamePlayController's waiting loop needs it before
		// the first quest.
		for (int i = 0; i < 9*7; i++) {
			lst_Numbers.Add(i+1);

			if(i == 9*7-1)
			{
				GamePlayController.Instance.isLoaded = true;
			}
		}

		timeFlash = 999999;
	}
	
	public void NextQuest () {
		GamePlayController.Instance.isReady = false;
		
		index++;
		// Round sizes 3, 4, 5, 6, 6, 7, 7, 8, 8, 9 add up to exactly 63, so ten rounds use every
		// number and Check finishes after round index 9.
		switch(index){
		case 0:
			numOfQuest = 3;
			break;
		case 1:
			numOfQuest = 4;
			break;
		case 2:
			numOfQuest = 5;
			break;
		case 3:
			numOfQuest = 6;
			break;
		case 4:
			numOfQuest = 6;
			break;
		case 5:
			numOfQuest = 7;
			break;
		case 6:
			numOfQuest = 7;
			break;
		case 7:
			numOfQuest = 8;
			break;
		case 8:
			numOfQuest = 8;
			break;
		case 9:
			numOfQuest = 9;
			break;
		}
		currentQuest = 0;
		
		//Generate list Quest
		lst_Quest = new List<int>();
		for (int i = 0; i < numOfQuest; i++) {
			// Removing the drawn entry keeps numbers unique across all rounds.
			int r = Random.Range(0, lst_Numbers.Count);
			lst_Quest.Add(lst_Numbers[r]);
			lst_Numbers.RemoveAt(r);
		}
		
		//Show questboard
		QuestboardController.Instance.ShowQuestboard(lst_Quest);
		
		// The questboard stays up one second per quest, plus 20 % with the time bonus; for
		// example, 5 quests give 6 s.
		timeFlash = numOfQuest;
		if(GamePlayController.Instance.isTimePlus)
		{
			timeFlash += timeFlash*0.2f;
		}
		waitToHide = WaitToHideQuestboard();
		StartCoroutine(waitToHide);
	}
	
	public void Hint () {
		//Show 1 number
		GenerateNumbers.Instance.ShowHint(lst_Quest[currentQuest]);
	}
	
	/// <summary>
	/// A wrong tap leaves currentQuest unchanged, so the same number is still expected.
	/// </summary>
	public void Check (int value) {
		if (value == lst_Quest[currentQuest]) {
			//---True
			GenerateNumbers.Instance.ShowResult(true, value);
			
			if(currentQuest < numOfQuest-1){
				currentQuest ++;
			}else{
				if(lst_Numbers.Count > 0){
					NextQuest();
				}else{
					//Finish Game
					FinishGame();
				}
			}
		}else{
			//--False
			GenerateNumbers.Instance.ShowResult(false, value);
		}
	}
	
	IEnumerator WaitToHideQuestboard () {
		yield return new WaitForSeconds(timeFlash);
		HideQuestBoard();
	}
	
	public void FinishGame () {
		GamePlayController.Instance.FinishGame();
	}
	
	public void HideQuestBoard () {
		// Stops a pending timer, so an early call does not lead to a second hide later.
		StopCoroutine(waitToHide);
		QuestboardController.Instance.HideQuestboard();
	}
	
	public void DestroyGame () {
		Destroy(this);
	}
}
