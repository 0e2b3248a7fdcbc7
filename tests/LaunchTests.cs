using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

// ShipLaunch: the arrow, the lander's flight through the field, its hits, the space hook and the centre.
public class LaunchTests {

	static void Clean(int spaceHook, int seed) {
		TotalScore.ClearSave();
		TotalScore.ResetStats();
		Time.timeScale = 1;
		TotalScore.spaceHook = spaceHook;
		HurtleLander.coolness = 0;
		HurtleLander.crewMembersLeft = 2;
		Random.seed = seed;
	}

	// Loads the scene and launches once the arrow may be used.
	static LaunchLander Launch(int spaceHook) {
		Clean(spaceHook, 1);
		Host.Start("ShipLaunch");
		Host.Wait(1.2f);
		Host.Press("Space");
		return Host.Find("LaunchLander").GetComponent<LaunchLander>();
	}

	static List<Collideable> Field() {
		return Engine.Objects.Select(o => o.GetComponent<Collideable>()).Where(c => c != null && c.alive).ToList();
	}

	static float Dist(Component a, Component b) {
		return (a.transform.position - b.transform.position).magnitude;
	}

	// Puts the lander, at rest, at p.
	static void Place(LaunchLander lander, Vector3 p) {
		lander.x = p.x;
		lander.y = p.y;
		lander.xI = lander.yI = 0;
	}

	static void Keep(params Collideable[] keep) {
		foreach (Collideable c in Field().Except(keep)) {
			c.Kill();
		}
	}

	// Holds the lander at rest far above the field for a while.
	static void Park(LaunchLander lander, float seconds) {
		for (int i = Mathf.RoundToInt(seconds * 30); i > 0; i--) {
			Place(lander, new Vector3(0, 12, 0));
			Engine.Frame();
		}
	}

	// The object the hook highlights, if any.
	static Collideable Hooked() {
		GameObject hilight = Engine.Objects.FirstOrDefault(o => o.name == "Hilight" && o.active);
		return hilight == null ? null : hilight.transform.parent.GetComponent<Collideable>();
	}

	[Fact]
	public void ArrowLaunchesTheLanderThroughTheFieldIntoPlummet() {
		Clean(1, 30);
		Host.Start("ShipLaunch");
		GameObject arrow = Host.Find("LaunchArrow"), lander = Host.Find("LaunchLander");
		Assert.False(lander.active);
		Host.Wait(1.2f);
		float angle = arrow.transform.eulerAngles.z;
		Host.Wait(0.1f);
		Assert.NotEqual(angle, arrow.transform.eulerAngles.z);
		angle = arrow.transform.eulerAngles.z;
		Host.Press("Space");
		Assert.False(arrow.active);
		Assert.True(lander.active);
		Assert.Equal(angle, LaunchLander.launchAngle, 3);
		// Its first step is along the arrow: (-sin, cos) of the angle.
		LaunchLander launch = lander.GetComponent<LaunchLander>();
		Assert.Equal(-Mathf.Sin(angle * Mathf.PI / 180), launch.x / new Vector2(launch.x, launch.y + 11.5f).magnitude, 3);

		// Holding Space for a second: the hook grabs something and the lander circles it.
		Host.Wait(1);
		Host.Hold("Space");
		Host.Wait(0.1f);
		Collideable hooked = Hooked();
		Assert.NotNull(hooked);
		Assert.True(Host.Find("Beam").active);
		float reach = Dist(hooked, lander.transform);
		Host.Wait(0.8f);
		Assert.Same(hooked, Hooked());
		Assert.Equal(reach, Dist(hooked, lander.transform), 1);
		Host.Release("Space");

		var seen = new HashSet<string>();
		for (int i = 0; i < 900 && Engine.loadedLevelName == "ShipLaunch"; i++) {
			Engine.Frame();
			seen.UnionWith(Host.Show().Skip(2).Select(line => line.Substring(line.IndexOf(": ") + 2)));
		}
		Assert.Equal("Plummet", Engine.loadedLevelName);
		Assert.True(TotalScore.score > 0);
		Assert.Contains("SEAGULL!", seen);
		Assert.Contains("COOLNESS", seen);
		Assert.Contains("EXTRA CREW MEMBER!", seen);
		Assert.True(HurtleLander.coolness >= 1);
		Assert.Equal(3, HurtleLander.crewMembersLeft);
	}

	[Fact]
	public void ArrowIgnoresTheFirstSecondAndSwingsWithinAHundredDegrees() {
		Clean(0, 1);
		Host.Start("ShipLaunch");
		Host.Wait(0.5f);
		Host.Press("Space");
		Assert.True(Host.Find("LaunchArrow").active);
		Assert.False(Host.Find("LaunchLander").active);
		for (int i = 0; i < 60; i++) {
			Engine.Frame();
			float z = Host.Find("LaunchArrow").transform.eulerAngles.z;
			Assert.True(z <= 100.01f || z >= 259.99f, "arrow at " + z);
		}
	}

