/*
 * A tappable number block on the board. SetNumber resets the block, splits a value into two digit
 * sprites and applies the difficulty effect, which is either a fixed rotation or alternating grow
 * and shrink flashing. Taps go to GamePlayController.CheckQuest, which answers through ShowTrue or
 * ShowFail. A correct block plays a shrink-and-grow animation and deactivates; a wrong one plays
 * the same animation and becomes tappable again. HideNumber blanks the digits and sets isReady,
 * which is what lets taps be checked at all.
 */
using UnityEngine;
using System.Collections;

public class BlockNumber : MonoBehaviour {
	#region Attribute
	/// <summary>
	/// Position-like index used for the Quarter rotation and the Appear flashing phase.
	/// </summary>
	public int id;
	public int value;
	
	public SpriteRenderer spr_block;
	public SpriteRenderer spr_digit_0;
	public SpriteRenderer spr_digit_1;
	
	public GameObject obj_number;
	public AudioSource[] SOUND_numbers;
	
	private int digit_0;
	private int digit_1;
	
	/// <summary>
	/// Set by ShowHint. ShowTrue reads it to set GenerateNumbers.currentHint back to -1, and the
	/// hint button only works while currentHint is -1.
	/// </summary>
	public bool isHint = false;
	/// <summary>
	/// True while the touch animation runs, so OnMouseDown ignores taps and a block cannot be
	/// answered twice.
	/// </summary>
	private bool isActionTouch = false;
	private float timeTouch;
	private float timeAppear;
	private float timeHide;
	
	private Vector2 _blockScale;
	private Vector2 _numberScale;
	#endregion
	
	#region Touch Block
	void OnMouseDown () {
		if(!isActionTouch){
			GamePlayController.Instance.CheckQuest(value);
		}
	}
	
	/// <summary>
	/// Restores sprite 0, unit scale and no rotation. SetNumber calls this first so no rotation or
	/// flash scale from an earlier number carries over.
	/// </summary>
	public void ResetNumber(){
		spr_block.sprite = ResourcesManager.Instance.SP_Block[0];
		this.gameObject.transform.localScale = new Vector2(1f, 1f);
		
		obj_number.transform.rotation = Quaternion.identity;
		obj_number.transform.localScale = new Vector2(1f, 1f);
		
		value = 0;
		
		isHint = false;
		isActionTouch = false;
		
		spr_digit_0.sprite = null;
		spr_digit_1.sprite = null;
	}
	#endregion
	
	#region Set Number
	public void SetNumber(int number){
		ResetNumber();
		value = number;
		// For example, 42 gives digit_1 = 2 and digit_0 = 4; Reverse mode swaps the sprites so it
		// reads 24.
		digit_1 = value%10;
		digit_0 = (value - digit_1)/10;

		if(GamePlayController.Instance.game_mode == GamePlayController.GMode.Reverse){
			spr_digit_0.sprite = ResourcesManager.Instance.SP_Digit[digit_1];
			spr_digit_1.sprite = ResourcesManager.Instance.SP_Digit[digit_0];
		}else{
			spr_digit_0.sprite = ResourcesManager.Instance.SP_Digit[digit_0];
			spr_digit_1.sprite = ResourcesManager.Instance.SP_Digit[digit_1];
		}
		
		#region QUARTER
		if(GamePlayController.Instance.game_difficult == GamePlayController.GDifficult.Quarter){
			// For example, id 6 gives 6 % 4 = 2, a 180 degree turn.
			obj_number.transform.Rotate(new Vector3(0, 0, (id%4)*90));
		}
		#endregion
		
		else if(GamePlayController.Instance.game_difficult == GamePlayController.GDifficult.Appear){
			// Even ids start by growing and odd ids by shrinking, so neighbours flash out of
			// phase. Each coroutine starts the other when its timer runs out, so they alternate
			// until StopAllCoroutines.
			if(id%2 == 0){
				StartCoroutine(FlashShow());
			}else{
				StartCoroutine(FlashHide());
			}
		}
	}
	
	IEnumerator FlashShow () {
		timeAppear = GamePlayController.Instance.timeShowBlock;
		_numberScale = this.obj_number.transform.localScale;
		while(timeAppear > 0){
			timeAppear -= Time.deltaTime;
			if(obj_number.transform.localScale.x < 1 ){
				// Scale moves 0.01 per frame, not per second. Going from 0 to 1 takes about 100
				// frames, about 1.7 s at 60 frames per second.
				_numberScale.x += 0.01f;
				_numberScale.y += 0.01f;
				obj_number.transform.localScale = new Vector2(_numberScale.x, _numberScale.y);
			}
			if(timeAppear <= 0){
				StartCoroutine(FlashHide());
			}
			yield return null;
		}
	}
	
