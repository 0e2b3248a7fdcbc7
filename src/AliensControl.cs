/*
 * Runs the between-rounds dialogue scene. On start it restores from PlayerPrefs how often each
 * conversation has been shown. It picks one conversation from last round's TotalScore results and
 * those counts, and saves the counts at once. Each advance press, and each expiry of the short
 * timer armed on a script's final line, calls Action. Action shows the line for the current
 * conversationState and then steps it forward. At a script's closing state it resets
 * conversationState, increments speechState and loads ShipLaunch; because these fields are static,
 * the position and the intro flag carry across scene loads for the life of the app.
 */
using UnityEngine;

public class AliensControl : MonoBehaviour
{
    /// <summary>
    /// Set on the frame a press starts and cleared on release, so it reads true while the advance
    /// input is held.
    /// </summary>
    protected bool spaceIsDown;

    /// <summary>
    /// Index of the next line in the current script. It is static, so it survives scene loads and
    /// only returns to 0 in the closing branch of a script in Action, or when R reloads the scene.
    /// </summary>
    public static int conversationState;
    /// <summary>
    /// Count of conversations finished since the app started. It is static, so it is 0 only on the
    /// first visit, which is what makes ChooseLecture pick the intro.
    /// </summary>
    public static int speechState;
    /// <summary>
    /// Seconds left before Action fires by itself. Update only counts it down while it is above 0,
    /// so 0 or less means no auto-advance is pending.
    /// </summary>
    protected float actionTimer;

    /// <summary>
    /// The two speakers; every line goes to one of them through Talk, so both must be assigned in
    /// the scene or the first Talk call throws a NullReferenceException.
    /// </summary>
    public Alien alien1;
    public Alien alien2;

    /// <summary>
    /// Scene time, accumulated from clamped frame steps. It is static, so after the first visit it
    /// is already above 1.6 and later visits skip the prompt and accept input at once.
    /// </summary>
    protected static float startCounter;

    /// <summary>
    /// Play count per conversation slot, read by ChooseLecture and persisted under one PlayerPrefs
    /// key per index. A 0 means that conversation has not been shown in this save.
    /// </summary>
    public static int[] lecturesDone;

    protected bool setLecture;
    /// <summary>
    /// Chosen once in Start; Action switches on it for every line spoken in this scene.
    /// </summary>
    protected LectureType lectureType;

    /// <summary>
    /// Order matters here. The array must exist before LoadLectures, whose loop is bounded by its
    /// Length. Saved counts and stats must both be in place before ChooseLecture tests them.
    /// </summary>
    private void Start()
	{
        // Max should be 31
        lecturesDone = new int[(int)LectureType.LecturesLength];
        for(int i = 0; i < lecturesDone.Length; i++)
        {
            lecturesDone[i] = 0;
        }

        // Replaces each slot with its saved count, or 0 when that key was never written.
        LoadLectures();

        // Load runs only while hasSavedStats is false; on later visits TotalScore keeps the values
        // it already holds.
        if(!TotalScore.hasSavedStats)
        {
            TotalScore.Load();
        }

        TotalScore.ResetGamePlayValues();

        // Runs after the stats step, because the choice reads TotalScore fields and lecturesDone.
        ChooseLecture();

        // Saved straight away, so the counter ChooseLecture just raised is stored even if the
        // player quits before the conversation ends. Without this, a one-shot conversation could
        // play again on the next run.
        SaveLectures();
	}

    /// <summary>
    /// Writes every slot under the prefix plus its index; for example, slot 11 goes under the key
    /// ending in _11. The key format must match LoadLectures exactly, or saved counts are lost.
    /// </summary>
    private void SaveLectures()
    {
        for (int i = 0; i < lecturesDone.Length; i++)
        {
            PlayerPrefs.SetInt("Aliens_Bros_Talk_" + i, lecturesDone[i]);
        }
    }

