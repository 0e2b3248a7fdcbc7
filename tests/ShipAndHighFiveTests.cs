/*
 * Drives the title, briefing, high-five, reward and credits scenes through Host and Engine and
 * checks scene changes, shown text, PlayerPrefs keys and static game state. xUnit builds a new
 * instance for each test, so the constructor wipes the save and resets the statics before every
 * test, including startCounter fields reached by reflection. Each test then sets statics for its
 * case, starts a scene with Host.Start, moves game time on with Host.Wait and feeds keys with
 * Host.Press, Hold and Release. The high-five tests share Touch, which taps until the hands meet
 * once more.
 */
using System.Reflection;
using UnityEngine;
using Xunit;

// The title, the ship's briefing, the high five, its reward and the credits.
public class ShipAndHighFiveTests {

	public ShipAndHighFiveTests() {
		TotalScore.ClearSave();
		TotalScore.ResetStats();
		Time.timeScale = 1;
		Random.seed = 1;
		AliensControl.speechState = 0;
		AliensControl.conversationState = 0;
		HighFiveControl.spaceTime = 0;
		// startCounter may not be public, so SetStatic writes it by name: 0 for AliensControl and
		// 0.1 for HighFiveControl.
		SetStatic(typeof(AliensControl), "startCounter", 0f);
		SetStatic(typeof(HighFiveControl), "startCounter", 0.1f);
	}

	/// <summary>
	/// Finds a static field of either visibility by name and writes it; GetField returns null for a
	/// wrong name, so a misspelling fails with a NullReferenceException.
	/// </summary>
	static void SetStatic(System.Type type, string field, object value) {
		type.GetField(field, BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public).SetValue(null, value);
	}

	[Fact]
	public void TitleShowsOnlyEarnedBadgesFromTheSaveAndSpaceFadesToTheShip() {
		// The face-plant badge is saved and then zeroed in memory, and hasLoadedStats is cleared,
		// so the title can show the badge only by reading it back from the save.
		TotalScore.achievementFacePlant = 1;
		TotalScore.Save();
		TotalScore.achievementFacePlant = 0;
		TotalScore.hasLoadedStats = false;
		Host.Start("IntroScene");
		Host.Wait(0.5f);
		var shown = Host.Show();
		Assert.Contains("BadgeFacePlant: FACE PLANT", shown);
		Assert.DoesNotContain(shown, line => line.StartsWith("Badge10K") || line.StartsWith("BadgeHighFive"));
		// Escape leaves the title where it is, and Space only starts a fade: the level still reads
		// IntroScene until about 1.2 seconds later.
		Host.Press("Escape");
		Assert.Equal("IntroScene", Engine.loadedLevelName);
		Host.Press("Space");
		Assert.Equal("IntroScene", Engine.loadedLevelName);
		Host.Wait(1.2f);
		Assert.Equal("ShipScene", Engine.loadedLevelName);
	}

	[Fact]
	public void EscapeGoesBackToTheTitle() {
		Host.Start("HighFive");
		Host.Wait(0.2f);
		Host.Press("Escape");
		Assert.Equal("IntroScene", Engine.loadedLevelName);
	}

	[Fact]
	public void BriefingShipArrivesThenEachSpaceSaysTheNextIntroLineAndLaunches() {
		Host.Start("ShipScene");
		Host.Wait(1);
		// On a first visit the ship is still below y -1 after one second and the aliens are
		// hidden; by nine seconds it has risen to y 0.
		Assert.True(Host.Find("Ship").transform.position.y < -1);
		Assert.False(Host.Find("AliensControl").active);
		Host.Wait(8);
		Assert.Equal(0, Host.Find("Ship").transform.position.y, 2);
		Assert.Contains("Speech1: PRESS / SPACE BAR!", Host.Show());
		string[] lines = { "Speech1: AWESOME!!!", "Speech2: I'M PUMPED", "Speech1: LET'S DO THIS / BRO!",
			"Speech2: OMG OMG / OMG OMG!", "Speech1: OMG OMG / OMG OMG!" };
		// Each Space press brings exactly one new line, checked right after that press.
		foreach (string line in lines) {
			Host.Press("Space");
			Assert.Contains(line, Host.Show());
		}
		// The launch comes between 1.5 and 2.5 seconds after the last line, and speechState ends
		// at 1, the value the conversation test starts from.
		Host.Wait(1.5f);
		Assert.Equal("ShipScene", Engine.loadedLevelName);
		Host.Wait(1);
		Assert.Equal("ShipLaunch", Engine.loadedLevelName);
		Assert.Equal(1, AliensControl.speechState);
	}

