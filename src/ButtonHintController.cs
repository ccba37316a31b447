/*
 * In-game hint button, found in the scene on first use. A click spends one stored hint through
 * GamePlayController.Hint, but only while no hint is active (currentHint is -1). UpdateHint
 * redraws the two-digit counter.
 */
using UnityEngine;

public class ButtonHintController : MonoBehaviour {
	private static ButtonHintController _instance;
	public static ButtonHintController Instance {
		get{
			if(_instance == null)
			{
				_instance = FindObjectOfType<ButtonHintController>();
			}
			return _instance;
		}
	}
	
	public SpriteRenderer spr_digit_0;
	public SpriteRenderer spr_digit_1;
	private int digit_0;
	private int digit_1;
	
	void OnMouseUp() {
		if(GenerateNumbers.Instance.currentHint == -1){
			Hint();
		}
	}
	
	public void Hint(){
		if(GameDatas.Instance.getHint() > 0){
			GamePlayController.Instance.Hint();
			GameDatas.Instance.setHint(GameDatas.Instance.getHint()-1);
			UpdateHint();
		}
	}
	
	public void UpdateHint(){
		int hint = GameDatas.Instance.getHint();
		// Counts of 100 or more are drawn as 99; for example, 37 draws 3 and 7.
		if(hint < 100){
			digit_1 = GameDatas.Instance.getHint()%10;
			digit_0 = (GameDatas.Instance.getHint() - digit_1)/10;
		}else{
			digit_0 = 9;
			digit_1 = 9;
		}
		spr_digit_0.sprite = ResourcesManager.Instance.SP_Digit[digit_0];
		spr_digit_1.sprite = ResourcesManager.Instance.SP_Digit[digit_1];
	}
}
