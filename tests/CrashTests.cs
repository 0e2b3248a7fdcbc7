using System.Linq;
using UnityEngine;
using Xunit;

public class CrashTests {

	// A crash as Plummet leaves it: crew aboard, the lander's angle and speed at the end of the fall.
	static CrashLander Load(int crew, int seed) {
		TotalScore.ClearSave();
		TotalScore.ResetStats();
		TotalScore.ResetGamePlayValues();
		Time.timeScale = 1;
		HurtleLander.crewMembersLeft = crew;
		CrashLander.launchAngle = 200;
		CrashLander.launchSpeed = 5;
		Random.seed = seed;
		Host.Start("CrashLand");
		return CrashLander.instance;
	}

	static int Destroyed() {
		string line = Host.Show().FirstOrDefault(s => s.StartsWith("InfoText: DESTROYED "));
		return line == null ? -1 : int.Parse(line.Substring(20).TrimEnd('%'));
	}

	// Dug ground: pixels turned to the crater's dark red rim.
	static int Rim(Texture2D ground) {
		int n = 0;
		for (int i = 0; i < 512; i++) {
			for (int j = 0; j < 512; j++) {
				Color c = ground.GetPixel(i, j);
				if (c.r == 0.5f && c.g == 0 && c.a == 1) {
					n++;
				}
			}
		}
		return n;
	}

	// Runs until the round leaves CrashLand, noting what a player sees on the way.
	static (bool crewLeft, int destroyed, bool dug, int crewOut, bool wreckOut) Play(CrashLander crash, float seconds) {
		bool crewLeft = false, dug = false, wreckOut = false;
		int destroyed = 0, crewOut = 0;
		for (float s = 0; s < seconds && Engine.loadedLevelName == "CrashLand"; s += 0.5f) {
			Host.Wait(0.5f);
			if (Engine.loadedLevelName != "CrashLand") {
				break;
			}
			crewLeft |= Host.Show().Contains("BonusText(Clone): CREW LEFT");
			destroyed = System.Math.Max(destroyed, Destroyed());
			dug |= Rim(crash.groundTextureProcedural) > 0;
			crewOut = System.Math.Max(crewOut, Engine.Objects.Count(o => o.name == "Crew(Clone)" && o.active));
			wreckOut |= Host.Find("FakeLander").active;
		}
		return (crewLeft, destroyed, dug, crewOut, wreckOut);
	}

	[Fact]
	public void CrashDigsWrecksRelaunchesAndEndsInTheShop() {
		CrashLander crash = Load(2, 3);
		Texture2D ground = crash.groundTextureProcedural;
		Host.Wait(0.1f);
		Assert.Contains("InfoText: DESTROYED 0%", Host.Show());
		Assert.True(ground.GetPixel(255, 0).a > 0.95f && ground.GetPixel(255, 511).a < 0.95f);

		var seen = Play(crash, 120);
		Assert.True(seen.dug);
		Assert.True(seen.destroyed > 0);
		Assert.True(TotalScore.score > 0);
		Assert.True(seen.crewLeft);
		Assert.Equal("Shop", Engine.loadedLevelName);
	}

	// The first air row of a column of the ground texture.
	static int Surface(Texture2D ground, int column) {
		int row = 0;
		while (row < 512 && ground.GetPixel(column, row).a >= 0.95f) {
			row++;
		}
		return row;
	}

	// The ground keeps its place in the world while its texture follows the lander: the texture scrolls by the columns
	// the ground moved and draws the new ones; an explosion digs a crater at the surface and kills what stands there.
	[Fact]
	public void GroundScrollsWithTheLanderAndExplosionsDigIt() {
		CrashLander crash = Load(2, 1);
		Host.Wait(0.1f);
		Texture2D ground = crash.groundTextureProcedural;
		int[] before = Enumerable.Range(0, 512).Select(i => Surface(ground, i)).ToArray();
		float from = crash.groundTransform.position.x;
		Host.Wait(0.2f);
		int moved = (int)System.Math.Round((crash.groundTransform.position.x - from) * 512 / 12);
		Assert.True(moved > 0);
		for (int i = 0; i + moved < 400; i++) {
			Assert.Equal(before[i + moved], Surface(ground, i));
		}
		for (int i = 0; i < 512; i++) {
			Assert.Equal(Color.clear, ground.GetPixel(i, 511));
		}

		int row = Surface(ground, 255);
		float surface = -6 + row * 12 / 512f;
		Collideable cow = Object.Instantiate(crash.groundAnimals[0]) as Collideable;
		cow.transform.position = new Vector3(crash.groundTransform.position.x + 0.1f, surface, -2);
		CrashLander.AddCollideable(cow);

		crash.ExplodeGroundAt(new Vector3(crash.groundTransform.position.x, surface - 0.3f, 0), 40);
		int centre = 255 + (int)((surface - 0.3f) * 512 / 12);
		Assert.Equal(0, ground.GetPixel(255, centre).a);
		Assert.Equal(new Color(0.5f, 0, 0, 1), ground.GetPixel(255, centre - 21));
		Assert.True(ground.GetPixel(255, centre - 25).a > 0.95f);
		Assert.False(cow.alive);
		Assert.False(cow.GetComponent<MeshRenderer>().enabled);
	}

	// A layer in auto mode keeps scrolling by autoSpeed each second on top of its movement.
	[Fact]
	public void AutoScrollAddsUpOverTime() {
		Load(2, 1);
		Scroll sky = Host.Find("Sky").GetComponent<Scroll>();
		sky.auto = true;
		sky.autoSpeed = -1;
		Host.Wait(1);
		Assert.True(sky.renderer.material.GetTextureOffset("_MainTex").x < -0.5f);
	}

	[Fact]
	public void OnlyWreckedThingsCountTowardTheGoalButAllScore() {
		CrashLander crash = Load(2, 1);
		crash.destructionGoal = 10;
		Host.Wait(0.1f);
		int score = TotalScore.score;
		Hit(crash, crash.bushesObjects[0]);
		Hit(crash, crash.volcanoeFireObjects[0]);
		Assert.Equal(0, Destroyed());
		Assert.Equal(score + 20, TotalScore.score);
		Hit(crash, crash.groundAnimals[0]);
		Hit(crash, crash.buildings[0]);
		Assert.Equal(20, Destroyed());
		Assert.Equal(score + 320, TotalScore.score);
	}

	// Puts a clone of prefab where the lander will be next frame.
	static void Hit(CrashLander crash, Collideable prefab) {
		Collideable c = Object.Instantiate(prefab) as Collideable;
		c.transform.position = new Vector3(crash.x + crash.xI / 30, crash.y + crash.yI / 30, -2);
		CrashLander.AddCollideable(c);
		Host.Wait(1 / 30f);
		Assert.False(c.alive);
	}

	// Met, the goal stops the relaunches and sends the crew out of the wreck; without crew the lander self-destructs.
	[Theory]
	[InlineData(2, 1, 100, "HighFive")]
	[InlineData(0, 200, 0, "Shop")]
	public void AtRestWithNoRelaunchTheRoundEndsByTheGoal(int crew, int goal, int destroyed, string next) {
		CrashLander crash = Load(crew, 1);
		crash.destructionGoal = goal;
		Host.Wait(0.1f);
		Hit(crash, crash.groundAnimals[0]);
		Assert.Equal(destroyed, Destroyed());

		var seen = Play(crash, 60);
		Assert.False(seen.crewLeft);
		Assert.Equal(goal == 1 ? crew : 0, seen.crewOut);
		Assert.Equal(goal == 1, seen.wreckOut);
		Assert.Equal(next, Engine.loadedLevelName);
	}
}