	[Fact]
	public void HookTakesTheNearestLiveObjectWithinTwoUnits() {
		LaunchLander lander = Launch(1);
		// Two neighbours well away from the centre, where the stage would end.
		List<Collideable> field = Field().Where(c => c.transform.position.magnitude > 4).ToList();
		Collideable[] pair = (from a in field from b in field where a != b
			orderby Dist(a, b) select new[] { a, b }).First();
		Collideable near = pair[0], far = pair[1];
		Keep(near, far);
		Vector3 away = (near.transform.position - far.transform.position).normalized;
		Assert.True(Dist(near, far) < 1.2f);
		// Both in reach, near nearer; then near dead; then nothing within two units.
		var cases = new (Collideable from, float off, Collideable hooked)[] { (near, 0.8f, near), (far, 1.5f, far), (far, 2.1f, null) };
		foreach (var c in cases) {
			if (c.from == far) {
				near.Kill();
			}
			Park(lander, 0.6f);
			Place(lander, c.from.transform.position + away * c.off);
			Host.Hold("Space");
			Host.Wait(0.2f);
			Assert.Same(c.hooked, Hooked());
			Assert.Equal(c.hooked != null, Host.Find("Beam").active);
			Host.Release("Space");
		}
	}

	[Fact]
	public void WithoutTheHookSpaceBoostsButDoesNotGrab() {
		LaunchLander lander = Launch(0);
		Keep(Field()[0]);
		Place(lander, Field()[0].transform.position + new Vector3(0.5f, 0.5f, 0));
		Host.Hold("Space");
		Host.Wait(0.1f);
		Assert.Null(Hooked());
		Assert.True(Host.Find("Flame").active);
		Assert.True(new Vector2(lander.xI, lander.yI).magnitude > 4);
	}

	[Fact]
	public void HitsScoreHalfAndCloudsAndKittensGiveTheirBonus() {
		LaunchLander lander = Launch(0);
		Collideable seagull = Field().First(c => c.isSeagull), cloud = Field().First(c => c.coolant), kitten = Field().First(c => c.fleshy);
		Keep(seagull, cloud, kitten);
		Place(lander, seagull.transform.position);
		Engine.Frame();
		Assert.False(seagull.alive);
		Assert.Equal(50, TotalScore.score);
		Assert.Contains("BonusText(Clone): SEAGULL!", Host.Show());
		Assert.Contains("BonusText(Clone): 50", Host.Show());
		Assert.Equal(1, TotalScore.statHitObjectsOnLaunch);
		// The lander is kicked away after a hit; a dead object is not hit again.
		Assert.True(new Vector2(lander.xI, lander.yI).magnitude > 0.5f);
		Place(lander, seagull.transform.position);
		Engine.Frame();
		Assert.Equal(50, TotalScore.score);

		Place(lander, cloud.transform.position);
		Engine.Frame();
		Assert.Equal(50, TotalScore.score);
		Assert.Contains("BonusText(Clone): COOLNESS", Host.Show());
		Assert.Equal(1, HurtleLander.coolness);
		Assert.Equal(1, TotalScore.statHitCloudsOnLaunch);

		Place(lander, kitten.transform.position);
		Engine.Frame();
		Assert.Equal(150, TotalScore.score);
		Assert.Contains("InfoText: EXTRA CREW MEMBER!", Host.Show());
		Assert.Equal(3, HurtleLander.crewMembersLeft);
		Assert.Equal(1, TotalScore.achievementCaughtKittens);
	}

	[Fact]
	public void HookLevelFourBuildsACombo() {
		LaunchLander lander = Launch(4);
		Collideable[] seagulls = Field().Where(c => c.isSeagull).Take(3).ToArray();
		Keep(seagulls);
		// 50 + 50 x combo: combo 1, then 2 within 2.5 s, then 1 again once it lapses.
		int[] totals = { 100, 250, 350 };
		for (int i = 0; i < 3; i++) {
			if (i == 2) {
				Park(lander, 2.6f);
			}
			Place(lander, seagulls[i].transform.position);
			Engine.Frame();
			Assert.Equal(totals[i], TotalScore.score);
		}
	}

	[Fact]
	public void GravityPullsToTheCentreWhichEndsTheStage() {
		LaunchLander lander = Launch(0);
		Keep();
		// 5 units per second squared toward the origin, over a 0.033 s step; beyond 14.5 units also distance cubed / 1000.
		Place(lander, new Vector3(3, 4, 0));
		Engine.Frame();
		Assert.Equal(-0.099f, lander.xI, 4);
		Assert.Equal(-0.132f, lander.yI, 4);
		Place(lander, new Vector3(9, 12, 0));
		Engine.Frame();
		Assert.Equal(-0.099f - 9 * 225 * 0.033f / 1000, lander.xI, 4);

		Place(lander, new Vector3(0.3f, 0, 0));
		Host.Wait(0.6f);
		Assert.Equal("Plummet", Engine.loadedLevelName);
		Assert.Equal(1, TotalScore.achievementFacePlant);
	}
}