	[Fact]
	public void LaterVisitShowsTheAliensAtOnceAndRClearsTheSave() {
		// A saved score together with hasAppeared makes this a later visit: the ship is at y 0 and
		// the aliens are shown within 0.2 seconds.
		TotalScore.score = 900;
		PurchaseController.hasAppeared = true;
		TotalScore.Save();
		Host.Start("ShipScene");
		Host.Wait(0.2f);
		Assert.Equal(0, Host.Find("Ship").transform.position.y);
		Assert.True(Host.Find("AliensControl").active);
		// R clears the in-memory score and the saved Game_Score key, then reloads the scene.
		Host.Press("R");
		Assert.Equal(0, TotalScore.score);
		Assert.Equal(0, PlayerPrefs.GetInt("Game_Score"));
		// The reloaded scene brings the ship in again, as on a first visit.
		Assert.Equal("ShipScene", Engine.loadedLevelName);
		Assert.True(Host.Find("Ship").transform.position.y < -2);
		Assert.False(Host.Find("AliensControl").active);
	}

	// After a round, the conversation comes from the last round's results; the first line shows whose, the saved
	// count shows which.
	[Theory]
	[InlineData("highfive", "Speech1: BRO!", 11)]
	[InlineData("highfive seen", "Speech1: I FLIPPING / HATE SEAGULLS!", 16)]
	[InlineData("faceplant", "Speech1: DID YOU SEE / US BRO!", 12)]
	[InlineData("kitten", "Speech1: WE TOTALLY / RESCUED THAT / SPACE KITTEN!", 30)]
	[InlineData("crash", "Speech1: BRO!", 5)]
	public void BriefingPicksItsConversationFromTheLastRound(string round, string line, int slot) {
		// speechState 1 and startCounter 2 start the briefing past its intro; the round flags
		// below pick one conversation.
		AliensControl.speechState = 1;
		SetStatic(typeof(AliensControl), "startCounter", 2f);
		PurchaseController.hasAppeared = true;
		TotalScore.successfullHighFives = round.StartsWith("highfive") ? 1 : 0;
		TotalScore.achievementFacePlant = round == "faceplant" ? 1 : 0;
		TotalScore.achievementCaughtKittens = round == "kitten" ? 1 : 0;
		TotalScore.statMadeItToCrash = round == "crash";
		// With slot 11 already marked as heard, a high-five round gives the slot 16 conversation
		// instead.
		if (round == "highfive seen") {
			PlayerPrefs.SetInt("Aliens_Bros_Talk_11", 1);
		}
		Host.Start("ShipScene");
		Host.Wait(0.2f);
		Host.Press("Space");
		Assert.Contains(line, Host.Show());
		// The conversation that was picked marks itself as heard under Aliens_Bros_Talk_ plus its
		// slot number.
		Assert.Equal(1, PlayerPrefs.GetInt("Aliens_Bros_Talk_" + slot));
	}

	// Taps Space until the hands meet once more.
	static void Touch() {
		// HighFiveControl.attempt rises once per contact. Each tap holds Space for 0.2 s and then
		// waits 0.2 s, so the loop gives up after 40 taps, 16 seconds of game time, and the assert
		// fails the test if no contact came.
		int before = HighFiveControl.attempt;
		for (int i = 0; i < 40 && HighFiveControl.attempt == before; i++) {
			Host.Hold("Space");
			Host.Wait(0.2f);
			Host.Release("Space");
			Host.Wait(0.2f);
		}
		Assert.NotEqual(before, HighFiveControl.attempt);
	}