    /// <summary>
    /// Reads the same keys that SaveLectures writes, with 0 as the default. It needs the array
    /// already allocated, since the loop runs to lecturesDone.Length.
    /// </summary>
    private void LoadLectures()
    {
        for (int i = 0; i < lecturesDone.Length; i++)
        {
            lecturesDone[i] = PlayerPrefs.GetInt("Aliens_Bros_Talk_" + i, 0);
        }
    }
	
	// Update is called once per frame
	void Update()
	{
        // R clears the save, restarts the conversation and reloads this scene. The reload does not
        // touch static fields, so speechState and startCounter keep their values.
        if(Input.GetKeyDown(KeyCode.R))
        {
            TotalScore.ClearSave();
            conversationState = 0;
            
            Application.LoadLevel(Application.loadedLevel);
        }

        // Clamped to 0.033 s, so a long frame only advances the counters by a small step. For
        // example, a 0.5 s loading hitch counts as 0.033 s, so it can neither skip the prompt
        // window nor make a timer fire early.
        float delta = Mathf.Clamp(Time.deltaTime, 0.0f, 0.033f);
        
		// First phase: the counter only counts up and input is ignored. The prompt appears on the
		// frame the counter crosses 1.5 s.
		if (startCounter < 1.5f)
		{
			startCounter += delta;
			// True on a single frame only, because from the next frame on the else branch runs
			// instead.
			if (startCounter >= 1.5f)
			{
				alien1.Talk("PRESS\nSPACE BAR!");
			}
		}
		else
		{
			// The counter keeps rising. Input is read only above 1.6, so presses in the first 0.1
			// s of clamped time after the prompt do nothing.
			startCounter += delta;
			if (startCounter > 1.6f)
			{
				// Fire1 and Space each advance one line per press. GetButtonDown and GetKeyDown
				// are true only on the frame the press starts, so holding the input does not
				// repeat lines.
				if (Input.GetButtonDown("Fire1") || Input.GetKeyDown(KeyCode.Space))
				{
					spaceIsDown = true;
					Action();
				}
				// A release of either input clears the held flag.
				if (Input.GetButtonUp("Fire1") || Input.GetKeyUp(KeyCode.Space))
				{
					spaceIsDown = false;
				}
			}
		}
		
		// Auto-advance, armed by a script's last spoken line. It calls Action once on the frame it
		// reaches 0. For example, a 2.0 s timer runs out after about 61 frames at the clamped
		// 0.033 s step.
		if(actionTimer > 0)
		{
            actionTimer -= delta;
            // Action runs only on the frame the timer crosses zero; after that the timer stays at
            // or below 0 until a script arms it again.
            if (actionTimer <= 0)
			{
				Action();
			}
		}
	}
    
	/// <summary>
	/// Activates both aliens and all their children before calling Blink, so Blink runs on active
	/// objects even if the aliens were hidden.
	/// </summary>
	public void BlinkAliens()
	{
		alien1.gameObject.SetActiveRecursively(true);
		alien2.gameObject.SetActiveRecursively(true);
		
		alien1.Blink();
		alien2.Blink();
	}
	
    /// <summary>
    /// Ends the scene: stats are reset, ShipLaunch is requested, then the lecture counts are saved.
    /// The save still runs, because LoadLevel returns to this method.
    /// </summary>
    protected void Launch()
    {
        TotalScore.ResetStats();
        Application.LoadLevel("ShipLaunch");
        SaveLectures();
    }
    
