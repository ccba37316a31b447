/*
 * Plays the 1 to 63 pool in random order against a countdown. Each NextQuest restarts timeFlash
 * from GamePlayController's timeShowBlock, and the ActionFlash coroutine, started by PrepareGame,
 * skips to a new number when it runs out. A correct Check removes the number and draws again until
 * the list is empty, then finishes the game.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GameTimedController : MonoBehaviour, GamePlayInterface
{
    List<int> lst_Numbers;
    int quest_number;
    float timeFlash;

    public void PrepareGame()
    {
        lst_Numbers = new List<int>();
        for (int i = 0; i < 63; i++)
        {
            lst_Numbers.Add(i + 1);
            if (i == 62)
            {
                GamePlayController.Instance.isLoaded = true;
            }
        }
        // Set high so the coroutine waits without firing until the first NextQuest loads a real
        // interval.
        timeFlash = 999999;
        StartCoroutine(ActionFlash());
    }

    public void NextQuest()
    {
        ResourcesManager.Instance.PlaySoundNextQuest();
        int element = UnityEngine.Random.Range(0, lst_Numbers.Count);
        quest_number = lst_Numbers[element];
        QuestboardController.Instance.ShowQuestboard(quest_number);
        timeFlash = GamePlayController.Instance.timeShowBlock;
        GamePlayController.Instance.isReady = true;
    }

    public void Hint()
    {
        GenerateNumbers.Instance.ShowHint(quest_number);
    }

    public void Check(int value)
    {
        if (value == quest_number)
        {
            lst_Numbers.Remove(value);
            GenerateNumbers.Instance.ShowResult(true, value);
            if (lst_Numbers.Count > 0)
            {
                NextQuest();
            }
            else
            {
                FinishGame();
            }
        }
        else
        {
            GenerateNumbers.Instance.ShowResult(false, value);
        }
    }

    IEnumerator ActionFlash()
    {
        // Each expiry calls NextQuest, which refills timeFlash, so the loop keeps going while
        // timeShowBlock is positive; the coroutine stops when DestroyGame destroys this component.
        while (timeFlash>0)
        {
            timeFlash -= Time.deltaTime;
            if (timeFlash <= 0f)
            {
                GenerateNumbers.Instance.HideHint();
                // A skipped number is not removed from the list, so it can be drawn again later.
                NextQuest();
            }
            yield return null;
        }
    }

    public void FinishGame()
    {
        GamePlayController.Instance.FinishGame();
    }

    public void HideQuestBoard()
    {
        QuestboardController.Instance.HideQuestboard();
    }

    public void DestroyGame()
    {
        Destroy(this);
    }
}
