/*
 * Runs the laboratory screen: it restores per-lecture counters from PlayerPrefs once per session,
 * waits a short delay, then picks one scripted lecture from the progress stats in TotalScore and
 * plays it line by line through scientist.Talk. Update drives the whole flow: it counts down
 * talkDelay to call ChooseLecture and then SaveLectures, and afterwards advances stages on Fire1
 * or Space or when the current line's duration runs out. ContinueLecture walks lectureStage
 * through a per-lecture switch and can chain into nextLecture. When a lecture sequence ends,
 * moving and hasMoved are set, and Update slides the scientist and background from their offscreen
 * start to the positions recorded in Start, then switches on the shop menus.
 */
using UnityEngine;

public class ShopController : MonoBehaviour {

	public InfoText titleText;
	public InfoText moneysText;
	public InfoText moneysAmountText;
	/// <summary>
	/// Counters indexed by (int)LectureType, one per lecture; 0 means not yet given, and higher
	/// values record repeats. The field is static, so it outlives scene reloads and is only
	/// reallocated when null or shorter than 2.
	/// </summary>
	public static int[] lectures;
	public ShopBackGround[] menus;
	public Scientist scientist;
	public Transform background;
	/// <summary>
	/// Resting x positions read in Start before both objects are moved offscreen; Update slides
	/// them back to these values.
	/// </summary>
	protected float scientistPosX;
	protected float backgroundPosX;
	/// <summary>
	/// True while the slide back to the resting positions is still running; cleared once the
	/// scientist snaps into place.
	/// </summary>
	protected bool moving;
	/// <summary>
	/// Set once the lecture has ended and never cleared in this class, so it permanently stops
	/// Fire1 and the duration timer from advancing the lecture.
	/// </summary>
	protected bool hasMoved;
	/// <summary>
	/// Guards the menu activation in Update so SetActiveRecursively(true) runs only once per load.
	/// </summary>
	protected bool activatedMenues;
	/// <summary>
	/// Lecture currently playing; ContinueLecture switches on it together with lectureStage.
	/// </summary>
	protected LectureType lectureType;
	/// <summary>
	/// Lecture to chain into after the current one, or LectureType.None to end the sequence;
	/// ChooseLecture sets it to put an intro, HooHah or PurchaseStuff lecture around the chosen
	/// one.
	/// </summary>
	protected LectureType nextLecture;
	/// <summary>
	/// Index of the next line to speak; ContinueLecture reads it, then increments it after
	/// speaking.
	/// </summary>
	protected int lectureStage;
	/// <summary>
	/// Total lectures chosen so far, kept static and persisted; ChooseLecture uses the values 0, 1
	/// and 3 to insert extra lectures.
	/// </summary>
	protected static int lecturesGiven;
	protected bool savedLectures;
	/// <summary>
	/// Static so that PlayerPrefs are read only on the first Start of the session; reloading the
	/// scene keeps the in-memory counters instead.
	/// </summary>
	protected static bool hasLoadedLectures;
	/// <summary>
	/// Counts Update calls since load; frame 1 sets the UI texts and Fire1 is ignored until frame
	/// 21.
	/// </summary>
	protected int frame;
	
	/// <summary>
	/// Seconds before Fire1 may advance a line; Start overwrites this initial value, and
	/// ContinueLecture resets it to 0.08 after each line.
	/// </summary>
	protected float pressDelay = 3.7f;
	/// <summary>
	/// Seconds before ChooseLecture runs; Update calls it exactly once, when this crosses zero.
	/// </summary>
	protected float talkDelay = 2.5f;
	protected bool talkingAtStart = true;
	/// <summary>
	/// Seconds left on the current line, taken from scientist.Talk. The large starting value keeps
	/// Update's auto-advance from firing before talkDelay (at most 2.5 s) has chosen a lecture.
	/// </summary>
	protected float lectureDuration = 90.1f;
	/// <summary>
	/// Line colors passed to scientist.Talk; lines without a color use Talk's own default.
	/// </summary>
	protected Color failColor = new Color(0.6f,0.0f,0.0f,1);
	protected Color scienceColor = new Color(0.5f,0.0f,1.0f,1);
	protected Color exclaimColor = new Color(1.0f,0.35f,0.0f,1);

	// Use this for initialization
	void Start () {
		// Saves the score state on entering the screen, before any lecture counters are touched.
		TotalScore.Save();
		// Allocates 32 zeroed counters only if none exist yet, so counters from an earlier load in
		// this session are kept.
		if(lectures == null || lectures.Length<2) {
			lectures = new int[32];
			for(int i = 0;i<lectures.Length;i++) {
				lectures[i] = 0;
			}
		}
		// Must run after the allocation above, because LoadLectures reads one key per element of
		// lectures.
		if(!hasLoadedLectures) {
			LoadLectures();
			hasLoadedLectures = true;
		}
		// Returning visitors get short delays (lecture after 0.3 s, Fire1 after 0.6 s). The first
		// visit waits 2.5 s and 3.0 s. In both cases pressDelay exceeds talkDelay, so Fire1 cannot
		// advance a line before a lecture exists.
		if(lecturesGiven>0) {
			pressDelay  = 0.6f;
			talkDelay = 0.3f;
		} else {
			pressDelay = 3.0f;
			talkDelay = 2.5f;
		}
		// Menus stay hidden during the lecture; Update turns them on as the scientist slides in.
		for(int i=0;i<menus.Length;i++) {
			menus[i].gameObject.SetActiveRecursively(false);
		}
		
		// Records the scene-placed positions first, then moves both objects to x 47 and x 19. The
		// slide in Update only runs while the scientist's x is below scientistPosX, so it relies
		// on the recorded x being greater than 47.
		scientistPosX = scientist.transform.position.x;
		backgroundPosX = background.position.x;
		scientist.transform.position = new Vector3(47.0f,scientist.transform.position.y,scientist.transform.position.z);
		background.position = new Vector3(19.0f,background.position.y,background.position.z);
	}
	
