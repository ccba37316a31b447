/*
 * Drives the best-scores screen. Six mode buttons pick a mode, and ShowLayer reads the stored
 * highscore for that mode at each of the three difficulties and draws each one as four digit
 * sprites. Update polls the mouse, and TouchBegan acts only on the frame the button goes down,
 * switching modes, opening the leaderboard or returning to the select layer. gMode holds the
 * selected mode index (0 to 5), which also indexes spr_btn_Mode and the highscore store.
 */
using UnityEngine;

public class LayerBestController : MonoBehaviour
{
    /// <summary>
    /// Holds six button renderers, one per mode, in the same order as the gMode values 0 to 5 used
    /// in TouchBegan.
    /// </summary>
    public SpriteRenderer[] spr_btn_Mode;
    public Collider2D col2_btn_StepUp, col2_btn_Random, col2_btn_Reverse, col2_btn_Timed, col2_btn_Result, col2_btn_Array, col2_btn_Leaderboard, col2_btn_Back;
    public SpriteRenderer spr_normal_digit_0, spr_normal_digit_1, spr_normal_digit_2, spr_normal_digit_3;
    public SpriteRenderer spr_quarter_digit_0, spr_quarter_digit_1, spr_quarter_digit_2, spr_quarter_digit_3;
    public SpriteRenderer spr_appear_digit_0, spr_appear_digit_1, spr_appear_digit_2, spr_appear_digit_3;

    public int gMode;
    public int normal_score;
    public int quarter_score;
    public int appear_score;
    
    int normal_digit_0, normal_digit_1, normal_digit_2, normal_digit_3;
    int quarter_digit_0, quarter_digit_1, quarter_digit_2, quarter_digit_3;
    int appear_digit_0, appear_digit_1, appear_digit_2, appear_digit_3;

    private void Update()
    {
        // GetMouseButton is true on every held frame; TouchBegan narrows this to the press frame
        // so one tap acts once.
        if (Input.GetMouseButton(0))
        {
            Vector2 touchPos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            TouchBegan(touchPos);
        }
    }

    public void ResetLayer()
    {
        // Leaves the selected mode's button untouched and sets every other mode button to the
        // unselected sprite, index 0 of SP_SelectButton.
        for (int i = 0; i < 6; i++)
        {
            if(gMode != i)
            spr_btn_Mode[i].sprite = ResourcesManager.Instance.SP_SelectButton[0];
        }
    }

    public void ShowLayer()
    {
        ResourcesManager.Instance.PlaySoundButton();
        spr_btn_Mode[gMode].sprite = ResourcesManager.Instance.SP_SelectButton[1];
        // Difficulties 0, 1 and 2 feed the normal, quarter and appear rows.
        normal_score = GameDatas.Instance.getHighscore(gMode,0);
        // Splits the score into thousands, hundreds, tens and units for SP_Digit, which must hold
        // ten sprites for 0 to 9. For 1234: units 4, tens 1230 / 10 % 10 = 3, hundreds 1200 / 100
        // % 10 = 2, thousands 1000 / 1000 = 1. Scores of 10000 or more show as 9999.
        if (normal_score < 10000)
        {
            normal_digit_3 = normal_score % 10;
            normal_digit_2 = ((normal_score - normal_digit_3) / 10) % 10;
            normal_digit_1 = ((normal_score - normal_digit_3 - normal_digit_2 * 10) / 100) % 10;
            normal_digit_0 = (normal_score - normal_digit_3 - normal_digit_2 * 10 - normal_digit_1 * 100) / 1000;
        }
        else
        {
            normal_digit_0 = 9;
            normal_digit_1 = 9;
            normal_digit_2 = 9;
            normal_digit_3 = 9;
        }
        spr_normal_digit_0.sprite = ResourcesManager.Instance.SP_Digit[normal_digit_0];
        spr_normal_digit_1.sprite = ResourcesManager.Instance.SP_Digit[normal_digit_1];
        spr_normal_digit_2.sprite = ResourcesManager.Instance.SP_Digit[normal_digit_2];
        spr_normal_digit_3.sprite = ResourcesManager.Instance.SP_Digit[normal_digit_3];

        quarter_score = GameDatas.Instance.getHighscore(gMode, 1);
        if (quarter_score < 10000)
        {
            quarter_digit_3 = quarter_score % 10;
            quarter_digit_2 = ((quarter_score - quarter_digit_3) / 10) % 10;
            quarter_digit_1 = ((quarter_score - quarter_digit_3 - quarter_digit_2 * 10) / 100) % 10;
            quarter_digit_0 = (quarter_score - quarter_digit_3 - quarter_digit_2 * 10 - quarter_digit_1 * 100) / 1000;
        }
        else
        {
            quarter_digit_0 = 9;
            quarter_digit_1 = 9;
            quarter_digit_2 = 9;
            quarter_digit_3 = 9;
        }
        spr_quarter_digit_0.sprite = ResourcesManager.Instance.SP_Digit[quarter_digit_0];
        spr_quarter_digit_1.sprite = ResourcesManager.Instance.SP_Digit[quarter_digit_1];
        spr_quarter_digit_2.sprite = ResourcesManager.Instance.SP_Digit[quarter_digit_2];
        spr_quarter_digit_3.sprite = ResourcesManager.Instance.SP_Digit[quarter_digit_3];

        appear_score = GameDatas.Instance.getHighscore(gMode, 2);
        if (appear_score < 10000)
        {
            appear_digit_3 = appear_score % 10;
            appear_digit_2 = ((appear_score - appear_digit_3) / 10) % 10;
            appear_digit_1 = ((appear_score - appear_digit_3 - appear_digit_2 * 10) / 100) % 10;
            appear_digit_0 = (appear_score - appear_digit_3 - appear_digit_2 * 10 - appear_digit_1 * 100) / 1000;
        }
        else
        {
            appear_digit_0 = 9;
            appear_digit_1 = 9;
            appear_digit_2 = 9;
            appear_digit_3 = 9;
        }
        spr_appear_digit_0.sprite = ResourcesManager.Instance.SP_Digit[appear_digit_0];
        spr_appear_digit_1.sprite = ResourcesManager.Instance.SP_Digit[appear_digit_1];
        spr_appear_digit_2.sprite = ResourcesManager.Instance.SP_Digit[appear_digit_2];
        spr_appear_digit_3.sprite = ResourcesManager.Instance.SP_Digit[appear_digit_3];
    }

