using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SocialPlatforms;

/// <summary>
/// This class serves as access point to social operations
/// </summary>
public class Soc : MonoBehaviour
{
	// Achievement IDs
	public const string AchievementRocketLaunch = "ACHIEVEMENT_ROCKET_LAUNCH_ID";
	public const string AchievementSelfDestrucion = "ACHIEVEMENT_SELF_DESTRUCTION_ID";
	public const string AchievementReach10kFt = "ACHIEVEMENT_REACH_10_KFT_ID";
	public const string AchievementReach25kFt = "ACHIEVEMENT_REACH_25_KFT_ID";
	public const string AchievementReach50kFt = "ACHIEVEMENT_REACH_50_KFT_ID";
	public const string AchievementReach100kFt = "ACHIEVEMENT_REACH_100_KFT_ID";
	public const string AchievementReach150kFt = "ACHIEVEMENT_REACH_150_KFT_ID";
	public const string AchievementMoonLanding = "ACHIEVEMENT_MOON_LANDING_ID";
	public const string AchievementCollect10Coins = "ACHIEVEMENT_COLLECT_10_COINS_ID";
	public const string AchievementCollect25Coins = "ACHIEVEMENT_COLLECT_25_COINS_ID";
	public const string AchievementCollect50Coins = "ACHIEVEMENT_COLLECT_50_COINS_ID";
	public const string AchievementCollect100Coins = "ACHIEVEMENT_COLLECT_100_COINS_ID";
	public const string AchievementShoot10Enemies = "ACHIEVEMENT_SHOOT_10_ENEMIES_ID";
	public const string AchievementShoot20Enemies = "ACHIEVEMENT_SHOOT_20_ENEMIES_ID";
	public const string AchievementShoot30Enemies = "ACHIEVEMENT_SHOOT_30_ENEMIES_ID";
	public const string AchievementShoot40Enemies = "ACHIEVEMENT_SHOOT_40_ENEMIES_ID";
	public const string AchievementShoot50Enemies = "ACHIEVEMENT_SHOOT_50_ENEMIES_ID";
	public const string AchievementComboChampion = "ACHIEVEMENT_COMBO_CHAMPION_ID";
	public const string AchievementDeterminedScientist = "ACHIEVEMENT_DETERMINED_SCIENTIST_ID";
	public const string AchievementSurvivalBronze = "ACHIEVEMENT_SURVIVAL_BRONZE_ID";
	public const string AchievementSurvivalSilver = "ACHIEVEMENT_SURVIVAL_SILVER_ID";
	public const string AchievementSurvivalGold = "ACHIEVEMENT_SURVIVAL_GOLD_ID";

	// Leaderboard IDs
	public const string LeaderboardSurvival = "LEADERBOARD_SURVIVAL_ID";

	// Actual implementation
	SocBase social;
	string[] leaderboards;

	// Callbacks
	private System.Action callbackOnStartup = null;
	private System.Action<bool> callbackOnAuthenticated = null;
	private System.Action<bool> callbackOnInitialized = null;
	private System.Action<string> callbackOnLeaderboardUpdated = null;

	public void Init()
	{
		if (social == null)
		{
#if UNITY_IPHONE
			social = gameObject.AddComponent<SocGameCenter>();
#else
			social = gameObject.AddComponent<SocGPGS>();
#endif
		}

		if (leaderboards != null) social.LeaderboardsIds = leaderboards;
		if (callbackOnStartup != null) social.OnStartup = callbackOnStartup;
		if (callbackOnAuthenticated != null) social.OnAuthenticated = callbackOnAuthenticated;
		if (callbackOnInitialized != null) social.OnInitialized = callbackOnInitialized;
		if (callbackOnLeaderboardUpdated != null) social.OnLeaderboardUpdated = callbackOnLeaderboardUpdated;
					
		StartCoroutine(social.Init());
	}

	public void ReportAchievement(string achievementId) 
	{
		if (social.IsAuthenticated)
		{
			social.ReportAchievement(achievementId);
		}
	}

	public bool IsAchievementCompleted(string achievementId)
	{
		if (social.IsAuthenticated)
			return social.IsAchievementCompleted(achievementId);
		else
			return false;
	}

	public void ReportScore(string leaderboardId, long score) 
	{
		if (social.IsAuthenticated)
		{
			social.ReportScore(leaderboardId, score);
		}
	}

	public bool GetPlayerScore(string leaderboardId, ref long score)
	{
		return social.GetPlayerScore(leaderboardId, ref score);
	}

	public bool GetPlayerRank(string leaderboardId, ref int rank)
	{
		return social.GetPlayerRank(leaderboardId, ref rank);
	}

	public string PlayerName
	{
		get 
		{ 
			return social.PlayerName; 
		}
	}

	public Leaderboard GetLeaderboard(string leaderboardId)
	{
		return social.GetLeaderboard(leaderboardId);
	}

    public void ShowAchievements()
    {
        social.ShowAchievements();
    }
    public void ShowLeaderboard(string leaderboardId)
    {
        social.ShowLeaderboard(leaderboardId);
    }

	public string[] LeaderboardsIds
	{
		get
		{
			string[] copy = new string[leaderboards.Length];
			leaderboards.CopyTo(copy, 0);
			return copy;
		}
		set
		{
			leaderboards = new string[value.Length];
			value.CopyTo(leaderboards, 0);
		}
	}

	public UnityEngine.SocialPlatforms.IAchievement GetAchievement(string achievementId)
	{
		return (social != null) ? social.GetAchievement(achievementId) : null;
	}

	public IAchievement[] Achievements
	{
		get
		{
			return (social != null) ? social.Achievements : null;
		}
	}

	public IAchievementDescription[] AchievementsDescriptions
	{
		get
		{
			return (social != null) ? social.AchievementsDescriptions : null;
		}
	}

	/// <summary>
	/// Checks if the current user is authenticated
	/// </summary>
	/// <value><c>true</c> if is authenticated; otherwise, <c>false</c>.</value>
	public bool IsAuthenticated
	{
		get 
		{
			return (social != null) && social.IsAuthenticated;
		}
	}

	public System.Action OnStartup
	{
		set { callbackOnStartup = value; }
	}

	public System.Action<bool> OnAuthenticated
	{
		set { callbackOnAuthenticated = value; }
	}

	public System.Action<bool> OnInitialized
	{
		set { callbackOnInitialized = value; }
	}

	public System.Action<string> OnLeaderboardUpdated
	{
		set { callbackOnLeaderboardUpdated = value; }
	}

	public class Leaderboard
	{
		private List<LeaderboardEntry> data;
		private ulong approximateCount;

		public Leaderboard(List<LeaderboardEntry> data, ulong approximateCount)
		{
			this.data = data;
			this.approximateCount = approximateCount;
		}

		public ulong ApproximateCount
		{
			get { return approximateCount; }
		}

		public List<LeaderboardEntry> Data
		{
			get { return data; }
		}
	}

	public struct LeaderboardEntry
	{
		public string userId;
		public string name;
		public long score;
		public int rank;
	}
}
