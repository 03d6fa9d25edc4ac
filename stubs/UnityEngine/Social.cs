// Stand-in for Unity's social API (UnityEngine.Social, UnityEngine.SocialPlatforms) with an in-memory games service.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.SocialPlatforms;

namespace UnityEngine
{
    public static class Social
    {
        private static ISocialPlatform active;

        /// <summary>Defaults to the in-memory service, Local.Service.</summary>
        public static ISocialPlatform Active { get { return active ?? Local.Service; } set { active = value; } }

        public static ILocalUser localUser { get { return Active.localUser; } }
        public static void LoadAchievementDescriptions(Action<IAchievementDescription[]> callback) { Active.LoadAchievementDescriptions(callback); }
        public static void LoadAchievements(Action<IAchievement[]> callback) { Active.LoadAchievements(callback); }
        public static void ReportProgress(string achievementID, double progress, Action<bool> callback) { Active.ReportProgress(achievementID, progress, callback); }
        public static void ReportScore(long score, string board, Action<bool> callback) { Active.ReportScore(score, board, callback); }
        public static ILeaderboard CreateLeaderboard() { return Active.CreateLeaderboard(); }
        public static void LoadUsers(string[] userIDs, Action<IUserProfile[]> callback) { Active.LoadUsers(userIDs, callback); }
        public static void ShowAchievementsUI() { Active.ShowAchievementsUI(); }
        public static void ShowLeaderboardUI() { Active.ShowLeaderboardUI(); }
    }
}

namespace UnityEngine.SocialPlatforms
{
    public interface IUserProfile
    {
        string id { get; }
        string userName { get; }
    }

    public interface ILocalUser : IUserProfile
    {
        bool authenticated { get; }
        void Authenticate(Action<bool> callback);
    }

    public interface IAchievement
    {
        string id { get; }
        bool completed { get; }
    }

    public interface IAchievementDescription
    {
        string id { get; }
        string achievedDescription { get; }
        int points { get; }
    }

    public interface IScore
    {
        string userID { get; }
        long value { get; }
        int rank { get; }
    }

    public interface ILeaderboard
    {
        string id { get; set; }
        IScore localUserScore { get; }
        void SetUserFilter(string[] userIDs);
        void LoadScores(Action<bool> callback);
    }

    public interface ISocialPlatform
    {
        ILocalUser localUser { get; }
        void LoadAchievementDescriptions(Action<IAchievementDescription[]> callback);
        void LoadAchievements(Action<IAchievement[]> callback);
        void ReportProgress(string achievementID, double progress, Action<bool> callback);
        void ReportScore(long score, string board, Action<bool> callback);
        ILeaderboard CreateLeaderboard();
        void LoadUsers(string[] userIDs, Action<IUserProfile[]> callback);
        void ShowAchievementsUI();
        void ShowLeaderboardUI();
    }

    public class UserProfile : IUserProfile
    {
        public string id { get; protected set; }
        public string userName { get; protected set; }
    }

    public class LocalUser : UserProfile, ILocalUser
    {
        private readonly Local service;
        internal LocalUser(Local service) { this.service = service; id = "local-player"; userName = "Player"; }

        public bool authenticated { get; private set; }

        /// <summary>Succeeds unless the host set signInFails.</summary>
        public void Authenticate(Action<bool> callback)
        {
            authenticated = !service.signInFails;
            callback(authenticated);
        }
    }

    public class Achievement : IAchievement
    {
        public string id { get; internal set; }
        public bool completed { get; internal set; }
    }

    public class AchievementDescription : IAchievementDescription
    {
        public string id { get; internal set; }
        public string achievedDescription { get; internal set; }
        public int points { get; internal set; }
    }

    public class Score : IScore
    {
        public string userID { get; internal set; }
        public long value { get; internal set; }
        public int rank { get; internal set; }
    }

    public class Leaderboard : ILeaderboard
    {
        private readonly Local service;
        internal Leaderboard(Local service) { this.service = service; }

        public string id { get; set; }
        public IScore localUserScore { get; private set; }

        /// <summary>Only the local user's score is loaded here, so the filter changes nothing.</summary>
        public void SetUserFilter(string[] userIDs) { }

