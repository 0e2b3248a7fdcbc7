/*
 * Runs the lander's falling stage. Each frame, Update advances speed and heat, steers by easing a
 * rotation rate toward a target, moves the lander along its local up axis, and sorts every
 * obstacle into a hit, a near miss or an off-screen arrow. Obstacles and their arrows are kept in
 * two parallel lists, collideables and arrows. Every spawn path appends to both, and a hit removes
 * from both, so index i refers to the same obstacle in each list. Jettison spends a crew member
 * and then either destroys the lander or makes its steering wobble. Falling to altitude zero
 * passes the lander's angle and speed to CrashLander and fades out. RunSpeech and the two chain
 * timers run last, consuming the flags that the collision pass sets.
 */
using UnityEngine;
using System.Collections.Generic;

public partial class HurtleLander : MonoBehaviour {

	public ParticleEmitter sparkleEmitter;
	public ParticleEmitter flameEmitter;
	public ParticleEmitter destructionEmitter;
	public ParticleEmitter explosionEmitter;
	public ParticleEmitter explosionEmitter2;
	public ParticleEmitter debriEmitter;
	public ParticleEmitter emitter;
	public ParticleEmitter cloudSystem1;
	public ParticleEmitter cloudSystem2;
	public Texture[] heatStages;
	public float heat = 0f;
	public FollowCamera followCamera;
	public JettisonCrewMember jettisonCrewMember;
	/// <summary>
	/// Seconds spent at full heat. Passing 3 shows the jettison button, and after that time scale
	/// is pinned to 0.01 while heat stays full.
	/// </summary>
	protected float heatTime;
	public JettisonButton jetticonButton;
	
	// Chain Bonuses
	protected int seagullChain;
	/// <summary>
	/// Reset to -10 by each chain increase and counted up by RunSeagullChain. The chain starts
	/// shrinking once this passes 15.5, which is 25.5 s after the last increase.
	/// </summary>
	protected float seagullChainTimer;
	protected int dodgeChain;
	/// <summary>
	/// Reset to -1 by each chain increase. With the 24.5 threshold, this also gives 25.5 s before
	/// the dodge chain starts shrinking.
	/// </summary>
	protected float dodgeChainTimer;
	
	// Speech
	public SpeechBubbleInGame speech1;
	public SpeechBubbleInGame speech2;
	/// <summary>
	/// Counts speech turns. Its parity picks the bubble: even turns use speech1, odd turns use
	/// speech2.
	/// </summary>
	protected int speechIndex = 0;
	/// <summary>
	/// Fixed for the run, between 0 and 35. It offsets the scripted early lines and the full-heat
	/// lines, so runs do not all open with the same line.
	/// </summary>
	protected int speechRandom;
	/// <summary>
	/// A line is attempted when this passes 2. Hits and dodges set it near 2 to bring the next line
	/// forward, and after each attempt it restarts between -6 and -1.
	/// </summary>
	protected float speechCounter;
	protected int mentionedSeagullsCount = 0;
	/// <summary>
	/// Seagull cheering happens only while this is below 1. Each cheer raises it, and each seagull
	/// hit that passes the speech gate has a 25% chance of lowering it.
	/// </summary>
	protected int cheeredForSeagullsCount = 0;
	protected bool hasMentionedCrew = false;
	protected bool hasMentionedMissiles = false;
	/// <summary>
	/// Set by collisions and cleared by RunSpeech once a reaction line has been chosen.
	/// </summary>
	protected bool recentHitObject = false;
	protected bool recentHitMissiles = false;
	protected bool hasBeenHitByMissiles = false;
	protected bool hasHitSeagulls = false;
	/// <summary>
	/// Recomputed every frame. It is true when any obstacle is inside its near-miss radius.
	/// </summary>
	protected bool wasCloseToObject = false;
	/// <summary>
	/// Remembers that an earlier frame was close, so the first frame with nothing close can count
	/// as a dodge.
	/// </summary>
	protected bool wasCloseToObjectAlready = false;
	protected bool wasCloseToMissile = false;
	protected bool dodgedObjectSpeech = false;
	
	// Somersaults
	protected bool somersaulting;
	/// <summary>
	/// Degrees turned while the button is held, accumulated from rotateV*t and checked on release.
	/// </summary>
	protected float somersaultDegrees;
	protected float somersaultDegreesStart;
	/// <summary>
	/// Steering ignores input until this turns positive, and the altitude text waits until it
	/// passes 0.2. From -5.5 that takes about 5.5 s, or less while the button is held, because
	/// holding adds 7 per second on top.
	/// </summary>
	protected float moveMentM = -5.5f;
	/// <summary>
	/// The knock applied after a missile hit. The offset, spin and strength decay together in
	/// Update.
	/// </summary>
	protected Vector3 outOfControlVelocity = Vector3.zero;
	protected float outOfControlM = 0f;
	protected float outOfControlAngularSpeed = 0f;
	
	/// <summary>
	/// Replaced in Start by 20 - 2*coolness, so a coolness of 1 starts at 18.
	/// </summary>
	public float speed = 20f;
#pragma warning disable 108
	public FlickerFader[]	bloodStains;
#pragma warning restore 108
	public BonusText bonusText;
	public InfoText altitudeText;
	protected bool spaceIsDown = false;
	/// <summary>
	/// Rotation rate in degrees per second about world z. Update eases it toward a target that
	/// depends on whether the button is held.
	/// </summary>
	protected float rotateV = 0f;
	
	public Camera arrowCamera;
	public FireBall fireBall;
	
	public Collideable[] objects;
	public Collideable missileObject;
	protected List<Collideable> collideables;
	/// <summary>
	/// Incremented on each spawn. It widens the random extra part of the obstacle spawn gap.
	/// </summary>
	protected float collideablesFatigue;
	
	public Transform arrowPrefab;
	public Transform arrowBadPrefab;
	protected List<Transform> arrows;
	
	public Transform[] cloudBasePrefab;
	
	public AudioClip[] explosionSounds;
	public AudioClip[] bonusSounds;
	public AudioClip[] deathSounds;
	public AudioClip chargeSound;
	