	IEnumerator FlashHide () {
		timeHide = GamePlayController.Instance.timeShowBlock;
		_numberScale = this.obj_number.transform.localScale;
		while(timeHide > 0){
			timeHide -= Time.deltaTime;
			if(obj_number.transform.localScale.x > 0 ){
				_numberScale.x -= 0.01f;
				_numberScale.y -= 0.01f;
				obj_number.transform.localScale = new Vector3(_numberScale.x, _numberScale.y);
			}
			if(timeHide <= 0){
				StartCoroutine(FlashShow());
			}
			yield return null;
		}
	}
	#endregion
	
	#region Show number
	public void ShowNumber(){
		spr_block.sprite = ResourcesManager.Instance.SP_Block[1];
		spr_digit_0.sprite = ResourcesManager.Instance.SP_Digit[digit_0];
		spr_digit_1.sprite = ResourcesManager.Instance.SP_Digit[digit_1];
	}
	
	/// <summary>
	/// Marks the hinted block with the highlighted sprite and the first sound; ShowTrue later reads
	/// isHint.
	/// </summary>
	public void ShowHint(){
		spr_block.sprite = ResourcesManager.Instance.SP_Block[1];
		SOUND_numbers[0].Play();
		isHint = true;
	}
	#endregion
	
	#region Touch Result
	public void ShowTrue(){
		isActionTouch = true;
		if(isHint){
			GenerateNumbers.Instance.currentHint = -1;
		}
		spr_block.sprite = ResourcesManager.Instance.SP_Block[1];
		SOUND_numbers[1].Play();
		StartCoroutine(ActionTouch(true));
	}
	
	public void ShowFail(){
		isActionTouch = true;
		spr_block.sprite = ResourcesManager.Instance.SP_Block[2];
		SOUND_numbers[2].Play();
		StartCoroutine(ActionTouch(false));
		// WaitToReset restores sprite 0 after 0.7 s, the same length as the touch animation.
		StartCoroutine(WaitToReset());
	}
	
	/// <summary>
	/// Starts from 0.7 s of time: while time stays above 0.35 s the block shrinks 0.01 per frame,
	/// then it grows back. On the last frame the scale is forced to 1, and the block either
	/// deactivates (correct) or accepts taps again (wrong).
	/// </summary>
	IEnumerator ActionTouch (bool result) {
		timeTouch = 0.7f;
		_blockScale = this.gameObject.transform.localScale;
		while(timeTouch > 0.35f){
			timeTouch -= Time.deltaTime;
			_blockScale.x -= 0.01f;
			_blockScale.y -= 0.01f;
			this.gameObject.transform.localScale = new Vector2(_blockScale.x, _blockScale.y);
			yield return null;
		}
		while(timeTouch <= 0.35f && timeTouch > 0){
			timeTouch -= Time.deltaTime;
			_blockScale.x += 0.01f;
			_blockScale.y += 0.01f;
			if(timeTouch <= 0){
				_blockScale.x = 1;
				_blockScale.y = 1;
				if(result){
					RecycleNumber();
				}else{
					isActionTouch = false;
				}
			}
			this.gameObject.transform.localScale = new Vector2(_blockScale.x, _blockScale.y);
			yield return null;
		}
	}
	
	IEnumerator WaitToReset () {
		yield return new WaitForSeconds(0.7f);
		ResetBlock();
	}
	
	public void ResetBlock(){
		spr_block.sprite = ResourcesManager.Instance.SP_Block[0];
	}
	#endregion
	
	#region Hide Number
	public void HideNumber(float timeShow){
		// A positive delay waits and then hides. Zero or less first stops every coroutine on this
		// block, including the Appear flashing, so the digits stay blank.
		if(timeShow > 0){
			StartCoroutine(WaitToHide(timeShow));
		}else{
			this.StopAllCoroutines();
			StartCoroutine(WaitToHide(0));
		}
	}
	
	IEnumerator WaitToHide (float timeShow) {
		yield return new WaitForSeconds(timeShow);
		spr_digit_0.sprite = null;
		spr_digit_1.sprite = null;
		// Hiding the digits opens answering: CheckQuest forwards taps only while isReady is true.
		GamePlayController.Instance.isReady = true;
	}
	#endregion
	
	#region Recycle Number
	private void RecycleNumber(){
		// A correctly answered block leaves the board by being deactivated.
		this.gameObject.SetActive(false);
	}
	#endregion
}