        public void LoadScores(Action<bool> callback)
        {
            bool loaded = service.ScoresLoad;
            if (loaded)
                localUserScore = service.Ranking(id).FirstOrDefault(s => s.userID == service.localUser.id) ?? new Score { userID = service.localUser.id };
            callback(loaded);
        }
    }

    /// <summary>
    /// The in-memory games service: the host defines achievements (DefineAchievement) and other players' scores
    /// (SetScore; with no user name the player has no profile), and may make sign-in or score queries fail; reports
    /// and the UI shown are recorded.
    /// </summary>
    public class Local : ISocialPlatform
    {
        public static Local Service { get; internal set; } = new Local();

        public bool signInFails;
        public bool scoreQueriesFail;
        public readonly List<string> reports = new List<string>();
        public readonly List<string> shown = new List<string>();
        private readonly LocalUser user;
        private readonly List<AchievementDescription> descriptions = new List<AchievementDescription>();
        private readonly Dictionary<string, bool> completed = new Dictionary<string, bool>();
        private readonly Dictionary<string, string> names = new Dictionary<string, string>();
        private readonly Dictionary<string, Dictionary<string, long>> best = new Dictionary<string, Dictionary<string, long>>();

        public Local()
        {
            user = new LocalUser(this);
            names[user.id] = user.userName;
        }

        public ILocalUser localUser { get { return user; } }

        /// <summary>Score queries answer only a signed-in user, and not while the host makes them fail.</summary>
        internal bool ScoresLoad { get { return user.authenticated && !scoreQueriesFail; } }

        public void DefineAchievement(string id, string description, int points)
        {
            descriptions.Add(new AchievementDescription { id = id, achievedDescription = description, points = points });
            completed[id] = false;
        }

        public bool IsCompleted(string id) { bool done; return completed.TryGetValue(id, out done) && done; }

        public void SetScore(string board, string userID, string userName, long score)
        {
            if (userName != null) names[userID] = userName;
            if (!best.ContainsKey(board)) best[board] = new Dictionary<string, long>();
            long previous;
            if (!best[board].TryGetValue(userID, out previous) || score > previous) best[board][userID] = score;
        }

        /// <summary>Best scores, highest first, ranked from 1.</summary>
        public List<IScore> Ranking(string board)
        {
            if (!best.ContainsKey(board)) return new List<IScore>();
            return best[board].OrderByDescending(kv => kv.Value)
                .Select((kv, i) => (IScore)new Score { userID = kv.Key, value = kv.Value, rank = i + 1 }).ToList();
        }

        public void LoadAchievementDescriptions(Action<IAchievementDescription[]> callback) { callback(descriptions.ToArray()); }

        public void LoadAchievements(Action<IAchievement[]> callback)
        {
            callback(completed.Select(kv => (IAchievement)new Achievement { id = kv.Key, completed = kv.Value }).ToArray());
        }

        /// <summary>Completes a known achievement for a signed-in user.</summary>
        public void ReportProgress(string achievementID, double progress, Action<bool> callback)
        {
            reports.Add("progress " + achievementID);
            bool known = user.authenticated && completed.ContainsKey(achievementID);
            if (known && progress >= 100) completed[achievementID] = true;
            callback(known);
        }

        public void ReportScore(long score, string board, Action<bool> callback)
        {
            reports.Add("score " + board + " " + score);
            if (user.authenticated) SetScore(board, user.id, user.userName, score);
            callback(user.authenticated);
        }

        public ILeaderboard CreateLeaderboard() { return new Leaderboard(this); }

        public void LoadUsers(string[] userIDs, Action<IUserProfile[]> callback)
        {
            callback(userIDs.Where(names.ContainsKey).Select(id => (IUserProfile)new Profile(id, names[id])).ToArray());
        }

        public void ShowAchievementsUI() { Show("achievements: " + string.Join(", ", completed.Where(kv => kv.Value).Select(kv => kv.Key))); }
        public void ShowLeaderboardUI() { Show("leaderboards"); }

        public void Show(string what)
        {
            shown.Add(what);
            Debug.Log("Games service shows " + what);
        }

        private class Profile : UserProfile
        {
            public Profile(string id, string userName) { this.id = id; this.userName = userName; }
        }
    }
}