	private float steeringSin1;
	private float steeringSin2;
	private float steeringSin1I;
	/// <summary>
	/// -1 means no missile has been placed yet, which makes the first SpawnMissile use the fixed
	/// opening position.
	/// </summary>
	protected int missileCount = -1;
	/// <summary>
	/// Steering wobble strength. It stays 0 until a jettison sets it from the share of crew lost.
	/// </summary>
	private float steeringSinM;
	/// <summary>
	/// While positive, all hit and near-miss checks are skipped and this counts down instead.
	/// </summary>
	private float collisionDelay;
	/// <summary>
	/// Static, so it keeps its value across scene loads in the same run. The crash transition
	/// resets it to 1.
	/// </summary>
	public static float coolness = 1f;
	/// <summary>
	/// Static crew count shared with other scenes. Jettison decrements it, and speech and the crash
	/// handoff read it.
	/// </summary>
	public static int crewMembersLeft = 3;
	
	/// <summary>
	/// Altitude from the previous frame. Once it is zero or below, the movement and steering block
	/// stops running.
	/// </summary>
	protected float lastAltitude = 10000f;
	/// <summary>
	/// Both spawn timers start at 3.1 s, so the first random obstacle and the first timed missile
	/// arrive about 3 s in.
	/// </summary>
	private float collideableCounter = 3.1f;
	private float missileCounter = 3.1f;
	
	private Sound sound;
	
	protected float steeringDelay;
	/// <summary>
	/// This frame's step, set at the top of Update and also used by RunSpeech and the chain timers.
	/// </summary>
	protected float t;
	/// <summary>
	/// Scratch coordinates shared by both spawn methods. They are written just before each use.
	/// </summary>
	protected float newX;
	protected float newY;
	
	/// <summary>
	/// Loads the persistent stats once, before Start and Update read TotalScore fields.
	/// </summary>
	void Awake () {
		if (!TotalScore.hasLoadedStats) {
			TotalScore.Load();
		}			
	}
	
	// Use this for initialization
	void Start () {
		// Builds the lookup tables before any Math helper is called from Update or the spawners.
		Math.SetupLookupTables();
		// The counter must climb from between -3 and -2 up to 2, so the first line comes 4 to 5 s
		// in.
		speechCounter = -3f + Random.value;
		speechRandom = Random.Range(0,36);
		speed = 20f - coolness * 2f;
		
		collideables = new List<Collideable>();
		arrows = new List<Transform>();
		
		sound = Sound.GetInstance();
		
		altitudeText.SetText("GO DOWN TO\nTHE SURFACE!");
		altitudeText.Flicker(Color.yellow, Color.magenta);
		
		// missileCount is still -1 here, so this places the fixed opening missile. Nothing spawns
		// when seagullPheremones is 0.
		SpawnMissile();
		TotalScore.statMadeItToPlummet = true;
	}
	
	/// <summary>
	/// Spends one crew member, either from the J key or from a public call. It launches a
	/// crew-member object up along the lander's heading, adds it as an obstacle with its own arrow,
	/// and resets speed, heat and rotation. When the last member leaves, it blows the lander up and
	/// fades to the shop; otherwise it raises the steering wobble and shows the remaining crew
	/// count.
	/// </summary>
	public void Jettison () {
		TotalScore.statHitCrewLostInPlummet++;
		TotalScore.totalCrewDeaths++;
		
		// Zeroing moveMentM also makes delayFactor 0, which freezes steering response until
		// moveMentM climbs again.
		rotateV = 0f;
		moveMentM = 0f;
		speed = 10f;
		heat = 0f;
		
		JettisonCrewMember crewMember = Instantiate(jettisonCrewMember) as JettisonCrewMember;
		Collideable col = crewMember.gameObject.GetComponent<Collideable>();
		if (col != null) {
			// The label is chosen from the count before the decrement below. A count of 2, or any
			// count other than 0, 1 or 3, gets the default label.
			switch (HurtleLander.crewMembersLeft) {
			case 0:
				col.bonusText = "STEVE THE ENGINEER";
				break;
			case 1:
				col.bonusText = "MARK THE COFFEE OPERATOR";
				break;
			case 3:
				col.bonusText = "JAMES THE NAVIGATOR";
				break;
			default:
				col.bonusText = "JEFF THE PILOT";
				break;
			}
			
			Debug.Log("Exit ! "+col.bonusText);
			// Once listed, the ejected crew member is treated like any obstacle, so flying into it
			// later scores and shows its label.
			collideables.Add(col);
			
			Transform arrow = Instantiate(arrowPrefab) as Transform;
			arrows.Add(arrow);
			arrow.transform.parent = arrowCamera.transform;
		}
		// Launch velocity runs along the lander's up direction at speed + 32. With speed just set
		// to 10, that is 42.
		Vector3 vel = transform.TransformDirection(Vector3.up) * (speed + 32f);
		// The crew member starts 2 units behind the lander in z, but the hit test only measures x
		// and y. Skipping checks for 0.5 s keeps it from counting as an immediate hit.
		collisionDelay = 0.5f;
		crewMember.Jettison(vel.x, vel.y, transform.position - Vector3.forward * 2f);
		crewMembersLeft--;
		
		if (crewMembersLeft <= 0) {
			explosionEmitter.transform.position = transform.position - Vector3.forward;
			explosionEmitter.Emit(300);
			explosionEmitter2.transform.position = transform.position - Vector3.forward * 2f;
			explosionEmitter2.Emit(300);
			sparkleEmitter.Emit(200);
			FaderWhite.nextScene = "Shop";
			FaderWhite.Fade(1);
			sound = Sound.GetInstance();
			sound.PlaySoundEffect(deathSounds, 0.7f);
			// Deactivating the object stops its Update, which ends the stage here.
			gameObject.active = false;
			flameEmitter.emit = false;
			destructionEmitter.emit = false;
			fireBall.gameObject.active = false;
			// Time may still be slowed at this point, either to 0.1 by the J key or to 0.01 by
			// full heat, so normal speed is restored before the fade.
			Time.timeScale = 1f;
			TotalScore.statCrewEnteringCrash = 0;
		} else {
			// With maxCrewMembers 3 and 2 members left, this gives 1 - 2/3 ≈ 0.33. With 1 left it
			// gives ≈ 0.67.
			steeringSinM = (1f - crewMembersLeft * 1f / TotalScore.maxCrewMembers) * 1f;
			Debug.Log(steeringSinM);
			
			altitudeText.SetText("CREW LEFT: "+HurtleLander.crewMembersLeft);
			altitudeText.SetColor(Color.red, Color.yellow);
			// With moveMentM at -2, steering stays unresponsive for about 2 s, or less while the
			// button is held.
			moveMentM = -2f;
			rotateV = 0f;
		}
	}	
	
