/*
 * Runs the mode and difficulty selection menu. Each frame a held mouse button is turned into a
 * world point and passed to TouchBegan, which on the press frame hit-tests it against the button
 * colliders, updates gMode and gDifficult, their highlighted sprites and label text, and shows or
 * hides the get-time button. Pressing play hands the chosen mode, difficulty and time bonus flag
 * to GamePlayController and swaps the menu scene for the play scene. isActive is set by ShowLayer
 * and cleared by HideLayer, and it gates both touch handling and the Escape interstitial.
 */
using UnityEngine;
using System.Collections;
using AppBrainSdk;

public class LayerSelectController : MonoBehaviour
{
    /// <summary>
    /// Filled lazily by Instance from the first LayerSelectController found in the scene.
    /// </summary>
    private static LayerSelectController _instance;
    public GameObject scene_GameMenu, scene_Play, obj_BoardDifficult, btn_Play, btn_GetTime;
    public SpriteRenderer[] spr_btn_Mode, spr_btn_Difficult;
    public Collider2D col2_btn_StepUp, col2_btn_Random, col2_btn_Reverse, col2_btn_Timed, col2_btn_Result, col2_btn_Array, col2_btn_Ninjutsu, col2_btn_Normal, col2_btn_Quarter, col2_btn_Appear, col2_btn_Play, col2_btn_GetTime;
    public GUIText gui_textMode, gui_textDifficult;
    /// <summary>
    /// gMode indexes spr_btn_Mode and is cast to GamePlayController.GMode, and gDifficult indexes
    /// spr_btn_Difficult and is cast to GDifficult, so each must stay within both its array length
    /// and its enum range.
    /// </summary>
    public int gMode, gDifficult;
    /// <summary>
    /// isTimePlus is true once a time bonus has been granted, and while it is set the get-time
    /// button is kept hidden.
    /// </summary>
    public bool isActive, isTimePlus;
    Vector2 scale_btn_Play;
    float timeScalePlay;

    public static LayerSelectController Instance
    {
        get
        {
            // The scene is searched only while nothing is cached, so the lookup cost is paid on
            // the first access.
            if (_instance == null)
                _instance = GameObject.FindObjectOfType<LayerSelectController>();

            return _instance;
        }
    }

    void Start()
    {
        ShowLayer();
        StartCoroutine(ButtonPlayScale());
        AppBrain.Init();
    }

	void Update ()
    {
        if (Input.GetMouseButton(0))
        {
            // ScreenToWorldPoint returns a Vector3, and the implicit conversion to Vector2 drops z
            // so the point can be used with Physics2D.
            Vector2 touchPos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            // This runs on every frame the button is held, but TouchBegan acts only on the frame
            // the press begins.
            TouchBegan(touchPos);
        }

        if (Input.GetKeyUp(KeyCode.Escape) && isActive)
        {
            AppBrain.GetAds().ShowInterstitial(true);
        }
	}

    public void ResetLayer()
    {
        btn_Play.SetActive(true);
        obj_BoardDifficult.SetActive(true);
        // Sprite index 0 is the unselected image and index 1 the selected one, as ShowLayer and
        // TouchBegan use them.
        for (int i = 0; i < 7; i++)
        {
            spr_btn_Mode[i].sprite = ResourcesManager.Instance.SP_SelectButton[0];
        }
    }

    public void ShowLayer()
    {
        isActive = true;
        spr_btn_Mode[gMode].sprite = ResourcesManager.Instance.SP_SelectButton[1];
        spr_btn_Difficult[gDifficult].sprite = ResourcesManager.Instance.SP_SelectButton[1];
        // The get-time button appears for modes 3, 5 and 6 or difficulty 2, unless a bonus is
        // already held; TouchBegan applies the same rule.
        if (gMode == 3 || gMode == 5 || gMode == 6 || gDifficult == 2)
        {
            if (!isTimePlus)
            {
                btn_GetTime.SetActive(true);
            }
        }
        else
        {
            btn_GetTime.SetActive(false);
        }
    }

    public void HideLayer()
    {
        isActive = false;
        obj_BoardDifficult.SetActive(false);
        btn_Play.SetActive(false);
        btn_GetTime.SetActive(false);
    }

    IEnumerator ButtonPlayScale()
    {
        // The scale is read once per cycle. Over the first 1.5 seconds (timeScalePlay falling from
        // 3 to 1.5) it shrinks by 0.0025 per frame, then grows by the same step until the timer
        // reaches 0. The step is per frame, so at 60 fps the button shrinks by about 0.225 and
        // grows back.
        scale_btn_Play = btn_Play.transform.localScale;
        timeScalePlay = 3;
        while(timeScalePlay > 1.5f)
        {
            timeScalePlay -= Time.deltaTime;
            scale_btn_Play.x -= 0.0025f;
            scale_btn_Play.y -= 0.0025f;
            btn_Play.transform.localScale = new Vector2(scale_btn_Play.x, scale_btn_Play.y);
            yield return null;
        }

        while (timeScalePlay > 0 && timeScalePlay <= 1.5f)
        {
            timeScalePlay -= Time.deltaTime;
            scale_btn_Play.x += 0.0025f;
            scale_btn_Play.y += 0.0025f;
            btn_Play.transform.localScale = new Vector2(scale_btn_Play.x, scale_btn_Play.y);
            // At 0 the scale snaps to 1.2 and a fresh coroutine restarts the cycle. This one then
            // ends, because the loop condition fails after the yield.
            if (timeScalePlay <=0)
            {
                btn_Play.transform.localScale = new Vector2(1.2f, 1.2f);
                StartCoroutine(ButtonPlayScale());
            }
            yield return null;
        }
    }

