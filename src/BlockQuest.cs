/*
 * Shows one two-digit quest number on the questboard with digit sprites; for example, 57 draws 5
 * and 7. RecycleBlock hides the block by deactivating its object.
 */
using UnityEngine;

public class BlockQuest : MonoBehaviour {
	#region Attribute
	public int value;
	public SpriteRenderer spr_digit_0;
	public SpriteRenderer spr_digit_1;
	private int digit_0;
	private int digit_1;
	#endregion
	
	#region Reset Block
	public void ResetNumber(){
	}
	#endregion
	
	#region Set Number
	public void SetNumber(int number){
		ResetNumber();
		value = number;
		digit_1 = value%10;
		digit_0 = (value - digit_1)/10;
		spr_digit_0.sprite = ResourcesManager.Instance.SP_Digit[digit_0];
		spr_digit_1.sprite = ResourcesManager.Instance.SP_Digit[digit_1];
	}
	#endregion
	
	public void RecycleBlock(){
		this.gameObject.SetActive(false);
	}
}
