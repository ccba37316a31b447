/*
 * Connects the game to the platform's social service through Unity's Social API: a lazily created
 * singleton signs the local user in, reports scores and achievement progress, and opens the
 * built-in leaderboard and achievement screens. PostScoreGP, ShowGPLeaderboard and
 * ShowGPAchievement call LoginGP instead when no user is signed in, so the user has to repeat the
 * action after signing in. On the first successful sign-in, LoginGP pushes the 18 stored
 * highscores (6 modes by 3 difficulties) to their leaderboards, and a saved flag stops this from
 * repeating.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms;
using UnityEngine.SocialPlatforms.GameCenter;

public class GameSocialController
{
    /// <summary>
    /// Not a MonoBehaviour, so plain construction in Instance is enough; it is created on first
    /// access.
    /// </summary>
    static GameSocialController _instance = null;

    public static GameSocialController Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new GameSocialController();
            }
            return _instance;
        }
    }

    public void LoginGP()
    {
        if (!Social.localUser.authenticated)
        {
            // Authentication is asynchronous: the highscore upload runs in the callback only after
            // sign-in succeeds, and a failed sign-in leaves the first-connect flag at 0 so the
            // next call tries again.
            Social.localUser.Authenticate((bool success) =>
            {
                if (success)
                {
                    if (GameDatas.Instance.getFirstConnectGP() == 0)
                    {
                        for (int i = 0; i < 6; i++)
                        {
                            for (int j = 0; j < 3; j++)
                            {
                                PostScoreGP(i, j, GameDatas.Instance.getHighscore(i, j));
                                // The flag is set only on the last pair (mode 5, difficulty 2),
                                // after every PostScoreGP call in the loop has been made.
                                if (i == 5 && j == 2)
                                {
                                    GameDatas.Instance.setFirstConnectGP(1);
                                }
                            }
                        }
                    }
                }
            });
        }
        else
        {
            // Same upload as in the callback, for a user who is already signed in.
            if (GameDatas.Instance.getFirstConnectGP() == 0)
            {
                for (int i = 0; i < 6; i++)
                {
                    for (int j = 0; j < 3; j++)
                    {
                        PostScoreGP(i, j, GameDatas.Instance.getHighscore(i, j));
                        if (i == 5 && j == 2)
                        {
                            GameDatas.Instance.setFirstConnectGP(1);
                        }
                    }
                }
            }
        }
    }

    public void PostScoreGP(int gMode, int gDifficult, int score)
    {
        if (Social.localUser.authenticated)
        {
            // The ID is picked by difficulty (0, 1 or 2) and then by mode (0 to 5); mode 9
            // overrides the difficulty choice. For example, mode 3 at difficulty 1 selects the
            // QUARTER_TIMED board.
            string tmpIDleaderboard = string.Empty;
            if (gDifficult == 0)
            {
                switch (gMode)
                {
                    case 0:
                        tmpIDleaderboard = "LEADERBOARD_ID_TIMER_STEPUP";
                        break;
                    case 1:
                        tmpIDleaderboard = "LEADERBOARD_ID_TIMER_RANDOM";
                        break;
                    case 2:
                        tmpIDleaderboard = "LEADERBOARD_ID_TIMER_REVERSE";
                        break;
                    case 3:
                        tmpIDleaderboard = "LEADERBOARD_ID_TIMER_TIMED";
                        break;
                    case 4:
                        tmpIDleaderboard = "LEADERBOARD_ID_TIMER_RESULT";
                        break;
                    case 5:
                        tmpIDleaderboard = "LEADERBOARD_ID_TIMER_ARRAY";
                        break;
                }
            }
            if (gDifficult == 1)
            {
                switch (gMode)
                {
                    case 0:
                        tmpIDleaderboard = "LEADERBOARD_ID_QUARTER_STEPUP";
                        break;
                    case 1:
                        tmpIDleaderboard = "LEADERBOARD_ID_QUARTER_RANDOM";
                        break;
                    case 2:
                        tmpIDleaderboard = "LEADERBOARD_ID_QUARTER_REVERSE";
                        break;
                    case 3:
                        tmpIDleaderboard = "LEADERBOARD_ID_QUARTER_TIMED";
                        break;
                    case 4:
                        tmpIDleaderboard = "LEADERBOARD_ID_QUARTER_RESULT";
                        break;
                    case 5:
                        tmpIDleaderboard = "LEADERBOARD_ID_QUARTER_ARRAY";
                        break;
                }
            }
            if (gDifficult == 2)
            {
                switch (gMode)
                {
                    case 0:
                        tmpIDleaderboard = "LEADERBOARD_ID_APPEAR_STEPUP";
                        break;
                    case 1:
                        tmpIDleaderboard = "LEADERBOARD_ID_APPEAR_RANDOM";
                        break;
                    case 2:
                        tmpIDleaderboard = "LEADERBOARD_ID_APPEAR_REVERSE";
                        break;
                    case 3:
                        tmpIDleaderboard = "LEADERBOARD_ID_APPEAR_TIMED";
                        break;
                    case 4:
                        tmpIDleaderboard = "LEADERBOARD_ID_APPEAR_RESULT";
                        break;
                    case 5:
                        tmpIDleaderboard = "LEADERBOARD_ID_APPEAR_ARRAY";
                        break;
                }
            }
            if (gMode == 9)
            {
                tmpIDleaderboard = "LEADERBOARD_ID_RANDOM_ENDLESS";
            }
            // The result callback is empty, so a failed report is neither retried nor noticed.
            Social.ReportScore(score, tmpIDleaderboard, (bool success) =>
            {
            });
        }
        else
        {
            // This score is not kept for a later report; the call only starts sign-in.
            LoginGP();
        }
    }

    public void ShowGPLeaderboard()
    {
        // Opening the leaderboard UI needs a signed-in user; otherwise only sign-in starts.
        if (Social.localUser.authenticated)
        {
            Social.ShowLeaderboardUI();
        }
        else
        {
            LoginGP();
        }
    }

    /// <summary>
    /// Type 0 reports the ROOKIE achievement fully complete. Type 1 picks a tier by score and
    /// reports score as a percent of that tier's top: 1 to 5 BEGINNER, 6 to 10 APPRENTICE, 11 to 20
    /// PRO, 21 to 50 MASTER. For example, a score of 8 gives APPRENTICE at 8 * 100 / 10 = 80.
    /// </summary>
    public void UnlockGPAchievement(int type, int score)
    {
        string tmpIDachievement = string.Empty;
        float tmpProgress = 0f;
        switch (type)
        {
            case 0:
                tmpIDachievement = "ACHIEVEMENT_ID_ROOKIE";
                tmpProgress = 100;
                break;
            case 1:
                if (score > 0 && score <= 5)
                {
                    tmpIDachievement = "ACHIEVEMENT_ID_BEGINNER";
                    tmpProgress = (float)score * 100 / 5;
                    break;
                }
                else if (score > 5 && score <= 10)
                {
                    tmpIDachievement = "ACHIEVEMENT_ID_APPRENTICE";
                    tmpProgress = (float)score * 100 / 10;
                    break;
                }
                else if (score > 10 && score <= 20)
                {
                    tmpIDachievement = "ACHIEVEMENT_ID_PRO";
                    tmpProgress = (float)score * 100 / 20;
                    break;
                }
                else if (score > 20 && score <= 50)
                {
                    tmpIDachievement = "ACHIEVEMENT_ID_MASTER";
                    tmpProgress = (float)score * 100 / 50;
                    break;
                }
                
                // A score of 0 or below, or above 50, matches no tier and leaves the ID unset with
                // progress 0.
                break;
        }
        Social.ReportProgress (tmpIDachievement, tmpProgress, (bool success) => {
        });
    }

    public void ShowGPAchievement()
    {
        // Opening the achievements UI needs a signed-in user; otherwise only sign-in starts.
        if (Social.localUser.authenticated)
        {
            Social.ShowAchievementsUI();
        }
        else
        {
            LoginGP();
        }
    }
}