    void TouchBegan(Vector2 touchPos)
    {
        if (Input.GetMouseButtonDown(0) && isActive)
        {
            // The current mode is unhighlighted before the hit tests and rehighlighted afterwards,
            // so a press that hits no mode button leaves the same mode highlighted.
            spr_btn_Mode[gMode].sprite = ResourcesManager.Instance.SP_SelectButton[0];

            // OverlapPoint returns the collider at the point, or null, and each button test
            // repeats the query against its own collider.
            if (col2_btn_StepUp == Physics2D.OverlapPoint(touchPos))
            {
                gMode = 0;
                UpdateTextMode();
                ResourcesManager.Instance.PlaySoundButton();
            }

            if (col2_btn_Random == Physics2D.OverlapPoint(touchPos))
            {
                gMode = 1;
                UpdateTextMode();
                ResourcesManager.Instance.PlaySoundButton();
            }

            if (col2_btn_Reverse == Physics2D.OverlapPoint(touchPos))
            {
                gMode = 2;
                UpdateTextMode();
                ResourcesManager.Instance.PlaySoundButton();
            }

            if (col2_btn_Timed == Physics2D.OverlapPoint(touchPos))
            {
                gMode = 3;
                UpdateTextMode();
                ResourcesManager.Instance.PlaySoundButton();
            }

            if (col2_btn_Result == Physics2D.OverlapPoint(touchPos))
            {
                gMode = 4;
                UpdateTextMode();
                ResourcesManager.Instance.PlaySoundButton();
            }

            if (col2_btn_Array == Physics2D.OverlapPoint(touchPos))
            {
                gMode = 5;
                UpdateTextMode();
                ResourcesManager.Instance.PlaySoundButton();
            }

            spr_btn_Mode[gMode].sprite = ResourcesManager.Instance.SP_SelectButton[1];
            spr_btn_Difficult[gDifficult].sprite = ResourcesManager.Instance.SP_SelectButton[0];

            if (col2_btn_Normal == Physics2D.OverlapPoint(touchPos))
            {
                gDifficult = 0;
                UpdateTextDifficult();
                ResourcesManager.Instance.PlaySoundButton();
            }

            if (col2_btn_Quarter == Physics2D.OverlapPoint(touchPos))
            {
                gDifficult = 1;
                UpdateTextDifficult();
                ResourcesManager.Instance.PlaySoundButton();
            }

            if (col2_btn_Appear == Physics2D.OverlapPoint(touchPos))
            {
                gDifficult = 2;
                UpdateTextDifficult();
                ResourcesManager.Instance.PlaySoundButton();
            }

            spr_btn_Difficult[gDifficult].sprite = ResourcesManager.Instance.SP_SelectButton[1];

            // Visibility is recomputed here because the press may have changed the mode or the
            // difficulty.
            if (gMode == 3 || gMode == 5 || gMode == 6 || gDifficult == 2)
            {
                if(!isTimePlus)
                {
                    btn_GetTime.SetActive(true);
                }                
            }
            else
            {
                btn_GetTime.SetActive(false);
            }

            if(col2_btn_Play == Physics2D.OverlapPoint(touchPos))
            {
                ResourcesManager.Instance.PlaySoundButton();
                PlayGame();
            }

            if (col2_btn_GetTime == Physics2D.OverlapPoint(touchPos))
            {
                ResourcesManager.Instance.PlaySoundButton();
                // The bonus is recorded in this class only when HideButtonGetTime is called.
                AdsController.Instance.ShowRewardedAd(1, 1, 0);
            }

        }
    }
    public void HideButtonGetTime()
    {
        // While this flag is set, ShowLayer and TouchBegan both skip reactivating the button.
        isTimePlus = true;
        btn_GetTime.SetActive(false);
    }

    void UpdateTextMode()
    {
        // Values without a case leave the label unchanged.
        switch (gMode)
        {
            case 0:
                gui_textMode.text = "Mode: Step Up";
                break;
            case 1:
                gui_textMode.text = "Mode: Random";
                break;
            case 2:
                gui_textMode.text = "Mode: Reverse";
                break;
            case 3:
                gui_textMode.text = "Mode: Timed";
                break;
            case 4:
                gui_textMode.text = "Mode: Result";
                break;
            case 5:
                gui_textMode.text = "Mode: Array";
                break;
        }
    }

    void UpdateTextDifficult()
    {
        switch (gDifficult)
        {
            case 0:
                gui_textDifficult.text = "Difficult: Normal";
                break;
            case 1:
                gui_textDifficult.text = "Difficult: Quarter";
                break;
            case 2:
                gui_textDifficult.text = "Difficult: Appear";
                break;
        }
    }

    void PlayGame()
    {
        AdsController.Instance.HideAdmobBanner();
        scene_Play.SetActive(true);
        // The settings are copied before StartGame so the new game starts with them.
        GamePlayController.Instance.game_mode = (GamePlayController.GMode)gMode;
        GamePlayController.Instance.game_difficult = (GamePlayController.GDifficult)gDifficult;
        GamePlayController.Instance.isTimePlus = isTimePlus;
        // The flag is cleared after being handed over, so a bonus applies to one game and the
        // get-time button can appear again on the next visit to the menu.
        isTimePlus = false;
        GamePlayController.Instance.StartGame();
        scene_GameMenu.SetActive(false);
    }
}
