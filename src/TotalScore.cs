/*
 * Keeps the player's saved progress and the current mission's statistics in static fields shared
 * across scenes, and writes them to and reads them from PlayerPrefs. Purchased upgrades such as
 * extraCrewMembers and airLubricant feed ResetGamePlayValues, which sets the lander's coolness and
 * crew count. ResetStats then clears the per-mission counters and copies maxCrewMembers into
 * statCrewEnteringCrash, so it should run after ResetGamePlayValues. AddScore and SubtractScore
 * move the lifetime score and the mission score together, and Save checks the mission score for
 * the 10K and 30K counters.
 */
using UnityEngine;
public class TotalScore : MonoBehaviour {

	public static int score=0;
	public static int extraCrewMembers = 0;
	public static int seagullPheremones=0;
	public static int bouncyLander=0;
	public static int spaceHook=0;
	public static int handCream=0;
	public static int airLubricant=0;
	/// <summary>
	/// ResetGamePlayValues overwrites this with 2 plus extraCrewMembers, so one extra crew member
	/// gives 3.
	/// </summary>
	public static int maxCrewMembers=3;

	public static bool statMadeItToPlummet;
	public static bool statMadeItToCrash;
	public static bool statMadeItToHighFive;
	public static bool statCompletedHighFive;

	public static int statHitObjectsOnLaunch;
	public static int statHitCloudsOnLaunch;

	public static int statHitCrewLostInPlummet;
	public static int statHitCrewLostInCrash;
	public static int statHitCrewLostInLaunch;
	public static int statHitPlummetSeagulls;

	public static float statPlummetAltitudeReached;
	public static float statSomersaults;

	public static int statHitCrashSeagulls;
	public static int statHitByMissile;
	public static int statBonusCrewMembers;
	public static float statUsedCrashSlope;
	public static int statAttainHighCrashSpeed;	
	public static float statPercentageDestroyed;
	public static int statCrewEnteringCrash;

	public static int statCurrentMissionScore;

	public static bool hasSavedStats;
	public static bool hasLoadedStats;

	public static int totalSeagullsKilled;
	public static int totalCrewDeaths;
	public static int successfullHighFives;

	// Achievements
	public static int achievementCaughtKittens;
	public static int achievement10K;
	public static int achievement30K;
	public static int achievementFacePlant;

	void Start () {
	}

	public static void ResetGamePlayValues(){
		// Coolness is airLubricant plus 0.5 for any positive level, plus another 1.5 above 5:
		// level 0 gives 0, 1 gives 1.5, 5 gives 5.5 and 6 gives 8.
		HurtleLander.coolness = airLubricant + (airLubricant>0?0.5f:0) + (airLubricant<=5?0:1.5f);
		maxCrewMembers = 2 + extraCrewMembers;
		HurtleLander.crewMembersLeft = maxCrewMembers;
	}

	public static void ResetStats(){
		// Reset the stats
		Debug.Log("Reset Stats ");

		statMadeItToPlummet = false;
		statMadeItToCrash = false;
		statMadeItToHighFive = false;
		statCompletedHighFive = false;

		statCurrentMissionScore = 0;

		// Launch stats
		statHitObjectsOnLaunch = 0;
		statHitCloudsOnLaunch = 0;
		statHitCrewLostInCrash = 0;

		// Plummet stats
		statPlummetAltitudeReached = 0;
		statHitCrewLostInPlummet = 0;
		statHitCrewLostInLaunch= 0;
		statHitPlummetSeagulls = 0;
		statHitByMissile = 0;
		statSomersaults = 0;

		// Crash stats
		statUsedCrashSlope = 0;
		statBonusCrewMembers = 0;
		statAttainHighCrashSpeed = 0;
		statPercentageDestroyed = 0;
		statHitCrashSeagulls = 0;
		// This reads whatever maxCrewMembers holds at the time, so the current crew count is only
		// used if ResetGamePlayValues ran first.
		statCrewEnteringCrash = maxCrewMembers;

	}
	public static void Save () {
		// When nothing has been loaded yet this session, Load runs first, so stored values replace
		// the in-memory ones before anything is written.
		if(!hasLoadedStats){ Load();}

		hasSavedStats = true;

		// Always writes 1 here; Load reads this flag to decide whether to read the other keys at
		// all.
		PlayerPrefs.SetInt("Game_HasSaved", hasSavedStats?1:0);
		PlayerPrefs.SetInt("Game_Score", score);

		// Both checks are strict and independent, so a mission score of exactly 10000 counts for
		// neither, and 35000 increments both counters.
		if(statCurrentMissionScore> 10000){
			achievement10K += 1;
		}
		if(statCurrentMissionScore> 30000){
			achievement30K += 1;
		}

		PlayerPrefs.SetInt("Game_HighFives", successfullHighFives);
		PlayerPrefs.SetInt("Game_CaughtKittens", achievementCaughtKittens);
		PlayerPrefs.SetInt("Game_10K", achievement10K);
		PlayerPrefs.SetInt("Game_30K", achievement30K);
		PlayerPrefs.SetInt("Game_FacePlant", achievementFacePlant);

		PlayerPrefs.SetInt("Game_extraCrewMembers", extraCrewMembers);
		PlayerPrefs.SetInt("Game_bouncyLander", bouncyLander);
		PlayerPrefs.SetInt("Game_seagullPheremones", seagullPheremones);
		PlayerPrefs.SetInt("Game_spaceHook", spaceHook);
		PlayerPrefs.SetInt("Game_handCream", handCream);
		PlayerPrefs.SetInt("Game_airLubricant", airLubricant);
		PlayerPrefs.SetInt("Stats_totalCrewDeaths", totalCrewDeaths);
		PlayerPrefs.SetInt("Stats_totalSeagullsKilled", totalSeagullsKilled);
		PlayerPrefs.SetInt("Stats_HighFiveAttempts", HighFiveControl.attempt);
		PlayerPrefs.SetInt("ShipScene_conversationState", AliensControl.conversationState);
		PlayerPrefs.SetInt("ShipScene_hasAppeared", PurchaseController.hasAppeared?1:0);
	}