    /// <summary>
    /// Picks one conversation. On the first visit that is the intro. Otherwise the first matching
    /// rule wins, in this order: unseen one-shot praise, the plummet group when statMadeItToCrash
    /// is false, the crew rule, then the crash group. Each rule that picks a tracked conversation
    /// increments that conversation's slot in lecturesDone.
    /// </summary>
    protected void ChooseLecture()
    {
        // speechState is 0 only before any conversation has finished in this run.
        if (speechState == 0)
        {
            lectureType = LectureType.Intro;
        }
        else if (speechState > 0)
        {
            // One-shot rules: slots 11, 12 and 30 go from 0 to 1 when chosen, so each plays once
            // per save. For example, successfullHighFives at 3 with slot 11 at 0 gives
            // Congratulations1. On the next visit slot 11 is 1, so the test falls through to slot
            // 12.
            if(TotalScore.successfullHighFives > 0 && lecturesDone[(int)LectureType.Congratulations1] == 0)
            {
                lecturesDone[(int)LectureType.Congratulations1]++;
                lectureType = LectureType.Congratulations1;
            }
            else if(TotalScore.achievementFacePlant > 0 && lecturesDone[(int)LectureType.Congratulations2] == 0)
            {
                lecturesDone[(int)LectureType.Congratulations2]++;
                lectureType = LectureType.Congratulations2;
            }
            else if(TotalScore.achievementCaughtKittens == 1 && lecturesDone[(int)LectureType.HooHah] == 0)
            {
                lecturesDone[(int)LectureType.HooHah]++;
                lectureType = LectureType.HooHah;
            }
            else if (!TotalScore.statMadeItToCrash)
            {
                // A conversation plays whenever its slot is 0. Once seen, it repeats only when a
                // fresh Random.value beats the threshold, here about a 5% chance.
                if (TotalScore.seagullPheremones < 2 && (lecturesDone[(int)LectureType.SeaguallsUseful] == 0 || Random.value > 0.95f))
                {
                    lecturesDone[(int)LectureType.SeaguallsUseful]++;
                    lectureType = LectureType.SeaguallsUseful;
                }
                else if (TotalScore.airLubricant < 2 && (lecturesDone[(int)LectureType.LubricantPlummet] == 0 || Random.value > 0.9f))
                {
                    lecturesDone[(int)LectureType.LubricantPlummet]++;
                    lectureType = LectureType.LubricantPlummet;
                }
                else if (TotalScore.seagullPheremones > 0 && (lecturesDone[(int)LectureType.Missiles] == 0 || Random.value > 0.5f) && ShopController.lectures[(int)LectureType.Missiles] > 0)
                {
                    lecturesDone[(int)LectureType.Missiles]++;
                    lectureType = LectureType.Missiles;
                }
                else
                {
                    lecturesDone[(int)LectureType.EncouragementPlummet]++;
                    lectureType = LectureType.EncouragementPlummet;
                }
            }
            else if(TotalScore.extraCrewMembers < 2 && (lecturesDone[(int)LectureType.Crew] == 0 || Random.value > 0.8f))
            {
                lecturesDone[(int)LectureType.Crew]++;
                lectureType = LectureType.Crew;
            }
            else 
            {
                // Crash group. EncouragementCrash comes first when under half was destroyed (for
                // example 0.3), and slot 19 is unseen or a roll above 0.7 succeeds.
                if(TotalScore.statPercentageDestroyed < 0.5f && (lecturesDone[(int)LectureType.EncouragementCrash] == 0 || Random.value > 0.7f))
                {
                    lecturesDone[(int)LectureType.EncouragementCrash]++;
                    lectureType = LectureType.EncouragementCrash;
                }
                else if (Random.value > 0.6f)
                {
                    lectureType = LectureType.Drinking;
                }
                else if (Random.value > 0.4f)
                {
                    lectureType = LectureType.GoodProgress;
                }
                else if (Random.value > 0.6f)
                {
                    lectureType = LectureType.EncouragementCrashAwesome;
                }
                else
                {
                    // Buildings has no case of its own in Action, so it plays the default script.
                    lectureType = LectureType.Buildings;
                }
            }
        }
        
        setLecture = true;
    }
	