	/// <summary>
	/// Writes the saved flag, the lecturesGiven total and one key per counter, suffixed with its
	/// index (0 to 31 for the array allocated in Start).
	/// </summary>
	protected void SaveLectures() {
		savedLectures = true;
		PlayerPrefs.SetInt("Scientist_savedLectures",savedLectures?1:0);
		PlayerPrefs.SetInt("Scientist_lecturesGiven",lecturesGiven);
		for(int i=0;i<lectures.Length;i++) {
			// Keys are written for the current array length; LoadLectures reads back the same
			// indexed keys.
			PlayerPrefs.SetInt("Scientist_Lectures_"+i,lectures[i]);
		}
	}
	/// <summary>
	/// Restores counters only when the saved flag is set. Missing individual keys default to 0, so
	/// lectures without a stored value count as not given.
	/// </summary>
	protected void LoadLectures() {
		// GetInt without a default returns 0 when the key is absent, so on a fresh install nothing
		// is loaded and the zeroed array stays.
		savedLectures= (PlayerPrefs.GetInt("Scientist_savedLectures")>0);
		if(savedLectures) {
			lecturesGiven = PlayerPrefs.GetInt("Scientist_lecturesGiven",0);
			for(int i=0;i<lectures.Length;i++) {
				lectures[i] = PlayerPrefs.GetInt("Scientist_Lectures_"+i,0);
			}
		}
	}
	
