/*
 * Checks the laboratory scene: the lecture the scientist gives, chosen from the last round and the
 * lectures already heard, the upgrade menus and their prices, saved progress and the seven-digit
 * score counter. Lab subclasses ShopController only to reach its static lecture fields, so Clean
 * can reset the save and set the heard counts before Host.Start loads the scene. OpenLab marks all
 * 32 lectures as heard so the menus come without a lecture, and Said, Counter and Tint read back
 * what the scene shows.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class ShopTests {

	// Reaches the lectures the shop remembers between visits.
	class Lab : ShopController {
		/// <summary>
		/// lectures holds one count for each lecture index and each listed index raises its count
		/// once, so a repeated index is counted twice; lecturesGiven is the number of earlier
		/// visits.
		/// </summary>
		public static void Clean(int given, params int[] seen) {
			TotalScore.ClearSave();
			TotalScore.ResetStats();
			Time.timeScale = 1;
			lectures = new int[32];
			foreach (int i in seen) {
				lectures[i]++;
			}
			lecturesGiven = given;
			hasLoadedLectures = true;
		}
	}

	// Every lecture heard, so the menus come at once.
	static void OpenLab(int score) {
		// Five visits given and every index from 0 to 31 heard.
		Lab.Clean(5, Enumerable.Range(0, 32).ToArray());
		TotalScore.score = score;
		Host.Start("Shop");
		Host.Wait(2);
	}

	/// <summary>
	/// A missing text returns "name silent", so a failed Assert.Equal shows which text was absent.
	/// </summary>
	static string Said(string name) {
		return Host.Show().FirstOrDefault(line => line.StartsWith(name + ": ")) ?? name + " silent";
	}

	static string Counter() {
		// Joins Digit0 to Digit6 in order; a score of 500 reads "0000500", so Digit0 is the
		// leftmost digit.
		return string.Concat(Enumerable.Range(0, 7).Select(i => Host.Find("Digit" + i).GetComponent<TextMesh>().text));
	}

	static Color Tint() {
		return Host.Find("Digit0").GetComponent<TextMesh>().renderer.material.color;
	}

	[Fact]
	public void ScientistGivesTheLectureOfTheLastRoundThenTheMenusCome() {
		Lab.Clean(2, 28);
		Host.Start("Shop");
		Host.Wait(0.5f);
		Assert.Equal("ScientistLecture: I have / developed a / Technology...", Said("ScientistLecture"));
		// During the lecture the scientist stands near x 47 and the menus are hidden; after five
		// more presses and a second of walking he is past x 100 and BuyCrew appears.
		Assert.Equal(47f, Host.Find("Scientist").transform.position.x, 1);
		Assert.False(Host.Find("BuyCrew").active);
		Host.Press("Space");
		Assert.Equal("ScientistLecture: That should / allow you to / pull yourself...", Said("ScientistLecture"));
		for (int i = 0; i < 4; i++) {
			Host.Press("Space");
		}
		Host.Wait(1);
		Assert.True(Host.Find("BuyCrew").active);
		Assert.True(Host.Find("Scientist").transform.position.x > 100);
	}

	[Fact]
	public void BuyingTakesTheCostAndRollsTheCounterOnlyWhenAffordable() {
		// From 3000 the first crew member costs 2500 and leaves 500; the price then rises to 7500,
		// so the second click changes nothing.
		OpenLab(3000);
		Host.Click("BuyCrew");
		Host.Click("BuyCrew");
		Assert.Equal(1, TotalScore.extraCrewMembers);
		Assert.Equal(3, TotalScore.maxCrewMembers);
		Assert.Equal(500, TotalScore.score);
		Assert.Equal("CostCrew: 7500", Said("CostCrew"));
		// The counter rolls toward the new score and shows it within two seconds.
		Host.Wait(2);
		Assert.Equal("0000500", Counter());
		Assert.Equal("ScientistSpeech: TOTAL CREW / INCREASED / TO 3", Said("ScientistSpeech"));
	}

	[Fact]
	public void SpecialLevelsAndInfoButtonsMakeTheScientistExplain() {
		OpenLab(1000);
		Host.Click("InfoSeagulls");
		Assert.Equal("ScientistSpeech: STATE OF / THE ART...", Said("ScientistSpeech"));
		Host.Click("BuySpaceHook");
		// A purchase and a clicked icon each bring the scientist's text for that upgrade.
		Assert.Equal(1, TotalScore.spaceHook);
		Assert.Equal("ScientistSpeech: SPACE HOOK / UPGRADE...", Said("ScientistSpeech"));
		Host.Click("IconSpaceHook3");
		Assert.Equal("ScientistSpeech: GRAPPLING / COMBO / UPGRADE...", Said("ScientistSpeech"));
	}

	[Fact]
	public void ExitLeavesForTheShip() {
		OpenLab(0);
		Host.Click("ExitLaboratory");
		Host.Wait(4);
		Assert.Equal("ShipScene", Engine.loadedLevelName);
	}

	[Fact]
	public void ProgressOutlivesTheRunUntilRIsPressed() {
		OpenLab(20000);
		Host.Click("BuySpaceHook");
		TotalScore.totalSeagullsKilled = 12;
		Host.Click("ExitLaboratory");
		// A new run: nothing in memory, all from the saved file.
		TotalScore.hasLoadedStats = false;
		// The first space hook cost 1000, so the save must give back 19000, along with the seagull
		// count set before exiting.
		TotalScore.score = TotalScore.spaceHook = TotalScore.totalSeagullsKilled = 0;
		Host.Start("Shop");
		Host.Wait(0.1f);
		Assert.Equal(new[] { 19000, 1, 12 }, new[] { TotalScore.score, TotalScore.spaceHook, TotalScore.totalSeagullsKilled });
		// R wipes the save: a forced reload reads zeros, and the scene stays in the Shop.
		Host.Press("R");
		TotalScore.hasLoadedStats = false;
		TotalScore.Load();
		Assert.Equal(new[] { 0, 0, 0 }, new[] { TotalScore.score, TotalScore.spaceHook, TotalScore.totalSeagullsKilled });
		Assert.Equal("Shop", Engine.loadedLevelName);
	}

	[Fact]
	public void EachUpgradeHasItsPriceAndStopsAtLevelSix() {
		Lab.Clean(5, Enumerable.Range(0, 32).ToArray());
		TotalScore.spaceHook = 5;
		TotalScore.score = 20000;
		Host.Start("Shop");
		Host.Wait(2);
		// With spaceHook already at 5 the next level costs 20000, so buying it takes the whole
		// score; at level 6 even a million buys nothing.
		string[] costs = { "Crew: 2500", "Bounciness: 2500", "AirLubricant: 3500", "HandCream: 2000", "Seagulls: 6000", "SpaceHook: 20000" };
		Assert.All(costs, cost => Assert.Contains("Cost" + cost, Host.Show()));
		Host.Click("BuySpaceHook");
		Assert.Equal(new[] { 6, 0 }, new[] { TotalScore.spaceHook, TotalScore.score });
		TotalScore.score = 1000000;
		Host.Click("BuySpaceHook");
		Assert.Equal(new[] { 6, 1000000 }, new[] { TotalScore.spaceHook, TotalScore.score });
	}

	// The lecture follows how far the last round got; the 1st and 4th visits put another before it.
	[Theory]
	[InlineData("missile", 2, "ERM...")]
	[InlineData("plummet", 2, "My studies prove / That beneath a / Layer of...")]
	[InlineData("crash", 2, "After extensive / Research...")]
	[InlineData("won", 2, "In all my / life and studies...")]
	[InlineData("crash", 0, "Welcome to the / Post Suicide / Survival Lab!")]
	[InlineData("crash", 3, "According to my / secret charts and / diagrams...")]
	public void LectureFollowsTheLastRound(string round, int given, string first) {
		// The flags show how far the round got; a missile round has one pheromone and one missile
		// hit and never reaches the plummet. Visit counts 0 and 3 are the first and fourth visits.
		Lab.Clean(given, 28);
		TotalScore.statMadeItToPlummet = round != "missile";
		TotalScore.statMadeItToCrash = round == "crash" || round == "won";
		TotalScore.statMadeItToHighFive = TotalScore.statCompletedHighFive = round == "won";
		TotalScore.statPlummetAltitudeReached = 7000;
		TotalScore.seagullPheremones = TotalScore.statHitByMissile = round == "missile" ? 1 : 0;
		Host.Start("Shop");
		Host.Wait(given == 0 ? 2.6f : 0.5f);
		Assert.Equal("ScientistLecture: " + first, Said("ScientistLecture"));
	}

	// A panel placed under a moved parent slides in to where it was placed.
	[Fact]
	public void PanelUnderAMovedParentSlidesToItsPlace() {
		OpenLab(0);
		Application.LoadLevel("Shop");
		Transform menu = Host.Find("ExitMenu").transform;
		Vector3 place = menu.position;
		GameObject holder = new GameObject("Holder");
		holder.transform.position = new Vector3(30, 10, 0);
		menu.parent = holder.transform;
		Host.Wait(3);
		Assert.Equal(place.x, menu.position.x, 1);
	}

	// After a failed high five on wrecked ground, the destruction lecture is given twice at most.
	[Fact]
	public void DestructionLectureStopsAfterItsSecondTime() {
		// The third visit, with index 27 already counted twice, after a round that reached the
		// high five on ground 90% destroyed.
		Lab.Clean(2, 3, 24, 25, 27, 27, 28);
		TotalScore.statMadeItToPlummet = TotalScore.statMadeItToCrash = TotalScore.statMadeItToHighFive = true;
		TotalScore.statPercentageDestroyed = 0.9f;
		Host.Start("Shop");
		Host.Wait(0.5f);
		Assert.Equal("ScientistLecture: It seems the / Seagulls have / Employed hairless...", Said("ScientistLecture"));
	}

	[Fact]
	public void CounterRollsByStepsOfFiveAndStopsOnTheScore() {
		OpenLab(7);
		Assert.Equal("0000007", Counter());
		// M adds 5000 to the score. While rising, the counter shows multiples of 5 strictly
		// between the old and new values and is tinted green; after N brings the score back down
		// it is tinted red, and each time it lands exactly on the score within three seconds.
		Host.Press("M");
		Assert.Equal(5007, TotalScore.score);
		int shown = int.Parse(Counter());
		Assert.True(shown > 7 && shown < 5007 && shown % 5 == 0, Counter());
		Assert.True(Tint().g > 0.9f && Tint().r < 0.1f);
		Host.Wait(3);
		Assert.Equal("0005007", Counter());
		Host.Press("N");
		Assert.True(Tint().r > 0.6f && Tint().g < 0.1f);
		Host.Wait(3);
		Assert.Equal("0000007", Counter());
	}
}