	public static void Load () {
		hasLoadedStats = true;
		// GetInt with no default returns 0 for a missing key, so on a first run this is false and
		// every field keeps its initial value.
		hasSavedStats = PlayerPrefs.GetInt("Game_HasSaved")>0;

		if(hasSavedStats){

			score = PlayerPrefs.GetInt("Game_Score",0);

			successfullHighFives = PlayerPrefs.GetInt("Game_HighFives",0);
			achievementCaughtKittens = PlayerPrefs.GetInt("Game_CaughtKittens",0);
			achievement10K = PlayerPrefs.GetInt("Game_10K",0);
			achievement30K = PlayerPrefs.GetInt("Game_30K",0);
			achievementFacePlant = PlayerPrefs.GetInt("Game_FacePlant",0);

			extraCrewMembers = PlayerPrefs.GetInt("Game_extraCrewMembers",0);
			bouncyLander = PlayerPrefs.GetInt("Game_bouncyLander",0);
			seagullPheremones = PlayerPrefs.GetInt("Game_seagullPheremones",0);
			spaceHook = PlayerPrefs.GetInt("Game_spaceHook",0);
			handCream = PlayerPrefs.GetInt("Game_handCream",0);
			airLubricant = PlayerPrefs.GetInt("Game_airLubricant",0);
			totalCrewDeaths = PlayerPrefs.GetInt("Stats_totalCrewDeaths",0);
			totalSeagullsKilled = PlayerPrefs.GetInt("Stats_totalSeagullsKilled",0);
			HighFiveControl.attempt = PlayerPrefs.GetInt("Stats_HighFiveAttempts", 0);

			AliensControl.conversationState = PlayerPrefs.GetInt("ShipScene_conversationState",0);
			// The bool is stored as 1 or 0, so any positive value reads back as true.
			PurchaseController.hasAppeared = PlayerPrefs.GetInt("ShipScene_hasAppeared")>0;
		}
		
	}
	
	public static void ClearSave () {
		// DeleteAll removes every PlayerPrefs key, including any written by other scripts, not
		// only the keys used here.
		PlayerPrefs.DeleteAll();

		hasLoadedStats = true;
		// The keys have just been deleted, so this and every read below returns its default of 0
		// or false.
		hasSavedStats = PlayerPrefs.GetInt("Game_HasSaved")>0;

		achievementCaughtKittens=0;
		successfullHighFives=0;
		achievement10K=0;
		achievement30K=0;
		achievementFacePlant=0;
		HighFiveControl.attempt = 0;

		score =  PlayerPrefs.GetInt("Game_Score",0);

		extraCrewMembers = PlayerPrefs.GetInt("Game_extraCrewMembers",0);
		bouncyLander = PlayerPrefs.GetInt("Game_bouncyLander",0);
		seagullPheremones = PlayerPrefs.GetInt("Game_seagullPheremones",0);
		spaceHook = PlayerPrefs.GetInt("Game_spaceHook",0);
		handCream = PlayerPrefs.GetInt("Game_handCream",0);
		airLubricant = PlayerPrefs.GetInt("Game_airLubricant",0);
		totalCrewDeaths = PlayerPrefs.GetInt("Stats_totalCrewDeaths",0);
		totalSeagullsKilled = PlayerPrefs.GetInt("Stats_totalSeagullsKilled",0);
		AliensControl.conversationState =  PlayerPrefs.GetInt("ShipScene_conversationState",0);
		PurchaseController.hasAppeared = PlayerPrefs.GetInt("ShipScene_hasAppeared")>0;

		// hasLoadedStats was set above, so Save skips Load and writes the zeroed values, setting
		// Game_HasSaved back to 1.
		Save();
	}

	public static void AddScore(int s){
		// Both totals move together, so the mission score tracks only changes made since
		// ResetStats last set it to 0.
		score += s;
		statCurrentMissionScore += s;
	}

	public static void SubtractScore(int s){
		score -= s;
		statCurrentMissionScore -= s;
	}

	// Update is called once per frame
	void Update () {
	
	}
}
