/*
 * Shows an operator sprite on a block, picked by index from the shared math sprite array.
 */
using UnityEngine;

public class BlockMath : MonoBehaviour {
	public SpriteRenderer spr_math;
	public void SetMath(int math){
		spr_math.sprite = ResourcesManager.Instance.SP_Math[math];
	}
}