	// Update is called once per frame
	void Update () {	
		// Time
		t = Mathf.Clamp(Time.deltaTime, 0,0.033f);		
		if (heat < 1) {
			// The step is capped at 0.033 s, so one slow frame never moves things further than a
			// 0.033 s frame would. Since Time.deltaTime is scaled by timeScale, slowed time also
			// means smaller steps here.
			Time.timeScale = Mathf.Clamp(Time.timeScale+t*2f, 0.1f, 1);
		}
		
		// The second argument grows with speed above 24, capped at 0.1, plus 0.3 times heat. For
		// example, speed 30 and heat 0.5 give 0.001 + 0.03 + 0.15 = 0.181.
		sound.StartCharge(chargeSound, 0.001f+Mathf.Clamp((speed-24f)/200f,0,0.1f)+heat*0.3f);
		
		// Altitude is 10 units per world unit above y = -1000. For example, y = -500 gives 5000,
		// and y = -1000 gives 0.
		float alt = 10000f + transform.position.y*10f;
		TotalScore.statPlummetAltitudeReached = alt;
		
		// Altitude info text
		if (moveMentM > 0.2f) {
			// The lander moves along its local up axis, so a z angle within 20° of 0 means it is
			// heading upward.
			if (transform.eulerAngles.z > 340f || transform.eulerAngles.z < 20) {
				altitudeText.Flicker(new Color(1f, 0.6f, 0f, 1f), new Color(1f, 0f, 0.7f, 1f));
				altitudeText.SetText("GO DOWN!");
			} else {
				// lastAltitude is only updated below, so this compares against the previous frame.
				// Green means descending and red means climbing.
				if (alt < lastAltitude) {
					altitudeText.ChangeColor(new Color(0f, 1f, 0.2f, 1f), 3);
				} else {
					altitudeText.ChangeColor(new Color(1f, 0.2f, 0f, 1f), 3);
				}
				altitudeText.SetText("ALTITUDE "+Mathf.RoundToInt(alt));
			}
			
		}
		
		moveMentM += t;
		// Steering responsiveness ramps from 0 to 1 over the first 10 units of moveMentM. For
		// example, moveMentM = 4 gives 0.4.
		float delayFactor = Mathf.Clamp(moveMentM*0.1f, 0, 1);
		
		// Once altitude has gone to zero or below, this block no longer runs, so steering,
		// spawning and the crash setup stop.
		if (lastAltitude > 0) {
			lastAltitude = alt;
			// Speed
			if (speed < 25+TotalScore.airLubricant*1.2f) {
				heat = Mathf.Clamp(heat - t * 2f , 0, 1);
				speed += t * (1 + TotalScore.airLubricant * 0.1f);
				// Below 19, extra acceleration applies. With airLubricant 0, the total climb is 6
				// per second.
				if (speed < 19f) {
					speed += t * (5f + TotalScore.airLubricant * 0.2f);
				}
				// For example, speed 20 with airLubricant 0 gives 30*0.56/25 = 0.672.
				fireBall.heat = (speed+10f) * 0.56f / (25f + TotalScore.airLubricant * 1.2f);
				if (speed > 20) {
					// Debris emission scales from 0 at speed 20 up to 100 at speed 25. For
					// example, speed 22.5 gives 50.
					destructionEmitter.minEmission = 100f * (speed-20f)/5f;
					destructionEmitter.maxEmission = 100f * (speed-20f)/5f;
					destructionEmitter.emit = true;
				} else {
					destructionEmitter.emit = false;
				}
				flameEmitter.localVelocity = new Vector3(0,-10f-speed, 0);
				flameEmitter.rndVelocity = new Vector3(3, -(10f+speed)*0.8f,0);
				
				followCamera.shake = 0f;
				heatTime = 0;
			} else {
				// Above the threshold, heat rises at 0.36*(1 - 0.065*coolness) per second. With
				// coolness 1 that is about 0.337, so it fills from 0 in about 3 s.
				heat = Mathf.Clamp(heat + t * (0.36f * (1f-(coolness*0.065f))), 0, 1);
				// Shake always grows here. In the middle heat band it is held between 0.1 and 0.7,
				// and above 0.8 heat it is held between 0.7 and 1.5.
				followCamera.shake += t*0.7f;
				if (heat > 0.5f && heat <= 0.8f) {
					followCamera.shake = Mathf.Clamp(followCamera.shake+t*1.2f,0.1f, 0.7f);
				} else if (heat > 0.8f) {
					followCamera.shake = Mathf.Clamp(followCamera.shake+t*1.3f,0.7f, 1.5f);
				} else {
					followCamera.shake += t*0.7f;
				}
				// This branch has no cap on speed, so it keeps climbing until a hit or a jettison
				// lowers it.
				speed += t * (2f + TotalScore.airLubricant * 0.33f);
				fireBall.heat = 1f;
				destructionEmitter.minEmission = 150f;
				destructionEmitter.maxEmission = 150f;
				destructionEmitter.emit = true;
				flameEmitter.localVelocity = new Vector3(0,-10f-speed,0);
				flameEmitter.rndVelocity = new Vector3(3,-25f,0);
				// At full heat, heatTime counts up. In the frame it passes 3, the jettison button
				// is enabled and sent MakeActive. Every later full-heat frame pins time scale to
				// 0.01.
				if (heat >= 1) {
					if (heatTime > 3f) {
						Time.timeScale = 0.01f;
						jetticonButton.gameObject.SetActiveRecursively(true);
						
						heatTime+=t;
					} else {
						heatTime += t;
						if (heatTime > 3f) {
							jetticonButton.gameObject.SetActiveRecursively(true);
							jetticonButton.SendMessage("MakeActive");
						}
					}					
				}
			}
			debriEmitter.localVelocity = new Vector3(0,-speed,0);
			
			
			// Maps heat from 0 to 1 onto the texture indices. For example, heat 0.5 with 4
			// textures gives floor(1.5) = 1, and only heat 1 reaches the last texture.
			int stageIndex = (int)Mathf.Floor(heat * (heatStages.Length-1));
			renderer.material.mainTexture = heatStages[stageIndex];
			
			// Keys
			if (Input.GetKeyDown(KeyCode.J)) {
				Time.timeScale = 0.1f;
				Jettison();
			}
			if (Input.GetKeyDown(KeyCode.F)) {
				speed = 25;
			}
			if (Input.GetKeyDown(KeyCode.H)) {
				speed = 12f;
			}
			if (Input.GetKeyDown(KeyCode.G)) {
				speed = 20f;
			}
			if (Input.GetKeyDown(KeyCode.D)) {
				transform.position = new Vector3(0,-900,transform.position.z);
			}
			
			// Space/Steering
			if (Input.GetButtonDown("Fire1") || Input.GetKeyDown(KeyCode.Space)) {
				// Pressing the button starts a fresh somersault count. The count is judged on
				// release.
				spaceIsDown = true;
				somersaulting = true;
				somersaultDegrees = 0f;
			}
			if (Input.GetButtonUp("Fire1") || Input.GetKeyUp(KeyCode.Space)) {
				spaceIsDown = false;
				somersaulting = false;
				
				// The sign is ignored, so turning either way counts. For example, 800° is more
				// than 720° but not more than 1080°, which gives a double.
				if (Mathf.Abs(somersaultDegrees) > 1080f) {
					MultiSomersault();
				} else if (Mathf.Abs(somersaultDegrees) > 720f) {
					DoubleSomersault();
				} else if (Mathf.Abs(somersaultDegrees) > 360f) {
					Somersault();
				}
				
				somersaultDegrees = 0;
			}
			// Two sine phases produce the wobble. The first phase speeds up with the square of
			// steeringSinM, and the second advances at 1.1 + 3*steeringSinM. The result can add up
			// to 350*steeringSinM degrees per second, and it is 0 while steeringSinM is 0.
			steeringSin1I += t * 2.23f;
			steeringSin1 += t * 12f * steeringSinM*steeringSinM + t * Mathf.Sin(steeringSin1I);
			steeringSin2 += t * (1.1f + steeringSinM * 3f);
			float sinSteering = (Mathf.Sin(steeringSin1) * 150f + Mathf.Sin(steeringSin2) * 200f) * steeringSinM;
			
			// Holding the button aims rotation toward +220 degrees per second, and releasing it
			// aims toward -120, both reduced by the wobble strength. Mathf.Lerp clamps its factor
			// to 1, so the wobble term can make the change instant.
			if (spaceIsDown) {
				moveMentM += t*7f;
				rotateV = Mathf.Lerp(rotateV,220f*(1f-steeringSinM*0.3f)+sinSteering,t*20f*delayFactor+12f*steeringSinM*steeringSinM);
			} else {
				rotateV = Mathf.Lerp(rotateV,-120f*(1f-steeringSinM*0.2f)+sinSteering,t*6*delayFactor+20f*steeringSinM);
			}
			
			// Spawn collideables
			collideableCounter -= t;
			if (collideableCounter <= 0) {
				collideablesFatigue++;
				// The gap is a base, plus a random part, plus a fatigue-driven random part capped
				// at 24. With seagullPheremones 0 and fatigue 10, that is 2.2 + up to 2 + up to
				// (10 - 3 + 2)/1.5 = 6 seconds.
				collideableCounter = (2.2f - TotalScore.seagullPheremones * 0.18f) + Random.value * (2f-TotalScore.seagullPheremones * 0.1f) + Random.value * Mathf.Clamp((collideablesFatigue-3f + collideablesFatigue*0.2f) / (1.5f + TotalScore.seagullPheremones * 0.06f), 0, 24f);
				SpawnCollideable();
			}
			
			// Spawn missiles
			if (TotalScore.seagullPheremones > 0) {
				missileCounter -= t;
				if (missileCounter <= 0) {
					collideablesFatigue++;
					// For example, seagullPheremones 1 gives 4.17 s plus up to 2 s before the next
					// missile.
					missileCounter = (4.5f - TotalScore.seagullPheremones*0.33f) + Random.value*2f;
					SpawnMissile();
				}
			}
			
			// Somersaults
			if (somersaulting) {
				somersaultDegrees += rotateV*t;
			}
			
			// Rotate
			transform.Rotate(0, 0, rotateV*t, Space.World);
			
			// The second test catches a step that would carry the lander past y = -1000, which is
			// altitude 0, within this frame.
			if (alt < 0 || transform.position.y - speed*t < -1000) {
				for (int i = 0; i < 30; i++) {
					// Lays 30 cloud bases across 80 units centered on the lander's x, spaced about
					// 2.7 apart. They sit between 74 and 20 units below it, at z = -3.
					Transform newPlatform = Instantiate(cloudBasePrefab[Random.Range(0, cloudBasePrefab.Length)], new Vector3(transform.position.x -40 +i*(80/30f)+Random.value*2f, transform.position.y-74f+Random.value*54f, -3), Quaternion.identity) as Transform;
				}
				cloudSystem1.minEmission = 45;
				cloudSystem1.maxEmission = 50;
				cloudSystem2.minEmission = 65;
				cloudSystem2.maxEmission = 80;
				
				followCamera.StopFollowing();
				FaderWhite.nextScene = "CrashLand";
				// The crash scene receives the lander's current z angle and 40% of its speed.
				CrashLander.launchAngle = transform.eulerAngles.z;
				CrashLander.launchSpeed = speed * 0.4f;
				coolness = 1f;
				FaderWhite.Fade(1);
				TotalScore.statCrewEnteringCrash = crewMembersLeft;
			}
		}
		transform.Translate(Vector3.up * t * speed, Space.Self);
		
		// Check colliders and if we've dodged any, or were close
		wasCloseToObject = false;
		// Hit and near-miss checks only run once the post-jettison delay has run out.
		if (collisionDelay <= 0) {
			for (int i = 0; i < collideables.Count; i++) {
				if (collideables[i] != null) {
					Vector3 relPos = collideables[i].transform.position - transform.position;
					float relX = relPos.x;
					float relY = relPos.y;
					// Distance is measured in the x-y plane only, so z offsets between the lander
					// and obstacles never matter.
					float mag = (new Vector2(relX,relY)).magnitude;
					
					// The hit radius is 1 plus the obstacle's size.
					if (mag < 1f + collideables[i].size) {
						Debug.Log("Hit "+collideables[i].name);
						// Chain Bonus
						int addScore = collideables[i].score;
						
						// Reactions to hits are allowed for the first 7 speech turns. After that,
						// each hit has a 40% chance.
						if (speechIndex < 7 || Random.value > 0.6f) {
							if (collideables[i].isSeagull) {
								hasHitSeagulls = true;
								recentHitObject = true;
								if (Random.value < 0.25f) {
									cheeredForSeagullsCount--;
								}
							} else if (collideables[i].fleshy) {
								recentHitObject = true;
							} else if (collideables[i].firey) {
								recentHitMissiles = true;
							}
							
							// Sets the counter between 1.2 and 1.7, so the reaction line comes 0.3
							// to 0.8 s later.
							speechCounter = 1.7f - Random.value * 0.5f;
						}
						
						sound = Sound.GetInstance();
						// A missile hit cuts both chains by one, knocks the lander off course and
						// slows it only slightly.
						if (collideables[i].firey) {
							TotalScore.statHitByMissile++;
							EndDodgeChain();
							EndSeagullChain();
							dodgedObjectSpeech = false;
							recentHitMissiles = true;
							sound.explosions.pitch = 0.8f;
							sound.PlaySoundExplosion(deathSounds, 0.4f);
							outOfControlM = 1f;
							outOfControlAngularSpeed = 600*Math.RandomNegativePositive();
							outOfControlVelocity = relPos.normalized*15f;
							// For example, speed 20 with bouncyLander 0 drops to 19.2. The result
							// is held between 10 and 43.
							speed = Mathf.Clamp(speed - (0.8f + TotalScore.bouncyLander*0.2f), 10, 43);
							somersaultDegrees = 0f;
						} else {
							if (collideables[i].isSeagull) {
								TotalScore.statHitPlummetSeagulls++;
								// Seagull score multiplies by the chain length. For example, the
								// third seagull in a chain scores 3 times its base and plays at
								// pitch 1.1.
								if (TotalScore.seagullPheremones >= 2) {
									IncreaseSeagullChain();
									addScore = addScore * seagullChain;
									Debug.Log("Hit Seagull "+seagullChain+"  "+addScore);
									sound.explosions.pitch = 0.8f + seagullChain * 0.1f;
									sound.PlaySoundExplosion(bonusSounds[0], 0.3f);
								}
								TotalScore.totalSeagullsKilled++;
							}
							sound.PlaySoundEffect(explosionSounds, 0.4f);
							
							// Restarts the first inactive blood stain, if any. When all are
							// showing, no new stain appears.
							for (int j = 0; j < bloodStains.Length; j++) {
								if (!bloodStains[j].gameObject.active) {
									bloodStains[j].Restart();
									break;
								}
							}
							sparkleEmitter.Emit(30);
							// Non-missile hits slow the lander hard, and the 23 ceiling caps it
							// even when it was faster. For example, speed 30 with bouncyLander 0
							// becomes 23, and speed 15 becomes 12.
							speed = Mathf.Clamp(speed - (3+TotalScore.bouncyLander*2), 9, 23);
						}
						
						// Clearing the near-miss state means an object that was close and then hit
						// does not also count as a dodge.
						wasCloseToObjectAlready = false;
						wasCloseToObject = false;
						dodgedObjectSpeech = false;
						wasCloseToMissile = false;
						
						collideables[i].Kill();
						
						// Two floating texts follow the lander: the obstacle's label above and the
						// points below.
						BonusText newBonText = Instantiate(bonusText) as BonusText;
						newBonText.transform.position = collideables[i].transform.position + Vector3.up * 0.37f - Vector3.forward*5f;
						newBonText.Follow(transform, 1.7f);
						newBonText.SetText(collideables[i].bonusText);
						
						newBonText = Instantiate(bonusText) as BonusText;
						newBonText.transform.position = collideables[i].transform.position - Vector3.up * 0.37f - Vector3.forward*5f;
						newBonText.Follow(transform, 1.7f);
						newBonText.SetText(""+addScore);
						
						TotalScore.AddScore(addScore);
						// Removes the arrow and the obstacle at the same index to keep the lists
						// aligned. Stepping i back makes the loop check the element that moved
						// into this slot.
						arrows[i].gameObject.active = false;
						arrows.Remove(arrows[i]);
						collideables.Remove(collideables[i]);
						i--;
					} else if (mag > 11f && mag < speed*7f) {
						Vector2 dirPointXP = Vector2.zero;
						Vector2 dirPointYP = Vector2.zero;
						
						
						if (relX > 0) {
							FindIntersect(new Vector2(0,0), new Vector2(0+relX * 100000, 0 + relY * 100000),
								new Vector2((Screen.width/2 - 20), -10000),
								new Vector2((Screen.width/2 - 20), 10000),
								
								ref dirPointXP
							);
						} else {
							FindIntersect(new Vector2(0,0), new Vector2(0+relX * 100000, 0 + relY * 100000),
								new Vector2((-Screen.width/2 + 20), -10000),
								new Vector2((-Screen.width/2 + 20), 10000),
								ref dirPointXP
							);
						}
						if (relY > 0) {
							FindIntersect(new Vector2(0,0), new Vector2(0+relX * 100000, 0 + relY * 100000),
								new Vector2(-10000f, (Screen.height/2 - 20)),
								new Vector2(10000, (Screen.height/2 - 20)),
								
								ref dirPointYP
							);
						} else {
							FindIntersect(new Vector2(0,0), new Vector2(0+relX * 100000, 0 + relY * 100000),
								new Vector2(-10000, -(Screen.height/2 - 20)),
								new Vector2(10000, -(Screen.height/2 - 20)),
								ref dirPointYP
							);
						}
						
						// Uses whichever edge crossing is nearer the center, so the arrow sits
						// where the ray first meets the inset screen border.
						if (dirPointXP.magnitude > 0 && dirPointXP.magnitude < dirPointYP.magnitude) {
							arrows[i].localPosition = arrowCamera.ScreenToWorldPoint(new Vector3(Screen.width/2+dirPointXP.x,Screen.height/2+dirPointXP.y,3));
							arrows[i].gameObject.active = true;
						} else if (dirPointYP.magnitude > 0) {
							arrows[i].localPosition = arrowCamera.ScreenToWorldPoint(new Vector3(Screen.width/2+dirPointYP.x,Screen.height/2+dirPointYP.y,3));
							arrows[i].gameObject.active = true;
						} else {
							arrows[i].gameObject.active = false;
						}
						
						// The arrow grows as the obstacle nears. For example, speed 20 and
						// distance 70 give 0.06 + (200 - 70)/200 = 0.71.
						arrows[i].localScale = Vector3.one * (0.06f + ((speed*10f - mag) / (speed*10f)));
						// Atan2 of (relY, -relX) is turned into degrees and offset by 90, so the
						// arrow's z rotation points toward the obstacle.
						float angle = Mathf.Atan2(relY, -relX);
						arrows[i].eulerAngles = new Vector3(0f,0f,-angle*180/Mathf.PI - 90);
					} else {
						arrows[i].gameObject.active = false;
						
						if (TotalScore.seagullPheremones > 0) {
							if (!collideables[i].firey) {
								if (mag > 5f) {
									// With seagull pheremones, any non-missile obstacle outside
									// the arrow band is pulled toward a point ahead of the lander.
									// The point is 6 units ahead, or 2 units once the obstacle is
									// within 5, at a rate of 2*pheremones per second.
									collideables[i].transform.position = Vector3.Lerp(collideables[i].transform.position, transform.position + transform.TransformDirection(Vector3.up) * 6f,t * TotalScore.seagullPheremones * 2f);
								} else {
									collideables[i].transform.position = Vector3.Lerp(collideables[i].transform.position, transform.position + transform.TransformDirection(Vector3.up) * 2f,t * TotalScore.seagullPheremones * 2f);
								}
							}
						}
						
						// The near-miss radius is 3.5 plus the obstacle's size, and close missiles
						// are flagged separately.
						if (mag < 3.5f + collideables[i].size) { // Close
							wasCloseToObject = true;
							
							if (collideables[i].firey) {
								wasCloseToMissile = true;
							}
						}
					}
				}
			}
			// A dodge is the first frame with nothing close after some close frames. It is only
			// taken when the speech counter is below 1, so a line already about to play is not
			// overridden.
			if (wasCloseToObject) {
				wasCloseToObjectAlready = true;
			} else if (wasCloseToObjectAlready && speechCounter < 1f) {
				dodgedObjectSpeech = true;
				wasCloseToObjectAlready = false;
				speechCounter = 1.4f - Random.value*0.3f;
				
				// The dodge bonus needs seagullPheremones of at least 5 and a missile among the
				// close objects. For example, a chain of 2 scores 200.
				if (TotalScore.seagullPheremones >= 5) {
					if (wasCloseToMissile) {
						IncreaseDodgeChain();
						int addScore = (100 * dodgeChain);
						BonusText newBonText = Instantiate(bonusText) as BonusText;
						newBonText.transform.position = transform.position + Vector3.up * 1.67f - Vector3.forward*5f;
						newBonText.Follow(transform, 1.7f);
						newBonText.SetText("DODGED!");
						
						newBonText = Instantiate(bonusText) as BonusText;
						newBonText.transform.position = transform.position + Vector3.up * 0.87f - Vector3.forward*5f;
						newBonText.Follow(transform, 1.7f);
						newBonText.SetText(""+addScore);
						
						TotalScore.AddScore(addScore);
						
						sound.effects.pitch = 0.8f + 0.1f*dodgeChain;
						sound.PlaySoundEffect(bonusSounds[0], 0.2f);
					}
				}
				wasCloseToMissile = false;
			}
		} else {
			// Counts the post-jettison delay down. Checks resume once it reaches zero.
			collisionDelay -= t;
		}
		
		if (outOfControlM > 0) {
			// The strength starts at 1 and first decays by 1 per second, slowing as it shrinks.
			// Spin scales with the strength, and the sideways offset scales with its square, so
			// the drift fades faster than the spin.
			outOfControlM -= t*(0.8f + outOfControlM*0.2f);
			transform.Rotate(0, 0, outOfControlAngularSpeed*outOfControlM*t, Space.Self);
			transform.Translate(outOfControlVelocity.x*outOfControlM*outOfControlM*t, outOfControlVelocity.y*outOfControlM*outOfControlM*t, 0, Space.Self);
		}
		// These run after the collision pass, so flags and chain changes from this frame are
		// already in place.
		RunSpeech();
		RunSeagullChain();
		RunDodgeChain();
	}
	
