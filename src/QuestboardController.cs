using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Shows the asked quest with BLOCK_Quests, two digits each, and one sign in block_Math. Each
/// ShowQuestboard shows only what it names.
/// </summary>
public class QuestboardController : MonoBehaviour {
	private static QuestboardController _instance;
	public static QuestboardController Instance {
		get{
			if(_instance == null)
			{
				_instance = FindObjectOfType<QuestboardController>();
			}
			return _instance;
		}
	}
	
	public BlockQuest[] BLOCK_Quests;
	public BlockMath block_Math;
	
	public void StartGame(){
		ClearQuestboard();
	}
	
	public void ShowQuestboard(int number){
		ClearQuestboard();
		ShowBlock(0, number);
	}
	
	/// <summary>
	/// The Array mode's list, up to 9 numbers, a block each.
	/// </summary>
	public void ShowQuestboard(List<int> numbers){
		ClearQuestboard();
		for(int i = 0; i < numbers.Count; i++){
			ShowBlock(i, numbers[i]);
		}
	}
	
	/// <summary>
	/// number_0, then the sign SP_Math[math], then number_1.
	/// </summary>
	public void ShowQuestboard(int math, int number_0, int number_1){
		ClearQuestboard();
		ShowBlock(0, number_0);
		block_Math.gameObject.SetActive(true);
		block_Math.SetMath(math);
		ShowBlock(1, number_1);
	}
	
	/// <summary>
	/// Hides the quest and opens taps, which in Array mode nothing else does once the list hides.
	/// </summary>
	public void HideQuestboard(){
		ClearQuestboard();
		GamePlayController.Instance.isReady = true;
	}
	
	private void ClearQuestboard(){
		foreach(var block in BLOCK_Quests){
			block.RecycleBlock();
		}
		block_Math.gameObject.SetActive(false);
	}
	
	private void ShowBlock(int index, int number){
		BLOCK_Quests[index].gameObject.SetActive(true);
		BLOCK_Quests[index].SetNumber(number);
	}
}
