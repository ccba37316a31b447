/*
 * Controls the end-of-round layer, which shows either the pause panel or the finish panel with the
 * round's time and the best time as four digit sprites each. FinishGame compares the new score
 * with the stored highscore for the mode and difficulty, and saves and posts the new score when it
 * wins. TouchBegan handles taps on press frames only, routing them to menu, retry, rewarded-ad and
 * resume actions. isRewarded limits the three-hint reward button to one use per finish screen;
 * HideButtonGetHint sets it and FinishGame clears it.
 */
using UnityEngine;

public class LayerFinishGameController : MonoBehaviour
{
    static LayerFinishGameController _instance;
    public GameObject obj_best, btn_3Hint;
    public Collider2D col2_btn_Menu, col2_btn_Retry, col2_btn_Share, col2_btn_3Hint, col2_btn_1Hint, col2_btn_Back;
    public GameObject obj_Finish;
    public SpriteRenderer spr_time_digit_0, spr_time_digit_1, spr_time_digit_2, spr_time_digit_3, spr_best_digit_0, spr_best_digit_1, spr_best_digit_2, spr_best_digit_3;
    public GameObject obj_Pause;

    int time_digit_0, time_digit_1, time_digit_2, time_digit_3, best_digit_0, best_digit_1, best_digit_2, best_digit_3;

    bool isRewarded;

    /// <summary>
    /// Finds the scene object on first use and caches it.
    /// </summary>
    public static LayerFinishGameController Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType<LayerFinishGameController>();
            }
            return _instance;
        }
    }

    private void Update()
    {
        if (Input.GetMouseButton(0))
        {
            Vector2 touchPos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            TouchBegan(touchPos);
        }
    }

    /// <summary>
    /// Lower is better. A stored score below the new one stays best. An equal or lower new score is
    /// saved, flagged as best and posted to its leaderboard. A stored 0 counts as no best yet.
    /// </summary>
    public void FinishGame(int gMode, int gDifficult, int score)
    {
        obj_Pause.SetActive(false);
        obj_Finish.SetActive(true);
        // Each finish screen starts with the three-hint reward available again.
        isRewarded = false;
        btn_3Hint.SetActive(true);
        // Same four-digit split as the best screen: 2047 gives 2, 0, 4, 7, and 10000 or more shows
        // 9999.
        if (score < 10000)
        {
            time_digit_3 = score % 10;
            time_digit_2 = ((score - time_digit_3) / 10) % 10;
            time_digit_1 = ((score - time_digit_3 - time_digit_2 * 10) / 100) % 10;
            time_digit_0 = (score - time_digit_3 - time_digit_2 * 10 - time_digit_1 * 100) / 1000;
        }
        else
        {
            time_digit_0 = 9;
            time_digit_1 = 9;
            time_digit_2 = 9;
            time_digit_3 = 9;
        }
        spr_time_digit_0.sprite = ResourcesManager.Instance.SP_Digit[time_digit_0];
        spr_time_digit_1.sprite = ResourcesManager.Instance.SP_Digit[time_digit_1];
        spr_time_digit_2.sprite = ResourcesManager.Instance.SP_Digit[time_digit_2];
        spr_time_digit_3.sprite = ResourcesManager.Instance.SP_Digit[time_digit_3];

        int tmp_score = GameDatas.Instance.getHighscore(gMode, gDifficult);
        // For example, a stored 120 against a new 150 keeps 120 on screen with the best badge
        // hidden; a new 120 or 100, or any score with nothing stored, takes the else branch.
        if (tmp_score != 0 && tmp_score < score)
        {
            if (tmp_score < 10000)
            {
                best_digit_3 = tmp_score % 10;
                best_digit_2 = ((tmp_score - best_digit_3) / 10) % 10;
                best_digit_1 = ((tmp_score - best_digit_3 - best_digit_2 * 10) / 100) % 10;
                best_digit_0 = (tmp_score - best_digit_3 - best_digit_2 * 10 - best_digit_1 * 100) / 1000;
            }
            else
            {
                best_digit_0 = 9;
                best_digit_1 = 9;
                best_digit_2 = 9;
                best_digit_3 = 9;
            }
            obj_best.SetActive(false);
        }
        else
        {
            best_digit_0 = time_digit_0;
            best_digit_1 = time_digit_1;
            best_digit_2 = time_digit_2;
            best_digit_3 = time_digit_3;
            obj_best.SetActive(true);
            // The new score is saved locally before posting, so it is kept even when PostScoreGP
            // only triggers sign-in.
            GameDatas.Instance.setHighscore(gMode, gDifficult, score);
            GameSocialController.Instance.PostScoreGP(gMode, gDifficult, score);
        }
        spr_best_digit_0.sprite = ResourcesManager.Instance.SP_Digit[best_digit_0];
        spr_best_digit_1.sprite = ResourcesManager.Instance.SP_Digit[best_digit_1];
        spr_best_digit_2.sprite = ResourcesManager.Instance.SP_Digit[best_digit_2];
        spr_best_digit_3.sprite = ResourcesManager.Instance.SP_Digit[best_digit_3];
    }

    public void PauseGame()
    {
        // Pause reuses this layer, swapping which panel is visible.
        obj_Pause.SetActive(true);
        obj_Finish.SetActive(false);
    }

    void TouchBegan(Vector2 touchPos)
    {
        // Update passes every held frame; acting only on GetMouseButtonDown keeps one tap from
        // firing repeatedly.
        if (Input.GetMouseButtonDown(0))
        {
            if (col2_btn_Menu == Physics2D.OverlapPoint(touchPos))
            {
                ResourcesManager.Instance.PlaySoundButton();
                ResourcesManager.Instance.RandomSound();
                GamePlayController.Instance.BackToMenu();
                // Deactivating the layer also stops its Update polling.
                gameObject.SetActive(false);
            }
            if (col2_btn_Retry == Physics2D.OverlapPoint(touchPos))
            {
                AdsController.Instance.HideAdmobBanner();
                ResourcesManager.Instance.PlaySoundButton();
                // Resets the interval that GameTimedController copies into its countdown on each
                // question, before the round restarts.
                GamePlayController.Instance.timeShowBlock = 5f;
                GamePlayController.Instance.RestartGame();
                gameObject.SetActive(false);
            }
            if (col2_btn_Share == Physics2D.OverlapPoint(touchPos))
            {

            }
            // Blocked once isRewarded is set, unlike the one-hint button below, which can be used
            // any number of times.
            if (col2_btn_3Hint == Physics2D.OverlapPoint(touchPos) && !isRewarded)
            {
                ResourcesManager.Instance.PlaySoundButton();
                AdsController.Instance.ShowRewardedAd(2,0,1);
            }
            if (col2_btn_1Hint == Physics2D.OverlapPoint(touchPos))
            {
                ResourcesManager.Instance.PlaySoundButton();
                AdsController.Instance.ShowRewardedAd(1, 0, 1);
            }
            if (col2_btn_Back == Physics2D.OverlapPoint(touchPos))
            {
                ResourcesManager.Instance.PlaySoundButton();
                GamePlayController.Instance.ResumeGame();
            }
        }
    }

    /// <summary>
    /// Marks the three-hint reward as taken and hides its button until the next FinishGame.
    /// </summary>
    public void HideButtonGetHint()
    {
        isRewarded = true;
        btn_3Hint.SetActive(false);
    }
}
