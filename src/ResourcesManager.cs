using UnityEngine;

/// <summary>
/// The art and sounds that the scene assigns. SP_Math holds 0 plus and 1 minus; SP_Block 0 plain,
/// 1 shown or right, 2 wrong; SP_SelectButton 0 off and 1 selected.
/// </summary>
public class ResourcesManager : MonoBehaviour {
	private static ResourcesManager _instance;
	public static ResourcesManager Instance {
		get{
			if(_instance == null)
			{
				_instance = FindObjectOfType<ResourcesManager>();
			}
			return _instance;
		}
	}
	
	public Sprite[] SP_Digit;
	public Sprite[] SP_Math;
	public Sprite[] SP_Block;
	public Sprite[] SP_SelectButton;
	
	public AudioSource sound_Button;
	public AudioSource sound_Finish;
	public AudioSource sound_Rewarded;
	public AudioSource sound_NextQuest;
	public AudioSource[] sound_Musics;
	
	public void PlaySoundButton(){
		sound_Button.Play();
	}
	
	public void PlaySoundFinish(){
		sound_Finish.Play();
	}
	
	public void PlaySoundRewarded(){
		sound_Rewarded.Play();
	}
	
	public void PlaySoundNextQuest(){
		sound_NextQuest.Play();
	}
	
	/// <summary>
	/// Plays one of the music tracks, picked at random.
	/// </summary>
	public void RandomSound(){
		sound_Musics[Random.Range(0, sound_Musics.Length)].Play();
	}
}