	/// <summary>
	/// Picks a random obstacle prefab and places it around the lander, then adds a matching arrow
	/// so both lists grow together.
	/// </summary>
	private void SpawnCollideable () {
		Collideable newCollideable = Instantiate(objects[Random.Range(0, objects.Length)]) as Collideable;
		collideables.Add(newCollideable);
		
		// With a 1% chance, the obstacle is placed directly on the lander's path, 5×speed ahead,
		// plus up to speed units of random offset.
		if (Random.value > 0.99f) {
			if ((transform.eulerAngles.z > 90f && transform.eulerAngles.z < 270)) {
				newX = transform.position.x + transform.TransformDirection(Vector3.up).x*speed*5 + Random.value * speed;
				newY = transform.position.y + transform.TransformDirection(Vector3.up).y*speed*5 + Random.value * speed;
			} else {
				newX = transform.position.x + transform.TransformDirection(Vector3.up).x*speed*5 + Random.value * speed;
				newY = transform.position.y + transform.TransformDirection(Vector3.up).y*speed*5 + Random.value * speed;
			}
		} else {
			// Otherwise the angle ranges from -1.05π to 0.05π and the radius is 6×speed. At speed
			// 20 that is 120, which is inside the 140 arrow band.
			float a = (0.05f - Random.value * 1.1f) * Mathf.PI;
			Vector3 p = Math.Point3OnCircle(a, speed*6f);
			newX = transform.position.x + p.x;
			newY = transform.position.y + p.y;
		}
		
		newCollideable.transform.position = new Vector3(newX,newY,-1);
		
		Transform arrow = Instantiate(arrowPrefab) as Transform;
		arrows.Add(arrow);
		arrow.transform.parent = arrowCamera.transform;
	}
	
