// Stand-in for the Play Games plug-in (GooglePlayGames): signs a local player in, keeps the best
// reported score and the reported achievements, and its screens print them.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames
{
    public class PlayGamesPlatform : ISocialPlatform
    {
        private readonly List<string> achievements = new List<string>();
        private bool authenticated;
        private long bestScore;

        /// <summary>
        /// The host sets a new platform at each start, so a start is signed out.
        /// </summary>
        public static PlayGamesPlatform Instance { get; set; } = new PlayGamesPlatform();

        public static PlayGamesPlatform Activate()
        {
            Social.Active = Instance;
            return Instance;
        }

        public void Authenticate(Action<bool> callback)
        {
            if (!authenticated)
                Console.WriteLine("play games: local player signed in");
            authenticated = true;
            callback(true);
        }

        public bool IsAuthenticated()
        {
            return authenticated;
        }

        public void ReportScore(long score, string board, Action<bool> callback)
        {
            if (authenticated)
            {
                bestScore = Math.Max(bestScore, score);
                Console.WriteLine("play games: score " + score + " reported to " + board);
            }
            callback(authenticated);
        }

        public void ReportProgress(string achievementID, double progress, Action<bool> callback)
        {
            if (authenticated && !achievements.Contains(achievementID))
            {
                achievements.Add(achievementID);
                Console.WriteLine("play games: achievement " + achievementID + " unlocked");
            }
            callback(authenticated);
        }

        public void ShowLeaderboardUI()
        {
            Console.WriteLine("play games: leaderboard shows best score " + bestScore);
        }

        public void ShowAchievementsUI()
        {
            Console.WriteLine("play games: achievements shown: " + (achievements.Count == 0 ? "none" : string.Join(", ", achievements)));
        }
    }
}
