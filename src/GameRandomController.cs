/*
 * Runs a quiz over the numbers 1 to 63 in random order. PrepareGame fills the pool. NextQuest
 * draws a number still in it and shows it on the questboard. Check removes a correctly answered
 * number and draws again until the pool is empty, then finishes the game. A wrong answer only
 * flags the tapped block and keeps the same question.
 */
using System.Collections.Generic;
using UnityEngine;

public class GameRandomController : MonoBehaviour, GamePlayInterface
{
    public List<int> lst_Numbers;
    int quest_number;

    public void PrepareGame()
    {
        lst_Numbers = new List<int>();
        for (int i = 0; i < 63; i++)
        {
            lst_Numbers.Add(i + 1);
            // Raises the loaded flag only on the last pass, once all 63 values are in the list.
            if (i == 62)
            {
                GamePlayController.Instance.isLoaded = true;
            }
        }
    }

    public void NextQuest()
    {
        int element = UnityEngine.Random.Range(0,lst_Numbers.Count);
        quest_number = lst_Numbers[element];
        QuestboardController.Instance.ShowQuestboard(quest_number);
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
            lst_Numbers.Remove(quest_number);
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
