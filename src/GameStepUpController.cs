/*
 * Runs the numbers 1 to 63 in ascending order. quest_number starts at 0 so the first NextQuest
 * shows 1, each correct Check moves to the next number, and a correct answer at 63 finishes the
 * game. A wrong answer flags the block and keeps the same question.
 */
using UnityEngine;

public class GameStepUpController : MonoBehaviour, GamePlayInterface
{
    public int quest_number;

    public void PrepareGame()
    {
        quest_number = 0;
        GamePlayController.Instance.isLoaded = true;
    }

    public void NextQuest()
    {
        quest_number++;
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
            GenerateNumbers.Instance.ShowResult(true, value);
            // The test uses the number just answered, so 63 is still asked and answering it ends
            // the game.
            if (quest_number < 63)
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