	/// <summary>
	/// Adds a missile obstacle with a bad-arrow marker, but only when seagullPheremones is above 0.
	/// The first missile gets a fixed position and angle and a speedMax of 23. Later missiles
	/// appear 20 units away in a random direction. Each missile is given this lander through
	/// RegisterLander.
	/// </summary>
	private void SpawnMissile () {
		if (TotalScore.seagullPheremones > 0) {
			Collideable newCollideable = Instantiate(missileObject) as Collideable;
			collideables.Add(newCollideable);
			if (missileCount >= 0) {
				Vector3 vec = Math.RandomPointOnCircle();
				newX = transform.position.x + vec.x * 20;
				newY = transform.position.y + vec.y * 20;
				missileCount++;
				newCollideable.transform.position = new Vector3(newX,newY,-1);
				
				Missile m = newCollideable.GetComponent<Missile>();
				m.RegisterLander(this);
			} else {
				// Marks the opening missile as placed, so later calls take the random-direction
				// branch.
				missileCount = 1;
				// The opening missile starts about 14 units left of the lander and 12 above it,
				// angled between -130° and -140°.
				newX = transform.position.x - 14 + Random.value * 2f;
				newY = transform.position.y + 12;
				newCollideable.transform.position = new Vector3(newX,newY,-1);
				newCollideable.transform.eulerAngles = new Vector3(0, 0, -130f-Random.value*10f);
				Missile m = newCollideable.GetComponent<Missile>();
				m.RegisterLander(this);
				m.speedMax = 23;
			}
			
			Transform arrow = Instantiate(arrowBadPrefab) as Transform;
			arrows.Add(arrow);
			arrow.transform.parent = arrowCamera.transform;
		}
	}
	
