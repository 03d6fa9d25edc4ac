/*
 * Binds the social layer to Google Play Games and adds cached leaderboard pages with names and
 * ranks. Unless a startup callback is already set, Awake installs one that configures and
 * activates the Play Games platform, so Init does this before authenticating. UpdateLeaderboard
 * marks a leaderboard as in progress and starts a coroutine that loads ten scores centred on the
 * player and looks up those users' profiles. It stores the page and the player's own entry, then
 * clears the mark; the coroutine polls the mark and raises the leaderboard-updated callback. Score
 * and rank queries read these cached entries first.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SocialPlatforms;
using GooglePlayGames.BasicApi;

public class SocGPGS : SocBase
{
    private Dictionary<string, Soc.Leaderboard> leaderboards;
    private Dictionary<string, Soc.LeaderboardEntry> playerData;
    /// <summary>
    /// Ids of leaderboards whose load has not answered yet; PerformUpdate waits on them. Remove
    /// drops only one occurrence, so two overlapping updates of one id each wait until both have
    /// answered.
    /// </summary>
    private List<string> leaderboardUpdateInProgress;

    new public void Awake()
    {
        base.Awake();
        leaderboards = new Dictionary<string, Soc.Leaderboard>();
        playerData = new Dictionary<string, Soc.LeaderboardEntry>();
        leaderboardUpdateInProgress = new List<string>();
        // Keeps a startup callback set earlier and otherwise uses the Play Games activation.
        if (callbackOnStartup == null)
            callbackOnStartup = ActivatePlayGames;
    }

    private void ActivatePlayGames()
    {
        PlayGamesClientConfiguration configuration = new PlayGamesClientConfiguration.Builder()
            .Build();

        GooglePlayGames.PlayGamesPlatform.InitializeInstance(configuration);
        // Activate the Google Play Games platform
        GooglePlayGames.PlayGamesPlatform.Activate();
    }

    public override void UpdateLeaderboard(string leaderboardId)
    {
        leaderboardUpdateInProgress.Add(leaderboardId);
        StartCoroutine(PerformUpdate(leaderboardId));
    }

    private IEnumerator PerformUpdate(string leaderboardId)
    {
        GooglePlayGames.PlayGamesPlatform.Instance.LoadScores(leaderboardId, LeaderboardStart.PlayerCentered, 10, LeaderboardCollection.Public, LeaderboardTimeSpan.AllTime, (data) =>
        {
            // An invalid result clears the mark so that the waiting coroutine still ends and the
            // callback still fires.
            if (!data.Valid)
            {
                leaderboardUpdateInProgress.Remove(leaderboardId);
                return;
            }

            // Profiles for every user id on the page are fetched in one request.
            Social.LoadUsers(GetPlayersIds(data).ToArray(), (users) =>
            {
                List<Soc.LeaderboardEntry> entries = new List<Soc.LeaderboardEntry>();
                foreach (IScore score in data.Scores)
                {
                    Soc.LeaderboardEntry playerEntry = new Soc.LeaderboardEntry();
                    playerEntry.userId = score.userID;
                    // FindUser returns null when a profile is missing; the name is then left null.
                    IUserProfile user = FindUser(users, score.userID);
                    playerEntry.name = user != null ? user.userName : null;
                    playerEntry.score = score.value;
                    playerEntry.rank = score.rank;
                    entries.Add(playerEntry);

                    // The local player's row replaces any earlier entry for this leaderboard and
                    // feeds GetPlayerScore and GetPlayerRank.
                    if (score.userID == Social.localUser.id)
                    {
                        if (playerData.ContainsKey(leaderboardId))
                            playerData.Remove(leaderboardId);
                        playerData.Add(leaderboardId, playerEntry);
                    }
                }

                // The new page replaces the previous one.
                if (leaderboards.ContainsKey(leaderboardId))
                    leaderboards.Remove(leaderboardId);

                var leaderboard = new Soc.Leaderboard(entries, data.ApproximateCount);
                leaderboards.Add(leaderboardId, leaderboard);
                leaderboardUpdateInProgress.Remove(leaderboardId);
            });
        });

        // Waits, checking once a second, until the load callbacks have cleared the mark.
        while (leaderboardUpdateInProgress.Contains(leaderboardId))
            yield return new WaitForSeconds(1);
        if (callbackOnLeaderboardUpdated != null) callbackOnLeaderboardUpdated(leaderboardId);
    }

    private List<string> GetPlayersIds(LeaderboardScoreData data)
    {
        List<string> playerIds = new List<string>();
        foreach (IScore score in data.Scores)
        {
            playerIds.Add(score.userID);
        }
        return playerIds;
    }

    private IUserProfile FindUser(IUserProfile[] users, string userId)
    {
        foreach (IUserProfile profile in users)
        {
            if (string.Equals(profile.id, userId))
                return profile;
        }
        return null;
    }


    #region Public
    public override Soc.Leaderboard GetLeaderboard(string leaderboardId)
    {
        if (leaderboards.ContainsKey(leaderboardId))
            return leaderboards[leaderboardId];
        return null;
    }

    public override bool GetPlayerScore(string leaderboardId, ref long score)
    {
        // Prefers the player's entry from the latest leaderboard page, then falls back to the
        // score loaded at startup.
        bool connected = playerData.ContainsKey(leaderboardId);
        if (connected)
        {
            score = playerData[leaderboardId].score;
        }
        return connected || base.GetPlayerScore(leaderboardId, ref score);
    }

    public override bool GetPlayerRank(string leaderboardId, ref int rank)
    {
        // A rank is known only after a leaderboard page containing the player has loaded.
        bool connected = playerData.ContainsKey(leaderboardId);
        if (connected)
        {
            rank = playerData[leaderboardId].rank;
        }
        return connected;
    }

    public override void ShowLeaderboard(string leaderboardId)
    {
        GooglePlayGames.PlayGamesPlatform.Instance.ShowLeaderboardUI(leaderboardId);
    }
    #endregion
}
