using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using Xunit;

public class FlightTests : SceneTest {
	private static GameObject Missile() {
		GameObject missile = GameObject.Find("Pool").GetComponent<Pool>().Fetch("Missile");
		missile.transform.position = new Vector3(0, 2, 0);
		return missile;
	}

	private static int RunUntilPooled(GameObject missile) {
		int frames = 0;
		while (missile.activeSelf && frames++ < 1000) {
			Scenes.Run(1);
		}
		return frames;
	}

	private static int SmokeOut() {
		return GameObject.Find("Pool").transform.Cast<Transform>().Count(t => t.name.StartsWith("Smoke") && t.gameObject.activeSelf);
	}

	[Fact]
	public void HomingMissile_TurnsAfterDelayHitsTargetAndReturnsToPool() {
		Flight();
		Transform target = GameObject.Find("Target").transform;
		Renderer marker = target.FindChild("AimMissile").GetComponent<Renderer>();
		Vector3 camera = Camera.main.transform.position;
		GameObject missile = Missile();
		missile.GetComponent<GunHomingMissile>().Reset(target);
		Assert.True(marker.enabled);

		Scenes.Run(6);
		Assert.Equal(Vector3.forward, missile.transform.forward);
		Scenes.Run(12);
		Assert.True(missile.transform.forward.x > 0.05f);

		Assert.True(RunUntilPooled(missile) < 120);
		Assert.False(marker.enabled);
		Assert.InRange(SmokeOut(), 4, 5);
		Assert.Matches("^Explosion00[0-3]$", Global.GetComponent<AudioSource>().played.Last());
		Assert.NotEqual(camera, Camera.main.transform.position);
		Scenes.Run(70);
		Assert.Equal(camera, Camera.main.transform.position);
	}

	[Fact]
	public void HomingMissile_ExplodesAtEndOfLifeWithoutShakingCamera() {
		Flight();
		Vector3 camera = Camera.main.transform.position;
		GameObject missile = Missile();
		missile.GetComponent<GunHomingMissile>().lifeTime = 0.5f;
		missile.GetComponent<GunHomingMissile>().Reset(GameObject.Find("Cannon").transform);

		Assert.InRange(RunUntilPooled(missile), 29, 31);
		Assert.InRange(SmokeOut(), 4, 5);
		Assert.Equal(camera, Camera.main.transform.position);
	}

	[Fact]
	public void Shell_FallsWithGravityTimesOnePlusMultiplier() {
		GameObject shell = new GameObject("Shell", typeof(GunShell));
		Scenes.Run(60);
		Assert.Equal(-9.81f * 6, shell.GetComponent<Rigidbody>().velocity.y, 1);
	}

	[Fact]
	public void RaycastTargeting_AimsAtRocketItemColliderWithinRange() {
		Flight();
		GunTargetingRaycast cannon = GameObject.Find("Cannon").GetComponent<GunTargetingRaycast>();
		Transform rocket = GameObject.Find("Player").transform;
		Assert.True(cannon.Aimed());
		Assert.Same(rocket, cannon.GetTarget());

		rocket.position = new Vector3(10, 0, 0);
		Assert.False(cannon.Aimed());
		Assert.Same(rocket, cannon.GetTarget());
		Assert.Equal(18.43f, cannon.GetAngleToTarget(rocket), 1);

		rocket.position = Vector3.zero;
		cannon.shootingRange = 20;
		Assert.False(cannon.Aimed());
		cannon.SetTarget(null);
		Assert.Null(cannon.GetTarget());
	}

	[Fact]
	public void SphereTargeting_TargetsWhatEntersAndClearsWhenItLeaves() {
		Flight();
		GunTargetingSphere sphere = GameObject.Find("Turret").GetComponent<GunTargetingSphere>();
		EntityGunned entity = sphere.GetComponent<EntityGunned>();
		Transform rocket = GameObject.Find("Player").transform;
		Assert.False(sphere.Aimed());

		rocket.position = new Vector3(15, 0, 0);
		Scenes.Run(1);
		Assert.True(sphere.Aimed());
		Assert.Same(rocket, sphere.GetTarget());
		Assert.Same(rocket, entity.Target);
		Assert.Equal(90, sphere.GetAngleToTarget(rocket), 1);
		sphere.performAngleCheck = false;
		Assert.Equal(0, sphere.GetAngleToTarget(rocket));

		rocket.position = Vector3.zero;
		Scenes.Run(1);
		Assert.False(sphere.Aimed());
		Assert.Null(entity.Target);
	}

	[Fact]
	public void HealthBar_ScalesAndColoursBarIgnoresNaNAndTakesOffset() {
		Flight();
		HealthBarController bar = GameObject.Find("Target/HealthBar").GetComponent<HealthBarController>();
		Transform mesh = bar.transform.FindChild("Mesh");
		Assert.Equal(1999, mesh.FindChild("Background").GetComponent<Renderer>().material.renderQueue);

		bar.SetHealth(40);
		bar.SetHealth(float.NaN);
		bar.SetHealth(float.PositiveInfinity);
		Scenes.Run(1);
		Assert.Equal(40, bar.health);
		Assert.Equal(new Vector3(0.4f, 1, 1), mesh.FindChild("Adjuster").localScale);
		Color color = mesh.FindChild("Adjuster/Bar").GetComponent<Renderer>().material.color;
		Assert.Equal(0.6f, color.r, 3);
		Assert.Equal(0.4f, color.g, 3);
		Assert.Equal(Vector3.back, bar.transform.forward);

		bar.SetOffset(new Vector3(0, 3, 0));
		Assert.Equal(new Vector3(3, 5, 25), bar.transform.position);
	}

	[Fact]
	public void HighScores_ListsTenRowsTiedTimesShareARank() {
		List<IDictionary> rows = Enumerable.Range(0, 12).Select(i => (IDictionary) new Dictionary<string, string> {
			{ "name", i == 1 ? "" : "P" + i }, { "time", i < 2 ? "83.5" : (90 + i).ToString() }, { "platform", i == 0 ? "2" : "1" }
		}).ToList();
		CultureInfo before = CultureInfo.CurrentCulture, comma = (CultureInfo) CultureInfo.InvariantCulture.Clone();
		comma.NumberFormat.NumberDecimalSeparator = ",";
		comma.NumberFormat.NumberGroupSeparator = ".";
		CultureInfo.CurrentCulture = comma;
		Transform list;
		try {
			list = HighScores.CreateList(1, rows, 1).transform;
		} finally {
			CultureInfo.CurrentCulture = before;
		}

		Assert.Equal(10, list.childCount);
		string[] ranks = list.Cast<Transform>().Select(e => e.FindChild("No").GetComponent<tk2dTextMesh>().text).ToArray();
		Assert.Equal(new[] { "1.", "1.", "3.", "4." }, ranks.Take(4));
		Transform second = list.GetChild(1);
		Assert.Equal("Anonymous", second.FindChild("Name").GetComponent<tk2dTextMesh>().text);
		Assert.Equal("01:23.50", second.FindChild("Time").GetComponent<tk2dTextMesh>().text);
		Assert.Equal("Textures/IconApple", list.GetChild(0).FindChild("Icon").GetComponent<SpriteRenderer>().sprite.name);
		Assert.Equal("Textures/IconAndroid", second.FindChild("Icon").GetComponent<SpriteRenderer>().sprite.name);
		Assert.Equal(new Vector3(0, -0.3f, 0), second.localPosition);
	}
}
