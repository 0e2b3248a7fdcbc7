/*
 * Runs the high-five minigame. While the button is held the hands close in, and when they meet the
 * attempt is judged. A clean, short press that is well aligned can win, depending on the attempt
 * count, hand cream and a random roll. Otherwise both hands are hurt and pushed apart, and the
 * game is failed once hand1's health runs out. Random speech lines play throughout. The static
 * attempt counter persists between scene loads and makes a win easier on later tries, and each
 * attempt is saved.
 */
using UnityEngine;

using ExtensionMethods;

public class HighFiveControl : MonoBehaviour {

	protected bool spaceIsDown;
	public InfoText infoText;

	public Sprite starSprite;
	protected float actionTimer;
	
	public Hand hand1;
	public Hand hand2;

	private float handDist = 1;

	private int textState;
	private float textTime = 1;
	public SpeechText speech1, speech2;

	public static int attempt;
	public bool failed;
	protected float failTime;

	public bool victory;
	protected float victoryTime;
	protected float victoryFade = 8;

	/// <summary>
	/// This is static, so its value carries over into the next load of this scene.
	/// </summary>
	protected static float startCounter = 0.1f;
	
	protected float touchDelayTime;

	public static bool firstTimeHighFive = true;

	protected float timeSinceLastContact;
	protected int spaceTouchesSinceLastContact;
	protected bool firstHit = true;
	public static float spaceTime;

	protected float victoryCounter;

	public AudioClip[] hitSounds, deathSounds, bonusSounds;

	void Awake()
	{
		if (!TotalScore.hasLoadedStats)
			TotalScore.Load();
	}

	void Start () {
		TotalScore.statMadeItToHighFive = true;
		// Static attempt counts every contact across visits, so a win is impossible until at least
		// two contacts have happened before the scene starts.
		if(attempt < 2) 
			firstTimeHighFive = true;
		else
			firstTimeHighFive = false;
	}

