using System;
using System.Linq;
using GooglePlayGames;
using UnityEngine;
using UnityEngine.SocialPlatforms;
using Xunit;

public class ServiceTests : SceneTest {
	private const string Password = "test-password";
	private const string Board = Soc.LeaderboardSurvival;
	private bool? initialized;
	private string updated;

	/// <summary>
	/// A Global on its own, signing in on its first frame; the service has the example's achievements and three players.
	/// </summary>
	private Soc StartSocial(bool listen) {
		Local.Service.SetScore(Board, "ann", "Ann", 500);
		Local.Service.SetScore(Board, "bo", "Bo", 300);
		Local.Service.SetScore(Board, Local.Service.localUser.id, "Player", 100);
		Soc soc = new GameObject("Global", typeof(Global)).GetComponent<Global>().Social;
		soc.LeaderboardsIds = new[] { Board };
		soc.OnInitialized = ok => initialized = ok;
		if (listen) {
			soc.OnLeaderboardUpdated = id => updated = id;
		}
		Scenes.Run(1);
		return soc;
	}

	[Fact]
	public void SecurePrefs_StoreEncryptedUnderHashedKeysAndReadBack() {
		SecurePlayerPrefs.SetFloat("f", 1.5f, Password);
		SecurePlayerPrefs.SetInt("i", 7, Password);
		SecurePlayerPrefs.SetBool("b", true, Password);
		SecurePlayerPrefs.SetString("s", "secret", Password);
		SecurePlayerPrefs.Save();
		Assert.Equal(1.5f, SecurePlayerPrefs.GetFloat("f", Password));
		Assert.Equal(7, SecurePlayerPrefs.GetInt("i", 0, Password));
		Assert.True(SecurePlayerPrefs.GetBool("b", Password));
		Assert.Equal("secret", SecurePlayerPrefs.GetString("s", Password));
		Assert.True(SecurePlayerPrefs.HasKey("s"));
		Assert.False(PlayerPrefs.HasKey("s"));
		Assert.Equal(2.5f, SecurePlayerPrefs.GetFloat("absent", 2.5f, Password));
		Assert.Equal("d", SecurePlayerPrefs.GetString("absent", "d", Password));

		SecurePlayerPrefs.DeleteAll();
		Assert.False(SecurePlayerPrefs.HasKey("s"));
	}

	[Fact]
	public void SecurePrefs_WrongPasswordOrMissingKeyGiveNoValue() {
		SecurePlayerPrefs.SetString("s", "secret", Password);
		SecurePlayerPrefs.SetInt("i", 7, Password);
		Assert.Null(SecurePlayerPrefs.GetString("s", "wrong"));
		Assert.Throws<ArgumentNullException>(() => SecurePlayerPrefs.GetInt("i", "wrong"));
		Assert.Equal(-1, SecurePlayerPrefs.GetInt("absent", Password));
		Assert.Equal("", SecurePlayerPrefs.GetString("absent", Password));
		Assert.False(SecurePlayerPrefs.GetBool("absent", Password));
	}

	[Fact]
	public void SocialStartup_ActivatesPlayGamesSignsInAndLoadsScores() {
		Local.Service.SetScore(Board, "cy", null, 200);
		Soc soc = StartSocial(true);
		Assert.IsType<PlayGamesPlatform>(Social.Active);
		Assert.True(soc.IsAuthenticated);
		Assert.Equal("Player", soc.PlayerName);
		Assert.True(initialized);
		Assert.Equal(Board, updated);
		long score = 0;
		Assert.True(soc.GetPlayerScore(Board, ref score));
		Assert.Equal(100, score);
		Assert.Equal(new[] { "Ann", "Bo", null, "Player" }, soc.GetLeaderboard(Board).Data.Select(e => e.name));
	}

	[Fact]
	public void SocialStartup_ReportsAFailedSignIn() {
		Local.Service.signInFails = true;
		Soc soc = StartSocial(true);
		Assert.False(soc.IsAuthenticated);
		Assert.False(initialized);
		Assert.Null(updated);
	}

