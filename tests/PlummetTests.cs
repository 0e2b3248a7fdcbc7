using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class PlummetTests {

	static HurtleLander Load(int pheromones, int crew, int seed) {
		TotalScore.ClearSave();
		TotalScore.ResetStats();
		TotalScore.ResetGamePlayValues();
		TotalScore.seagullPheremones = pheromones;
		HurtleLander.crewMembersLeft = crew;
		CrashLander.launchSpeed = -1;
		Time.timeScale = 1;
		Random.seed = seed;
		held = false;
		Host.Start("Plummet");
		return Host.Find("Lander").GetComponent<HurtleLander>();
	}

	// What the lander may hit: the live clones of its prefabs.
	static IEnumerable<Collideable> Live() {
		return Engine.Objects.Select(g => g.GetComponent<Collideable>()).Where(c => c != null && c.alive);
	}

	static bool held;

	// One frame, holding Space while the target lies left of the nose (Space turns the lander that way).
	static void Steer(HurtleLander lander, Vector3 target) {
		Vector3 nose = lander.transform.TransformDirection(Vector3.up), to = target - lander.transform.position;
		bool left = nose.x * to.y - nose.y * to.x > 0;
		if (left != held) {
			if (left) Engine.Hold("Space"); else Engine.Release("Space");
			held = left;
		}
		Engine.Frame();
	}

	[Fact]
	public void PlummetTurnsChasesSeagullsJettisonsAndEndsInCrashLandOrShop() {
		HurtleLander lander = Load(0, 3, 2);
		Host.Hold("Space");
		Host.Wait(3);
		Host.Release("Space");
		Assert.NotEqual(180, lander.transform.eulerAngles.z, 0);
		Assert.Contains("BonusText(Clone): SOMERSAULT!", Host.Show());
		Assert.Equal(100, TotalScore.score);

		Host.Wait(0.2f);
		Vector3 ahead = Live().Single().transform.position - lander.transform.position;
		Assert.True(ahead.y < 0 && ahead.magnitude > 11);
		Assert.True(Host.Find("Arrow(Clone)").active);

		// Chases each seagull, else heads down; answers the jettison button.
		bool slowed = false;
		string crewLeft = null;
		float angle = -1, speed = -1;
		for (int i = 0; i < 4000 && Engine.loadedLevelName == "Plummet"; i++) {
			if (Host.Find("JettisonButton").active) {
				Host.Press("Space");
				held = false;
				crewLeft = Host.Show().FirstOrDefault(s => s.StartsWith("AltitudeText: CREW")) ?? crewLeft;
				continue;
			}
			Collideable gull = Live().FirstOrDefault(c => c.isSeagull);
			float before = lander.speed, launch = CrashLander.launchSpeed;
			int hits = TotalScore.statHitPlummetSeagulls;
			Steer(lander, gull != null ? gull.transform.position : lander.transform.position + Vector3.down * 100);
			slowed |= TotalScore.statHitPlummetSeagulls > hits && lander.speed < before;
			if (CrashLander.launchSpeed != launch) {
				angle = lander.transform.eulerAngles.z;
				speed = lander.speed * 0.4f;
			}
		}
		Assert.True(slowed);
		Assert.Equal("AltitudeText: CREW LEFT: " + HurtleLander.crewMembersLeft, crewLeft);
		Assert.Equal("CrashLand", Engine.loadedLevelName);
		Assert.Equal(angle, CrashLander.launchAngle);
		Assert.Equal(speed, CrashLander.launchSpeed);

		// With seagull pheromones missiles come; jettisoning the last crew member ends in the Shop.
		lander = Load(1, 1, 2);
		Host.Wait(0.1f);
		Transform missile = Host.Find("Missile(Clone)").transform;
		float far = (missile.position - lander.transform.position).magnitude;
		Assert.True(Host.Find("ArrowBad(Clone)").active);
		Host.Wait(0.3f);
		Assert.True((missile.position - lander.transform.position).magnitude < far);
		for (int i = 0; i < 900 && !Host.Find("JettisonButton").active; i++) {
			Engine.Frame();
		}
		Host.Press("Space");
		Host.Wait(1.5f);
		Assert.Equal(0, HurtleLander.crewMembersLeft);
		Assert.Equal("Shop", Engine.loadedLevelName);
	}

	// Degrees turned while Space is held: over 360, 720 and 1080 score 100, 250 and 500 on release.
	[Theory]
	[InlineData(2f, 0, 0)]
	[InlineData(3f, 100, 1)]
	[InlineData(5f, 250, 2)]
	[InlineData(7f, 500, 3)]
	public void SomersaultsCountTheTurnHeld(float seconds, int score, int somersaults) {
		Load(0, 2, 1);
		Host.Hold("Space");
		Host.Wait(seconds);
		Host.Release("Space");
		Assert.Equal(score, TotalScore.score);
		Assert.Equal(somersaults, TotalScore.statSomersaults);
	}

	// Heat builds only above 25 + 1.2 per air lubricant level, at 0.36 a second less 6.5% per coolness.
	[Theory]
	[InlineData(0f, 0, 22f, 0f)]
	[InlineData(0f, 0, 26f, 0.3564f)]
	[InlineData(10f, 0, 26f, 0.1247f)]
	[InlineData(0f, 2, 26f, 0f)]
	public void HeatBuildsAboveTheSpeedLimit(float coolness, int lubricant, float speed, float heat) {
		HurtleLander lander = Load(0, 2, 1);
		HurtleLander.coolness = coolness;
		TotalScore.airLubricant = lubricant;
		Host.Wait(0.1f);
		lander.speed = speed;
		Host.Wait(1);
		Assert.Equal(heat, lander.heat, 3);
	}

	// Three seconds at full heat bring the jettison button and near-stopped time; Space there cools.
	[Fact]
	public void FullHeatForThreeSecondsBringsTheButton() {
		HurtleLander lander = Load(0, 2, 1);
		GameObject button = Host.Find("JettisonButton");
		Host.Wait(0.1f);
		lander.speed = 30;
		for (int i = 0; i < 300 && lander.heat < 1; i++) {
			Engine.Frame();
		}
		Host.Wait(2.9f);
		Assert.False(button.active);
		Host.Wait(0.2f);
		Assert.True(button.active);
		Assert.Equal(0.01f, Time.timeScale);
		Host.Press("Space");
		Assert.False(button.active);
		Assert.Equal(0, lander.heat);
		Assert.Equal(1, HurtleLander.crewMembersLeft);
	}

	// An object 11 to speed*7 units away gets an arrow where the line to it leaves the screen (20 pixels in).
	[Fact]
	public void ArrowsSitOnTheScreenEdgeTowardTheObject() {
		HurtleLander lander = Load(0, 2, 1);
		Host.Wait(3.2f);
		Transform thing = Live().Single().transform, arrow = Host.Find("Arrow(Clone)").transform;
		Camera hud = Host.Find("ArrowCamera").GetComponent<Camera>();
		foreach (Vector3 offset in new[] { new Vector3(30, 5), new Vector3(-30, -20), new Vector3(5, 20), new Vector3(3, 4), new Vector3(0, -200) }) {
			thing.position = lander.transform.position + offset;
			Engine.Frame();
			Vector3 rel = thing.position - lander.transform.position;
			float edge = Mathf.Abs(rel.x) * 364 > Mathf.Abs(rel.y) * 492 ? 492 / Mathf.Abs(rel.x) : 364 / Mathf.Abs(rel.y);
			bool shown = rel.magnitude > 11 && rel.magnitude < lander.speed * 7;
			Assert.Equal(shown, arrow.gameObject.active);
			if (shown) {
				Vector3 expected = hud.ScreenToWorldPoint(new Vector3(512 + rel.x * edge, 384 + rel.y * edge, 3));
				Assert.True((arrow.localPosition - expected).magnitude < 0.01f);
			}
		}
	}

	// A seagull scores its 100 (times the chain with 2+ pheromones), slows the lander by 3 to at most 23 and stains
	// the screen; a missile slows it by 0.8 only and sends it spinning.
	[Theory]
	[InlineData(0, 100)]
	[InlineData(2, 200)]
	public void HitsScoreAndSlowTheLander(int pheromones, int secondGull) {
		HurtleLander lander = Load(0, 2, 4);
		var scores = new List<int>();
		var speeds = new List<float>();
		for (int i = 0; i < 900 && scores.Count < 2; i++) {
			Collideable gull = Live().FirstOrDefault(c => c.isSeagull);
			lander.speed = 22;
			if (gull == null) {
				Engine.Frame();
				continue;
			}
			lander.speed = scores.Count == 0 ? 22 : 30;
			TotalScore.seagullPheremones = pheromones;
			int score = TotalScore.score;
			gull.transform.position = lander.transform.position;
			Engine.Frame();
			TotalScore.seagullPheremones = 0;
			scores.Add(TotalScore.score - score);
			speeds.Add(lander.speed);
		}
		Assert.Equal(new[] { 100, secondGull }, scores);
		Assert.Equal(19.033f, speeds[0], 3);
		Assert.Equal(23f, speeds[1]);
		Assert.True(Host.Find("BloodStain").active);

		lander = Load(1, 2, 1);
		Host.Wait(0.1f);
		float before = lander.speed;
		Host.Find("Missile(Clone)").transform.position = lander.transform.position;
		Engine.Frame();
		Assert.Equal(1, TotalScore.statHitByMissile);
		Assert.Equal(50, TotalScore.score);
		Assert.Equal(before + 0.033f - 0.8f, lander.speed, 3);
		Assert.NotEqual(180, lander.transform.eulerAngles.z, 0);
	}
}