	[Fact]
	public void HighFiveSucceedsAfterAFewTriesCountsAndMovesOnToTheReward() {
		// Twenty earlier attempts get past the first-time rule, so a success can come within the
		// eleven tries; the loop stops at the first success.
		HighFiveControl.attempt = 20;
		TotalScore.handCream = 10;
		Host.Start("HighFive");
		Host.Wait(0.1f);
		Assert.Contains(Host.Show(), line => line.StartsWith("Distance: DISTANCE"));
		for (int i = 0; i < 11 && TotalScore.successfullHighFives == 0; i++) {
			Touch();
		}
		Assert.Equal(1, TotalScore.successfullHighFives);
		// A success is saved at once under Game_HighFives.
		Assert.Equal(1, PlayerPrefs.GetInt("Game_HighFives"));
		Host.Wait(9.5f);
		Assert.Equal("HighFiveWin", Engine.loadedLevelName);
		Assert.True(TotalScore.statCompletedHighFive);
	}

	// The distance stays on screen through the hits that leave the hands alive, and the two seconds are counted from
	// the last hit.
	[Fact]
	public void WreckedHandsThenAPressAfterTwoSecondsGoToTheShop() {
		// With hand cream 3 the hands survive four contacts and are wrecked by the fifth.
		TotalScore.handCream = 3;
		Host.Start("HighFive");
		HighFiveControl control = Host.Find("HighFiveControl").GetComponent<HighFiveControl>();
		for (int i = 0; i < 4; i++) {
			Touch();
		}
		Assert.False(control.failed);
		Assert.NotNull(Host.Show().Find(line => line.StartsWith("Distance")));
		Touch();
		Assert.True(control.failed);
		// A press 1.4 seconds after the wrecking hit does nothing; a press one second later leads
		// to the Shop after a 1.2 second fade.
		Host.Wait(1.4f);
		Host.Press("Space");
		Host.Wait(1.2f);
		Assert.Equal("HighFive", Engine.loadedLevelName);
		Host.Wait(1);
		Host.Press("Space");
		Host.Wait(1.2f);
		Assert.Equal("Shop", Engine.loadedLevelName);
	}

	// The first contact of a visit always hurts, and so does every one of a first-time high five (fewer than two
	// attempts before the visit), however good the odds.
	[Theory]
	[InlineData(1, 4)]
	[InlineData(20, 1)]
	public void ContactsThatCannotSucceedHurtBothHands(int attempt, int contacts) {
		// Each hurting contact takes one health from each hand, starting from 12 with ten cream,
		// and every contact adds one to the saved attempt total, which starts from the static
		// count: attempt 1 with four contacts leaves health 8 and saves 5.
		HighFiveControl.attempt = attempt;
		TotalScore.handCream = 10;
		Host.Start("HighFive");
		for (int i = 0; i < contacts; i++) {
			Touch();
		}
		Assert.Equal(0, TotalScore.successfullHighFives);
		Assert.Equal(12 - contacts, Host.Find("Hand1").GetComponent<Hand>().health);
		Assert.Equal(12 - contacts, Host.Find("Hand2").GetComponent<Hand>().health);
		Assert.Equal(attempt + contacts, PlayerPrefs.GetInt("Stats_HighFiveAttempts"));
	}

	[Fact]
	public void RewardMovesOnToCreditsAndSpaceThereGoesBackToTheShip() {
		// The reward lasts between 8 and 10 seconds before Credits. Space on the credits is
		// ignored at first and works after 4.5 more seconds, returning to ShipScene.
		Host.Start("HighFiveWin");
		Host.Wait(8);
		Assert.Equal("HighFiveWin", Engine.loadedLevelName);
		Host.Wait(2);
		Assert.Equal("Credits", Engine.loadedLevelName);
		Host.Press("Space");
		Host.Wait(1.2f);
		Assert.Equal("Credits", Engine.loadedLevelName);
		Host.Wait(4.5f);
		Host.Press("Space");
		Host.Wait(1.2f);
		Assert.Equal("ShipScene", Engine.loadedLevelName);
	}
}
