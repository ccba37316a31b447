/*
 * Plays the 1 to 63 pool like the random mode, but hides each drawn number inside a sum or
 * difference with a random partner, so the answer must be worked out from the questboard. A
 * correct Check removes the number and draws again until the pool is empty, then finishes the
 * game.
 */
using System.Collections.Generic;
using UnityEngine;

public class GameResultController : MonoBehaviour, GamePlayInterface
{
    List<int> lst_Numbers;
    int quest_number;
    int number_0,number_1;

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
        // Random.Range with ints excludes the upper bound, so the partner is 1 to 99; the loop
        // rejects the answer itself so the second term is never zero.
        number_0 = UnityEngine.Random.Range(1,100);
        while (number_0 == quest_number) 
        {
            number_0 = UnityEngine.Random.Range(1, 100);
        }
        
        // With flag 1 the answer is number_0 minus number_1 (answer 40, number_0 70 gives 30);
        // with flag 0 it is number_0 plus number_1 (number_0 15 gives 25).
        if (number_0 > quest_number)
        {
            number_1 = number_0 - quest_number;
            QuestboardController.Instance.ShowQuestboard(1,number_0,number_1);
        }
        else
        {
            number_1 = quest_number - number_0;
            QuestboardController.Instance.ShowQuestboard(0, number_0, number_1);
        }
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