	void Update () {
		
		// Capping the frame time at 0.033 s keeps a long frame from making the hands jump forward.
		var deltaTime = Mathf.Clamp(Time.deltaTime, 0,0.033f);


		// Text banter
		textTime -= deltaTime;
		if(textTime < 0) {
			// The next line comes 1.5 to 2.5 seconds later.
			textTime = 1.5f + Random.value;

			var starColor = starSprite.color;
			starColor.a = 1;

			speech1.SetColor(starColor);
			speech2.SetColor(starColor);

			// Range is exclusive at the top, so values 3 to 5 all fall to the blue default, which
			// is chosen half the time.
			switch(Random.Range(0,6)) {
				case(0):
					starColor = new Color(1,0,0.3f,1);
					break;
				case(1):
					starColor = new Color(1,0.3f,0,1);
					break;
				case(2):
					starColor = new Color(0.6f,0,0.8f,1);
					break;
				default:
					starColor = new Color(0,0.4f,0.9f,1);
					break;
			}

			speech1.SetColor(starColor);
			speech2.SetColor(starColor);

			if(victory) {
				string line;
				switch(Random.Range(0,4)) {
					case(0):
						line = "AWESOME!";
						break;
					case(1):
						line = "BEST HIGH FIVE\nEVER!";
						break;
					case(2):
						line = "SO THIS IS\nHAPPINESS!";
						break;
					case(3):
						line = "WE FREAKIN WON!";
						break;
					default:
						line = "LET'S DO IT!";
						break;
				}
				// The even or odd state alternates the speaker between the two speech bubbles.
				if((textState % 2) == 0) {
					speech1.SetText(line,1.5f);
				} else {
					speech2.SetText(line,1.5f);
				}
			} else if(!failed) {
				// The first two lines are always the fixed calls, and random banter only starts
				// from the third.
				if(textState == 0) {
					speech1.SetText("HIGH FIVE!",2);
				} else if(textState == 1) {
					speech2.SetText("HIGH FIVE!\nHIGH FIVE!",2);
				} else { // general banter
					string line;
					switch(Random.Range(0,7)) {
						case(0):
							line = "YOU FIRST!";
							break;
						case(1):
							line = "NOW BRO!";
							break;
						case(2):
							line = "WTF BRO?!";
							break;
						case(3):
							line = "THIS IS FREAKING\nME OUT!";
							break;
						case(4):
							line = "LUDUM!!";
							break;
						case(5):
							line = "HIT MY\nHAND BRO";
							break;
						case(6):
							line = "NO YOU FIRST!";
							break;
						default:
							line = "LET'S DO IT!";
							break;
					}

					if((textState % 2) == 0) {
						speech1.SetText(line,1.5f);
					} else {
						speech2.SetText(line,1.5f);
					}
				}
			} else { 
				if(textState == 0) {
					speech1.SetText("HIGH FIVE!",2);
				} else if(textState == 1) {
					speech2.SetText("HIGH FIVE!\nHIGH FIVE!",2);
				} else { // general banter
					string line;
					// Values run from 0 to 7, so 7 picks the default line.
					switch(Random.Range(0,8)) {
						case(0):
							line = "WHERE ARE YOU BRO!";
							break;
						case(1):
							line = "HELL YES!";
							break;
						case(2):
							line = "WTF BRO?!";
							break;
						case(3):
							line = "I CAN'T SEE\nANYTHING!";
							break;
						case(4):
							line = "RADICAL!";
							break;
						case(5):
							line = "NOW THE\nOTHER ONE!!";
							break;
						case(6):
							line = "AGAIN!";
							break;
						default:
							line = "MOOARR!!";
							break;
					}

					if((textState % 2) == 0) {
						speech1.SetText(line,1.5f);
					} else {
						speech2.SetText(line,1.5f);
					}
				}
			}

			textState++;
		}

		touchDelayTime -= deltaTime;

		// After each contact startCounter is reset to 0.1, so presses and releases are ignored for
		// about 0.1 s.
		startCounter -= deltaTime;
		if(startCounter <= 0)
		{
			if (Input.GetButtonDown("Fire1") || Input.GetKeyDown(KeyCode.Space)) { 
				spaceIsDown = true;
				spaceTime = 0;
			}

			if (Input.GetButtonUp("Fire1") || Input.GetKeyUp(KeyCode.Space)) {
				// A release counts as a touch only when its press was registered, so a press made
				// during the lockout is not counted.
				if(spaceIsDown) {
					spaceTouchesSinceLastContact++;
				}
				spaceIsDown = false;
			}
		}

		if(spaceIsDown)
			spaceTime += deltaTime;
		else
			spaceTime = 0;

		timeSinceLastContact += deltaTime;

		// The distance is shown with one decimal: a distance of 0.237 becomes floor(23.7)/10 =
		// 2.3.
		infoText.SetText("DISTANCE "+(Mathf.Floor(handDist * 100)/10));

		if(spaceIsDown && touchDelayTime < 0 && Hand.encroachment < 0.38f)
		{
			// The speed grows with encroachment. At 0 the hands close at 0.1 to 0.3 units per
			// second, and at 0.3 at 0.19 to 0.57, where the sine of startCounter adds the wobble.
			Hand.encroachment += (0.1f + Mathf.Sin(startCounter*4)*0.05f) * (2f + Hand.encroachment*6f) * deltaTime;
		} 

		if(!failed && !victory && touchDelayTime < 0) {
			// Hand1 is to the right of hand2, and clamping at 0 makes any overlap count as
			// contact.
			handDist = Mathf.Clamp(hand1.transform.position.x - hand2.transform.position.x,0,100);
			if(handDist <= 0 && Hand.encroachment > 0.1f) {
				var diff = hand1.transform.position.y-hand2.transform.position.y;
				var diffAbs = Mathf.Abs(diff);

				// To win, the press must have lasted under 0.5 s, at least 1.5 s must have passed
				// since the last contact, and a release must have followed it. The vertical gap
				// must be within min(attempt*0.002, 0.01) + handCream*0.003, and the roll must
				// beat (attempt + handCream*3.3)*0.05. For example, attempt 4 with 1 hand cream
				// has a 36.5% chance.
				if(
					spaceTime < 0.5f 
					&& timeSinceLastContact > 1.5f 
					&& spaceTouchesSinceLastContact > 0 
					&& diffAbs < 0 + Mathf.Clamp(attempt*0.002f,0,0.01f) + TotalScore.handCream*0.003f 
					&& attempt > 0 
					&& !firstTimeHighFive 
					&& !firstHit 
					&& Random.value < (attempt + TotalScore.handCream*3.3f)*0.05f
					)
				{
					victory = true;

					var sound = Sound.GetInstance(); 
					sound.PlaySoundEffect(bonusSounds,0.4f);

					hand1.enabled = false;
					hand2.enabled = false;

					TotalScore.successfullHighFives++;
				} else {
					firstHit = false;

					var sound = Sound.GetInstance(); 
					hand1.Hurt();
					hand2.Hurt();
					Hand.encroachment = 0;
					// Resetting encroachment pulls the hands back, and resetting the counter
					// restarts the input lockout.
					startCounter = 0.1f;

					// Only hand1's health decides failure.
					if(hand1.health <= 0) {
						failed = true;
						sound.PlaySoundEffect(deathSounds,0.6f);
					} else {
						sound.PlaySoundEffect(hitSounds,0.4f);
					}

					// For 0.2 s the hands stop closing in and no contact is checked, so one
					// overlap is not judged twice.
					touchDelayTime = 0.2f;
				} 


				// Counts every contact, win or not, and saves it, so the next try and the next
				// visit get better odds.
				attempt++;
				TotalScore.Save();

				spaceTouchesSinceLastContact = 0;
				timeSinceLastContact = 0;
				// Clearing the held state means the player has to press again before the hands
				// move.
				spaceIsDown = false;
			}
		}
		else if(failed || victory)
		{
			failTime += deltaTime;
			infoText.gameObject.active = false;

			if(Hand.encroachment > 0.1f)
				Hand.encroachment -= deltaTime * 0.2f;

			// The player must wait 2 s after a failure before a press returns to the shop; after a
			// win this path is blocked.
			if(spaceIsDown && failTime > 2 && !victory) {
				Fader.nextScene = "Shop";
				Fader.FadeSolid();			
			}
		}


		if(victory)
		{
			victoryCounter += deltaTime;
			victoryFade -= deltaTime * 1.5f;
			// Subtracting 0.14 to 0.17 leaves the counter below zero, so the bonus sound repeats
			// roughly every 0.14 to 0.17 s.
			if(victoryCounter > 0.1f) {
				victoryCounter -= 0.14f+Random.value*0.03f;

				var sound = Sound.GetInstance(); 
				// The volume starts at 0.4 and falls linearly, reaching zero about 5.3 s into the
				// win.
				sound.PlaySoundEffect(bonusSounds,0.4f * (victoryFade/8));
			}

			// The winning hands drift up at 0.2 units per second until they reach y = -0.05.
			if(hand1.transform.position.y < -0.05f)
				hand1.transform.Translate(Vector3.up * deltaTime *0.2f);
			if(hand2.transform.position.y < -0.05f)
				hand2.transform.Translate(Vector3.up * deltaTime *0.2f);


			victoryTime += deltaTime;
			// Eight seconds after the win, the completion flag is set and the scene fades to the
			// win scene.
			if(victoryTime > 8f)
			{
				victoryTime = 0;
				TotalScore.statCompletedHighFive = true;
				Fader.nextScene = "HighFiveWin";
				Fader.FadeSolid();
			}

		}

	}
}