	/// <summary>
	/// Called once per advance press and once when actionTimer expires. Each case is one script.
	/// The branch for the current conversationState speaks its line, and the shared increment at
	/// the end moves to the next state. An Action whose state matches no branch speaks nothing but
	/// still advances the state.
	/// </summary>
	protected void Action()
	{
		switch (lectureType)
		{
            case LectureType.Intro:
                // Intro: five lines, then the closing state 5. The last line, at state 4, arms a 2
                // s timer so the scene moves on without another press.
                if (conversationState == 0)
                    alien1.Talk("AWESOME!!!");
                else if (conversationState == 1)
                    alien2.Talk("I'M PUMPED");
                else if (conversationState == 2)
                    alien1.Talk("LET'S DO THIS\nBRO!");
                else if (conversationState == 3)
                    alien2.Talk("OMG OMG\nOMG OMG!");
                else if (conversationState == 4)
                {
                    alien1.Talk("OMG OMG\nOMG OMG!");
                    // The state is then 5, so either the timer's Action or an earlier press
                    // reaches the closing branch below.
                    actionTimer = 2.0f;
                }
                else if (conversationState == 5)
                {
                    // Closing branch shared by every script: reset the line index for the next
                    // visit, count the finished conversation so later visits skip the intro, and
                    // launch. The return skips the increment at the end, which would otherwise
                    // leave conversationState at 1.
                    conversationState = 0;
                    speechState++;
					Launch();
                    return;
                }
                break;
            // Chosen for successful high fives while slot 11 is unseen. The timed line is at state
            // 9 and the closing branch at state 10.
            case LectureType.Congratulations1:
                 if (conversationState == 0)
                     alien1.Talk("BRO!");
                else if (conversationState == 1)
                    alien2.Talk("BRO!");
                else if (conversationState == 2)
                    alien1.Talk("I THINK I\nMIGHT JUST BE...!");
                else if (conversationState == 3)
                    alien1.Talk("THE GREATEST\nBRO THAT\nEVER LIVED!");
                else if (conversationState == 4)
                    alien2.Talk("NO BRO...");
                else if (conversationState == 5)
                    alien2.Talk("I THINK I\nMIGHT BE THE\nGREATEST BRO!");
                else if (conversationState == 6)
                    alien1.Talk("I THINK WE\nBOTH MIGHT BE\nTHE GREATEST BRO!");
                else if (conversationState == 7)
                    alien2.Talk("BROS FOREVER!!");
                else if (conversationState == 8)
                    alien1.Talk("FOREVER!!");
                else if (conversationState == 9)
                {
                    alien2.Talk("FOREVER! FOREVER!\nFOREVER! FOREVER!");
                    // Arms the auto-advance after the final spoken line.
                    actionTimer = 2.0f;
                }
                else if (conversationState == 10)
                {
                    conversationState = 0;
                    speechState++;
                    Launch();
                    return;
                }
                break;
            // Chosen when achievementFacePlant is above 0 and slot 12 is unseen. Same layout as
            // Congratulations1: timed line at 9, closing at 10.
            case LectureType.Congratulations2:
                 if (conversationState == 0)
                     alien1.Talk("DID YOU SEE\nUS BRO!");
                else if (conversationState == 1)
                    alien2.Talk("YEAH, WE WERE\nAWESOME!");
                else if (conversationState == 2)
                    alien1.Talk("WE TOTALLY DIVED\nSTRAIGHT INTO\nTHAT PLANET BRO!");
                else if (conversationState == 3)
                    alien1.Talk("YEAH! TOTALLY\nIGNORING ALL\nTHE SPACE LOOT!");
                else if (conversationState == 4)
                    alien2.Talk("LIKE A\nRAGING\nWILDERBEAST!");
                else if (conversationState == 5)
                    alien2.Talk("OR A\nLUST-FEVERED\nMOOSE!");
                else if (conversationState == 6)
                    alien1.Talk("SOMETIMES OUR\nAWESOMENESS\nTERRIFIES ME.");
                else if (conversationState == 7)
                    alien2.Talk("ME TOO!!");
                else if (conversationState == 8)
                    alien1.Talk("I'M SCARED!!");
                else if (conversationState == 9)
                {
                    alien2.Talk("PLEASE\nHOLD ME...");
                    actionTimer = 2.0f;
                }
                else if (conversationState == 10)
                {
                    conversationState = 0;
                    speechState++;
                    Launch();
                    return;
                }
                break;
            // One-shot script for achievementCaughtKittens equal to 1. Timed line at 9, closing at
            // 10.
            case LectureType.HooHah:
                 if (conversationState == 0)
                     alien1.Talk("WE TOTALLY\nRESCUED THAT\nSPACE KITTEN!");
                else if (conversationState == 1)
                    alien2.Talk("YEAH BRO!");
                else if (conversationState == 2)
                    alien1.Talk("THAT MAKES US\nGOOD PEOPLE!");
                else if (conversationState == 3)
                    alien1.Talk("LIKE FIREMEN!");
                else if (conversationState == 4)
                    alien2.Talk("WE SHOULD\nTAKE OUR\nSHIRTS OFF...!");
                else if (conversationState == 5)
                    alien1.Talk("AND LIKE RUN\nTHROUGH MEADOWS\nOF FLOWERS!");
                else if (conversationState == 6)
                    alien2.Talk("WE'RE HALF WAY\nTHERE BRO!");
                else if (conversationState == 7)
                    alien1.Talk("YEAH BRO!");
                else if (conversationState == 8)
                    alien2.Talk("YEAH BRO!!");
                else if (conversationState == 9)
                {
                    alien1.Talk("YEAH BRO!\nYEAH BRO! YEAH BRO!\nYEAH BRO!");
                    actionTimer = 2.0f;
                }
                else if (conversationState == 10)
                {
                    conversationState = 0;
                    speechState++;
                    Launch();
                    return;
                }
                break;
            // Nine lines, with the last one timed at state 8 and the close at state 9, like most
            // scripts below.
            case LectureType.SeaguallsUseful:
                if (conversationState == 0)
                {
                    alien1.Talk("I FLIPPING\nHATE SEAGULLS!");
                }
                else if (conversationState == 1)
                {
                    alien2.Talk("YEAH BRO!");
                }
                else if (conversationState == 2)
                {
                    alien1.Talk("THEY ARE MY\nMORTAL ENEMIES!");
                }
                else if (conversationState == 3)
                {
                    alien2.Talk("MINE TOO!");
                }
                else if (conversationState == 4)
                {
                    alien1.Talk("WE HAVE SO\nMUCH IN COMMON!");
                }
                else if (conversationState == 5)
                {
                    alien2.Talk("LIKE SEAGULL\nHATRED!");
                }
                else if (conversationState == 6)
                {
                    alien1.Talk("AND OTHER\nHATREDS TOO\nPROBABLY!");
                }
                else if (conversationState == 7)
                {
                    alien2.Talk("TOTALLY!!!");
                }
                else if (conversationState == 8)
                {
                    alien1.Talk("TOTALLY! TOTALLY!\nTOTALLY! TOTALLY!");
                    // The state is then 9, so the next Action, from the timer or a press,
                    // launches.
                    actionTimer = 2.0f;
                }
                else if (conversationState == 9)
                {
                    conversationState = 0;
                    speechState++;
                	Launch();
                    return;
                }
                break;
            // Chosen when airLubricant is under 2. States 2 and 3 are both spoken by alien1.
            case LectureType.LubricantPlummet:
                if (conversationState == 0)
                {
                    alien1.Talk("THE SKY REALLY\nHATES US BRO!");
                }
                else if (conversationState == 1)
                {
                    alien2.Talk("YEAH, ITS\nREALLY CONFUSING!");
                }
                else if (conversationState == 2)
                {
                    alien1.Talk("AND HOT!");
                }
                else if (conversationState == 3)
                {
                    alien1.Talk("TOTALLY!");
                }
                else if (conversationState == 4)
                {
                    alien2.Talk("I PROMISE NOT\nTO JETTISON YOU...!");
                }
                else if (conversationState == 5)
                {
                    alien2.Talk("IF YOU DON'T\n JETTISON ME BRO!");
                }
                else if (conversationState == 6)
                {
                    alien1.Talk("I MAKE NO\nSUCH PROMISE!");
                }
                else if (conversationState == 7)
                {
                    alien2.Talk("I RESPECT\nTHAT BRO!!!");
                }
                else if (conversationState == 8)
                {
                    alien1.Talk("I SORT OF\nRESPECT YOU\nTOO BRO!");
                    actionTimer = 2.0f;
                }
                else if (conversationState == 9)
                {
                    conversationState = 0;
                    speechState++;
                    Launch();
                    return;
                }
                break;
            // Reachable only when ShopController.lectures[(int)LectureType.Missiles] is above 0 and some seagullPheremones
            // were collected.
            case LectureType.Missiles:
                if (conversationState == 0)
                {
                    alien1.Talk("OH SEAGULL\nMASTERS!");
                }
                else if (conversationState == 1)
                {
                    alien2.Talk("WHY DO YOU\nTAUNT US SO!");
                }
                else if (conversationState == 2)
                {
                    alien1.Talk("WITH YOUR POOR\nDODGING SKILLS!");
                }
                else if (conversationState == 3)
                {
                    alien1.Talk("AND YOUR SWEET\nCOOLING BLOOD!");
                }
                else if (conversationState == 4)
                {
                    alien2.Talk("CAN WE NOT\nCOHIBITATE?");
                }
                else if (conversationState == 5)
                {
                    alien1.Talk("WHY DO YOU\nSEND YOUR SCARY\nMISSILES?");
                }
                else if (conversationState == 6)
                {
                    alien2.Talk("WHICH ARE REALLY\nUNCOOL!");
                }
                else if (conversationState == 7)
                {
                    alien1.Talk("DO YOU NOT\nPERCEIVE HOW\nUNCOOL THEY ARE?");
                }
                else if (conversationState == 8)
                {
                    alien2.Talk("UNCOOL! UNCOOL!\nUNCOOL! UNCOOL!");
                    actionTimer = 2.0f;
                }
                else if (conversationState == 9)
                {
                    conversationState = 0;
                    speechState++;
                    Launch();
                    return;
                }
                break;
            // Plummet fallback: the timed line is at state 9, so the close is at state 10.
            case LectureType.EncouragementPlummet:
                 if (conversationState == 0)
                     alien1.Talk("DID YOU\nSEE THAT!?");
                else if (conversationState == 1)
                    alien2.Talk("HUH, WHAT?");
                else if (conversationState == 2)
                    alien1.Talk("THOSE GUYS\nTOTALLY\nBLEW UP!");
                else if (conversationState == 3)
                    alien1.Talk("TOTALLY!");
                else if (conversationState == 4)
                    alien2.Talk("LOSERS!");
                else if (conversationState == 5)
                    alien2.Talk("I'M GLAD\nWE'RE NOTHING\nLIKE THEM!");
                else if (conversationState == 6)
                    alien1.Talk("WE'RE HEROES!");
                else if (conversationState == 7)
                    alien2.Talk("SUPER HEROES\nPROBABLY!");
                else if (conversationState == 8)
                    alien1.Talk("SUPER DUPER\nHEROES!");
                else if (conversationState == 9)
                {
                    alien1.Talk("SUPER DUPER\nDUPER DUPER\nHEROES!");
                    actionTimer = 2.0f;
                }
                else if (conversationState == 10)
                {
                    conversationState = 0;
                    speechState++;
                    Launch();
                    return;
                }
                break;
            // Chosen by the crew rule. Timed line at 8, closing at 9.
            case LectureType.Crew:
                if (conversationState == 0)
                {
                    alien1.Talk("BRO!");
                }
                else if (conversationState == 1)
                {
                    alien2.Talk("YEAH BRO?");
                }
                else if (conversationState == 2)
                {
                    alien1.Talk("DO YOU\nEVER GET THE\nFEELING...");
                }
                else if (conversationState == 3)
                {
                    alien1.Talk("THAT WE\nKEEP ON\nDYING...");
                }
                else if (conversationState == 4)
                {
                    alien1.Talk("HORRIBLE\nPOINTLESS\nDEATHS?");
                }
                else if (conversationState == 5)
                {
                    alien2.Talk("TOTALLY!");
                }
                else if (conversationState == 6)
                {
                    alien2.Talk("IT'S PRETTY\nRAD BRO!");
                }
                else if (conversationState == 7)
                {
                    alien1.Talk("TOTALLY!!!");
                }
                else if (conversationState == 8)
                {
                    alien2.Talk("TOTALLY! TOTALLY!\nTOTALLY! TOTALLY!");
                    actionTimer = 2.0f;
                }
                else if (conversationState == 9)
                {
                    conversationState = 0;
                    speechState++;
                    Launch();
                    return;
                }
                break;
            // Chosen for crash rounds with under half destroyed. Timed line at 8, closing at 9.
            case LectureType.EncouragementCrash:
                if (conversationState == 0)
                {
                    alien1.Talk("CRAP GUY!");
                }
                else if (conversationState == 1)
                {
                    alien2.Talk("SOMETHING\nWENT WRONG?");
                }
                else if (conversationState == 2)
                {
                    alien1.Talk("YEAH");
                }
                else if (conversationState == 3)
                {
                    alien2.Talk("I THINK WE\nDIDN'T BLOW UP\nHARD ENOUGH");
                }
                else if (conversationState == 4)
                {
                    alien2.Talk("LET'S GET\nBROKEN BRO!!");
                }
                else if (conversationState == 5)
                {
                    alien1.Talk("YEAH");
                }
                else if (conversationState == 6)
                {
                    alien2.Talk("YEAH");
                }
                else if (conversationState == 7)
                {
                    alien1.Talk("YEAH!!!");
                }
                else if (conversationState == 8)
                {
                    alien2.Talk("YEAH! YEAH!\nYEAH! YEAH!");
                    actionTimer = 2.0f;
                }
                else if (conversationState == 9)
                {
                    conversationState = 0;
                    speechState++;
                    Launch();
                    return;
                }
                break;
            case LectureType.Drinking:
                if (conversationState == 0)
                {
                    alien1.Talk("BEST DEATHS\nEVER!");
                }
                else if (conversationState == 1)
                {
                    alien2.Talk("SO COOL!!");
                }
                else if (conversationState == 2)
                {
                    alien1.Talk("EVERYTHING!");
                }
                else if (conversationState == 3)
                {
                    alien2.Talk("LETS DO THIS BRO!");
                }
                else if (conversationState == 4)
                {
                    alien2.Talk("YEAH");
                }
                else if (conversationState == 5)
                {
                    alien1.Talk("YEAH!");
                }
                else if (conversationState == 6)
                {
                    alien2.Talk("YEAH!");
                }
                else if (conversationState == 7)
                {
                    alien1.Talk("YEAH!!");
                }
                else if (conversationState == 8)
                {
                    alien2.Talk("YEAH!!!");
                }
                else if (conversationState == 9)
                {
                    alien1.Talk("YEAH! YEAH!\nYEAH! YEAH!");
                    // A 1 s timer instead of the usual 2 s, so this closing line stays up for half
                    // as long.
                    actionTimer = 1.0f;
                }
                else if (conversationState == 10)
                {
                    conversationState = 0;
                    speechState++;
                    Launch();
                    return;
                }
                break;
            case LectureType.GoodProgress:
                if (conversationState == 0)
                {
                    alien1.Talk("I'M PUMPED BRO!");
                }
                else if (conversationState == 1)
                {
                    alien2.Talk("ME TOO!");
                }
                else if (conversationState == 2)
                {
                    alien1.Talk("I FEEL LIKE\nDOING SQUATS\nBRO!");
                }
                else if (conversationState == 3)
                {
                    alien2.Talk("ME TOO!!");
                }
                else if (conversationState == 4)
                {
                    alien1.Talk("SQUATS RULE BRO!");
                }
                else if (conversationState == 5)
                {
                    alien1.Talk("RADICAL!");
                }
                else if (conversationState == 6)
                {
                    alien2.Talk("RADICAL!");
                }
                else if (conversationState == 7)
                {
                    alien1.Talk("RADICAL!!");
                }
                else if (conversationState == 8)
                {
                    alien2.Talk("RADICAL!!!");
                }
                else if (conversationState == 9)
                {
                    alien1.Talk("RADICAL! RADICAL!\nRADICAL! RADICAL!");
                    // Also 1 s, like Drinking.
                    actionTimer = 1.0f;
                }
                else if (conversationState == 10)
                {
                    conversationState = 0;
                    speechState++;
                    Launch();
                    return;
                }
                break;
            // The longest script: fifteen lines, timed at state 14, closing at state 15.
            case LectureType.EncouragementCrashAwesome:
                if (conversationState == 0)
                {
                    alien1.Talk("I CAN'T\nBELIEVE IT!");
                }
                else if (conversationState == 1)
                {
                    alien2.Talk("HUH?");
                }
                else if (conversationState == 2)
                {
                    alien1.Talk("WE JUST DIED\nBRO!");
                }
                else if (conversationState == 3)
                {
                    alien2.Talk("SWEET SPLOSIONS\nTHOUGH!");
                }
                else if (conversationState == 4)
                {
                    alien2.Talk("THIS GUY\nIS GOING\nTO PAY!");
                }
                else if (conversationState == 5)
                {
                    alien1.Talk("????");
                }
                else if (conversationState == 6)
                {
                    alien2.Talk("THIS BIG BLUE\nGUY BRO!");
                }
                else if (conversationState == 7)
                {
                    alien1.Talk("????");
                }
                else if (conversationState == 8)
                {
                    alien2.Talk("IN THE WINDOW\nBRO!");
                }
                else if (conversationState == 9)
                {
                    alien1.Talk("YEAH!\nWHAT A JERK!");
                }
                else if (conversationState == 10)
                {
                    alien2.Talk("SITTING THERE\nALL SMUG!!!");
                }
                else if (conversationState == 11)
                {
                    alien1.Talk("TOTALLY!!!");
                }
                else if (conversationState == 12)
                {
                    alien2.Talk("TOTALLY!!!");
                }
                else if (conversationState == 13)
                {
                    alien1.Talk("TOTALLY!!!");
                }
                else if (conversationState == 14)
                {
                    alien2.Talk("TOTALLY! TOTALLY!\nTOTALLY! TOTALLY!");
                    actionTimer = 2.0f;
                }
                else if (conversationState == 15)
                {
                    conversationState = 0;
                    speechState++;
                    Launch();
                    return;
                }
                break;
            // PurchaseStuff, Buildings and any other value share this script. ChooseLecture never
            // picks PurchaseStuff, so in practice this serves Buildings.
            case LectureType.PurchaseStuff:
            default:
                 if (conversationState == 0)
                     alien1.Talk("DID YOU SEE THAT!?");
                else if (conversationState == 1)
                    alien2.Talk("HUH, WHAT!");
                else if (conversationState == 2)
                    alien1.Talk("THOSE GUYS\nTOTALLY BLEW UP!");
                else if (conversationState == 3)
                    alien1.Talk("TOTALLY!");
                else if (conversationState == 4)
                    alien2.Talk("LOSERS!");
                else if (conversationState == 5)
                    alien2.Talk("I'M GLAD WE'RE\nNOTHING LIKE THEM!");
                else if (conversationState == 6)
                    alien1.Talk("WE'RE HEROES!");
                else if (conversationState == 7)
                    alien2.Talk("SUPER HEROES\nPROBABLY!");
                else if (conversationState == 8)
                    alien1.Talk("SUPER DUPER\nHEROES!");
                else if (conversationState == 9)
                {
                    alien1.Talk("SUPER DUPER\nDUPER DUPER\nHEROES!");
                    actionTimer = 2.0f;
                }
                else if (conversationState == 10)
                {
                    conversationState = 0;
                    speechState++;
                    Launch();
                    return;
                }
                break;
                
		}
		
		// Every non-closing Action ends here, so each press or timer expiry moves exactly one
		// step, even when no branch matched.
		conversationState++;
        setLecture = true;
	}
}