	/// <summary>
	/// Advances the speech counter, and when it passes 2 starts a new turn on the alternating
	/// bubble. The line comes from the first matching case in this order: seagull cheer, hit
	/// reaction, missile-hit reaction, scripted opener, dodge, full-heat panic, then idle chatter.
	/// Most reaction branches clear the event flags they answer.
	/// </summary>
	protected void RunSpeech () {
		speechCounter += t;
		if (speechCounter > 2f) {
			speechCounter = -Random.value*5f - 1f;
			speechIndex++;
			SpeechBubbleInGame nextSpeech = null;
			if (speechIndex % 2 == 0) {
				nextSpeech = speech1;
			} else {
				nextSpeech = speech2;
			}
			
			// If the chosen bubble is still showing, the turn is skipped but still counted, and
			// the counter has already restarted.
			if (!nextSpeech.gameObject.active) {
				string sayString = string.Empty;
				 string sayStringColor = string.Empty;
				
				if (hasHitSeagulls && cheeredForSeagullsCount < 1) {
					switch (Random.Range(0, 6)) {
					case 0:
						sayString = "THANKS LITTLE\nSEAGULL BRO!";
						break;
					case 1:
						sayString = "SWEET COOLING\nSEAGUL BLOOD!";
						break;
					case 2:
						sayString = "WHOA!\nSEAGULL BLOOD!";
						break;
					case 3:
						sayString = "SEAGULLS ROCK\nBRO!";
						break;
					case 4:
						sayString = "I WILL AVENGE\nYOU SEAGULL BRO!";
						break;
					default:
						sayString = "YOUR DEATH WAS\nNOT IN VAIN!";
						break;
					}
					cheeredForSeagullsCount++;
					recentHitObject = false;
					recentHitMissiles = false;
					dodgedObjectSpeech = false;
				} else if (recentHitObject) {
					switch (Random.Range(0, 6)) {
					case 0:
						sayString = "RADICAL BRO!";
						break;
					case 1:
						sayString = "EXCELLENT\nSHOT BRO!!";
						break;
					case 2:
						sayString = "YOU GOT\nMAD SKILLS BRO!";
						break;
					case 3:
						sayString = "GOOD ONE\nBRO!";
						break;
					case 4:
						sayString = "TOTALLY\nEXCELLENT BRO!";
						break;
					default:
						sayString = "PARTY ON\nBRO!";
						break;
					}
					recentHitObject = false;
					recentHitMissiles = false;
					dodgedObjectSpeech = false;
				} else if (recentHitMissiles) {
					switch (Random.Range(0, 4)) {
					case 0:
						sayString = "SCREW YOU\nEXPLODING METAL GUYS!";
						break;
					case 1:
						if (crewMembersLeft > 2) {
							sayString = "WE'RE STILL IN\nEXCELLENT SHAPE BRO!!";
						} else {
							sayString = "WE'RE LOSING\nBROS, BRO!!";
						}
						break;
					case 2:
						if (crewMembersLeft > 2) {
							sayString = "WE'RE INDESCTRUCTIBLE\nBRO!";
						} else {
							sayString = "MY SPLEEN...\nBRO!";
						}
						break;
					case 3:
						if (crewMembersLeft > 2) {
							sayString = "WE'RE UNDER\nATTACK BRO!";
						} else {
							sayString = "I'M FREAKING\nOUT BRO!";
						}
						break;
					default:
						if (crewMembersLeft > 2) {
							sayString = "?";
						} else {
							sayString = "UNCOOL BRO!\nUNCOOL!";
						}
						break;
					}
					recentHitObject = false;
					recentHitMissiles = false;
					dodgedObjectSpeech = false;
				} else if (speechIndex < 2 && !hasHitSeagulls) {
					switch ((speechIndex+speechRandom) % 6) {
					case 0:
						sayString = "AIM FOR THE\nSEAGULLS BRO!";
						break;
					case 1:
						sayString = "HURTLE DOWNWARDS\nBRO!";
						break;
					case 2:
						sayString = "HIT SOMETHING TO\nSLOW DOWN BRO!";
						break;
					case 3:
						sayString = "THERE ARE FREAKING\nSEAGULLS EVERYWHERE!";
						break;
					case 4:
						sayString = "WE ARE GOING\nTOO FAST BRO!";
						break;
					default:
						sayString = "SMASH INTO THAT\nSEAGULL BRO!";
						break;
					}
					dodgedObjectSpeech = false;
				} else if (dodgedObjectSpeech) {
					switch (Random.Range(0, 6)) {
					case 0:
						sayString = "SO CLOSE BRO!";
						break;
					case 1:
						sayString = "JUST MISSED\nIT BRO!";
						break;
					case 2:
						sayString = "WRONG WAY BRO!";
						break;
					case 3:
						sayString = "TOTALLY DODGED\nTHAT BRO!";
						break;
					case 4:
						sayString = "WE'RE THE\nSMARTEST BRO!";
						break;
					default:
						sayString = "SWEET MANUEVUERS!";
						break;
					}
					recentHitObject = false;
					recentHitMissiles = false;
					dodgedObjectSpeech = false;
				} else {
					// At full heat, the line set depends on whether fewer than 2 crew remain. The
					// index comes from the turn number plus the run's fixed offset rather than a
					// new random pick.
					if (heat >= 1f) {
						if (crewMembersLeft < 2) {
							switch ((speechIndex+speechRandom) % 4) {
							case 0:
								sayString = "WE'RE GOING\nTO DIE BRO!";
								break;
							case 1:
								sayString = "BROS TO THE\nEND, BRO!";
								break;
							case 2:
								sayString = "I LOVE\nYOU BRO!";
								break;
							default:
								sayString = "BEST PARTY\nEVER!";
								break;
							}
						} else {
							switch ((speechIndex+speechRandom) % 8) {
							case 0:
								sayString = "WE'RE GOING\nTO BLOW BRO!";
								break;
							case 1:
								sayString = "THIS TOTALLY\nSUCKS BRO!";
								break;
							case 2:
								sayString = "WE'VE GOT TO\nSLOW DOWN BRO!";
								break;
							case 3:
								sayString = "I'M MELTING\nBRO!";
								break;
							case 4:
								sayString = "WHERE'S THE\nBREAKS BRO!";
								break;
							case 5:
								sayString = "DO YOU KNOW HOW\nTO STEER THIS THING?";
								break;
							case 6:
								sayString = "I CAN'T FEEL\nMY FACE!";
								break;
							default:
								sayString = "WHAT's GOING\nON BRO!";
								break;
							}
						}
					} else {
						switch (Random.Range(0, 12)) {
						case 0:
							sayString = "WHO'S CONTROLLING\nTHIS THING BRO?";
							break;
						case 1:
							sayString = "THIS TOTALLY\nROCKS BRO!";
							break;
						case 2:
							sayString = "DO YOU KNOW\nWHERE WE'RE GOING?";
							break;
						case 3:
							sayString = "WHERE'S THE\nSTEERING WHEEL BRO?";
							break;
						case 4:
							sayString = "I HOPE WE\nCRATER BRO!";
							break;
						case 5:
							sayString = "TOTALLY!";
							break;
						case 6:
							sayString = "RADICAL!";
							break;
						case 7:
							sayString = "TRY SOMERSAULTING\n BRO!";
							break;
						case 8:
							sayString = "I HATE\nTHIS SONG!";
							break;
						case 9:
							sayString = "I CAN'T SEE\nANYTHING!";
							break;
						case 10:
							sayString = "BRO! WHICH WAY\nIS DOWN?";
							break;
						default:
							sayString = "ARE WE THERE\nYET BRO?";
							break;
						}
					}
				}
				
				// The same parity test as above, so the text goes to the bubble that was checked
				// for being free.
				if (speechIndex % 2 == 0) {
					speech1.SetText(sayString, true, sayStringColor);
				} else {
					speech2.SetText(sayString, true, sayStringColor);
				}
			}
		}
	}
	