	/// <summary>
	/// Picks the lecture for this visit. Each branch tests that the lecture's counter is 0 (or 1
	/// for deliberate repeats) plus a condition on TotalScore stats, then increments the counter so
	/// the lecture is not picked again. The outer if-chain selects a progress tier from the
	/// statMadeIt and statCompleted flags, and inside a tier the first matching entry wins, so
	/// order is priority. If nothing matches, ExitLecture ends the sequence without counting a
	/// lecture.
	/// </summary>
	protected void ChooseLecture() {
		// First visit ever: plays Intro and counts it itself, returning before the sequencing
		// block below, so nextLecture is not set here.
		if(lectures[(int)LectureType.Intro] == 0) {
			lectureType = LectureType.Intro;
			lectures[(int)LectureType.Intro]++;
			lecturesGiven++;
			ContinueLecture();
			return;
		}
		// Checked before any tier: once pheromones are owned and a missile has hit, the Missiles
		// lecture wins. Like Intro it returns early, but it does not increment lecturesGiven.
		if(lectures[(int)LectureType.Missiles] == 0 && TotalScore.seagullPheremones >= 1 && TotalScore.statHitByMissile>0) {
			lectureType = LectureType.Missiles;
			lectures[(int)LectureType.Missiles]++;
			ContinueLecture();
			return;
		}
		// Tier 1: the player has not yet reached the plummet phase.
		if(!TotalScore.statMadeItToPlummet) {
			if(lectures[(int)LectureType.SpaceHook] == 0 && TotalScore.spaceHook < 1) {
				lectureType = LectureType.SpaceHook;
				lectures[(int)LectureType.SpaceHook]+=1;
			} else
			if(lectures[(int)LectureType.LaunchCareful] == 0 && TotalScore.statHitObjectsOnLaunch<6) {
				lectureType = LectureType.LaunchCareful;
				lectures[(int)LectureType.LaunchCareful]++;
			} else
			if(lectures[(int)LectureType.SpaceHookDesperate] == 0 && TotalScore.spaceHook < 3) {
				lectureType = LectureType.SpaceHookDesperate;
				lectures[(int)LectureType.SpaceHookDesperate]+=1;
			} else {
				ExitLecture();
				return;
			}
		} else if(!TotalScore.statMadeItToCrash) {
			if(lectures[(int)LectureType.Missiles] == 0 && TotalScore.seagullPheremones >= 1) {
				lectureType = LectureType.Missiles;
				lectures[(int)LectureType.Missiles]++;
			} else
			if(lectures[(int)LectureType.PlummetDown] == 0 && TotalScore.statPlummetAltitudeReached >6500) {
				lectureType = LectureType.PlummetDown;
				lectures[(int)LectureType.PlummetDown]++;
			} else
			if(lectures[(int)LectureType.SpaceHook] == 0 && TotalScore.spaceHook < 1) {
				lectureType = LectureType.SpaceHook;
				lectures[(int)LectureType.SpaceHook]+=1;
			} else 
			if(lectures[(int)LectureType.SeaguallsUseful] == 0 && TotalScore.statHitPlummetSeagulls<1) {
				lectureType = LectureType.SeaguallsUseful;
				lectures[(int)LectureType.SeaguallsUseful]++;
			} else
			if(lectures[(int)LectureType.SeaguallsPheremones] == 0 && TotalScore.statHitPlummetSeagulls<3 && TotalScore.seagullPheremones < 1) {
				lectureType = LectureType.SeaguallsPheremones;
				lectures[(int)LectureType.SeaguallsPheremones]+=1;
			} else 
			if(lectures[(int)LectureType.Clouds] == 0 && TotalScore.statHitCloudsOnLaunch>0) {
				lectureType = LectureType.Clouds;
				lectures[(int)LectureType.Clouds]+=1;
			} else 
			if(lectures[(int)LectureType.LubricantPlummet] == 0 && TotalScore.airLubricant < 2) {
				lectureType = LectureType.LubricantPlummet;
				lectures[(int)LectureType.LubricantPlummet]+=1;
			} else 
			if(lectures[(int)LectureType.EncouragementPlummet] == 0 && TotalScore.statPlummetAltitudeReached <3000) {
				lectureType = LectureType.EncouragementPlummet;
				lectures[(int)LectureType.EncouragementPlummet]++;
			} else
			if(lectures[(int)LectureType.Somersault] == 0 && TotalScore.statSomersaults < 1) {
				lectureType = LectureType.Somersault;
				lectures[(int)LectureType.Somersault]++;
			} else
			if(lectures[(int)LectureType.SpaceHookDesperate] == 0 && TotalScore.spaceHook < 3) {
				lectureType = LectureType.SpaceHookDesperate;
				lectures[(int)LectureType.SpaceHookDesperate]+=1;
			} else
			if(lectures[(int)LectureType.Crew] == 0 && TotalScore.extraCrewMembers < 3) {
				lectureType = LectureType.Crew;
				lectures[(int)LectureType.Crew]+=1;
			} else {
				ExitLecture();
				return;
			}
		} else if(!TotalScore.statMadeItToHighFive) {
			if(lectures[(int)LectureType.Slopes] == 0 && TotalScore.statUsedCrashSlope < 5) {
				lectureType = LectureType.Slopes;
				lectures[(int)LectureType.Slopes]++;
			} else
			if(lectures[(int)LectureType.CrashDestroy] == 0 && TotalScore.statPercentageDestroyed <0.2f) {
				lectureType = LectureType.CrashDestroy;
				lectures[(int)LectureType.CrashDestroy]+=1;
			} else 
			if(TotalScore.statCrewEnteringCrash < 1 && lectures[(int)LectureType.LubricantPlummet] == 0 && TotalScore.airLubricant < 2) {
				lectureType = LectureType.LubricantPlummet;
				lectures[(int)LectureType.LubricantPlummet]+=1;
			} else 
			if(TotalScore.statCrewEnteringCrash < 1 && lectures[(int)LectureType.Clouds] == 0 && TotalScore.statHitCloudsOnLaunch>0) {
				lectureType = LectureType.Clouds;
				lectures[(int)LectureType.Clouds]+=1;
			} else 
			if(TotalScore.statCrewEnteringCrash < 1 && lectures[(int)LectureType.SeaguallsPheremones] == 0 && TotalScore.statHitPlummetSeagulls<3 && TotalScore.seagullPheremones < 1) {
				lectureType = LectureType.SeaguallsPheremones;
				lectures[(int)LectureType.SeaguallsPheremones]+=1;
			} else 
			if(lectures[(int)LectureType.Bounce] == 0 && TotalScore.bouncyLander < 3) {
				lectureType = LectureType.Bounce;
				lectures[(int)LectureType.Bounce]+=1;
			} else
			if(lectures[(int)LectureType.Buildings] == 0) {
				lectureType = LectureType.Buildings;
				lectures[(int)LectureType.Buildings]+=1;
			} else
			if(lectures[(int)LectureType.LubricantCrash] == 0 && TotalScore.airLubricant < 3) {
				lectureType = LectureType.LubricantCrash;
				lectures[(int)LectureType.LubricantCrash]+=1;
			} else
			if(lectures[(int)LectureType.Crew] == 0 && TotalScore.extraCrewMembers < 3) {
				lectureType = LectureType.Crew;
				lectures[(int)LectureType.Crew]+=1;
			} else 
			if(lectures[(int)LectureType.EncouragementCrash] == 0 && TotalScore.statPercentageDestroyed < 0.2f) {
				lectureType = LectureType.EncouragementCrash;
				lectures[(int)LectureType.EncouragementCrash]+=1;
			} else
			if(lectures[(int)LectureType.EncouragementCrashAwesome] == 0 && TotalScore.statPercentageDestroyed > 0.5f) {
				lectureType = LectureType.EncouragementCrashAwesome;
				lectures[(int)LectureType.EncouragementCrashAwesome]+=1;
			} else {
				ExitLecture();
				return;
			}
		} else if(!TotalScore.statCompletedHighFive) {
			// HighFiveIntro returns early like Missiles, so it is neither counted in lecturesGiven
			// nor wrapped by the sequencing block.
			if(lectures[(int)LectureType.HighFiveIntro] == 0 && TotalScore.statPercentageDestroyed < 0.8f) {
				lectureType = LectureType.HighFiveIntro;
				lectures[(int)LectureType.HighFiveIntro]++;
				ContinueLecture();
				return;
			}
			// Example: with statPercentageDestroyed at 0.4 and CrashDestroy never given,
			// CrashDestroy is chosen; at 0.55 it is skipped and HandCream is considered next.
			if(TotalScore.statPercentageDestroyed < 0.6f) {
				if(lectures[(int)LectureType.CrashDestroy] == 0 && TotalScore.statPercentageDestroyed <0.5f) {
					lectureType = LectureType.CrashDestroy;
					lectures[(int)LectureType.CrashDestroy]+=1;
				} else if(lectures[(int)LectureType.HandCream] == 0 && TotalScore.handCream < 3) {
					lectureType = LectureType.HandCream;
					lectures[(int)LectureType.HandCream]+=1;
				} else
				if(lectures[(int)LectureType.Bounce] == 0 && TotalScore.bouncyLander < 4) {
					lectureType = LectureType.Bounce;
					lectures[(int)LectureType.Bounce]+=1;
				} else 
				if(lectures[(int)LectureType.EncouragementCrash] == 0 && TotalScore.statPercentageDestroyed < 0.2f) {
					lectureType = LectureType.EncouragementCrash;
					lectures[(int)LectureType.EncouragementCrash]+=1;
				} else if(lectures[(int)LectureType.EncouragementCrashAwesome] == 0 && TotalScore.statPercentageDestroyed > 0.5f) {
					lectureType = LectureType.EncouragementCrashAwesome;
					lectures[(int)LectureType.EncouragementCrashAwesome]+=1;
				} else if(lectures[(int)LectureType.Crew] == 0 && TotalScore.extraCrewMembers < 4) {
					lectureType = LectureType.Crew;
					lectures[(int)LectureType.Crew]+=1;
				} else if(lectures[(int)LectureType.Buildings] == 0) {
					lectureType = LectureType.Buildings;
					lectures[(int)LectureType.Buildings]+=1;
				} else if(lectures[(int)LectureType.CrashDestroy] == 1) {
					lectureType = LectureType.CrashDestroy;
					lectures[(int)LectureType.CrashDestroy]+=1;
				} else if(lectures[(int)LectureType.EncouragementCrash] == 0) {
					lectureType = LectureType.EncouragementCrash;
					lectures[(int)LectureType.EncouragementCrash]+=1;
				} else if(lectures[(int)LectureType.Crew] == 0 && TotalScore.extraCrewMembers < 6) {
					lectureType = LectureType.Crew;
					lectures[(int)LectureType.Crew]+=1;
				} else {
					ExitLecture();
					return;
				}
			} else {
				if(lectures[(int)LectureType.HandCream] == 0 && TotalScore.handCream < 3) {
					lectureType = LectureType.HandCream;
					lectures[(int)LectureType.HandCream]+=1;
				} else
				if(lectures[(int)LectureType.HighFiveBetter] == 0) {
					lectureType = LectureType.HighFiveBetter;
					lectures[(int)LectureType.HighFiveBetter]+=1;
				} else if(lectures[(int)LectureType.HighFiveSteady] == 0) {
					lectureType = LectureType.HighFiveSteady;
					lectures[(int)LectureType.HighFiveSteady]+=1;
				} else if(lectures[(int)LectureType.CrashDestroy] == 0) {
					lectureType = LectureType.CrashDestroy;
					lectures[(int)LectureType.CrashDestroy]+=1;
				} else if(lectures[(int)LectureType.CrashDestroy] == 1) {
					lectureType = LectureType.CrashDestroy;
					lectures[(int)LectureType.CrashDestroy]+=1;
				} else if(lectures[(int)LectureType.Buildings] == 0) {
					lectureType = LectureType.Buildings;
					lectures[(int)LectureType.Buildings]+=1;
				} else if(lectures[(int)LectureType.HighFiveBetter] == 1) {
					lectureType = LectureType.HighFiveBetter;
					lectures[(int)LectureType.HighFiveBetter]+=1;
				} else if(lectures[(int)LectureType.HighFiveSteady] == 1) {
					lectureType = LectureType.HighFiveSteady;
					lectures[(int)LectureType.HighFiveSteady]+=1;
				}  else if(lectures[(int)LectureType.Buildings] == 1) {
					lectureType = LectureType.Buildings;
					lectures[(int)LectureType.Buildings]+=1;
				} else {
					ExitLecture();
					return;
				}
			}
		} else {
			if(lectures[(int)LectureType.Congratulations1] == 0) {
				lectureType = LectureType.Congratulations1;
				lectures[(int)LectureType.Congratulations1]++;
			} else {
				lectureType = LectureType.Congratulations2;
				lectures[(int)LectureType.Congratulations2]++;
			}
		}
		// Sequencing, reached only by tier lectures. If no lecture has been counted yet, Intro
		// plays first and the chosen lecture follows it.
		if(lecturesGiven == 0 && lectureType != LectureType.Intro) {
			nextLecture = lectureType;
			lectureType = LectureType.Intro;
		} else if(lecturesGiven == 1) {
			nextLecture = LectureType.PurchaseStuff;
		} else if(lecturesGiven == 3) {
			nextLecture = lectureType;
			lectureType = LectureType.HooHah;
		}
		lecturesGiven++;
		ContinueLecture();
	}
	
