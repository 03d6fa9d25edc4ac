// Stand-in for the Google Play Games plugin (GooglePlayGames, GooglePlayGames.BasicApi), on top of the in-memory
// games service of the Unity stand-in (UnityEngine.SocialPlatforms.Local.Service).
using System;
using System.Collections.Generic;
using System.Linq;
using GooglePlayGames.BasicApi;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames
{
    public class PlayGamesPlatform : ISocialPlatform
    {
        private readonly Local service;
        private PlayGamesPlatform(Local service) { this.service = service; }

        public static PlayGamesPlatform Instance { get; internal set; }

        public static void InitializeInstance(PlayGamesClientConfiguration configuration) { Instance = new PlayGamesPlatform(Local.Service); }

        /// <summary>Makes this platform the one behind UnityEngine.Social.</summary>
        public static PlayGamesPlatform Activate()
        {
            if (Instance == null) InitializeInstance(new PlayGamesClientConfiguration.Builder().Build());
            Social.Active = Instance;
            return Instance;
        }

        public ILocalUser localUser { get { return service.localUser; } }
        public void LoadAchievementDescriptions(Action<IAchievementDescription[]> callback) { service.LoadAchievementDescriptions(callback); }
        public void LoadAchievements(Action<IAchievement[]> callback) { service.LoadAchievements(callback); }
        public void ReportProgress(string achievementID, double progress, Action<bool> callback) { service.ReportProgress(achievementID, progress, callback); }
        public void ReportScore(long score, string board, Action<bool> callback) { service.ReportScore(score, board, callback); }
        public ILeaderboard CreateLeaderboard() { return service.CreateLeaderboard(); }
        public void LoadUsers(string[] userIDs, Action<IUserProfile[]> callback) { service.LoadUsers(userIDs, callback); }
        public void ShowAchievementsUI() { service.ShowAchievementsUI(); }
        public void ShowLeaderboardUI() { service.ShowLeaderboardUI(); }
        public void ShowLeaderboardUI(string leaderboardId) { service.Show("leaderboard " + leaderboardId); }

        /// <summary>A page of up to rowCount scores ranked by best score, centred on the player when asked; invalid when signed out or queries fail.</summary>
        public void LoadScores(string leaderboardId, LeaderboardStart start, int rowCount, LeaderboardCollection collection,
            LeaderboardTimeSpan timeSpan, Action<LeaderboardScoreData> callback)
        {
            if (!service.ScoresLoad)
            {
                callback(new LeaderboardScoreData(false, new IScore[0], 0));
                return;
            }
            List<IScore> ranking = service.Ranking(leaderboardId);
            int player = ranking.FindIndex(s => s.userID == service.localUser.id);
            int first = start == LeaderboardStart.PlayerCentered && player >= 0 ? Math.Max(0, Math.Min(player - rowCount / 2, ranking.Count - rowCount)) : 0;
            callback(new LeaderboardScoreData(true, ranking.Skip(first).Take(rowCount).ToArray(), (ulong)ranking.Count));
        }
    }
}

namespace GooglePlayGames.BasicApi
{
    public enum LeaderboardStart { TopScores, PlayerCentered }
    public enum LeaderboardCollection { Public }
    public enum LeaderboardTimeSpan { AllTime }

    public class PlayGamesClientConfiguration
    {
        public class Builder
        {
            public PlayGamesClientConfiguration Build() { return new PlayGamesClientConfiguration(); }
        }
    }

    public class LeaderboardScoreData
    {
        internal LeaderboardScoreData(bool valid, IScore[] scores, ulong approximateCount)
        {
            Valid = valid;
            Scores = scores;
            ApproximateCount = approximateCount;
        }

        public bool Valid { get; private set; }
        public IScore[] Scores { get; private set; }
        public ulong ApproximateCount { get; private set; }
    }
}