	[Fact]
	public void SocialStartup_ReportsAFailedScoreQuery() {
		Local.Service.scoreQueriesFail = true;
		Soc soc = StartSocial(true);
		Assert.True(soc.IsAuthenticated);
		Assert.False(initialized);
		Assert.Equal(Board, updated);
	}

	[Fact]
	public void Achievements_ReportedOnceOnlyWhileNotCompleted() {
		Soc soc = StartSocial(false);
		soc.ReportAchievement(Soc.AchievementSelfDestrucion);
		soc.ReportAchievement(Soc.AchievementSelfDestrucion);
		Assert.Equal(new[] { "progress " + Soc.AchievementSelfDestrucion }, Local.Service.reports);
		Assert.True(soc.IsAchievementCompleted(Soc.AchievementSelfDestrucion));
		Assert.False(soc.IsAchievementCompleted(Soc.AchievementRocketLaunch));
		Assert.Equal(new[] { 5, 10 }, soc.AchievementsDescriptions.Select(d => d.points));
		Assert.Equal(2, soc.Achievements.Length);
		Assert.Equal(Soc.AchievementRocketLaunch, soc.GetAchievement(Soc.AchievementRocketLaunch).id);
		soc.ShowAchievements();
		Assert.Equal("achievements: " + Soc.AchievementSelfDestrucion, Local.Service.shown.Single());
	}

	[Fact]
	public void Scores_ReportedOnlyWhenBetterWithRankAndNamedPage() {
		Soc soc = StartSocial(false);
		int rank = 0;
		Assert.False(soc.GetPlayerRank(Board, ref rank));
		soc.ReportScore(Board, 50);
		Assert.Empty(Local.Service.reports);

		soc.ReportScore(Board, 400);
		Assert.Equal(new[] { "score " + Board + " 400" }, Local.Service.reports);
		Assert.True(soc.GetPlayerRank(Board, ref rank));
		Assert.Equal(2, rank);
		Soc.Leaderboard board = soc.GetLeaderboard(Board);
		Assert.Equal(new[] { "Ann", "Player", "Bo" }, board.Data.Select(e => e.name));
		Assert.Equal(3UL, board.ApproximateCount);
		soc.ShowLeaderboard(Board);
		Assert.Equal("leaderboard " + Board, Local.Service.shown.Single());
	}

	[Fact]
	public void Ranges_AliasesAndCurveMapping() {
		TwoValues range = new TwoValues(1, 2);
		Assert.Equal(new[] { 1f, 1f, 1f, 2f, 2f, 2f }, new[] { range.min, range.left, range.from, range.max, range.right, range.to });
		range.to = 5;
		Assert.Equal(5, range.second);

		TwoValuesCurved curved = new TwoValuesCurved { min = 10, max = 20 };
		Assert.Equal(15, curved.GetValueAt(0.5f));
		Assert.Equal(15, new TwoValuesCurved(10, 20).GetValueAt(0.5f));
		curved.curve = new AnimationCurve(new Keyframe(0, 0), new Keyframe(1, 2));
		Assert.Equal(30, curved.GetValueAt(1));
	}

	[Fact]
	public void DeviceHelpers_IdPlatformRotationAndTelevision() {
		Assert.Equal(AndroidDevice.androidId, UnityHelper.GetUniqueDeviceId());
		Assert.Equal(1, UnityHelper.GetPlatformId());
		Assert.Equal(new Vector3(1, 0, 0), UnityHelper.RotateAroundPivot(new Vector3(2, 0, 1), new Vector3(1, 0, 1), Quaternion.Euler(0, 90, 0)));
		Assert.False(UnityHelper.IsAndroidTV);
		AndroidDevice.isTelevision = true;
		Assert.True(UnityHelper.IsAndroidTV);
	}
}