	/// <summary>
	/// Chains into another lecture by resetting the stage and clearing nextLecture before speaking
	/// its first line, so the chain stops after one hop. Passing None ends the sequence and starts
	/// the slide instead.
	/// </summary>
	protected void ContinueLecture(LectureType lecture) {
		if(lecture != LectureType.None) {
			lectureType = lecture;
			lectureStage = 0;
			nextLecture = LectureType.None;
			ContinueLecture();
		} else {
			moving = true;
			hasMoved = true;
			nextLecture = LectureType.None;
		}
	}
	
	/// <summary>
	/// Speaks the line at lectureStage for lectureType and stores its duration for Update's timer.
	/// Past the last scripted line, most lectures chain into nextLecture. Intro, PurchaseStuff and
	/// HooHah chain at one fixed stage and end the sequence in their default case. Chain cases
	/// return before the increment below, because the chained call has already advanced its own
	/// stage.
	/// </summary>
	protected void ContinueLecture() {
		// A short delay after every line keeps one Fire1 press from advancing more than one line.
		pressDelay = 0.08f;
		switch(lectureType) {
		// Intro chains at stage 9, after its nine lines at stages 0 to 8.
		case LectureType.Intro:
			switch(lectureStage) {
			case 0:
				lectureDuration = scientist.Talk("Welcome to the\nPost Suicide\nSurvival Lab!",exclaimColor);
				break;
			case 1:
				lectureDuration = scientist.Talk("I have\nInvented several\nPurchasable...");
				break;
			case 2:
				lectureDuration = scientist.Talk("Lander 'improvements'\nThat might...",scienceColor);
				break;
			case 3:
				lectureDuration = scientist.Talk("Dramatically increase\nYour Killing Power!");
				break;
			case 4:
				lectureDuration = scientist.Talk("I have heard\nspeculation,\nThat if you...");
				break;
			case 5:
				lectureDuration = scientist.Talk("Kill enough,\nYou may be\nAble to...");
				break;
			case 6:
				lectureDuration = scientist.Talk("Achieve\nthe legendary");
				break;
			case 7:
				lectureDuration = scientist.Talk("'High Five'.",exclaimColor);
				break;
			case 8:
				lectureDuration = scientist.Talk("No Bro has\nEver achieved\nthis before.");
				break;
			// Returns here because ContinueLecture(nextLecture) has already spoken and advanced
			// the chained lecture, or has started the slide when nextLecture is None.
			case 9:
				ContinueLecture(nextLecture);
				return;
			// Only reached with a stage beyond the chain stage; it ends the sequence, and the
			// increment below still runs.
			default:
				moving = true;
				hasMoved = true;
				break;
			}
			break;
		case LectureType.PurchaseStuff:
			switch(lectureStage) {
			case 0:
				lectureDuration = scientist.Talk("If you need\nto find out\nMore about...");
				break;
			case 1:
				lectureDuration = scientist.Talk("Any of my\nInventions,\nSelect the");
				break;
			case 2:
				lectureDuration = scientist.Talk("Item and I\nWill tell more\nAbout it!");
				break;
			case 3:
				ContinueLecture(nextLecture);
				return;
			default:
				moving = true;
				hasMoved = true;
				break;
			}
			break;
		case LectureType.HooHah:
			switch(lectureStage) {
			case 0:
				lectureDuration = scientist.Talk("According to my\nsecret charts and\ndiagrams...");
				break;
			case 1:
				lectureDuration = scientist.Talk("Your progress may...\nOr may not...\nBe exceptional.");
				break;
			case 2:
				lectureDuration = scientist.Talk("Well done!");
				break;
			case 3:
				lectureDuration = scientist.Talk("You may,\nOr may not,\nBe on the...");
				break;
			case 4:
				lectureDuration = scientist.Talk("path to\nSuccess!");
				break;
			case 5:
				ContinueLecture(nextLecture);
				return;
			default:
				moving = true;
				hasMoved = true;
				break;
			}
			break;
		case LectureType.Bounce:
			switch(lectureStage) {
			case 0:
				lectureDuration = scientist.Talk("I have found\nA way of\nIncreasing your...");
				break;
			case 1:
				lectureDuration = scientist.Talk("Lander Elasticity.\nKind of like\nStoring an egg...");
				break;
			case 2:
				lectureDuration = scientist.Talk("In vinegar,\nBut much more\nDeadly!");
				break;
			// For lectures like this one, any stage past the last scripted line chains onward;
			// here that is stage 3 and up.
			default:
				ContinueLecture(nextLecture);
				return;
			}
			break;
		case LectureType.Buildings:
			switch(lectureStage) {
			case 0:
				lectureDuration = scientist.Talk("It seems the\nSeagulls have\nEmployed hairless...");
				break;
			case 1:
				lectureDuration = scientist.Talk("Beasts Known as\n'Humans'.");
				break;
			case 2:
				lectureDuration = scientist.Talk("These 'Humans'\nbuild for them\nstructures known...");
				break;
			case 3:
				lectureDuration = scientist.Talk("As 'buildings'\nWhich are suprisingly\nExplosive.");
				break;
			default:
				ContinueLecture(nextLecture);
				return;
			}
			break;
		case LectureType.Clouds:
			switch(lectureStage) {
			case 0:
				lectureDuration = scientist.Talk("Surrounding the\nUgly Blue\nPlanet is a...");
				break;
			case 1:
				lectureDuration = scientist.Talk("Layer of moist\nfluffy air\ncalled 'Clouds'.");
				break;
			case 2:
				lectureDuration = scientist.Talk("These 'Clouds'\nNot only seem\nTo trap the...");
				break;
			case 3:
				lectureDuration = scientist.Talk("Seagulls within\ntheir atmosphere,\nBut have...");
				break;
			case 4:
				lectureDuration = scientist.Talk("Curiously useful\nCooling properties...");
				break;
			case 5:
				lectureDuration = scientist.Talk("I will have to\nresearch this\nfurther!");
				break;
			default:
				ContinueLecture(nextLecture);
				return;
			}
			break;
		case LectureType.Congratulations1:
			switch(lectureStage) {
			case 0:
				lectureDuration = scientist.Talk("In all my\nlife and studies...");
				break;
			case 1:
				lectureDuration = scientist.Talk("I have never\nwitnessed anything...");
				break;
			case 2:
				lectureDuration = scientist.Talk("So beautiful!",exclaimColor);
				break;
			case 3:
				lectureDuration = scientist.Talk("I am filled\nWith steamy\nMan-foam...");
				break;
			case 4:
				lectureDuration = scientist.Talk("For your\nAchievement!");
				break;
			default:
				ContinueLecture(nextLecture);
				return;
			}
			break;
		case LectureType.Congratulations2:
			switch(lectureStage) {
			case 0:
				lectureDuration = scientist.Talk("This planet\nAnd its savage\nSeagulls clearly");
				break;
			case 1:
				lectureDuration = scientist.Talk("Pose no threat\nto you!");
				break;
			case 2:
				lectureDuration = scientist.Talk("I whimper\nIn your\nGlorious presence",exclaimColor);
				break;
			case 3:
				lectureDuration = scientist.Talk("and meekly\nSalute you!");
				break;
			default:
				ContinueLecture(nextLecture);
				return;
			}
			break;
		case LectureType.CrashDestroy:
			switch(lectureStage) {
			case 0:
				lectureDuration = scientist.Talk("My extensive\nstudies have\nShown...");
				break;
			case 1:
				lectureDuration = scientist.Talk("That nothing\nfacilitates\nBro love...");
				break;
			case 2:
				lectureDuration = scientist.Talk("Like wanton\nDestruction.");
				break;
			case 3:
				lectureDuration = scientist.Talk("If you manage\nto destroy\nMost of this...");
				break;
			case 4:
				lectureDuration = scientist.Talk("Planet, you\nmay be able to\nachieve a...");
				break;
			case 5:
				lectureDuration = scientist.Talk("'PERFECT HIGH-FIVE'.");
				break;
			default:
				ContinueLecture(nextLecture);
				return;
			}
			break;
		case LectureType.Crew:
			switch(lectureStage) {
			case 0:
				lectureDuration = scientist.Talk("If you find\nYour crew\nIs dying too...");
				break;
			case 1:
				lectureDuration = scientist.Talk("Quickly,\nConsider upgrading\nYour Lander...");
				break;
			case 2:
				lectureDuration = scientist.Talk("with extended\nCrew supplies.");
				break;
			case 3:
				lectureDuration = scientist.Talk("My superior crew\nSupplies Are\nEndlessly Replaceable!");
				break;
			default:
				ContinueLecture(nextLecture);
				return;
			}
			break;
		// Drinking has no lines: stage 0 only logs an error and leaves lectureDuration at its
		// previous value, and stage 1 chains onward.
		case LectureType.Drinking:
			switch(lectureStage) {
			case 0:
				Debug.LogError("No Drinking Lecture");
				break;
			default:
				ContinueLecture(nextLecture);
				return;
			}
			break;
		case LectureType.EncouragementCrash:
			switch(lectureStage) {
			case 0:
				lectureDuration = scientist.Talk("I saw a\ndrawing a\nChild drew...");
				break;
			case 1:
				lectureDuration = scientist.Talk("Of a Seagull\nOnce...");
				break;
			case 2:
				lectureDuration = scientist.Talk("It was terrifying.");
				break;
			case 3:
				lectureDuration = scientist.Talk("I'm swollen\nwith gratitude...");
				break;
			case 4:
				lectureDuration = scientist.Talk("That I have you\nprotecting me!");
				break;
			default:
				ContinueLecture(nextLecture);
				return;
			}
			break;
		case LectureType.EncouragementCrashAwesome:
			switch(lectureStage) {
			case 0:
				lectureDuration = scientist.Talk("The Seagull\nOverlords keep\nFoiling our...");
				break;
			case 1:
				lectureDuration = scientist.Talk("Attempts at\n'High Five' inducing\nViolence!");
				break;
			case 2:
				lectureDuration = scientist.Talk("However!",exclaimColor);
				break;
			case 3:
				lectureDuration = scientist.Talk("With my immense\nBrain, and...");
				break;
			case 4:
				lectureDuration = scientist.Talk("Your utter\nDisregard for\nYour own safety...");
				break;
			case 5:
				lectureDuration = scientist.Talk("We may,\nOr may not,\nPrevail!");
				break;
			default:
				ContinueLecture(nextLecture);
				return;
			}
			break;
		case LectureType.PlummetDown:
			switch(lectureStage) {
			case 0:
				lectureDuration = scientist.Talk("My studies prove\nThat beneath a\nLayer of...");
				break;
			case 1:
				lectureDuration = scientist.Talk("Heat causing\n'air'...");
				break;
			case 2:
				lectureDuration = scientist.Talk("And mighty\nseagulls...");
				break;
			case 3:
				lectureDuration = scientist.Talk("Is a surface\nPuckered with...");
				break;
			case 4:
				lectureDuration = scientist.Talk("mysterious\nmystery",scienceColor);
				break;
			default:
				ContinueLecture(nextLecture);
				return;
			}
			break;
		case LectureType.EncouragementPlummet:
			switch(lectureStage) {
			case 0:
				lectureDuration = scientist.Talk("Your path through\nThe sky\nwas wild...");
				break;
			case 1:
				lectureDuration = scientist.Talk("And beautiful!",exclaimColor);
				break;
			case 2:
				lectureDuration = scientist.Talk("Like a\nMagestic Swan...");
				break;
			case 3:
				lectureDuration = scientist.Talk("That was also\nOn fire..\n");
				break;
			case 4:
				lectureDuration = scientist.Talk("And filled\nWith Grenades!");
				break;
			default:
				ContinueLecture(nextLecture);
				return;
			}
			break;
		// GoodProgress only logs an error on every call, with no stage handling, and its
		// lectureStage still increments below.
		case LectureType.GoodProgress:
			Debug.LogError("No Good Progress Text");
			break;
		case LectureType.HandCream:
			switch(lectureStage) {
			case 0:
				lectureDuration = scientist.Talk("I have developed\nA sort of\nLotion...");
				break;
			case 1:
				lectureDuration = scientist.Talk("That absorbs\nSome of the...");
				break;
			case 2:
				lectureDuration = scientist.Talk("Destructive Power\nOf a misplaced\n'High Five'.",failColor);
				break;
			case 3:
				lectureDuration = scientist.Talk("It may provide\nMore chances...");
				break;
			case 4:
				lectureDuration = scientist.Talk("Of 'High Five'\nSuccess.");
				break;
			default:
				ContinueLecture(nextLecture);
				return;
			}
			break;
		case LectureType.HighFiveBetter:
			switch(lectureStage) {
			case 0:
				lectureDuration = scientist.Talk("News of your\nSpectacular...");
				break;
			case 1:
				lectureDuration = scientist.Talk("Near Perfect\n'High Five'\nTravels...");
				break;
			case 2:
				lectureDuration = scientist.Talk("Before you.");
				break;
			case 3:
				lectureDuration = scientist.Talk("I am stunned by\nThe intensity of\nYour Bro Love...");
				break;
			case 4:
				lectureDuration = scientist.Talk("Will be a\nthing of legend!",exclaimColor);
				break;
			default:
				ContinueLecture(nextLecture);
				return;
			}
			break;
		case LectureType.HighFiveIntro:
			switch(lectureStage) {
			case 0:
				lectureDuration = scientist.Talk("I have reserched\nThe ancient\nart of the...");
				break;
			case 1:
				lectureDuration = scientist.Talk("'High Five'",scienceColor);
				break;
			case 2:
				lectureDuration = scientist.Talk("It is a history\nOf both violence,\nAnd bloodshed.");
				break;
			case 3:
				lectureDuration = scientist.Talk("My studies show\nThat under the\nright conditions...");
				break;
			case 4:
				lectureDuration = scientist.Talk("It may be\nPossible to\nAchieve a...");
				break;
			case 5:
				lectureDuration = scientist.Talk("'Perfect\nHigh Five'",exclaimColor);
				break;
			case 6:
				lectureDuration = scientist.Talk("Which May,\nOr may not\nIrrevocably alter...");
				break;
			case 7:
				lectureDuration = scientist.Talk("The fabric of\nThe Universe...");
				break;
			case 8:
				lectureDuration = scientist.Talk("And make\nyou feel...");
				break;
			case 9:
				lectureDuration = scientist.Talk("'Super Awesome'.",exclaimColor);
				break;
			default:
				ContinueLecture(nextLecture);
				return;
			}
			break;
		case LectureType.HighFiveSteady:
			switch(lectureStage) {
			// Switch order does not affect playback; stages run 0 to 7 in numeric order, so these
			// two lines come after the insurance line.
			case 6:
				lectureDuration = scientist.Talk("I feel we\nAre getting close!");
				break;
			case 7:
				lectureDuration = scientist.Talk("It may take\nOnly a little\nMore destruction...");
				break;
			case 0:
				lectureDuration = scientist.Talk("I envy your\nRuined palms\nAnd your...");
				break;
			case 1:
				lectureDuration = scientist.Talk("other grievious\nBodily harm.",failColor);
				break;
			case 2:
				lectureDuration = scientist.Talk("Someday,\nI would that\nI could be...");
				break;
			case 3:
				lectureDuration = scientist.Talk("A Bro like yourself.");
				break;
			case 4:
				lectureDuration = scientist.Talk("Filled with\nBro Love...");
				break;
			case 5:
				lectureDuration = scientist.Talk("And unable to\nPurchase insurance\nof any kind!");
				break;
			default:
				ContinueLecture(nextLecture);
				return;
			}
			break;
		case LectureType.SpaceHook:
			switch(lectureStage) {
			case 0:
				lectureDuration = scientist.Talk("I have\ndeveloped a\nTechnology...",scienceColor);
				break;
			case 1:
				lectureDuration = scientist.Talk("That should\nallow you to\npull yourself...");
				break;
			case 2:
				lectureDuration = scientist.Talk("Towards objects\nwhile In orbit!");
				break;
			case 3:
				lectureDuration = scientist.Talk("It may enable\nYou to catch\nsweeter stuff");
				break;
			case 4:
				lectureDuration = scientist.Talk("And score more\nSpace Moneys!",exclaimColor);
				break;
			default:
				ContinueLecture(nextLecture);
				return;
			}
			break;
		case LectureType.SpaceHookDesperate:
			switch(lectureStage) {
			case 0:
				lectureDuration = scientist.Talk("Space is\nA massive,\nEmpty Void...",scienceColor);
				break;
			case 1:
				lectureDuration = scientist.Talk("Teaming with\ndeadly dangers!");
				break;
			case 2:
				lectureDuration = scientist.Talk("However!",exclaimColor);
				break;
			case 3:
				lectureDuration = scientist.Talk("A more powerful\nspace hook\nMay help you...");
				break;
			case 4:
				lectureDuration = scientist.Talk("avoid that\nNasty Stuff.");
				break;
			default:
				ContinueLecture(nextLecture);
				return;
			}
			break;
		case LectureType.LaunchCareful:
			switch(lectureStage) {
			case 0:
				lectureDuration = scientist.Talk("Above this\nFilthy...");
				break;
			case 1:
				lectureDuration = scientist.Talk("Seagull-ruled\nPlanet...");
				break;
			case 2:
				lectureDuration = scientist.Talk("Is a Bounty\nOf explody things!");
				break;
			case 3:
				lectureDuration = scientist.Talk("Some will\nKill you...");
				break;
			case 4:
				lectureDuration = scientist.Talk("However!");
				break;
			case 5:
				lectureDuration = scientist.Talk("Some will\nMake you rich!");
				break;
			default:
				ContinueLecture(nextLecture);
				return;
			}
			break;
		case LectureType.LubricantCrash:
			switch(lectureStage) {
			case 0:
				lectureDuration = scientist.Talk("It occurs to\nMe now...");
				break;
			case 1:
				lectureDuration = scientist.Talk("That your lander\nHas a terrible\nFlaw...",failColor);
				break;
			case 2:
				lectureDuration = scientist.Talk("That it explodes\nWhenever it\nStops...");
				break;
			case 3:
				lectureDuration = scientist.Talk("However!",exclaimColor);
				break;
			case 4:
				lectureDuration = scientist.Talk("Instead of\nfixing That...");
				break;
			case 5:
				lectureDuration = scientist.Talk("I can offer\nYou this\nspecial Lubricant...");
				break;
			case 6:
				lectureDuration = scientist.Talk("That may make\nI travel\nmuch Faster!",scienceColor);
				break;
			default:
				ContinueLecture(nextLecture);
				return;
			}
			break;
		case LectureType.LubricantPlummet:
			switch(lectureStage) {
			case 0:
				lectureDuration = scientist.Talk("To reduce friction...");
				break;
			case 1:
				lectureDuration = scientist.Talk("And reduce the\nRisk of exploding\nin mid-air...");
				break;
			case 2:
				lectureDuration = scientist.Talk("I have developed\nA scientifically\nenhanced ointment...",scienceColor);
				break;
			case 3:
				lectureDuration = scientist.Talk("That you can\nApply to your\nLander");
				break;
			case 4:
				lectureDuration = scientist.Talk("I would totally\nSuggest you\nPurchase some!");
				break;
			default:
				ContinueLecture(nextLecture);
				return;
			}
			break;
		case LectureType.Missiles:
			switch(lectureStage) {
			case 0:
				lectureDuration = scientist.Talk("ERM...");
				break;
			case 1:
				lectureDuration = scientist.Talk("I think I\nhave made A...");
				break;
			case 2:
				lectureDuration = scientist.Talk("Terrible Mistake...",failColor);
				break;
			case 3:
				lectureDuration = scientist.Talk("I seems my\nSuper naturally\nPotent...",scienceColor);
				break;
			case 4:
				lectureDuration = scientist.Talk("Seagull Pheremones...");
				break;
			case 5:
				lectureDuration = scientist.Talk("Also attract\nSurface to air\nMissiles...");
				break;
			default:
				ContinueLecture(nextLecture);
				return;
			}
			break;
		case LectureType.SeaguallsPheremones:
			switch(lectureStage) {
			case 0:
				lectureDuration = scientist.Talk("I suggest\nyou try\nmy All new...");
				break;
			case 1:
				lectureDuration = scientist.Talk("Experimental,\nSuper Naturally\nPotent...");
				break;
			case 2:
				lectureDuration = scientist.Talk("Seagull Pheremones.");
				break;
			case 3:
				lectureDuration = scientist.Talk("Nothing brings\non wave after\nwave of...");
				break;
			case 4:
				lectureDuration = scientist.Talk("Psychotically aroused\nSeagulls like\nthese bad boys!",exclaimColor);
				break;
			default:
				ContinueLecture(nextLecture);
				return;
			}
			break;
		case LectureType.SeaguallsUseful:
			switch(lectureStage) {
			case 0:
				lectureDuration = scientist.Talk("I have been\ndoing some tests...");
				break;
			case 1:
				lectureDuration = scientist.Talk("And have discovered\nThat segull blood...");
				break;
			case 2:
				lectureDuration = scientist.Talk("Has Quasi-mystical\nCooling abilities.",scienceColor);
				break;
			case 3:
				lectureDuration = scientist.Talk("I urge you to\ntry violently\nengage with...");
				break;
			case 4:
				lectureDuration = scientist.Talk("These beasts to\nUtilize their\nBlood's potential.");
				break;
			default:
				ContinueLecture(nextLecture);
				return;
			}
			break;
		case LectureType.Slopes:
			switch(lectureStage) {
			case 0:
				lectureDuration = scientist.Talk("After extensive\nResearch...",scienceColor);
				break;
			case 1:
				lectureDuration = scientist.Talk("And countless\ntragic experiments...");
				break;
			case 2:
				lectureDuration = scientist.Talk("I have discovered\nthat while applying\nforce downwards...");
				break;
			case 3:
				lectureDuration = scientist.Talk("While upon a\ndownward slope...");
				break;
			case 4:
				lectureDuration = scientist.Talk("You may be able\nTo defy\nthis planet's");
				break;
			case 5:
				lectureDuration = scientist.Talk("uncool 'gravity'\nEffects.");
				break;
			default:
				ContinueLecture(nextLecture);
				return;
			}
			break;
		case LectureType.Somersault:
			switch(lectureStage) {
			case 0:
				lectureDuration = scientist.Talk("I noticed...\nAfter much...");
				break;
			case 1:
				lectureDuration = scientist.Talk("Painstaking\nobservation...");
				break;
			case 2:
				lectureDuration = scientist.Talk("That it might\nBe Possible\nTo fly...");
				break;
			case 3:
				lectureDuration = scientist.Talk("The Lander in\nA Full Circle...");
				break;
			case 4:
				lectureDuration = scientist.Talk("And that this\nWould be...");
				break;
			case 5:
				lectureDuration = scientist.Talk("Kind of\nAwesome!",exclaimColor);
				break;
			default:
				ContinueLecture(nextLecture);
				return;
			}
			break;
		// An unhandled lecture type ends the sequence immediately.
		default:
			moving = true;
			hasMoved = true;
			break;
		}
		// Runs after every spoken line, so the next call reads the following stage.
		lectureStage ++;
		// A line with no duration from Talk ends the sequence at once, rather than leaving the
		// timer in Update to fire on every frame.
		if(lectureDuration <= 0) {
			moving = true;
			hasMoved = true;
		}
	}
	/// <summary>
	/// Ends without speaking; this is used when ChooseLecture finds no lecture to give.
	/// </summary>
	protected void ExitLecture() {
		moving = true;
		hasMoved = true;
	}
	