	/// <summary>
	/// Awards a single somersault. It shows two floating texts, adds 100 points, plays the bonus
	/// sound at pitch 0.8 and emits sparkles.
	/// </summary>
	private void Somersault () {
		TotalScore.statSomersaults++;
		BonusText newBonText = Instantiate(bonusText) as BonusText;
		newBonText.transform.position = transform.position + Vector3.up * 1.87f - Vector3.forward*5f;
		newBonText.Follow(transform, 1.2f);
		newBonText.SetText("SOMERSAULT!");
		
		newBonText = Instantiate(bonusText) as BonusText;
		newBonText.transform.position = transform.position + Vector3.up * 1.07f - Vector3.forward*5f;
		newBonText.Follow(transform, 1.2f);
		newBonText.SetText(""+100);
		
		TotalScore.AddScore(100);
		
		sound.effects.pitch = 0.8f;
		sound.PlaySoundEffect(bonusSounds[1], 0.6f);
		sparkleEmitter.Emit(30);
	}
	
	/// <summary>
	/// Awards a double somersault: 250 points, counted as 2 in the stats, at pitch 1.
	/// </summary>
	private void DoubleSomersault () {
		TotalScore.statSomersaults += 2f;
		BonusText newBonText = Instantiate(bonusText) as BonusText;
		newBonText.transform.position = transform.position + Vector3.up * 1.87f - Vector3.forward*5f;
		newBonText.Follow(transform, 1.2f);
		newBonText.SetText("DOUBLE SOMERSAULT!");
		
		newBonText = Instantiate(bonusText) as BonusText;
		newBonText.transform.position = transform.position + Vector3.up * 1.07f - Vector3.forward*5f;
		newBonText.Follow(transform, 1.2f);
		newBonText.SetText(""+250);
		
		TotalScore.AddScore(250);
		
		sound.effects.pitch = 1f;
		sound.PlaySoundEffect(bonusSounds[1], 0.6f);
		sparkleEmitter.Emit(30);
	}
	