    void TouchBegan(Vector2 touchPos)
    {
        if (Input.GetMouseButtonDown(0))
        {
            // The current button is reset here and the selected sprite is set again after the mode
            // checks, so the highlight ends on whichever mode is selected once the tap is handled.
            spr_btn_Mode[gMode].sprite = ResourcesManager.Instance.SP_SelectButton[0];
            // Tapping the already selected mode is ignored, so ShowLayer and its sound run only on
            // a real change. OverlapPoint returns one collider, so at most one mode check matches.
            if (col2_btn_StepUp == Physics2D.OverlapPoint(touchPos) && gMode != 0)
            {
                gMode = 0;
                ShowLayer();
            }
            if (col2_btn_Random == Physics2D.OverlapPoint(touchPos) && gMode != 1)
            {
                gMode = 1;
                ShowLayer();
            }
            if (col2_btn_Reverse == Physics2D.OverlapPoint(touchPos) && gMode != 2)
            {
                gMode = 2;
                ShowLayer();
            }
            if (col2_btn_Timed == Physics2D.OverlapPoint(touchPos) && gMode != 3)
            {
                gMode = 3;
                ShowLayer();
            }
            if (col2_btn_Result == Physics2D.OverlapPoint(touchPos) && gMode != 4)
            {
                gMode = 4;
                ShowLayer();
            }
            if (col2_btn_Array == Physics2D.OverlapPoint(touchPos) && gMode != 5)
            {
                gMode = 5;
                ShowLayer();
            }
            spr_btn_Mode[gMode].sprite = ResourcesManager.Instance.SP_SelectButton[1];

            // The leaderboard and back buttons are checked after the mode buttons, so a tap on
            // them leaves the selected mode as it was.
            if (col2_btn_Leaderboard == Physics2D.OverlapPoint(touchPos))
            {
                ShowLeaderboard();
            }
            if (col2_btn_Back == Physics2D.OverlapPoint(touchPos))
            {
                BackToSelect();
            }
        }
    }

    void ShowLeaderboard()
    {
        ResourcesManager.Instance.PlaySoundButton();
        GameSocialController.Instance.ShowGPLeaderboard();
    }

    void BackToSelect()
    {
        ResourcesManager.Instance.PlaySoundButton();
        // The select layer is reset and shown first; deactivating this object afterwards also
        // stops its Update polling.
        LayerSelectController.Instance.ResetLayer();
        LayerSelectController.Instance.ShowLayer();
        gameObject.SetActive(false);
    }
}
