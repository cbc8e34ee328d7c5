// Stand-in for the Google Play Games sign-in and leaderboard service behind Unity's Social API:
// signs in locally and keeps each leaderboard's scores in memory.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.SocialPlatforms;

namespace UnityEngine
{
    public static class Social
    {
        public static LocalUser localUser = new LocalUser();
        static Dictionary<string, List<long>> boards = new Dictionary<string, List<long>>();

        public static void ReportScore(long score, string board, Action<bool> callback)
        {
            if (!boards.ContainsKey(board))
                boards[board] = new List<long>();
            boards[board].Add(score);
            callback(true);
        }

        public static void LoadScores(string board, Action<IScore[]> callback) =>
            callback(boards.GetValueOrDefault(board, new List<long>()).Select(s => (IScore)new Score { value = s }).ToArray());

        /// <summary>
        /// Prints each board's scores on one line, where Unity's ShowLeaderboardUI opens the
        /// platform's leaderboard screen.
        /// </summary>
        public static void ShowLeaderboardUI() =>
            Console.WriteLine("Leaderboards: " + string.Join("; ", boards.Select(b => b.Key + " " + string.Join(", ", b.Value))));
    }
}

namespace UnityEngine.SocialPlatforms
{
    public interface IScore
    {
        long value { get; }
    }

    class Score : IScore
    {
        public long value { get; set; }
    }

    public class LocalUser
    {
        public bool authenticated;

        public void Authenticate(Action<bool> callback)
        {
            authenticated = true;
            callback(true);
        }
    }
}
