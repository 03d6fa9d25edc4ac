/*
 * Wraps Unity's Social API into one startup sequence plus query and report calls for achievements
 * and leaderboards. Init, run as a coroutine, invokes the startup callback and authenticates. Once
 * authenticated, it loads achievement descriptions and states, then the local player's score for
 * each configured leaderboard, polling once a second until every query has answered. The results
 * are cached in dictionaries that the public methods read. Virtual members let subclasses supply
 * leaderboard pages and ranks. Callbacks and leaderboard ids have to be assigned through the
 * setters before Init starts.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SocialPlatforms;

public class SocBase : MonoBehaviour
{
    /// <summary>
    /// Leaderboards whose local scores Init loads. Awake sets it to empty, so it has to be assigned
    /// through LeaderboardsIds after Awake and before Init.
    /// </summary>
    private string[] leaderboardIds;
    private Dictionary<string, ILeaderboard> userScore;
    /// <summary>
    /// Counts score callbacks, successful or not. Init compares it with leaderboardIds.Length to
    /// know that loading is done.
    /// </summary>
    private int scoreQueriesAnswered;
    /// <summary>
    /// Stays null until achievements load. Init and ReportAchievement treat null as not ready.
    /// </summary>
    private Dictionary<string, bool> achievementCompleted;
    private IAchievement[] achievements;
    private List<IAchievementDescription> achievementsDescriptions;

    protected System.Action callbackOnStartup;
    protected System.Action<bool> callbackOnAuthenticated;
    protected System.Action<bool> callbackOnInitialized;
    protected System.Action<string> callbackOnLeaderboardUpdated;

    private bool failedToAuthenticate = false;

    protected void Awake()
    {
        leaderboardIds = new string[] { };
    }

    public IEnumerator Init()
    {
        if (callbackOnStartup != null) callbackOnStartup();
        Authenticate();

        // Polls once a second. A failed authentication ends the wait; a successful one ends it
        // once the achievements callback has created the dictionary.
        while (achievementCompleted == null && !failedToAuthenticate)
            yield return new WaitForSeconds(1);

        if (!failedToAuthenticate)
        {
            LoadPlayerScores();
            // Waits for every score query to answer, failed ones included.
            while (scoreQueriesAnswered != leaderboardIds.Length)
                yield return new WaitForSeconds(1);
        }

        // Passes true only if achievements loaded and every leaderboard query succeeded. For
        // example, with 3 ids and one failed query, userScore holds 2 entries and false is passed.
        // After a failed authentication achievementCompleted is null, so the check stops before it
        // reads the null userScore.
        if (callbackOnInitialized != null) callbackOnInitialized(achievementCompleted != null && userScore.Count == leaderboardIds.Length);
        if (callbackOnLeaderboardUpdated != null && !failedToAuthenticate)
        {
            // Refreshes each leaderboard through the subclass, which reports back through the
            // leaderboard-updated callback.
            foreach (string leaderboardId in leaderboardIds)
                UpdateLeaderboard(leaderboardId);
        }
    }

    #region Authentication

    private void Authenticate()
    {
        Social.localUser.Authenticate((bool success) =>
        {
            Debug.Log(string.Format("Social Platform Authentication: {0}", success ? "SUCCESS" : "FAILURE"));

            if (success)
            {
                if (callbackOnAuthenticated != null) callbackOnAuthenticated(success);

                LoadAchievements();
            }
            else
            {
                failedToAuthenticate = true;
            }
        });
    }

    #endregion


    #region Acievements

    public IAchievement[] Achievements { get { return achievements; } }
    public IAchievementDescription[] AchievementsDescriptions { get { return achievementsDescriptions != null ? achievementsDescriptions.ToArray() : null; } }

    // using: https://docs.unity3d.com/ScriptReference/Social.LoadAchievements.html
    private void LoadAchievements()
    {
        Social.LoadAchievementDescriptions((IAchievementDescription[] incomingDescriptions) =>
        {
            // Descriptions are kept sorted by ascending points.
            achievementsDescriptions = incomingDescriptions.OrderBy(a => a.points).ToList();

            foreach (IAchievementDescription description in achievementsDescriptions)
                Debug.Log(description.points + " : " + description.achievedDescription);
        });

        Social.LoadAchievements((achievements) =>
        {
            Debug.Log(string.Format("Achievements count {0}", achievements.Length));
            // The dictionary is created only in this callback, so its assignment is what tells
            // Init that achievements are ready.
            achievementCompleted = new Dictionary<string, bool>();
            foreach (IAchievement achievement in achievements)
            {
                achievementCompleted.Add(achievement.id, achievement.completed);
            }

            this.achievements = new IAchievement[achievements.Length];
            achievements.CopyTo(this.achievements, 0);
        });
    }
    #endregion

    #region Player Score
    private void LoadPlayerScores()
    {
        // Reset on each call so that the counter and the results match the current leaderboardIds.
        userScore = new Dictionary<string, ILeaderboard>();
        scoreQueriesAnswered = 0;
        foreach (string leaderboardId in leaderboardIds)
        {
            ILeaderboard queryScore = Social.CreateLeaderboard();
            queryScore.id = leaderboardId;
            // Filtering to the local player makes localUserScore the value that GetPlayerScore
            // later reads.
            queryScore.SetUserFilter(new string[] { Social.localUser.id });
            queryScore.LoadScores((bool success) =>
            {
                if (success)
                    userScore.Add(queryScore.id, queryScore);
                scoreQueriesAnswered++;
            });
        }
    }
    #endregion

    #region Public
    public IAchievement GetAchievement(string achievementId)
    {
        // Nothing is found before achievements have loaded.
        if (achievements == null) return null;
        foreach (var achievement in achievements)
        {
            if (string.Equals(achievementId, achievement.id))
                return achievement;
        }
        return null;
    }

    public bool IsAchievementCompleted(string achievementId)
    {
        // Unknown ids, and all ids before achievements have loaded, count as not completed.
        return achievementCompleted != null && achievementCompleted.ContainsKey(achievementId) && achievementCompleted[achievementId];
    }

    public void ReportAchievement(string achievementId)
    {
        if (!IsAuthenticated || achievementCompleted == null) return;
        // Unknown ids are added as not completed so that they can still be reported.
        if (!achievementCompleted.ContainsKey(achievementId)) achievementCompleted.Add(achievementId, false);
        // Completed achievements are skipped. The flag turns true only after the platform
        // confirms, so repeated calls made before that send repeated reports.
        if (!achievementCompleted[achievementId])
        {
            Social.ReportProgress(achievementId, 100.0, (bool success) =>
            {
                Debug.Log(string.Format("Reporting Achievement: {0} ({1})", achievementId, success ? "SUCCESS" : "FAILED"));
                if (success)
                {
                    achievementCompleted[achievementId] = true;
                }
            });
        }
    }

    public void ReportScore(string leaderboardId, long score)
    {
        if (!IsAuthenticated) return;
        long previousScore = 0;
        bool connected = GetPlayerScore(leaderboardId, ref previousScore);
        // Reports only when no earlier score is known or the new one is higher; for example, a
        // previous 500 and a new 450 send nothing. Once the report call answers, with or without
        // success, the leaderboard is refreshed.
        if (!connected || connected && score > previousScore)
        {
            Social.ReportScore(score, leaderboardId, (success) =>
            {
                UpdateLeaderboard(leaderboardId);
            });
        }
    }

    public virtual bool GetPlayerScore(string leaderboardId, ref long score)
    {
        // Reads the score cached at startup. When false is returned, score is left unchanged.
        if (userScore != null && userScore.ContainsKey(leaderboardId))
        {
            score = userScore[leaderboardId].localUserScore.value;
            return true;
        }
        return false;
    }

    /// <summary>
    /// No rank is known at this level; subclasses override this.
    /// </summary>
    public virtual bool GetPlayerRank(string leaderboardId, ref int rank)
    {
        return false;
    }

    public string PlayerName { get { return Social.localUser.userName; } }

    public void ShowAchievements()
    {
        if (IsAuthenticated)
            Social.ShowAchievementsUI();
    }

    public void ShowLeaderboards()
    {
        if (IsAuthenticated)
            Social.ShowLeaderboardUI();
    }

    public bool IsAuthenticated { get { return Social.localUser.authenticated; } }

    public System.Action OnStartup { set { callbackOnStartup = value; } }
    public System.Action<bool> OnAuthenticated { set { callbackOnAuthenticated = value; } }
    public System.Action<bool> OnInitialized { set { callbackOnInitialized = value; } }
    public System.Action<string> OnLeaderboardUpdated { set { callbackOnLeaderboardUpdated = value; } }
    public string[] LeaderboardsIds { set { leaderboardIds = value; } }
    #endregion

    #region Virtual

    public virtual Soc.Leaderboard GetLeaderboard(string leaderboardId)
    {
        return null;
    }

    public virtual void UpdateLeaderboard(string leaderboardId) { }

    public virtual void ShowLeaderboard(string leaderboardId) { }
    #endregion
}