	/// <summary>
	/// Awards any turn past 1080°: 500 points, counted as 3 in the stats, at pitch 1.2.
	/// </summary>
	private void MultiSomersault () {
		TotalScore.statSomersaults += 3f;
		BonusText newBonText = Instantiate(bonusText) as BonusText;
		newBonText.transform.position = transform.position + Vector3.up * 1.87f - Vector3.forward*5f;
		newBonText.Follow(transform, 1.2f);
		newBonText.SetText("MULTI SOMERSAULT!");
		
		newBonText = Instantiate(bonusText) as BonusText;
		newBonText.transform.position = transform.position + Vector3.up * 1.07f - Vector3.forward*5f;
		newBonText.Follow(transform, 1.2f);
		newBonText.SetText(""+500);
		
		TotalScore.AddScore(500);
		
		sound.effects.pitch = 1.2f;
		sound.PlaySoundEffect(bonusSounds[1], 0.6f);
		sparkleEmitter.Emit(30);
	}

	private void IncreaseSeagullChain() {
		// Setting the timer to -10 gives 25.5 s before RunSeagullChain starts shrinking the chain.
		seagullChainTimer = -10f;
		seagullChain++;
	}
	/// <summary>
	/// The timer is not reset when the chain shrinks. Once past the threshold, the chain loses one
	/// step every frame until it reaches 0 or a new increase resets the timer.
	/// </summary>
	private void RunSeagullChain() {
		seagullChainTimer += t;
		if (seagullChainTimer > 15.5f) {
			EndSeagullChain();
		}
	}
	/// <summary>
	/// Lowers the chain by one, never below 0. Missile hits also call this.
	/// </summary>
	private void EndSeagullChain() {
		if (seagullChain > 0) {
			seagullChain--;
		}
	}
	
	/// <summary>
	/// Setting the timer to -1 gives 25.5 s before RunDodgeChain starts shrinking the chain.
	/// </summary>
	private void IncreaseDodgeChain() {
		dodgeChainTimer = -1f;
		dodgeChain++;
	}
	/// <summary>
	/// Like the seagull chain, this keeps shrinking one step per frame past the threshold until the
	/// next increase resets the timer.
	/// </summary>
	private void RunDodgeChain() {
		dodgeChainTimer += t;
		if (dodgeChainTimer > 24.5f) {
			EndDodgeChain();
		}
	}
	/// <summary>
	/// Lowers the chain by one, never below 0. Missile hits also call this.
	/// </summary>
	private void EndDodgeChain() {
		if (dodgeChain > 0) {
			dodgeChain--;
		}
	}
}