	// Update is called once per frame
	void Update () {
		// Counts frames so that one-time UI setup and the Fire1 warm-up in the checks below can
		// key off it.
		frame++;
		// Caps the step at 0.033 s, so a long frame (for example right after loading) advances the
		// delays and the slide by at most that much.
		float t = Mathf.Clamp(Time.deltaTime,0.0f,0.033f);
		// UI texts are set on the first Update rather than in Start.
		if(frame == 1) {
			titleText.SetText("LABORATORY");
			moneysText.SetText("MONEYS! ");
			moneysText.SetColor(Color.white,Color.yellow);
		}
		// M and N adjust the score by 5000 in either direction.
		if(Input.GetKeyDown(KeyCode.M)) {
			TotalScore.score += 5000;
		}
		if(Input.GetKeyDown(KeyCode.N)) {
			TotalScore.score -= 5000;
		}
		// R clears the saved score state and reloads this scene. The static lecture counters and
		// hasLoadedLectures are not reset by the reload.
		if(Input.GetKeyDown(KeyCode.R)) {
			TotalScore.ClearSave();
			Application.LoadLevel(Application.loadedLevel);
		}
		// Counts down only while positive, so ChooseLecture and SaveLectures run exactly once per
		// load. Saving comes after choosing so the counter just incremented is persisted.
		if(talkDelay > 0) {
			talkDelay -= t;
			if(talkDelay <= 0) {
				ChooseLecture();
				SaveLectures();
			}
		}
		// pressDelay keeps decreasing without bound; only its sign matters.
		pressDelay -= t;
		// Fire1 advances a line only after pressDelay, after frame 20 and before the lecture has
		// ended. Space skips all three checks and advances at any time, including before a lecture
		// is chosen or after hasMoved.
		if((pressDelay < 0 && frame >20 && !hasMoved && Input.GetButtonDown("Fire1")) || Input.GetKeyDown(KeyCode.Space)) {
			ContinueLecture();
		} else if(!hasMoved){
			lectureDuration-= t;
			if(lectureDuration <= 0) {
				ContinueLecture();
			}
		}
		// Slides the scientist and background toward their recorded x positions, and enables the
		// menus partway through the slide.
		if(moving) {
			int i = 0;
			// Movement only happens while the scientist is left of the target, since it starts at
			// x 47 and moves right.
			if(scientist.transform.position.x < scientistPosX) {
				// Lerp factor t*7 covers about 23% of the remaining gap per frame at the 0.033 s
				// cap, giving an ease-out; both objects use the same factor, so they arrive
				// together.
				scientist.transform.position = new Vector3(Mathf.Lerp(scientist.transform.position.x,scientistPosX,t*7.0f),scientist.transform.position.y,scientist.transform.position.z);
				background.position = new Vector3(Mathf.Lerp(background.position.x,backgroundPosX,t*7.0f),background.position.y,background.position.z);
				// Snaps both objects exactly into place within 1 unit of the target, which ends
				// the slide and clears moving.
				if(Mathf.Abs(scientist.transform.position.x-scientistPosX)<1.0f) {
					scientist.transform.position = new Vector3(scientistPosX,scientist.transform.position.y,scientist.transform.position.z);
					background.position = new Vector3(backgroundPosX,background.position.y,background.position.z);
					moving = false;
					if(!activatedMenues) {
						for(i = 0;i<menus.Length;i++) {
							menus[i].gameObject.SetActiveRecursively(true);
						}
						activatedMenues = true;
					}
				} else if(Mathf.Abs(scientist.transform.position.x-scientistPosX) <16 && !activatedMenues) {
					for(i = 0;i<menus.Length;i++) {
						menus[i].gameObject.SetActiveRecursively(true);
					}
					activatedMenues = true;
				}
			}
		}
	}
}
