/*
 * Wraps Unity's Social API for a leaderboard: static helpers report the sign-in state, post a
 * score to a given board and open the leaderboard view, while the instance's GetScores loads the
 * board named by leaderboardID and logs each score value.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms;

public class PlayGames : MonoBehaviour
{
    public static PlayGames instance;

    public string leaderboardID;

    void Awake()
    {
        if (instance == null)
            instance = this;
    }

    public static bool isUserAuthenticated()
    {
        return Social.localUser.authenticated;
    }

    //Post a score to the leaderboard
    public static void AddScoreToLeaderboard(string leaderboardId, long score)
    {
        Social.ReportScore(score, leaderboardId, (bool success) => { });
    }

    public static void ShowLeaderboardsUI()
    {
        Social.ShowLeaderboardUI();
    }

    //Load the leaderboard's scores
    public void GetScores()
    {
        Social.LoadScores(leaderboardID, (IScore[] scores) =>
        {
            foreach (IScore score in scores)
                Debug.Log("Leaderboard score: " + score.value);
        });
    }
}
