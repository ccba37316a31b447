/*
 * Plays the 1 to 63 pool in random order: NextQuest draws a number still in the list and shows it,
 * and a correct Check removes it and draws again until the list is empty, when the game finishes.
 * A wrong answer flags the tapped block and keeps the question; HideQuestBoard leaves the
 * questboard as it is.
 */
using System.Collections.Generic;
using UnityEngine;

public class GameReverseController : MonoBehaviour, GamePlayInterface
{
    List<int> lst_Numbers;
    int quest_number;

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
    }

    public void NextQuest()
    {
        int element = UnityEngine.Random.Range(0, lst_Numbers.Count);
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
            // Removing before the count test is what ends the round: after the 63rd correct answer
            // the list is empty and FinishGame runs instead of another draw.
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

    public void FinishGame()
    {
        GamePlayController.Instance.FinishGame();
    }

    public void HideQuestBoard()
    {
    }

    public void DestroyGame()
    {
        Destroy(this);
    }
}
