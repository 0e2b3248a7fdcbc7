/*
 * Simulates one crash run of a lander over procedural terrain. Update integrates velocity (xI, yI)
 * into x and y, scrolls and repaints the ground texture, resolves terrain contact by drilling,
 * bouncing or sliding, scores overlaps with spawned Collideable objects, then runs thrust, water,
 * bonus and speech logic. The terrain exists only as groundTextureProcedural: 512 pixel columns
 * spanning 12 world units, where alpha above 0.95 means solid, so height, slope and in-ground
 * queries scan pixels and explosions carve them. Start draws the ground before SpawnInitialObjects
 * reads heights from it, and SpawnObjects then runs about once per unit of travel.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// One instance per scene is expected: Awake stores it in the static instance field, which
/// AddCollideable uses to reach the live object list.
/// </summary>
public class CrashLander : MonoBehaviour 
{
	public float 			x;
	public float 			y;
	/// <summary>
	/// Velocity in world units per second; Update adds xI*t and yI*t to x and y, and every contact,
	/// drilling and collision rule edits these two fields directly.
	/// </summary>
	public float 			xI;
	public float 			yI;
	
	/// <summary>
	/// Snapshot of (xI, yI) taken before this frame's physics; its length (xys) and direction later
	/// set the trail emission interval and offset.
	/// </summary>
	private Vector3			velocity 				= Vector3.zero;
	/// <summary>
	/// Base emission interval for trails: countD = clamp(frameRate - xys*0.6, 0.006, 0.0667), so at
	/// rest it is 0.03 s and from a speed of 0.04 upward it is already at the 0.006 floor.
	/// </summary>
	protected float 		frameRate 				= 0.03f;
	/// <summary>
	/// spaceIsDown is the thrust state the physics uses; spaceShouldBeDown mirrors the real button.
	/// While drilling or underwater a release leaves spaceIsDown set, and leaving those modes
	/// copies spaceShouldBeDown back.
	/// </summary>
	protected bool			spaceIsDown;
	protected bool 			spaceShouldBeDown;
	public GameObject 		flame;
	
	protected float			spaceDelay;
	//Graphical stuff:
	public ParticleEmitter  sparkleEmitter;
	public ParticleEmitter 	flameEmitter;
	public ParticleEmitter 	explosionEmitter;
	public ParticleEmitter 	emitter;
	public ParticleEmitter 	bubbleEmitter;
	public ParticleEmitter 	goreExplosion;
	public ParticleEmitter 	smokeExplosion;
	public ParticleEmitter 	vegetationExplosion;
	public ParticleEmitter 	dirtEmitterBrown;
	public ParticleEmitter 	foamParticles;
	public ParticleEmitter 	waterParticles;
	public GameObject		seasObject;
	public Sprite 			seasSprite;
	
	public JumpOut			alien1;
	public JumpOut			fakeLander;
	
	public Fader			faderBlack;
	
	/// <summary>
	/// heightScale grows by 0.013 per second up to 0.8; heightScaleM is rebuilt each frame from the
	/// groundSin phases.
	/// </summary>
	protected float 		heightScale 			= 0.3f;
	protected float 		heightScaleM 			= 1.0f;
	protected float 		bonusScore;
	
	protected int 			combo;
	
	public int 				destructionGoal 		= 200;
	
	protected float 		startHeight 			= 15.0f;
	protected Vector3		lastEmitPosition 		= Vector3.zero;
	
	/// <summary>
	/// Crew left; each crash blast spends one, and SetWobble is recomputed from it.
	/// </summary>
	protected int 			lives 					= 2;
	protected int			frame;
	
	/// <summary>
	/// Frame step in seconds, clamped to at most 0.033, so a slow frame never advances motion, drag
	/// or timers by more than 0.033 s.
	/// </summary>
	protected float 		t 						= 0.033f;
	/// <summary>
	/// Upgrade multipliers set in Start; bounceM scales collision impulses, frictionM scales drag
	/// and slope speed rules.
	/// </summary>
	protected float			bounceM					= 1.0f;
	protected float			frictionM				= 1.0f;
	
	public SpeechBubbleInGame speech1;
	public SpeechBubbleInGame speech2;
	
	protected bool 			drilling;
	protected bool 			underwater;
	public FollowCamera		followCamera;
	public JumpOut			alien2;

	protected Sprite		sprite;
	public BonusText		bonusText;
	
	public Collideable[]	objects;
	public Collideable[]	groundAnimals;
	public Collideable[]	seaAnimals;
	
	public Collideable[]	closeObjects;
	/// <summary>
	/// Objects checked by the collision loop in Update and by ground explosions; destroyed entries
	/// can read as null and are skipped or removed.
	/// </summary>
	protected List<Collideable> collideables;
	public Collideable[]	farObjects;
	public Collideable[]	highObjects;
	public Collideable[]	highObjectsMountains;
	public Collideable[]	stratosphericObjects;
	public Collideable[]	bushesObjects;
	public Collideable[]	bushesDesertObjects;
	public Collideable[]	volcanoeFireObjects;
	public Collideable[]	seaWeedObjects;
	public Collideable		volcanoeTop;
	
	public Transform[]		cloudBasePrefab;
	public List<Transform>	clouds;
	
	public Collideable[]	buildings;
	
	protected bool 			crashedAlready;
	
	/// <summary>
	/// Time accumulator for trail emission, decremented by countD at each emission so leftover time
	/// carries into the next frame.
	/// </summary>
	protected float			counter;
	/// <summary>
	/// Spawn marker that trails x by about 3 units; each step of it triggers one SpawnObjects call.
	/// </summary>
	private float			xDistTravelled;
	private float			lastSpawnedDist;
	protected Color			colorFarmGrass1			= new Color (0.0f, 0.7f, 0.4f, 1.0f);
	protected Color			colorFarmGrass2			= new Color (0.0f, 0.9f, 0.6f, 1.0f);
	protected Color			colorFarmDirt1			= new Color (0.9f, 0.6f, 0.0f, 1.0f);
	protected Color			colorFarmDirt2			= new Color (0.7f, 0.4f, 0.0f, 1.0f);
	
	protected Color			colorMountainGrass1		= new Color (1.0f, 1.0f, 1.0f, 1.0f);
	protected Color			colorMountainGrass2		= new Color (0.55f, 0.6f, 0.63f, 1.0f);
	protected Color			colorMountainDirt1		= new Color (0.54f, 0.52f, 0.55f, 1.0f);
	protected Color			colorMountainDirt2		= new Color (0.45f, 0.43f, 0.46f, 1.0f);
	
	protected Color			colorOceanGrass1		= new Color (1.0f, 0.9f, 0.7f, 1.0f);
	protected Color			colorOceanGrass2		= new Color (0.2f, 1.0f, 0.45f, 1.0f);
	protected Color			colorOceanDirt1			= new Color (0.44f, 0.58f, 0.75f, 1.0f);
	protected Color			colorOceanDirt2			= new Color (0.25f, 0.33f, 0.66f, 1.0f);

	protected Color			colorDesertGrass1		= new Color (1.0f, 0.9f, 0.7f, 1.0f);
	protected Color			colorDesertGrass2		= new Color (0.9f, 0.7f, 0.45f, 1.0f);
	protected Color			colorDesertDirt1		= new Color (0.74f, 0.62f, 0.25f, 1.0f);
	protected Color			colorDesertDirt2		= new Color (0.75f, 0.53f, 0.06f, 1.0f);
	
	protected Color			colorVolcanoeGrass1		= new Color (1.0f, 0.3f, 0.0f, 1.0f);
	protected Color			colorVolcanoeGrass2		= new Color (0.9f, 0.7f, 0.4f, 1.0f);
	protected Color			colorVolcanoeDirt1		= new Color (0.54f, 0.52f, 0.55f, 1.0f);
	protected Color			colorVolcanoeDirt2		= new Color (0.45f, 0.43f, 0.46f, 1.0f);
	
	/// <summary>
	/// Written as a side effect of CalculateGroundHeight and read by DrawGround for grass layer
	/// thickness, so a column must be drawn right after its height is calculated.
	/// </summary>
	protected float			grassM1					= 1.0f;
	protected float 		grassM2					= 1.0f;
	
	
	//Procedural ground... 
	
	public Texture2D		groundTextureProcedural;
	
	public Transform		groundTransform;
	/// <summary>
	/// World x the texture center is aligned to; RunGroundGeneration moves it only in whole pixel
	/// columns.
	/// </summary>
	protected float			lastGroundX;
	/// <summary>
	/// Phases advanced by ItterateGroundHeight once per generated column and read by heightScaleM
	/// in Update.
	/// </summary>
	protected float 		groundSin1;
	protected float 		groundSin2;
	protected float			groundSin1I;
	protected float			groundSin2I;
	protected float			groundSin3;
	protected float 		grassSin;
	/// <summary>
	/// Biome of the column last passed to CalculateGroundHeight; DrawGround's switch reads it, so
	/// the two calls must stay paired per column.
	/// </summary>
	protected int	 		groundState;
	/// <summary>
	/// Biome just ahead of the lander, refreshed every Update; it drives water entry, background
	/// fades and the bubble trail choice.
	/// </summary>
	protected int			landerGroundState;
	/// <summary>
	/// While positive it suppresses ground drag; bounces set it to at least 0.15 and thrusting down
	/// a slope adds 4*t per frame.
	/// </summary>
	protected float 		gracePeriod;
	/// <summary>
	/// Counts seconds at rest: past 0.5 a crew blast may trigger, from 1 the sprite flashes, at 3
	/// the lander explodes, and past 6 the scene fades out.
	/// </summary>
	protected float 		selfDestructTimer;
	protected int 			selfDestructFrame;
	private int				explodes;
	public bool 			touchingGround;
	
	public InfoText			infoText;
	protected int 			destructionTotal;
	
	private Sound 			sound;
	public AudioClip[] 		explosionSounds;
	public AudioClip[] 		gibSounds;
	public AudioClip[] 		deathSounds;
	public AudioClip[] 		bonusSounds;
	public AudioClip[] 		hitSounds;
	public AudioClip		swooshSound;
	public AudioClip		grindSound;
	
	/// <summary>
	/// Read once in Start. launchAngle is in degrees about z: 250 turns the up vector to about
	/// (0.94, -0.34), so speed 4.1 gives xI ≈ 3.85 and yI ≈ -1.40, rightward and falling.
	/// </summary>
	public static float		launchSpeed				= 4.0f;
	public static float		launchAngle				= 250.0f;
	
	private float 			stateCounter;
	/// <summary>
	/// Ground-generation profile 0, 1 or 2, cycled by stateCounter; ItterateGroundHeight also
	/// advances stateCounter per generated column in profiles 1 and 2, so fast scrolling shortens
	/// those profiles.
	/// </summary>
	private int				state;
	
	protected float			sinWobble;
	protected float			sinWobbleI;
	protected float			sinWobble2;
	/// <summary>
	/// Set by SetWobble from remaining crew.
	/// </summary>
	protected float			crewWobbleM;
	protected int			wobbleState;
	protected float			wobbleCounter;
	protected float			wobbleTime;
	
	public static CrashLander instance;
	
	/// <summary>
	/// Radians from GetAngle; the abs pair is mirrored for leftward motion, so the contact rules
	/// can always compare as if moving right.
	/// </summary>
	public float	groundAngle;
	public float	currentAngle;
	
	public float 	absGroundAngle;
	public float 	absCurrentAngle;

	/// <summary>
	/// Last clear travel direction with a 0.2 dead zone, so it keeps its sign when the lander slows
	/// to a stop; the crew blast kicks along it.
	/// </summary>
	protected int 	explodeDirection;
	
	protected float 	speechCounter;
	protected int 		speechIndex;
	
	public InfoText bonusInfo;
	
	/// <summary>
	/// Seconds since bonusScore last grew; past 0.5 the pending bonus is paid out and cleared.
	/// </summary>
	protected float 	bonusDelay;
	
	//Randomize ground generation.
	public float 		randomGroundSeed;
	
	public FadeSky 	skyRed;
	public FadeSky 	mountainsRed;
	
	public FadeSky 	mountains2Red;
	
	public FadeSky 	mountainsMountains;
	
	public FadeSky 	mountains2Mountains;
	
	public FadeSky 	mountainsTropical;
	public FadeSky 	mountains2Tropical;
	
	//Desert backgrounds:
	
	public FadeSky 	skyDesert;
	public FadeSky 	mountainsDesert;
	public FadeSky 	mountains2Desert;
	
	public FadeSky 	skyMountains;
	public FadeSky 	skyTropical;
	
	public ParticleEmitter ashParticles;
	public ParticleEmitter snowParticles;
	public FoamParticle foamWhite;
	public FoamParticle foamBlue;
	
	/// <summary>
	/// Fewer crew gives more wobble: zero lives gives 0.8, and lives equal to maxCrewMembers gives
	/// 0.8 - 1 = -0.2, clamped to 0.
	/// </summary>
	void SetWobble () 
	{
		crewWobbleM = Mathf.Clamp (0.8f - lives / (float) TotalScore.maxCrewMembers, 0.0f, 0.8f);
	}
	
	/// <summary>
	/// Creates the list so AddCollideable never meets a null list once Awake has run.
	/// </summary>
	void Awake () 
	{
		instance = this;
		collideables = new List<Collideable> ();
		Math.SetupLookupTables ();
	}
	
	void Start () 
	{
		// Stats load only once per session, guarded by hasLoadedStats.
		if(!TotalScore.hasLoadedStats)
		{
			TotalScore.Load ();
		}
		// Upgrade levels become multipliers next: frictionM = 1.5 - 0.125*airLubricant with 0.2
		// more off from level 6 (level 6 gives 0.55), bounceM = 0.5 + 0.125*bouncyLander with 0.2
		// more from level 6 (level 4 gives 1.0, level 6 gives 1.45).
		Debug.Log ("Test Seagull Pheremones " + TotalScore.seagullPheremones);
		//lubricant
		frictionM				= 1.5f - TotalScore.airLubricant * 0.125f - (TotalScore.airLubricant < 6 ? 0.0f : 0.2f);
		//bounciness
		bounceM					= 0.5f + TotalScore.bouncyLander * 0.125f + (TotalScore.bouncyLander < 6 ? 0.0f : 0.2f);
		seasSprite				= seasObject.GetComponent<Sprite> ();
		
		// Crew carried over from the earlier stage, clamped to 0..maxCrewMembers.
		lives 					= Mathf.Clamp (HurtleLander.crewMembersLeft, 0, TotalScore.maxCrewMembers);
		SetWobble ();
		
		sound 					= Sound.GetInstance ();

		sprite 					= gameObject.GetComponent<Sprite>();
		
		// Random starting phases, so heightScaleM and terrain profiles differ per run.
		groundSin1 				= Random.value * 3.0f;
		groundSin2 				= Random.value * 5.0f;
		groundSin3 				= Random.value * 5.0f;
		groundSin1I 			= Random.value;
		
		collideables 			= new List<Collideable> ();
		y 						= startHeight;
		
		clouds 					= new List<Transform>();
		// 25 clouds spread over 40 units starting 20 left of x: cloud i sits at x - 20 + 1.6*i
		// plus up to 2 of jitter, between startHeight - 6 and startHeight.
		for (int i = 0; i < 25; i++) 
		{
			Transform cloud = Instantiate (cloudBasePrefab [Random.Range (0, cloudBasePrefab.Length)], new Vector3(x - 20.0f + i * 40.0f / 25.0f + Random.value * 2.0f, startHeight - 6.0f + Random.value * 6.0f, -3.0f), Quaternion.identity) as Transform;
			clouds.Add (cloud);
		}
		
		
		// The lander is rotated to launchAngle and its local up vector, lengthened to 0.1 +
		// launchSpeed, becomes the initial velocity.
		transform.eulerAngles 	= new Vector3 (0, 0, launchAngle);
		Vector3 distance 		= transform.TransformDirection (Vector3.up * (0.1f + launchSpeed));
		xI 						= distance.x;
		yI 						= distance.y;
		
		collideables 			= new List<Collideable>();
		
		infoText.SetText ("DESTROYED " + 0 + "%");
		infoText.SetColor (Color.clear, Color.white);
		
		transform.position 		= new Vector3 (x, y, -0.1f);
		// Seeding the trail origin at the start position keeps the first trail segment from
		// streaking in from the world origin.
		lastEmitPosition 		= transform.position;
		// Ground must be drawn first, since SpawnInitialObjects reads heights and slopes from the
		// texture.
		StartGroundGeneration();
		
		SpawnInitialObjects();
		
		TotalScore.statMadeItToCrash = true;
	}
	
	void Update () 
	{
		frame++;
		// Clamping also lets t be 0 on a zero-length frame, which then freezes motion and timers
		// for that frame.
		t 						= Mathf.Clamp (Time.deltaTime, 0.00f, 0.033f);
		heightScale 			= Mathf.Clamp(heightScale + 0.013f * t, 0.00f, 0.8f);
		// Each term is nonzero only near the crest of its sine (sin*4 - 3.4 is positive only when
		// sin > 0.85), so the result ranges from 0.6 to 1.9.
		heightScaleM 			= 0.6f + Mathf.Clamp (Mathf.Sin(groundSin1 * 1.0f / 4f) * 4.0f - 3.4f, 0.00f, 0.6f) 
									   + Mathf.Clamp (Mathf.Sin(groundSin3 * 1.0f / 5f) * 6.0f - 5.3f, 0.00f, 0.4f) 
									   + Mathf.Clamp (Mathf.Sin(groundSin2 * 1.0f / 3f) * 4.0f - 3.5f, 0.00f, 0.3f);
		
		// Position is integrated first, so ground scrolling, spawning and contact this frame all
		// use the new position.
		x 						+= xI * t;
		y 						+= yI * t;
		transform.position 		= new Vector3 (x, y, -0.1f);
		
		stateCounter 			+= t;
		if (stateCounter > 3.0f) 
		{
			// Cycles the profile 0→1→2→0; the negative reset makes the next switch come 3 to 5
			// seconds later, less when ItterateGroundHeight adds time.
			state 					= ++state % 3;
			stateCounter			= -Random.value * 2.0f;
		}
		
		// Scrolling runs before spawning so SpawnObjects reads the texture already aligned to the
		// new x.
		RunGroundGeneration ();
		if (xI > 0)
		{
			// At most one spawn per frame: x = 10.2 with the marker at 7 gives 3.2 > 3, so the
			// marker moves to 8 and one SpawnObjects(1) runs.
			if (x - xDistTravelled > 3.0f)
			{
				xDistTravelled++;
				SpawnObjects (1);
			}
		}
		else if (xI < 0)
		{
			if (x - xDistTravelled < -3.0f)
			{
				xDistTravelled--;
				SpawnObjects (-1);
			}
		}
		
		// Angle /////////////////////
		float angle 			= Mathf.Atan2(-yI, xI);
		// Atan2(-yI, xI) measures clockwise from +x; negating, converting to degrees and
		// subtracting 90 turns the sprite's up axis along the velocity, e.g. (1, 0) gives -90
		// degrees.
		transform.eulerAngles 	= new Vector3 (0, 0, -angle * 180 / Mathf.PI - 90.0f);
		
		// Input Handling /////////////////////		
		if (Input.GetButtonDown ("Fire1") || Input.GetKeyDown(KeyCode.Space) ) 
		{
			spaceIsDown 		= true;
			spaceShouldBeDown 	= true;
		}
		
		// Release is ignored while drilling or underwater; those modes keep thrust on until they
		// end.
		if (Input.GetButtonUp ("Fire1") || Input.GetKeyUp(KeyCode.Space)) 
		{
			if(!drilling && !underwater)
			{
				spaceIsDown 	= false; 
			}
			spaceShouldBeDown 	= false;
		}

		// Keys M, N and B apply direct velocity kicks: M pushes right and up, N halves horizontal
		// speed, B pushes left and up.
		if (Input.GetKeyDown (KeyCode.M)) 
		{
			xI += 2.0f;
			yI += 0.5f;
		}

		if (Input.GetKeyDown (KeyCode.N)) 
		{
			xI *= 0.5f;
		}

		if (Input.GetKeyDown (KeyCode.B)) 
		{
			xI -= 2.0f;
			yI += 0.5f;
		}
		
		// Physics /////////////////////		
		velocity 				= new Vector3( xI, yI, 0.0f );
		// touchingGround here is last frame's result; it is cleared below and set again only by
		// the slide or steep-bounce branches.
		if (touchingGround) 
		{
			//Drag when touching ground:
			if (gracePeriod < 0.0f)
			{
				xI 				*= 1.0f - t * 0.1f * frictionM;
				
				// Near a stop the damping is much stronger: with t = 0.033 and frictionM 1, each
				// frame keeps about 0.904 of both components.
				if(Mathf.Abs (xI) < 0.4f )
				{
					xI			*= 1.0f - t * 2.9f * frictionM;
					yI			*= 1.0f - t * 2.9f * frictionM;
				}
			}
		}
		else 
		{
			//Drag when not touching ground:
			if (Mathf.Abs (xI) > 10.0f)
			{
				xI 				*= 1.0f - t * 1.0f * frictionM;
			}
			
			// Leaving the ground during the first 2 seconds of a rest countdown cancels it.
			if (selfDestructTimer < 2.0f)
			{
				selfDestructTimer = 0.0f;
			}
		}
		
		touchingGround 			= false;
		
		// Surface height under the lander, found by scanning its texture column from the bottom
		// up.
		float groundHeight 		= GetGroundHeight ();
		
		Vector2 groundVector = Vector2.zero;
		groundAngle = GetGroundAngle(ref groundVector);
		currentAngle = GetAngle (xI, yI);
		
		absGroundAngle = 0.0f;
		// For leftward travel the slope is negated and the velocity angle taken from (-xI, yI), so
		// the rules below treat both directions alike.
		if ( xI >= 0) 
		{
			absGroundAngle = GetGroundAngle (ref groundVector);
			absCurrentAngle = currentAngle;
		} 
		else 
		{
			absGroundAngle = -GetGroundAngle (ref groundVector);
			absCurrentAngle = GetAngle (-xI, yI);
		}
		
		if ( xI > 0.2f  )
		{
			explodeDirection = 1;
		} else if ( xI < -0.2f ) 
		{
			explodeDirection = -1;
		}
		
		var speed 				= new Vector2( xI, yI ).magnitude;
		
		// Time is slowed to 0.7 while drilling; the block near the end of Update raises it back by
		// t per frame.
		if (drilling) 
		{
			Time.timeScale 		= 0.7f;
			// Inside solid ground the lander is pushed up and forward, damped by 0.8, and carves a
			// crater of 35 + clamp(-yI*5, 0, 40) pixels, e.g. yI = -4 gives 55 pixels, about 1.29
			// units.
			if (IsInGround (x, y, 0.05f))
			{
				yI 				+= 0.7f - yI * 0.35f;
				yI *= 0.8f;
				xI 				+= ( Mathf.Sign (xI) * 0.4f);
				xI *= 0.8f;
				
				ExplodeGroundAt (new Vector3 (x, y, 0), 35.0f + Mathf.Clamp (-yI * 5.0f, 0.0f, 40.0f));
				groundHeight 	= GetGroundHeight ();
				sound.PlaySoundExplosion (explosionSounds, 0.2f);
				AddBonus (1.0f);
			}
		}
		else if ( y <= groundHeight + 0.05f ) 
		{
			if (Mathf.Abs (xI) > 20.0f)
			{
				TotalScore.statAttainHighCrashSpeed ++;
			}
			
			//Drilling into the ground: 
			if (TotalScore.airLubricant > 4 && !underwater && spaceIsDown && (yI < -16.0f || (drilling && absCurrentAngle < absGroundAngle + 1.85f || speed > 25.0f ) ) ) 
			{
				Debug.Log ("Drilling !!"  );
				drilling 		= true;
				yI 				+= 1.0f - yI * 0.35f;
				xI 				+= ( Mathf.Sign (xI) * 0.3f);
				// A strong upward push ends drilling at once and restores thrust from the real
				// button state.
				if(yI > 20.0f)
				{
					drilling 	= false;
					spaceIsDown = spaceShouldBeDown;
				}
				
				ExplodeGround (transform.position, 35.0f + Mathf.Clamp (-yI * 5.0f, 0.0f, 40.0f));
				groundHeight 	= GetGroundHeight ();
				sound.PlaySoundExplosion (explosionSounds, 0.2f);
			}
			//Bounce off of steep slopes:
			else if (absCurrentAngle > absGroundAngle + 1.85f && speed > 0.5f && speed < 25.0f) 
			{
				if(xI > 0.0f)
				{
					groundVector= Math.Point2OnCircle (absGroundAngle + 3.0f/2.0f * Mathf.PI, speed);
				}
				else
				{
					groundVector= Math.Point2OnCircle (absGroundAngle + 1.0f * Mathf.PI, speed);
				}
				
				y 				= groundHeight;
				
				touchingGround 	= true;
				xI 				= groundVector.x;
				yI 				= groundVector.y;	
				// The grace period keeps ground drag off for at least 0.15 s after this bounce.
				if(gracePeriod < 0.15f)
				{
					gracePeriod = 0.15f;
				}
			} 
			else if (absCurrentAngle > absGroundAngle + 1.0f && speed > 0.5f ) 
			{
				float angleDiff = -(absCurrentAngle - absGroundAngle);
				speed 			*= (1.0f - Mathf.Abs(absCurrentAngle - absGroundAngle) * 0.4f * (1.3f - bounceM * 0.3f));
				if(xI > 0.0f)
				{
					groundVector= Math.Point2OnCircle (angleDiff + 1.0f/2.0f * Mathf.PI, speed  * 0.6f);
				}
				else
				{
					groundVector= Math.Point2OnCircle (-(angleDiff +1.0f/2.0f * Mathf.PI), speed * 0.6f);
					
				}
				xI 			= groundVector.x;
				yI 			= groundVector.y;
				
				y 			= groundHeight;
				// The lander leaves this bounce airborne, so ground drag does not apply next
				// frame.
				touchingGround 	= false;
				
				// With bouncyLander at 6 or more a bounce above speed 1.4 is boosted by 15%, gets
				// at least a 1.4 horizontal kick when |xI| is below 2, carves a crater and scores
				// 100.
				if(speed > 1.4f && TotalScore.bouncyLander >= 6)
				{
					groundVector 	*= 1.15f;
					xI 				= groundVector.x;
					if(Mathf.Abs (xI) < 2.0f)
					{
						xI 			+= Mathf.Sign (xI) * 1.4f;
					}
					
					yI 				= groundVector.y;
					
					ExplodeGroundAt (transform.position, 15.0f + Mathf.Clamp (speed * 2.0f, 0.0f, 50.0f));
					sound.PlaySoundExplosion (hitSounds, 0.2f);
					
					BonusText newBonText 		= Instantiate (bonusText) as BonusText;
					newBonText.transform.position= transform.position + Vector3.up * 0.51f;
					newBonText.SetText (string.Format ("{0}", 100));
					
					sparkleEmitter.transform.position = transform.position + Vector3.up * 0.51f;
					// The sparkle emitter is shared, so its random velocity is widened only for
					// this burst and then restored.
					var prev 			= sparkleEmitter.rndVelocity;
					sparkleEmitter.rndVelocity = new Vector3(14, 14, 0);
					sparkleEmitter.Emit(20);
					sparkleEmitter.rndVelocity = prev;
					TotalScore.AddScore (100);
				}
				
			} 
			else if (absCurrentAngle > absGroundAngle)
			{
				y 			= groundHeight;
				// Positive absGroundAngle means the ground descends in the direction of travel, so
				// this branch is downhill sliding.
				if(absGroundAngle > 0.0f)
				{
					// Holding thrust on a slope steeper than 0.15 rad gains speed each frame by
					// (0.25 + angle*1.3/(0.7 + 0.3*frictionM))*t: angle 0.5, frictionM 1, t 0.033
					// gives about 3% per frame.
					if(spaceIsDown  && absGroundAngle > 0.15f)
					{
						if (Mathf.Abs (xI) > 0.5f)
						{
							TotalScore.statUsedCrashSlope += t;
						}
						gracePeriod = gracePeriod + t * 4.0f;
						if(xI > 0.0f)
						{
							groundVector= Math.Point2OnCircle (absGroundAngle + 1.0f/2.0f * Mathf.PI, speed * (1.0f + (0.25f + absGroundAngle * 1.3f / (0.7f + frictionM * 0.3f)) * t));
						}
						else
						{
							groundVector= Math.Point2OnCircle (-(absGroundAngle + 1.0f/2.0f * Mathf.PI), speed * (1.0f + (0.25f + absGroundAngle * 1.3f / (0.7f + frictionM * 0.3f)) * t));
							
						}
					}
					else 
					{
						if(xI > 0.0f)
						{
							groundVector= Math.Point2OnCircle (absGroundAngle + 1.0f/2.0f * Mathf.PI, speed * (1.0f + (absGroundAngle * 0.6f / (0.7f + frictionM * 0.3f)) * t) );
						}
						else
						{
							groundVector= Math.Point2OnCircle (-(absGroundAngle + 1.0f/2.0f * Mathf.PI), speed * (1.0f + (absGroundAngle * 0.6f / (0.7f + frictionM * 0.3f)) * t) );
						}
					}
					
					// On nearly flat ground speed decays by 0.5 per second and drops to zero once
					// |xI| is below 0.1.
					if(absGroundAngle < 0.15f)
					{
						groundVector	*= 1.0f - t * 0.5f;
						if(Mathf.Abs (xI) < 0.1f)
						{
							speed 		*= 0;
							groundVector*= 0;
						}
					}
				
				}
				else
				{
					gracePeriod = gracePeriod - t * 1.0f;
					if(gracePeriod < 0.0f)
					{
						// Uphill angles are negative, so they add loss: angle -0.2 with frictionM
						// 1 removes 1.8*t of the speed per frame.
						speed 		*= 1.0f - t * (1.0f - absGroundAngle * 4.0f * frictionM);
						
						if(xI > 0.0f)
						{
							groundVector= Math.Point2OnCircle (absGroundAngle + 1.0f/2.0f * Mathf.PI, speed * (1.0f + absGroundAngle * 0.5f * t));
						}
						else
						{
							groundVector= Math.Point2OnCircle (-(absGroundAngle + 1.0f/2.0f * Mathf.PI), speed * (1.0f + absGroundAngle * 0.5f * t));
						}
						
						if(Mathf.Abs (xI) < 0.1f)
						{
							speed 		*= 0;
							groundVector*= 0;
						}
					}
					else
					{
						// During the grace period the loss is milder, starting from 0.5 per second
						// instead of 1.
						speed 		*= 1.0f - t * (0.5f - absGroundAngle * 2.0f * frictionM);
						
						if(xI > 0.0f)
						{
							groundVector= Math.Point2OnCircle (absGroundAngle + 1.0f/2.0f * Mathf.PI, speed);
						}
						else
						{
							groundVector= Math.Point2OnCircle (-(absGroundAngle + 1.0f/2.0f * Mathf.PI), speed);
							
						}
					}
				}
				
				xI 				= groundVector.x;
				yI 				= groundVector.y;
				
				touchingGround 	= true;

			}
			
		}
		
		// Faster travel zooms the camera out to 2.5, slower to 1.5 and at rest in to 0.7; the
		// second lerp hastens the approach when endOrtho is below the target.
		if(speed > 7.0f )
		{
			followCamera.endOrtho = Mathf.Lerp (followCamera.endOrtho, 2.5f, t * 0.5f);
			if(followCamera.endOrtho < 2.5f)
			{
				followCamera.endOrtho = Mathf.Lerp (followCamera.endOrtho, 2.5f, t * 0.8f);
			}
		}
		else if(speed > 4.0f )
		{
			followCamera.endOrtho = Mathf.Lerp (followCamera.endOrtho, 2.5f, t * 0.2f);
			if(followCamera.endOrtho < 2.5f)
			{
				followCamera.endOrtho = Mathf.Lerp (followCamera.endOrtho, 2.5f, t * 0.4f);
			}
		}
		else if(speed > 1.0f || selfDestructTimer > 0.5f)
		{
			followCamera.endOrtho = Mathf.Lerp (followCamera.endOrtho, 1.5f, t * 0.2f);
			if(followCamera.endOrtho < 1.5f)
			{
				followCamera.endOrtho = Mathf.Lerp (followCamera.endOrtho, 1.5f, t * 0.4f);
			}
		}
		else
		{
			followCamera.endOrtho = Mathf.Lerp (followCamera.endOrtho, 0.7f, t * 0.2f);
		}
		
		// In the air the grace period only runs down, floored at 0.
		if (!touchingGround)
		{
			gracePeriod = gracePeriod - t * 1.0f;
			if(gracePeriod < 0.0f)
			{
				gracePeriod = 0.0f;
			}
		}
		
		// A fixed z of 9 keeps the magnitude at least 9: grind volume is then at least 0.06 +
		// 4/240 ≈ 0.077, and the swoosh stays silent until planar speed exceeds √19 ≈ 4.36.
		Vector3 		chargeVelocity 	= new Vector3( xI, yI, 9.0f );
		float 			chargeSpeed 		= chargeVelocity.magnitude;
		if (touchingGround) 
		{
			if (Mathf.Abs (xI) > 0.2f) 
			{
				sound.StartCharge (grindSound, 0.06f + Mathf.Clamp ((chargeSpeed - 5.0f) * 1 / 240.0f, 0.0f, 0.1f));
				sound.charge.pitch 	= 1 + groundAngle * 0.8f;
			}
		} 
		else
		{
			sound.StartCharge (swooshSound, Mathf.Clamp ((chargeSpeed - 10.0f) * 1 / 140.0f, 0.0f, 0.1f));
			sound.charge.pitch 	= 1 + currentAngle * 0.8f;
		}
		
		// Each live object is hit when both axis distances are inside its xSize and ySize, which
		// act as half extents around its position.
		for(int i = 0; i < collideables.Count; i++)
		{
			if(collideables[i] != null && collideables[i].alive)
			{
				float xDist 		= collideables[i].transform.position.x - x;
				float yDist 		= collideables[i].transform.position.y - y;
				var dist 			= new Vector2(xDist, yDist).magnitude;
				
				if( Mathf.Abs(xDist) < collideables[i].xSize && Mathf.Abs (yDist) < collideables[i].ySize )
				{
					// Two floating texts are spawned per hit: the object's label and, just below,
					// its score.
					BonusText newBonText 	= Instantiate (bonusText) as BonusText;
					newBonText.transform.position = collideables[i].transform.position + Vector3.up * 0.15f;
					newBonText.SetText (collideables[i].bonusText);
					
					newBonText 				= Instantiate (bonusText) as BonusText;
					newBonText.transform.position = collideables[i].transform.position + Vector3.up * 0.01f;
					newBonText.SetText (string.Format ("{0}", collideables[i].score));
					
					TotalScore.AddScore (collideables[i].score);
					collideables[i].Kill ();
					
					// The branch by object kind sets the impulse; each adds lift and forward push
					// scaled by bounceM, with extra lift when the object is more than 3 above
					// ground and the lander is not already rising at 1 or more.
					if(collideables[i].fleshy)
					{
						goreExplosion.transform.position = collideables[i].transform.position;
						goreExplosion.Emit (30);
						sound.PlaySoundEffect (gibSounds, 0.3f);
						
						if(collideables[i].transform.position.y > groundHeight + 3.0f && yI < 1.0f)
						{
							yI 			+= (2.5f - yI * 0.3f) * bounceM;
							
						xI 			+= Mathf.Sign (xI) * 0.4f * bounceM;
						}
						
						if(collideables[i].isSeagull)
						{
							TotalScore.totalSeagullsKilled++;
							TotalScore.statHitCrashSeagulls++;
						}
						
						yI 			+= 1.0f * bounceM;
						xI 			+= Mathf.Sign (xI) * 0.2f * bounceM;
					} 
					else if(collideables[i].fluffy)
					{
						smokeExplosion.transform.position = collideables[i].transform.position;
						smokeExplosion.Emit (25);
						sound.PlaySoundEffect (gibSounds, 0.3f);
						yI 			+= 0.5f * bounceM;
						
						xI 			+= Mathf.Sign (xI) * 0.3f * bounceM;
						if(collideables[i].transform.position.y > groundHeight + 3.0f && yI < 1.0f)
						{
							yI 			+= (2.0f - yI * 0.2f) * bounceM;
							
							xI 			+= Mathf.Sign (xI) * 0.3f * bounceM;
						}
					}
					else if(collideables[i].vegetation)
					{
						vegetationExplosion.transform.position = collideables[i].transform.position;
						vegetationExplosion.Emit ((int) (25f * bounceM));
						
						xI 			+= Mathf.Sign (xI) * 0.17f * bounceM;
						
						// Vegetation and fiery hits subtract one here, cancelling the common +1
						// below, so they do not raise the destruction percentage.
						destructionTotal -= 1;
						sound.PlaySoundEffect (hitSounds, 0.2f);
					}
					else if(collideables[i].firey)
					{
						explosionEmitter.transform.position = collideables[i].transform.position;
						explosionEmitter.Emit (10);
						smokeExplosion.transform.position = collideables[i].transform.position;
						smokeExplosion.Emit (20);
						
						// A falling lander is reflected upward at 0.2*bounceM of its speed before
						// the lift is added.
						if(yI < 0)
						{
							yI 			= -yI * 0.2f * bounceM;
						}
						yI 			+= 0.7f * bounceM;
						
						xI 			+= Mathf.Sign (xI) * 0.17f * bounceM;
						
						destructionTotal -= 1;
						sound.PlaySoundEffect (hitSounds, 0.2f);
					}
					else
					{
						if(collideables[i].explosionSize > 0)
						{
							// Only objects within 3 units of the ground carve a crater, centered
							// half their height above their position.
							if(collideables[i].transform.position.y <= groundHeight + 3)
							{
								ExplodeGroundAt (collideables[i].transform.position + collideables[i].ySize * 0.5f * Vector3.up , collideables[i].explosionSize);
							}
						}
						explosionEmitter.transform.position = collideables[i].transform.position;
						explosionEmitter.Emit (30);
						sound.PlaySoundEffect (explosionSounds, 0.3f);
						
						if(collideables[i].explosionSize > 0)
						{
							// Kick grows with explosionSize: size 40 with bounceM 1 adds 2.15 up
							// and 0.6 + 0.15 + 0.04 = 0.79 forward.
							yI 			+= (0.15f + collideables[i].explosionSize * 0.05f)  * bounceM;
							xI 			+= (Mathf.Sign (xI) * collideables[i].explosionSize * 0.015f + Mathf.Sign (xI) * (0.15f + collideables[i].explosionSize * 0.001f)) * bounceM;
						}
						else
						{
							yI 			+= 1.6f * bounceM;
							xI 			+= Mathf.Sign (xI) * 0.3f * bounceM;
						}
						
						if(collideables[i].transform.position.y > groundHeight + 3.0f && yI < 1.0f)
						{
							yI 			+= 1.5f * bounceM;
							
							xI 			+= Mathf.Sign (xI) * 0.3f * bounceM;
						}
					}
					
					if(collideables[i].gasStationExplosion)
					{
						yI 			+= 1.5f + 1.15f * bounceM;
					}
					
					if(collideables[i].awesome)
					{
						sparkleEmitter.transform.position = collideables[i].transform.position;
						var prev 	= sparkleEmitter.rndVelocity;
						sparkleEmitter.rndVelocity = new Vector3(34, 34, 0);
						sparkleEmitter.Emit(60);
						sparkleEmitter.rndVelocity = prev;
						sound.PlaySoundExplosion (bonusSounds, 0.25f);
						yI 			= yI + 4.0f * bounceM;
						// With bounceM 1 this scales xI by 1.2; generally it is xI*(1 +
						// 0.2*bounceM), plus a fixed 1*bounceM forward.
						xI 			= xI * 1.2f * bounceM + xI * 1.0f * (1 - bounceM);
						xI 			+= Mathf.Sign (xI) * 1.0f * bounceM;
					}
					
					// Combo needs bouncyLander at 2 or more and a hit close to the ground (within
					// 0.4 + 0.08*level); it continues while a bonus is pending, so a third chained
					// hit adds 3*0.033 = 0.099.
					if(TotalScore.bouncyLander >= 2)
					{
						if(y - groundHeight < 0.4f + TotalScore.bouncyLander * 0.08f )
						{
							if (bonusScore > 0)
							{
								combo++;
							}
							else
							{
								combo		= 1;
							}
							
							bonusScore 		+= combo * 0.033f;
							bonusDelay 		= 0.0f;
							bonusInfo.SetColor (Color.yellow, Color.white);
						}
					}
					// Sound pitch rises 0.02 per combo step.
					sound.effects.pitch = 0.9f + 0.02f * combo;
					
					sparkleEmitter.transform.position = collideables[i].transform.position;
					sparkleEmitter.Emit (30);
					
					destructionTotal += 1;
					
					TotalScore.statPercentageDestroyed = (float) destructionTotal / destructionGoal;
					
					// Shown as a rounded percentage of the goal, e.g. 50 of 200 shows 25%.
					infoText.SetText ("DESTROYED " + Mathf.Round ((float) destructionTotal / destructionGoal * 100.0f) + "%");
					
					switch (Random.Range(0, 4))
					{
						case 0:		infoText.SetColor(Color.green, Color.white);		break;
						case 1:		infoText.SetColor(Color.magenta, Color.white);		break;
						case 2:		infoText.SetColor(new Color(1.0f, 0.7f, 0.0f, 1.0f), 
													  Color.white);
													  									break;
						default:	infoText.SetColor(Color.cyan, Color.white);			break;
					}
				}
				else if(collideables[i].isSeagull && TotalScore.seagullPheremones > 0 && dist < 0.6f + TotalScore.seagullPheremones * 0.6f)
				{
					Vector3 seagullAttract 	= transform.position;
					
					if(dist > 0.6f)
					{
						seagullAttract 	= new Vector3(x + xI * dist * 0.1f, y + yI * dist * 0.1f, collideables[i].transform.position.z);
					}
					else
					{
						seagullAttract = new Vector3 (x + xI * 0.01f, y + yI * 0.01f, collideables[i].transform.position.z);
					}
					
					var sA 					= new Vector3(seagullAttract.x - collideables[i].transform.position.x, seagullAttract.y - collideables[i].transform.position.y, 0f);
					dist 					= sA.magnitude;
					// Two pulls add up: one weakens with distance (clamped 0.8 to 20) and grows
					// with level and speed, the other is near constant and also grows with level.
					collideables[i].transform.position 	+= sA.normalized / Mathf.Clamp (dist, 0.8f, 20.0f) * TotalScore.seagullPheremones * (0.4f + speed * 0.01f) * t ;
					collideables[i].transform.position 		+= sA.normalized / Mathf.Clamp (dist, 1.0f, 1.5f) * ((TotalScore.seagullPheremones + 6) * 0.15f) * t ;
				}
			}
		}
		
		// Height is re-read because explosions above may have carved the column under the lander.
		groundHeight 		= GetGroundHeight ();
		transform.position 	= new Vector3 (x, y, -0.1f);
		
		angle 				= Mathf.Atan2(-yI, xI);
		// Stopped on the ground, the sprite is set upright instead of following a near-zero
		// velocity.
		if (Mathf.Abs(xI) < 0.1f && touchingGround)
		{
			transform.eulerAngles = new Vector3 (0, 0, 0);
		}
		else
		{
			transform.eulerAngles = new Vector3 (0, 0, -angle * 180 / Mathf.PI - 90.0f);
		}
		
		// Undoes the drilling slowdown: from 0.7, at t = 0.033, scale is back at 1 in about 10
		// frames.
		if(Time.timeScale != 1.0f)
		{
			Time.timeScale = Time.timeScale + t;
			if(Time.timeScale >1.0f)
			{
				Time.timeScale = 1.0f;
			}
		}
		
		// Rest handling runs when on the ground, during a countdown, or when stopped close to the
		// surface.
		if (touchingGround || selfDestructTimer > 0.0f || (Mathf.Abs(xI) <= 0.0001f && y - groundHeight < 0.1f)  )
		{
			
			//Unity doesn't actually appear to go to 0...
			if( Mathf.Abs(xI) < 0.0001f || selfDestructTimer > 0.0f)
			{
				// A crew blast needs crew left, the goal not reached, 0.5 to 3 seconds at rest,
				// and ground contact; it spends a life, kicks the lander up and along
				// explodeDirection, carves a 100 pixel crater and restarts the timer.
				if( lives > 0 && destructionTotal < destructionGoal && selfDestructTimer > 0.5f && touchingGround && selfDestructTimer < 3.0f)
				{
					yI 					+= 5.0f * bounceM;
					
					xI 					+= 6 * explodeDirection * bounceM;
					ExplodeGround (transform.position, 100);
					
					explosionEmitter.transform.position = transform.position;
					explosionEmitter.Emit (320);
					lives -= 1;
					
					TotalScore.statHitCrewLostInCrash ++;
					TotalScore.totalCrewDeaths++;
					
					SetWobble ();
					
					sound.PlaySoundExplosion (deathSounds, 0.45f);
					
					BonusText newBonText 		= Instantiate (bonusText) as BonusText;
					newBonText.transform.position = transform.position + Vector3.up * 0.6f - Vector3.forward * 5.4f;
					newBonText.transform.localScale = Vector3.one * 0.2f;
					newBonText.SetText ("CREW LEFT");

					newBonText 					= Instantiate (bonusText) as BonusText;
					newBonText.transform.position = transform.position + Vector3.up * 0.4f - Vector3.forward * 5.4f;
					newBonText.transform.localScale = Vector3.one * 0.4f;
					newBonText.SetText (string.Format ("{0}", lives));
					
					sprite.SetColor (new Color (1.0f, 1.0f, 1.0f, 1.0f));
					
					sound.PlaySoundEffect (bonusSounds, 0.25f);
					selfDestructTimer = 0.0f;

					// Returning skips water, thrust, bonus and speech handling for this frame.
					return;
				}
				else
				{
					if( selfDestructTimer < 3.0f)
					{
						selfDestructTimer 	+= t;
						if(selfDestructTimer > 1.0f)
						{
							selfDestructFrame++;
						
						
							// After 1 second the sprite flashes, switching color every two frames
							// (frame % 4 of 0 or 1 against 2 or 3).
							if(selfDestructFrame % 4 <= 1)
							{
								sprite.SetColor (new Color (2.0f, 0.0f, 0.7f, 1.0f));
							}
							else
							{
								sprite.SetColor (new Color (2.0f, 2.0f, 0.3f, 1.0f));
							}
						}
						
						// At 3 seconds the lander explodes; if the goal was met the crew jump out
						// spread one unit apart around the wreck, e.g. 3 crew at offsets -1, 0 and
						// 1.
						if(selfDestructTimer >= 3.0f)
						{
							explosionEmitter.rndVelocity = new Vector3 (12.0f, 14.0f, 0.0f);
							explosionEmitter.worldVelocity = new Vector3 (0.0f, 5.0f, 0.0f);
							explosionEmitter.transform.position = transform.position;
							explosionEmitter.Emit (620);
							
							TotalScore.totalCrewDeaths++;
							
							ExplodeGround (transform.position, 150);
							groundTextureProcedural.Apply ();
							sprite.SetColor (Color.white);
							
							sound.PlaySoundEffect (deathSounds, 0.45f);
							
							groundHeight 		= GetGroundHeight ();
							
							if(destructionTotal >= destructionGoal)
							{
								for(int i = 0; i < lives; i++)
								{
									JumpOut crewMember = Instantiate ( alien1 ) as JumpOut;
									crewMember.Jump (transform.position - Vector3.forward * 2, -(lives-1) * 0.5f + i, groundHeight);
									crewMember.gameObject.active = true;
									followCamera.enabled = false;
								}
								sprite.SetSize (0, 0);
								fakeLander.Jump (transform.position - Vector3.forward * 2, 3 * explodeDirection, 5.0f, groundHeight);
							}
							else
							{
								sprite.SetSize (0, 0);
							}
						}
					}
					else
					{
						// After the explosion the timer keeps running; at 6 seconds Update
						// disables itself and the fade picks the next scene by whether the goal
						// was met.
						selfDestructTimer 	+= t;
						//Death animation
						
						
						if(selfDestructTimer > 6.0f)
						{
							enabled 			= false;
							faderBlack.gameObject.active = true;
							Fader.FadeSolid ();
							
							
							if(destructionTotal >= destructionGoal)
							{
								Fader.nextScene = "HighFive";
							}
							else
							{
								Fader.nextScene = "Shop";
							}
						}
					}
				}
			}
		}
		
		// Biome probed 0.1 ahead in the travel direction, so water entry reacts just before the
		// lander crosses into the sea.
		landerGroundState 			= GetGroundState (x + 0.1f * Mathf.Sign (xI));
		if( !underwater && landerGroundState == 3 ) 
		{
			// The water surface is at y = -1.15; entering it falling turns thrust on and sizes the
			// bubbles and splash by the fall speed, capped at 12.
			if( yI < 0.0f && y < -1.15f )
			{
				//Enter water;
				underwater 			= true;
				spaceIsDown			= true;
				bubbleEmitter.transform.position = new Vector3 (x, -1.15f, transform.position.z + 0.1f);
				
				var prevVelocity = bubbleEmitter.rndVelocity;
				bubbleEmitter.worldVelocity = Vector3.down * Mathf.Clamp (-yI * 0.3f, 0.1f, 1.0f);
				bubbleEmitter.rndVelocity = new Vector3(1.0f, Mathf.Clamp (-yI * 0.26f, 0.1f, 0.6f), 0f);
				bubbleEmitter.Emit(12);
				bubbleEmitter.rndVelocity = prevVelocity;
				bubbleEmitter.worldVelocity = Vector3.zero;
				
				MakeSplash (new Vector3 (x, -1.15f, transform.position.z + 0.35f), Mathf.Clamp (Mathf.Abs (yI), 0.5f, 12f));
			}
		}
		else if (underwater) 
		{
			if (yI > 0.0f && y >= -1.15f) 
			{
				//Exit water; 
				underwater 			= false;
				spaceIsDown 		= spaceShouldBeDown;
				
				MakeSplash (new Vector3 (x, -1.15f, transform.position.z + 0.35f), Mathf.Clamp (Mathf.Abs (yI), 0.5f, 10f));
			}
		}
		
		// Speed from the pre-physics snapshot; it sets trail spacing and the emission interval
		// below.
		float xys 				= velocity.magnitude;
		if (spaceIsDown) 
		{
			if (!underwater)
			{
				flame.active 		= true;
			}
			if (!touchingGround || drilling || underwater) 
			{
				if( drilling )
				{
					// Drilling rises at 14 per second; once rising faster than 1, more than 0.8
					// above the surface and with no solid pixel 0.3 ahead, drilling ends.
					yI 				+= 14 * t;
					if(yI > 1f && y > groundHeight + 0.8f)
					{
						Vector2 dv 		= new Vector2(xI, yI);
						dv 				= dv.normalized;
						if(!IsInGround (x + dv.x * 0.3f, y + dv.y * 0.3f, 0.1f))
						{
							drilling = false;
							spaceIsDown = spaceShouldBeDown;
						}
					}
				}
				else if(underwater)
				{
					// Underwater: buoyancy of 14 per second damped by frictionM, exit once above
					// the surface, and a small push while |xI| is under 0.8 (Mathf.Sign of 0 is 1,
					// so a stopped lander drifts right).
					yI 				+= 14 * t;
					
					yI 				*= 1.0f - t * 1.2f * (0.5f + frictionM * 0.5f);
					
					if(y > -1.15f)
					{
						underwater 			= false;
						spaceIsDown			= spaceShouldBeDown;
					}
					if(Mathf.Abs (xI) < 0.8f)
					{
						xI 				+= 0.2f * t * Mathf.Sign (xI);
					}
				}
				else
				{
					// In open air, thrust accelerates the lander downward at 10*(1 + (1 -
					// frictionM)*0.5) per second, e.g. 12.25 with frictionM 0.55.
					yI 				-= 10 * t * 
						(1.0f + (1.0f - frictionM) * 0.5f);
				}
				
				//If current flight mode would be lost/inefficient
				if(underwater || (landerGroundState == 3 && y < -0.95f && yI > -1.0f) )
				{
					counter 		+= t;
					float countD 	= Mathf.Clamp (frameRate - xys * 0.6f, 0.006f, 0.0667f);
					if(counter > countD)
					{
						counter 			-= countD;
						
						Vector3 l 			= transform.position - (xys > 2.0f ? velocity.normalized * 0.2f : Vector3.zero);
						Vector3 d 			= l - lastEmitPosition;
						// Particles are spaced along the path since the last emission: a 0.5 unit
						// gap gives 1 + 3 bubbles here, or 1 + 5 flame particles in the air trail.
						int density 		= 1 + (int) (d.magnitude * 6.0f);
						
						for(int i = 0; i < density; i++)
						{
							Vector3 p 		= l - d / density * i + Vector3.forward * 0.1f;
							bubbleEmitter.transform.position = p;
							bubbleEmitter.Emit(1);
						}
						lastEmitPosition 	= l;
					}
					flame.active		= false;
				}
				else
				{
					//Standard flight particles:
					counter 		+= t;
					float countD 	= Mathf.Clamp (frameRate - xys * 0.6f, 0.006f, 0.0667f);
					if(counter > countD)
					{
						counter 			-= countD;
						
						Vector3 l 			= transform.position - (xys > 2.0f ? velocity.normalized * 0.2f : Vector3.zero);
						Vector3 d 			= l - lastEmitPosition;
						int density 		= 1  + (int) (d.magnitude * 10.0f);
						
						for(int i = 0; i < density; i++)
						{
							Vector3 p 		= l - d / density * i + Vector3.forward * 0.1f;
							
							emitter.transform.position = p + Vector3.forward * 0.1f;
							flameEmitter.transform.position = p;
							flameEmitter.Emit (1);
						}
						lastEmitPosition 	= l;
					}
					flame.active		= true;
				}
			}
			else
			{
				// On ground with thrust held, only the weak 1.5 per second gravity applies.
				yI 				+= -1.5f * t;
				flame.active 	= false;
				
				//Drilling transfer to swimming:
				if(underwater || (landerGroundState == 3 && y < -0.95f && yI > -1.0f))
				{
					counter 		+= t;
						float countD 	= Mathf.Clamp (frameRate - xys * 0.6f, 0.006f, 0.0667f);
					if(counter > countD)
					{
						counter 			-= countD;
						
						Vector3 l 			= transform.position - (xys > 2.0f ? velocity.normalized * 0.2f : Vector3.zero);
						Vector3 d 			= l - lastEmitPosition;
						int density 		= 1  + (int) (d.magnitude * 6.0f);
						
						for(int i = 0; i < density; i++)
						{
							Vector3 p 		= l - d / density * i + Vector3.forward * 0.1f;
							bubbleEmitter.transform.position = p;
							bubbleEmitter.Emit(1);
						}
						lastEmitPosition 	= l;
					}
					flame.active		= false;
				}
				else if(selfDestructTimer < 3.0f)
				{
					counter 		+= t;
						float countD 	= Mathf.Clamp (frameRate - xys * 0.6f, 0.006f, 0.0667f);
					if(counter > countD)
					{
						Vector3 l 			= transform.position - (xys > 2.0f ? velocity.normalized * 0.2f : Vector3.zero);
						Vector3 d 			= l - lastEmitPosition;
						int density 		= 1  + (int) (d.magnitude * 10.0f);
						counter 			-= countD;
						
						for(int i = 0; i < density; i++)
						{
							Vector3 p 		= l - d / density * i + Vector3.forward * 0.1f;
							emitter.transform.position = p;
							emitter.Emit (1);
						}
						lastEmitPosition 	= l;
					}
				}
			}
			
		}
		else 
		{
			flame.active 		= false;
			// Without thrust gravity is 1.5 per second, much weaker than the downward thrust.
			yI 					+= -1.5f * t;
			if(underwater || (landerGroundState == 3 && y < -0.95f && yI > -1.0f) )
			{
				counter 		+= t;
				float countD 	= Mathf.Clamp (frameRate - xys * 0.6f, 0.006f, 0.0667f);
				if(counter > countD)
				{
					counter 			-= countD;
					
					Vector3 l 			= transform.position - (xys > 2.0f ? velocity.normalized * 0.2f : Vector3.zero);
					Vector3 d 			= l - lastEmitPosition;
					int density 		= 1  + (int) (d.magnitude * 6.0f);
					
					for(int i = 0; i < density; i++)
					{
						Vector3 p 		= l - d / density * i + Vector3.forward * 0.1f;
						bubbleEmitter.transform.position = p;
						bubbleEmitter.Emit(1);
					}
					lastEmitPosition 	= l;
				}
				flame.active		= false;
			}
			else if(selfDestructTimer < 3.0f)
			{
				counter 		+= t;
				float countD 	= Mathf.Clamp (frameRate - xys * 0.6f, 0.006f, 0.0667f);
				if(counter > countD)
				{
					Vector3 l 			= transform.position - (xys > 2.0f ? velocity.normalized * 0.2f : Vector3.zero);
					Vector3 d 			= l - lastEmitPosition;
					int density 		= 1  + (int) (d.magnitude * 10.0f);
					counter 			-= countD;
					for(int i = 0; i < density; i++)
					{
						Vector3 p 		= l - d / density * i + Vector3.forward * 0.1f;
						emitter.transform.position = p;
						emitter.Emit (1);
					}
					lastEmitPosition 	= l;
				}
			}
		}

		// Bonuses and speech run last, after all velocity changes of this frame.
		RunBonuses ();
		
		RunSpeech ();
	}
	
	/// <summary>
	/// Every 3 to 4 seconds (the counter restarts between -1 and -2 and fires past 2), up to 156
	/// lines: slope tips while slopes are barely used and the lander is low and slow, praise while
	/// a bonus above 0.5 is pending.
	/// </summary>
	protected void RunSpeech ()
	{
		speechCounter 		+= t;
		if (speechIndex < 156) 
		{
			if(speechCounter > 2.0f)
			{
				speechCounter 	= -1.0f - Random.value;
				if(TotalScore.statUsedCrashSlope < 0.2f && yI < 4 && y < 3)
				{
					// Incrementing before Speak alternates the bubbles, since Speak picks the
					// bubble by index parity.
					speechIndex++;
					switch (speechIndex % 4) {
					case 0: Speak ("USE THE SLOPES BRO!"); break;
					case 1: Speak ("SLIDE DOWN\nTHE SLOPES\nTO GATHER SPEED!"); break;
					case 2: Speak ("RELEASE AND RAMP\nUP THE HILLS BRO!"); break;
					default: Speak ("USE THE SLOPES\nTO OUR\nADVANTAGE BRO!"); break;
					}
				}
				else if(bonusScore > 0.5f){
					speechIndex++;
					switch(speechIndex % 5)
					{
					case 0: Speak ("AWESOME BRO!"); break;
					case 1: Speak ("NICE ONE!"); break;
					case 2: Speak ("SWEET MOVES BRO!"); break;
					case 3: Speak ("RADICAL BRO!"); break;
					case 4: Speak ("BESST BROS\nFOREVER!"); break;
					default: Speak ("I LIKE YOUR\nSTYLE BRO!"); break;
					}
				}
			}
		}
	}
	
	/// <summary>
	/// Even speechIndex uses speech1 and odd uses speech2; the color comes from speechIndex % 4.
	/// </summary>
	protected void Speak (string s) {
		
		if (speechIndex % 2 == 0)
		{
			switch (speechIndex % 4) 
			{
				case 0:		speech1.SetColor(new Color (1.0f, 0.3f, 0.0f, 1.0f));	break;
				
				case 1:		speech1.SetColor(new Color (1.0f, 0.0f, 0.7f, 1.0f));	break;
				case 2:		speech1.SetColor(new Color (0.5f, 0.0f, 1.0f, 1.0f));	break;
				default:	speech1.SetColor(new Color (0.0f, 0.4f, 1.0f, 1.0f));	break;
			}
			speech1.SetText (s);
		}
		else
		{
			switch (speechIndex % 4) 
			{
			case 0:		speech2.SetColor(new Color (1.0f, 0.3f, 0.0f, 1.0f));	break;
				
			case 1:		speech2.SetColor(new Color (1.0f, 0.0f, 0.7f, 1.0f));	break;
			case 2:		speech2.SetColor(new Color (0.5f, 0.0f, 1.0f, 1.0f));	break;
			default:	speech2.SetColor(new Color (0.0f, 0.4f, 1.0f, 1.0f));	break;
			}
			speech2.SetText (s);
		}
	}
	
	/// <summary>
	/// Any gain restarts bonusDelay, so chained gains keep the bonus from being paid out.
	/// </summary>
	protected void AddBonus (float bonusAmountPercent)
	{
		bonusScore 			+= bonusAmountPercent;
		bonusDelay 			= 0.0f;
		bonusInfo.SetColor (Color.yellow, Color.white);
	}
	
	private void RunBonuses ()
	{
		bonusDelay 			+= t;
		if(!touchingGround)
		{
			// Rising above 3.5 with airLubricant at 2 or more accrues (y - 3.5)*0.1 per second,
			// e.g. 0.5 per second at y = 8.5.
			if (TotalScore.airLubricant >= 2 && y > 3.5f && yI > 0 )
			{
				bonusScore 			+= t * Mathf.Clamp(y - 3.5f, 0, 50f) * 0.1f;
				bonusDelay 			= 0.0f;
				bonusInfo.SetColor (Color.yellow, Color.white);
			}
			else if(combo > 0 && y > 1.0f + TotalScore.bouncyLander * 0.05f)
			{
				// High in the air with a combo running, the payout timer runs three times as fast.
				bonusDelay 			+= t * 2.0f;
			}
		} 
		
		//Update Bonus Gui:
		if(bonusScore > 0.5f)
		{
			// Shown as a multiple of ten: bonusScore 1.27 displays 130.
			bonusInfo.SetText (string.Format ("{0}", Mathf.Round (bonusScore * 10) * 10));
			bonusInfo.gameObject.active 	= true;
		}
		else
		{
			bonusInfo.gameObject.active 	= false;
		}
		// Half a second without gain pays the rounded bonus into TotalScore, resets the combo and
		// clears the pending amount.
		if(bonusDelay > 0.5f)
		{
			if (bonusScore > 0.5f)
			{
				BonusText newBonText 			= Instantiate (bonusText) as BonusText;
				newBonText.transform.position 	= transform.position + Vector3.up * 0.6f - Vector3.forward * 4.4f;
				newBonText.transform.localScale 	= Vector3.one * (0.6f + 0.003f * Mathf.Clamp (bonusScore, 0.0f, 100.0f) );
				newBonText.SetText (string.Format ("{0}", Mathf.Round (bonusScore * 10) * 10));
				TotalScore.AddScore ((int) Mathf.Round (bonusScore * 10) * 10);
				
				sparkleEmitter.transform.position = newBonText.transform.position;
				sparkleEmitter.Emit (
					(int) (10.0f + bonusScore * 3.0f));
				
				sound.PlaySoundEffect (bonusSounds, 0.25f);
				combo			= 0;
			}
			bonusScore 				= 0.0f;
		}
	}
	
	void LateUpdate () 
	{
	}
	
	
	/// <summary>
	/// Angles are clockwise from +x: (1, -1), heading right and down, gives π/4, and (1, 1) gives
	/// -π/4.
	/// </summary>
	private float GetAngle (float xD, float yD)
	{
		return Mathf.Atan2(-yD, xD);
	}
	
	/// <summary>
	/// Pixels drawn with alpha 0.94 fall below the 0.95 solid threshold, so grass tufts show but
	/// never count as ground; a grassHeight of 1 or less draws nothing.
	/// </summary>
	private void DrawGrass (int i, int groundHeight, int grassHeight, Color c)
	{
		c.a = 1.0f - 0.06f;
		for (int j = groundHeight + 1; j < groundHeight + grassHeight; j++) 
		{
			groundTextureProcedural.SetPixel (i, j, c);	
		}
	}
	/// <summary>
	/// groundState must come from the CalculateGroundHeight call for this column; farm, desert and
	/// ocean add tufts of random height, and ocean tufts change color at row 220.
	/// </summary>
	private void DrawGround (int i, float groundHeight)
	{
		switch(groundState)
		{
		case 0:
			for(int j = 0; j < groundTextureProcedural.height; j++)
			{
				DrawGround (i, j, groundHeight, colorFarmGrass1, colorFarmGrass2, colorFarmDirt1, colorFarmDirt2);
			}
			
			DrawGrass (i, (int) groundHeight, 0 + Random.Range (0, 3), colorFarmGrass1 * 1.18f);
			break;
		case 1:
			for(int j = 0; j < groundTextureProcedural.height; j++)
			{
				DrawGround (i, j, groundHeight, colorMountainGrass1, colorMountainGrass2, colorMountainDirt1, colorMountainDirt2);
			}
			break;
		case 2:
			for(int j = 0; j < groundTextureProcedural.height; j++)
			{
				DrawGround (i, j, groundHeight, colorDesertGrass1, colorDesertGrass2, colorDesertDirt1, colorDesertDirt2);
			}
			DrawGrass (i, (int) groundHeight, Random.Range (0, 3), colorDesertDirt1 * 1.25f);
			break;
		case 3:
			for(int j = 0; j < groundTextureProcedural.height; j++)
			{
				DrawGround (i, j, groundHeight, colorOceanGrass1, colorOceanGrass2, colorOceanDirt1, colorOceanDirt2);
			}
			            		
			if(groundHeight < 220.0f)
			{             		
				DrawGrass (i, (int) groundHeight, -1 + Random.Range (0, 6), colorOceanGrass2 * 0.85f);
			}
			else
			{
				DrawGrass (i, (int) groundHeight, -1 + Random.Range (0, 4), colorOceanGrass1 * 0.9f);		
			}
			break;
		case 4:
			for(int j = 0; j < groundTextureProcedural.height; j++)
			{
				DrawGround (i, j, groundHeight, colorVolcanoeGrass1, colorVolcanoeGrass2, colorVolcanoeDirt1, colorVolcanoeDirt2);
			}
			break;			
		}
		
		
	}
	
	/// <summary>
	/// Bands from the surface down: grassColor1, grassColor2, dirtColor1, then dirtColor2 to 120
	/// rows below, black beneath; everything above is transparent air, and band edges wave by
	/// CalculateGrassHeight and thicken with grassM1 and grassM2.
	/// </summary>
	private void DrawGround (int i, int j, float groundHeight, Color grassColor1, Color grassColor2, Color dirtColor1, Color dirtColor2)
	{
		float gh 			= CalculateGrassHeight (x - 6 + (float)i/groundTextureProcedural.width * 12);
		float gM 			= Mathf.Max (grassM1, grassM2);
		
		if(j < groundHeight - (8 * gM + gh * (1.0f + gM * 0.5f) ) )
		{
			if(j > groundHeight - (32.0f - gh) * (1.3f + gM * 0.7f))
			{
				groundTextureProcedural.SetPixel (i, j, dirtColor1);
			}
			else	
			{
				if(j > groundHeight - 120 )
				{
					groundTextureProcedural.SetPixel (i, j, dirtColor2);
				}
				else
				{
					groundTextureProcedural.SetPixel (i, j, Color.black);
				}
			}
		}
		else if(j < groundHeight - (8f * grassM1 + gh * (1.0f + grassM1 * 0.5f) ) )
		{
			groundTextureProcedural.SetPixel (i, j, grassColor2);
		}
		else if(j < groundHeight)
		{
			groundTextureProcedural.SetPixel (i, j, grassColor1);
		}
		else
		{
			groundTextureProcedural.SetPixel (i, j, new Color(0.0f, 0.0f, 0.0f, 0.0f));
		}
	}
	
	/// <summary>
	/// Fills every column for world x -6 to 6 around the initial lastGroundX of 0, pairing each
	/// height calculation with its draw, then uploads the texture once.
	/// </summary>
	private void StartGroundGeneration ()
	{
		randomGroundSeed 		= Random.value * 7.0f;
		for(int i = 0; i < groundTextureProcedural.width; i++)
		{
			ItterateGroundHeight ();
			float gh 			= CalculateGroundHeight (-6f + (float)i/groundTextureProcedural.width * 12);
			DrawGround (i, gh);
		}
		groundTextureProcedural.Apply ();
	}
	
	/// <summary>
	/// Samples heights 8 and 4 pixels either side of the center column (6/32 and 3/32 units away)
	/// and blends the two spans 0.7/0.3: a rise of 0.375 across the 0.375 wide outer span gives
	/// -π/4.
	/// </summary>
	private float GetGroundAngle (ref Vector2 groundVector)
	{
		float g1 			= GetGroundHeightAt (-8);
		float g2 			= GetGroundHeightAt (8);
		Vector2 v1 			= new Vector2 (6.0f/32.0f, g2);
		Vector2 v2 			= new Vector2 (-6.0f/32.0f, g1);
		
		float g3 			= GetGroundHeightAt (-4);
		float g4 			= GetGroundHeightAt (4);
		Vector2 v12 		= new Vector2 (3.0f/32.0f, g4);
		Vector2 v22 		= new Vector2 (-3.0f/32.0f, g3);
		
		groundVector 		= (v1 - v2) * 0.7f + (v12 - v22)*0.3f;
		
		return GetAngle (groundVector.x, groundVector.y);
	}
	
	/// <summary>
	/// Same blend with 4 and 2 pixel spans and the x components reversed, giving the slope as seen
	/// when moving left.
	/// </summary>
	private float GetAbsGroundAngle (ref Vector2 groundVector)
	{
		float g1 			= GetGroundHeightAt (-4);
		float g2 			= GetGroundHeightAt (4);
		Vector2 v1 			= new Vector2 (-3.0f/32.0f,g2);
		Vector2 v2 			= new Vector2 (3.0f/32.0f, g1);
		
		float g3 			= GetGroundHeightAt (-2);
		float g4 			= GetGroundHeightAt (2);
		Vector2 v12 		= new Vector2 (-3.0f/64.0f, g4);
		Vector2 v22 		= new Vector2 (3.0f/64.0f, g3);
		
		groundVector 		= (v1 - v2) * 0.7f + (v12 - v22)*0.3f;
		
		return GetAngle (groundVector.x, groundVector.y);
	}
	
	/// <summary>
	/// Slope at a column offset inc, from spans of ±5 and ±3 pixels; 60/512 is 5 pixels in world
	/// units.
	/// </summary>
	private float GetGroundAngleAt (int inc, ref Vector2 groundVector)
	{
		float g1 			= GetGroundHeightAt (-5 + inc);
		float g2 			= GetGroundHeightAt (inc + 5);
		Vector2 v1 			= new Vector2 (60.0f/512.0f, g2);
		Vector2 v2 			= new Vector2 (-60.0f/512.0f, g1);
		
		float g3 			= GetGroundHeightAt (-3 + inc);
		float g4 			= GetGroundHeightAt (3 + inc);
		Vector2 v12 		= new Vector2 (36.0f/512.0f, g4);
		Vector2 v22 		= new Vector2 (-36.0f/512.0f, g3);
		
		groundVector 		= (v1 - v2) * 0.7f + (v12 - v22)*0.3f;
		
		return GetAngle (groundVector.x, groundVector.y);
	}
	
	/// <summary>
	/// Wider spans of ±15 and ±6 pixels give a smoother slope at offset inc.
	/// </summary>
	private float GetSmoothGroundAngleAt (int inc, ref Vector2 groundVector)
	{
		float g1 			= GetGroundHeightAt (-15 + inc);
		float g2 			= GetGroundHeightAt (inc + 15);
		Vector2 v1 			= new Vector2 (180.0f/512.0f, g2);
		Vector2 v2 			= new Vector2 (-180.0f/512.0f, g1);
		
		float g3 			= GetGroundHeightAt (-6 + inc);
		float g4 			= GetGroundHeightAt (6 + inc);
		Vector2 v12 		= new Vector2 (72.0f/512.0f, g4);
		Vector2 v22 		= new Vector2 (-72.0f/512.0f, g3);
		
		groundVector 		= (v1 - v2) * 0.7f + (v12 - v22) * 0.3f;
		
		return GetAngle (groundVector.x, groundVector.y);
	}
	
	/// <summary>
	/// True when the center is more than 0.001 higher than both points 15 pixels to each side.
	/// </summary>
	private bool GetPeakAt (int inc)
	{
		float y1 			= GetGroundHeightAt (-15 + inc);
		float y2 			= GetGroundHeightAt (inc + 15);
		float y3 			= GetGroundHeightAt (inc);
		
		if( y3 > y1 + 0.001f && y3 > y2 + 0.001f)
		{
			if( y3 > y1 || y3 > y2)
			{
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// True only when all three samples (±15 pixels and the center) lie within maxDifference of
	/// each other.
	/// </summary>
	private bool GetSmoothGroundAt (int inc, float maxDifference)
	{
		float y1 			= GetGroundHeightAt (-15 + inc);
		float y2 			= GetGroundHeightAt (inc + 15);
		float y3 			= GetGroundHeightAt (inc);
		
		if(Mathf.Abs (y1 -y2) <= maxDifference && Mathf.Abs (y1 - y3) <= maxDifference && Mathf.Abs (y2 - y3) <= maxDifference)
		{
			return true;
		}
		return false;
	}
	
	/// <summary>
	/// Scans column 255 + inc bottom up for the first non-solid pixel and converts its row to world
	/// y (row 256 gives 0); a fully solid column reports 6.
	/// </summary>
	private float GetGroundHeightAt (int inc)
	{
		for (int j = 0; j < this.groundTextureProcedural.height; j++) 
		{
			if(groundTextureProcedural.GetPixel (255 + inc, j).a < 0.95f)
			{
				return -6f + j / 512.0f * 12.0f + 0.00f;
			}
		}
		return 6.0f;
	}
	
	/// <summary>
	/// Same scan as GetGroundHeightAt but returns the pixel row; a fully solid column reports 8.
	/// </summary>
	private int GetGroundRowAt (int inc)
	{
		for (int j = 0; j < this.groundTextureProcedural.height; j++) 
		{
			if(groundTextureProcedural.GetPixel (255 + inc, j).a < 0.95f)
			{
				return j;
			}
		}
		return 8;
	}
	
	/// <summary>
	/// Over a width of r*512/12 pixels, each column is shifted vertically so the surface moves to
	/// row, by a weight 1 - (2|j|/dI)^3 that is 1 at the center and 0.875 halfway out.
	/// </summary>
	private void FlattenGround (int inc, int row, float r)
	{
		int dI 				= (int) (r * 512 / 12);
		int c 				= 255 + inc;
		for (int j = -(int)(dI / 2.0f); j <= (int)(dI / 2.0f); j++) 
		{
			int groundHeight= 0;
			float disth 	= Mathf.Abs(j * 2.0f)/dI;
			float dP 		= 1.0f - disth * disth * disth;
			if (GetGroundPixelDiffAt (c + j, row, dI, ref groundHeight))
			{
				int d 			= (int) (groundHeight * dP);
				
				int mod 		= Mathf.Abs ( groundHeight );
				Color[] ct 		= 
					groundTextureProcedural.GetPixels (c + j, mod, 1, 512 - mod*2);
				groundTextureProcedural.SetPixels (
					c + j, mod + d, 
					1, 512 - mod*2, ct);
			}
		}
	}
	
	/// <summary>
	/// Distance from row to the first air pixel within ±range/3; when none is found it reports
	/// range/3, and it returns true in both cases.
	/// </summary>
	private bool GetGroundPixelDiffAt (int collumn, int row, int range, ref int diff)
	{
		for (int j = row - range/3; j <= row + range/3; j++) 
		{
			if(groundTextureProcedural.GetPixel (collumn, j).a < 0.95f)
			{
				diff 		= row - j;
				return true;
			}
		}
		diff 				= range / 3;
		return true;
	}
	
	/// <summary>
	/// Converts world coordinates to pixels (512/12 per unit, center 255) and tests a small square
	/// for any solid pixel: range 0.05 gives dI 3, so columns c-2 to c+2.
	/// </summary>
	private bool IsInGround (float x, float y, float range)
	{
		int dI 				= (int) Mathf.Ceil (range * 512 / 12);
		
		float abX 			= x - groundTransform.position.x;
		int abInt 			= (int) (abX * 512 / 12);
		int c 				= 255 + abInt;
		
		float abY 			= Mathf.Clamp (y - groundTransform.position.y, -100f, 100f);
		int row 			= 255 + (int) (abY * 512 / 12);
		
		for (int i = c - dI / 2 - 1; i <= c + dI / 2 + 1; i++) 
		{
			for (int j = row - dI/2 - 1; j < row + dI/2 + 1; j++) 
			{
				if(groundTextureProcedural.GetPixel (i, j).a > 0.95f)
				{
					return true;
				}
			}
		}
		return false;
	}
	
	/// <summary>
	/// Like GetGroundHeightAt but takes the column from x relative to the texture position and adds
	/// 0.1 as a contact margin.
	/// </summary>
	private float GetGroundHeight ()
	{
		float abX 			= x - groundTransform.position.x;
		int abInt 			= (int) (abX * 512 / 12);
		for (int j = 0; j < this.groundTextureProcedural.height; j++) 
		{
			if(groundTextureProcedural.GetPixel (255 + abInt, j).a < 0.95f)
			{
				return -6f + j / 512.0f * 12.0f + 0.00f + 0.1f;
			}
		}
		return 6.0f;
	}
	
	/// <summary>
	/// Runs once per generated column and steps the phases by the frame time t, so terrain phase
	/// depends on both frame time and how many columns are drawn.
	/// </summary>
	public void ItterateGroundHeight ()
	{
		if(state == 0)
		{
			groundSin1I 		+= 1.0f * t;
			groundSin1 			+= (0.82f + 1.0f * Mathf.Sin(groundSin1I) ) * t;
			groundSin2I 		+= 1.27f * t;
			groundSin2 			+= (0.85f + 0.33f * Mathf.Sin (groundSin2I) ) * t;
			groundSin3 			+= 0.24f * t;
		}
		else if(state == 1)
		{
			groundSin1I 		+= 1.0f * t;
			groundSin1 			+= ( 0.44f + 0.28f * Mathf.Sin (groundSin1I) ) * t;
			groundSin2I 		+= 0.68f * t;
			groundSin2 			+= ( 0.0790f + 0.12f * Mathf.Sin (groundSin2I) ) * t;
			groundSin3 			+= 0.07f * t;
			
			stateCounter 		+= t;
		}
		else
		{
			groundSin1I 		+= 0.7f * t;
			groundSin1 			+= (1f + 1.66f * Mathf.Sin (groundSin1I) ) * t;
			groundSin2I 		+= 1.144f * t;
			groundSin2 			+= (1.41f + 0.33f * Mathf.Sin (groundSin2I) ) * t;
			groundSin3 			+= 0.84f * t;
			
			stateCounter 		+= 3.0f * t;
		}
		
		grassSin 				+= 24.0f * t;
	}
	
	/// <summary>
	/// Three nested sines with weights 4, 1.5 and 0.5, halved, give a band offset within ±3 pixels.
	/// </summary>
	public float CalculateGrassHeight (float xPos)
	{
		return (Mathf.Sin (xPos * 4.0f + Mathf.Sin(xPos * 0.43f) * 0.4f) * 4.0f +
			Mathf.Sin (xPos * 13.33f + Mathf.Sin(xPos * 6.13f) * 1.0f) * 1.5f +
			Mathf.Sin (xPos * 23.33f + Mathf.Sin(xPos * 14.13f) * 3.0f) * 0.5f
			) * 0.5f;
	}
	
	public float CalculateDirtHeight (float xPos)
	{
		return (Mathf.Sin (xPos * 4.0f + Mathf.Sin(xPos* 2.13f) * 0.4f) * 3.0f +
			Mathf.Sin (xPos * 23.33f + Mathf.Sin(xPos* 19.13f) * 1.0f) * 0.5f
			)  * 0.5f;
	}
	
	/// <summary>
	/// Biome index 0 to 4, changing every 50 world units; adding 800000 keeps the floor positive so
	/// % 5 stays non-negative, e.g. x 0 with seed 3 gives floor(16000.06) % 5 = 0.
	/// </summary>
	protected int GetGroundState (float xPos)
	{
		return Mathf.FloorToInt((xPos + randomGroundSeed + 800000) / 50.0f) % 5;
	}
	
	/// <summary>
	/// Left edge of the current 50 unit block, shifted by (state - currentState) whole blocks.
	/// </summary>
	protected float GetGroundStateStart (float xPos, int state, int currentState)
	{
		return Mathf.FloorToInt((xPos + randomGroundSeed + 800000) / 50.0f) * 50 - randomGroundSeed - 800000 + (state - currentState) * 50;
	}
	
	/// <summary>
	/// Returns a height in texture rows with 245 as the baseline, and sets groundState, grassM1 and
	/// grassM2 for the draw that follows.
	/// </summary>
	public float CalculateGroundHeight (float xPos)
	{
		groundState 				= 
			GetGroundState(xPos);
		
		xPos 						+= randomGroundSeed;
		float posInState 				= 
			Mathf.Repeat (xPos + 800000.0f, 50.0f);
		
		// smooth ramps all variation to 0 within 2 units of a block edge, so neighbouring biomes
		// meet at row 245, e.g. 1 unit into a block gives 0.5.
		float smooth 				= 1.0f;
		if(posInState < 2)
		{
			smooth 					= posInState / 2.0f;
		}
		else if(posInState > 48)
		{
			smooth 					= (50.0f-posInState) / 2.0f;
		}
		
		xPos 						+= randomGroundSeed * 5.0f;
		
		float heightPart 			= 245f;
		
		float gD					= 0f;
		switch(groundState)
		{
		case 0:
			grassM1 = 				smooth * 1.2f;
			grassM2 = 				smooth * 1.2f + 0.2f;
			
			return 245.0f + ((Mathf.Sin (xPos / 1.5f) * 15.0f + 
					Mathf.Sin (xPos / 2.33f + Mathf.Sin(xPos/2.13f) * 2f) * 30f + 
					Mathf.Sin (xPos / 9.50f) * 14.0f + 
					Mathf.Sin (xPos * 1.5f + Mathf.Sin(xPos * 2.0f) ) * 3.0f) 
					) * smooth;
		
		// gD is 0 at block edges and 1 at the center, so mountain swings of up to 85 rows peak
		// mid-block.
		case 1:
			gD 						= 1f - Mathf.Abs (posInState - 25f)/25f;
			
			heightPart 				= 245.0f + (Mathf.Sin (xPos / 2.0f + Mathf.Sin(xPos / 1.33f) * 0.5f) * 85 * gD + 
										Mathf.Sin (xPos * 2.6f + Mathf.Sin(xPos * 1.5f) * 0.85f) * (4 + 6 * gD) + 
										   Mathf.Sin (xPos / 5.5f + Mathf.Sin(xPos / 2.0f) * 3.5f) * 5.0f
										) * smooth;
			grassM1 				= Mathf.Clamp ((heightPart - 245.0f) / 22.0f * gD, 0.14f, 1.0f)* smooth;
			grassM2 				= Mathf.Clamp ((-heightPart + 365.0f) / 65.0f * gD, 0.00f, 1.0f)* smooth;
			return heightPart;
		
		case 2:
			float pd = 1f - Mathf.Abs (posInState - 25f)/25f;
			pd *= pd;
			
			heightPart 				= 245.0f + (Mathf.Sin (xPos / 1.5f) * 15.0f + 
				Mathf.Sin (xPos / 2.33f + Mathf.Sin(xPos/2.13f) * 2f) * 30f + 
				Mathf.Sin (xPos / 9.50f) * 14.0f + 
				Mathf.Sin (xPos * 1.5f + Mathf.Sin(xPos * 2.0f) ) * 3.0f) * smooth;
			grassM1 				= Mathf.Clamp ((-130.0f + heightPart) / 120.0f, 0.0f, 2.0f) * smooth  * 1.3f;
			grassM2 				= grassM1 + (0.9f + Mathf.Sin (xPos * 8) * 0.3f ) * smooth ;
			
			return heightPart;
			
		// The sea floor drops by up to 350 rows at the block center and is clamped to row 40; the
		// water surface at y = -1.15 sits near row 207.
		case 3:
			float md = 1f - Mathf.Abs (posInState - 25f)/25f;
			
			heightPart 				= 245.0f - 350.0f * md * smooth +  
							(Mathf.Sin (xPos / 1.5f) * 15.0f * md +
							Mathf.Abs (Mathf.Sin (xPos / 6.33f + Mathf.Sin(xPos/4.13f) * 1f  + Mathf.Sin(xPos/13.13f) * 5f) ) * 
							(335f * Mathf.Clamp (md * 2.0f - 0.5f, 0.0f, 1.0f)) +
							Mathf.Sin (xPos / 9.50f) * 14.0f + 
							Mathf.Sin (xPos * 1.5f + Mathf.Sin(xPos * 2.0f) ) * 12.0f
							* md) * smooth;
			grassM1 				= Mathf.Clamp ((-220.0f + heightPart) / 20.0f, 0.0f, 2.0f) * smooth * 1.2f;
			grassM2 				= Mathf.Clamp ((220.0f - heightPart) / 10.0f, 0.0f, 2.0f) * smooth * 1.7f;
			if(heightPart < 40.0f)
			{
				heightPart 			= 40.0f;
			}
			return heightPart;
			
		case 4:
		
			// The volcano cone rises by 150*gD² rows at the block center over a base offset of
			// 20*(1 - gD).
			gD = 1f - Mathf.Abs (posInState - 25f)/25f;
			
			heightPart 				= 245.0f + ( 20.0f * (1-gD) + 150 * gD  * gD + 
											Mathf.Sin (xPos / 3.0f + Mathf.Sin(xPos / 4.33f) * 1.5f) * (20f + 45 * gD) + 
			                         		Mathf.Sin (xPos * 2.6f + Mathf.Sin(xPos * 1.5f) * 0.85f) * (4.0f + 6 * gD) + 
											Mathf.Sin (xPos / 5.5f + Mathf.Sin(xPos / 2.0f) * 2.5f) * (8f + 30 * gD)
											) * smooth;
			grassM1 				= Mathf.Clamp ((heightPart - 300.0f) / 15.0f * gD, 0.0f, 2.0f)* smooth;
			grassM2 				= Mathf.Clamp ((320.0f - heightPart) / 10.0f * gD, 0.0f, 2.0f)* smooth;
			return heightPart;
		default:
			return 245.0f + (Mathf.Sin (xPos / 1.5f) * 15.0f + 
				Mathf.Sin (xPos / 2.33f + Mathf.Sin(xPos/2.13f) * 2f) * 30f + 
				Mathf.Sin (xPos / 9.50f) * 14.0f + 
				Mathf.Sin (xPos * 1.5f + Mathf.Sin(xPos * 2.0f) ) * 3.0f) * smooth;
		}
	}
	
	/// <summary>
	/// A random walk of segments, each stepping one row downward with sideways drift of -0.6 to
	/// 0.6; as random amounts accumulate past 1, a branch with fewer segments and 0.3 of the width
	/// splits off recursively.
	/// </summary>
	protected void DrawFissure (int row, int collumn, int segments, float crackI, float width, Color color)
	{
		float accum 		= 0;
		for (int i = 0; i < segments; i++) 
		{
			float rI 		= -0.6f + Random.value * 1.2f;
			DrawFissureSegment (-1f, rI, 15 + Random.Range (0, 10 - segments), ref row, ref collumn, ref width, color);
			
			accum 			+= crackI * Random.value;
			if(accum > 1.0f)
			{
				crackI 	*= 0.8f;
				accum 		-= 1.0f;
				DrawFissure (row, collumn, segments - i - 1, crackI, width * 0.3f, color);
			}
		}
	}
	
	/// <summary>
	/// Steps length times along (rI, cI), painting a horizontal span at each step whose half-width,
	/// scaled by w through Math.Sin of i*π/length, swells mid-segment; row and column return by ref
	/// so the next segment continues here.
	/// </summary>
	protected void DrawFissureSegment (float rI, float cI, int length, ref int row, ref int collumn, ref float w, Color color)
	{
		float r				= row;
		float c				= collumn;
		
		for (int i = 0; i < length; i++) 
		{
			r 				+= rI;
			c 				+= cI;
			
			float de 		= Math.Sin (i * Mathf.PI / length) * w;
			for (int m = -1 - (int) (de + 0.1f * w); m < 1 + (int) (de + 0.1f * w); m++) 
			{
				groundTextureProcedural.SetPixel ((int) c + m, (int) r, color);			
			}
		}
		
		w = w + 0.05f;
		
		row 			= (int) r;
		collumn 		= (int) c;
	}
	
	/// <summary>
	/// Each frame the texture scrolls by half the gap between x and lastGroundX in whole columns: a
	/// 0.3 gap gives dif 6 and difCor 0.140625, so the gap shrinks over a few frames.
	/// </summary>
	private void RunGroundGeneration ()
	{
		int dif = (int) ((x - lastGroundX) / 12.0f * 256.0f);
		int s 		= Mathf.Abs (dif);
		
		if(  dif > 0)
		{
			float difCor 		= Mathf.Floor ((x - lastGroundX) / 12.0f * 256.0f) * 12.0f / 512.0f;
			groundTransform.position = new Vector3(lastGroundX + 0 + difCor, 0, -1.0f);
			lastGroundX 		+= difCor;
			
			// The surviving columns are copied first, new columns are generated at the exposed
			// edge, then the copy is written back shifted; the two areas do not overlap.
			Color[] ct 			= groundTextureProcedural.GetPixels(
				s,
				0, 
				512-s, 
				512, 0);
			for(int i = 512 - s; i < groundTextureProcedural.width; i++)
			{
				ItterateGroundHeight ();
				// World x of column i is lastGroundX - 6 + i*12/512.
				float gh 		= CalculateGroundHeight (lastGroundX 
					- 6f + (float)i/groundTextureProcedural.width * 12);
				DrawGround (i, gh);
			}

			groundTextureProcedural.SetPixels(0, 0, 512-s, 512, ct, 0);
			
			groundTextureProcedural.Apply ();
		}
		else if( dif < 0)
		{
			float difCor 		= Mathf.Ceil ((x - lastGroundX) / 12.0f * 256.0f) * 12.0f / 512.0f;
			groundTransform.position = new Vector3(lastGroundX + 0 + difCor, 0, -1.0f);
			lastGroundX 		+= difCor;
			
			Color[] ct 			= groundTextureProcedural.GetPixels(
				0,
				0, 
				512-s, 
				512, 0);
			for(int i = 0; i < s; i++)
			{
				ItterateGroundHeight ();
				float gh 		= CalculateGroundHeight (lastGroundX 
				       	- 6f + (float)i/groundTextureProcedural.width * 12);
				DrawGround (i, gh);
			}

			groundTextureProcedural.SetPixels(s, 0, 512-s, 512, ct, 0);
			
			groundTextureProcedural.Apply ();
		}
		
		// In a sea block the water sprite is placed at the block's left edge, 50 units wide.
		if( GetGroundState (x) == 3)
		{
			seasSprite.transform.position = new Vector3(GetGroundStateStart (x, 3, 3), -3.5f, 0.56f);
			seasSprite.SetSize (50.0f, 5.0f);
		}
	}
	
	/// <summary>
	/// Carves a circle of diameter range pixels centered on the surface in the column under pos
	/// (pos.y is ignored); solid pixels in a 3 pixel rim are recolored and stay solid, and row 0 is
	/// never carved.
	/// </summary>
	public void ExplodeGround (Vector3 pos, float range)
	{
		float abX 			= pos.x - groundTransform.position.x;
		int abInt 			= (int) (abX * 512 / 12);
		
		int row 			= GetGroundRowAt (abInt);
		int c 				= 255 + abInt;	
		
		pos.y 				= GetGroundHeightAt ((int)((pos.x - x) * 512/12)) - 0.1f;
		
		EmitDirt (0, pos, range / 512 * 12.0f);
		
		for (int i = (int) (c - range / 2.0f) - 3; i <= c + (int) (range / 2.0f) + 3; i++) 
		{
			for (int j = row - (int) (range / 2.0f) - 3; j < row + (int) (range / 2.0f) + 3; j++) 
			{
				if( j > 0 && j < this.groundTextureProcedural.height)
				{
					if(groundTextureProcedural.GetPixel (i, j).a > 0.5f)
					{
						int difX 	= c - i;
						int difY 	= row - j;
						float d 	= Mathf.Sqrt (difX * difX + difY * difY);
						if (d < range / 2f  + 3) 
						{
							if (d < range / 2.0f) 
							{
								groundTextureProcedural.SetPixel (i, j, new Color (0.7f, 0.4f, 0.0f, 0.0f));
							} 
							else 
							{
								groundTextureProcedural.SetPixel (i, j, new Color (0.5f, 0.0f, 0.0f, 1.0f));
							}
						}
					}
				}
			}
		}
		
		// Objects within range/512*11 units of the blast are killed: range 100 gives about 2.15
		// units, while the crater radius is about 1.17.
		float groundHeight 	= GetGroundHeightAt (abInt);
		for(int i = 0; i < collideables.Count; i++)
		{
			if(collideables[i] != null)
			{
				float difX 	= collideables[i].transform.position.x - pos.x;
				float difY 	= collideables[i].transform.position.y - groundHeight;
				
				var d 		= new Vector2(difX, difY).magnitude;
				
				if (d < range / 512 * 11) 
				{
					if(collideables[i] == null)
					{
						collideables.RemoveAt (i);
						i--;
					}
					else
					{
						collideables[i].Kill ();
					}
				}
			}
			
		}
	}
	
	/// <summary>
	/// Same carve as ExplodeGround but centered at pos.y, so the crater can sit below the surface,
	/// as during drilling.
	/// </summary>
	public void ExplodeGroundAt (Vector3 pos, float range)
	{
		float abX 			= pos.x - groundTransform.position.x;
		int abInt 			= (int) (abX * 512 / 12);
		
		float abY 			= pos.y - groundTransform.position.y;
		int row 			= 255 + (int) (abY * 512 / 12);
		
		int c 				= 255 + abInt;		
		
		EmitDirt (0, pos, range / 512 * 12.0f);
		for (int i = (int) (c - range / 2.0f) - 3; i <= c + (int) (range / 2.0f) + 3; i++) 
		{
			for (int j = row - (int) (range / 2.0f) - 3; j < row + (int) (range / 2.0f) + 3; j++) 
			{
				if( j > 0 && j < this.groundTextureProcedural.height)
				{
					if(groundTextureProcedural.GetPixel (i, j).a > 0.5f)
					{
						int difX 	= c - i;
						int difY 	= row - j;
						float d 	= Mathf.Sqrt (difX * difX + difY * difY);
						if (d < range / 2f  + 3) 
						{
							if (d < range / 2.0f) 
							{
								groundTextureProcedural.SetPixel (i, j, new Color (0.7f, 0.4f, 0.0f, 0.0f));
							} 
							else 
							{
								groundTextureProcedural.SetPixel (i, j, new Color (0.5f, 0.0f, 0.0f, 1.0f));
							}
						}
					}
				}
			}
		}
		float groundHeight 	= GetGroundHeightAt (abInt);
		for(int i = 0; i < collideables.Count; i++)
		{
			if(collideables[i] != null)
			{
				float difX 	= collideables[i].transform.position.x - pos.x;
				float difY 	= collideables[i].transform.position.y - groundHeight;
				
				var d 		= new Vector2(difX, difY).magnitude;
				
				if (d < range / 512 * 11) 
				{
					if(collideables[i] == null)
					{
						collideables.RemoveAt (i);
						i--;
					}
					else
					{
						collideables[i].Kill ();
					}
				}
			}
			
		}
	}
	
	/// <summary>
	/// Pre-populates the screen by moving x to 8 units behind and calling SpawnObjects nine times
	/// one unit apart, then restores x and re-seats objects below y = 3 onto the ground under their
	/// own x.
	/// </summary>
	protected void SpawnInitialObjects ()
	{
		float xOld 			= x; 
		float xDirection 	= Mathf.Sign (xI);
		x 					= - 8 * xDirection;
		transform.position 	= new Vector3 (x, y, transform.position.z);
		
		for(int i = 0; i < 9; i++)
		{
			groundTransform.position = new Vector3(x, groundTransform.position.y, groundTransform.position.z);
			SpawnObjects ( (int) (1 * xDirection));
			x 				+= 1 * xDirection;
		}
		x 					= xOld;
		
		transform.position 	= new Vector3 (x, y, transform.position.z);
		groundTransform.position =new Vector3(x, groundTransform.position.y, groundTransform.position.z);
		//Corrent to the ground...
		for(int i = 0; i < collideables.Count; i++)
		{
			if(collideables[i].transform.position.y < 3f)
			{
				collideables[i].transform.position = new Vector3 (collideables[i].transform.position.x,
				                                                  GetGroundHeightAt ( (int) ((collideables[i].transform.position.x - x) * 512f/12f) ),
				                                                  collideables[i].transform.position.z);
			}
		}
	}
	
	/// <summary>
	/// Runs on each unit of travel: fades biome backgrounds by landerGroundState, toggles the sea,
	/// adds a cloud ahead and culls clouds behind, spawns objects ahead with biome-dependent
	/// chances, then culls collideables more than 13 units behind.
	/// </summary>
	protected void SpawnObjects (int xDireciton)
	{
		int rState 					= GetGroundState (x + 5.7f * xDireciton);
		
		if(landerGroundState == 1)
		{
			skyMountains.FadeIn ();
			mountainsMountains.FadeIn ();
			mountains2Mountains.FadeIn ();
			snowParticles.emit 		= true;
		}
		else
		{
			skyMountains.FadeOut ();
			mountainsMountains.FadeOut ();
			mountains2Mountains.FadeOut ();
			snowParticles.emit 		= false;
		}
		
		if(landerGroundState == 2)
		{
			skyDesert.FadeIn ();
			mountainsDesert.FadeIn ();
			mountains2Desert.FadeIn ();
		}
		else
		{
			skyDesert.FadeOut ();
			mountainsDesert.FadeOut ();
			mountains2Desert.FadeOut ();
		}
		
		if(landerGroundState == 4)
		{
			skyRed.FadeIn ();
			mountainsRed.FadeIn ();
			mountains2Red.FadeIn ();
			ashParticles.emit 		= true;
		}
		else
		{
			skyRed.FadeOut ();
			mountainsRed.FadeOut ();
			mountains2Red.FadeOut ();
			ashParticles.emit 		= false;
		}
		
		
		if(landerGroundState == 3)
		{
			skyTropical.FadeIn ();
			mountainsTropical.FadeIn ();
			mountains2Tropical.FadeIn ();
		}
		else
		{
			skyTropical.FadeOut ();
			mountainsTropical.FadeOut ();
			mountains2Tropical.FadeOut ();
		}
		
		if( groundState == 3 || GetGroundState (x - 5.0f) == 3 || GetGroundState (x + 5.0f) == 3)
		{
			seasObject.gameObject.active = true;
		}
		else
		{
			seasObject.gameObject.active = false;
		}

		// Offset between the lander and the texture center; subtracting it places spawns on the
		// texture's columns, and constants such as 4.921875 are 210 pixels in world units.
		float rabX 					= x - groundTransform.position.x;
		
		//Culminate Clouds: 
		for(int i = 0; i < 1; i++)
		{
			Transform cloud 			= Instantiate (cloudBasePrefab [Random.Range (0, cloudBasePrefab.Length)], new Vector3(x + 16 * xDireciton + i + Random.value * 2.0f * xDireciton, startHeight - 6.0f + Random.value * 6.0f, -3.0f), Quaternion.identity) as Transform;
			clouds.Add (cloud);
		}


		if(xDireciton > 0)
		{
			for(int i = 0; i < clouds.Count; i++)
			{
				if(clouds[i].position.x < x - 13.0f)
				{
					Destroy (clouds[i].gameObject);
					clouds.RemoveAt (i);
					
					i--;
				}
			}
		}
		else
		{
			for(int i = 0; i < clouds.Count; i++)
			{
				if(clouds[i].position.x > x + 13.0f)
				{
					Destroy (clouds[i].gameObject);
					clouds.RemoveAt (i);
					
					i--;
				}
			}
		}
		
		int state 					= GetGroundState (x + 5.7890625f * xDireciton);
		
		// Outside mountain and volcano blocks: a far object with 20% chance 3 to 6 above ground, a
		// second one higher in sea blocks, and a high object with 40% chance between 5.5 and 17.5.
		if(state != 4 && state != 1)
		{
			var obg 				= farObjects[Random.Range(0, farObjects.Length)];
			if(Random.value > 0.8f)
			{
				Collideable c 		= Instantiate (obg) as Collideable;
				
				collideables.Add (c);
				float dx 			= x + 4.9f * xDireciton;
				float dy 			= GetGroundHeightAt (220 * xDireciton ) + (3.05f + Random.value * 3.0f);
				c.transform.position = new Vector3 (dx, dy, -2.0f);
			}
			
			if(state == 3 && Random.value > 0.8f)
			{
				Collideable c 		= Instantiate (obg) as Collideable;
			
				collideables.Add (c);
				float dx 			= x + 4.9f * xDireciton;
				float dy 			= GetGroundHeightAt (220 * xDireciton ) + (5.05f + Random.value * 7.0f);
				c.transform.position = new Vector3 (dx, dy, -2.0f);
			}
			
			var hog 				= highObjects[Random.Range(0, highObjects.Length)];
			
			if(Random.value > 0.6f)
			{
				Collideable c2 		= Instantiate (hog) as Collideable;
				collideables.Add (c2);
				float ddx 			= x + 5.8f * xDireciton;
				float ddy 			= 5.5f + Random.value * 12.0f;
				c2.transform.position = new Vector3 (ddx, ddy, -2.0f);
			}
			
		}
		else
		{
			var hog 				= highObjectsMountains[Random.Range(0, highObjectsMountains.Length)];
			
			if(Random.value > 0.6f)
			{
				Collideable c2 		= Instantiate (hog) as Collideable;
				collideables.Add (c2);
				float ddx 			= x + 5.8f * xDireciton;
				float ddy 			= 3.5f + Random.value * 12.0f;
				c2.transform.position = new Vector3 (ddx, ddy, -2.0f);
			}
		}

		
		var hochog 				= stratosphericObjects[Random.Range(0, stratosphericObjects.Length)];
		// Stratospheric objects spawn with 10% chance between 11 and 33.
		if(Random.value > 0.9f)
		{
			Collideable c2 		= Instantiate (hochog) as Collideable;
			collideables.Add (c2);
			float hochogX		= x + 9.3f * xDireciton;
			float hochogY 		= 11.0f + Random.value * 22.0f;
			c2.transform.position = new Vector3 (hochogX, hochogY, -2.0f);
		}

		// In volcano blocks, a peak 210 or 230 pixels ahead gets a fissure with 6 + row/25
		// segments (row 350 gives 20) and a volcano top and fire.
		if(rState == 4)
		{
			var peak 			= GetPeakAt (210 * xDireciton);
			if(peak)
			{
				var peakRow 	= GetGroundRowAt (200 * xDireciton);
				var peakCol 	= 255 + 200 * xDireciton;
				DrawFissure (peakRow, peakCol, 6 + peakRow/25, 0.6f, 1.0f, new Color(1.0f, 0.3f, 0.0f, 1.0f));
				SpawnVolcanoeTop (200, xDireciton, rabX, 1.1f);
				SpawnVolcanoeFire(200, xDireciton, rabX, 1.25f);
				Debug.Log ("Drawns Fissure");
			}
			
			peak 			= GetPeakAt (230 * xDireciton);
			if(peak)
			{
				var peakRow 	= GetGroundRowAt (230 * xDireciton);
				var peakCol 	= 255 + 230 * xDireciton;
				DrawFissure (peakRow, peakCol, 6 + peakRow/25, 0.6f, 1.0f, new Color(1.0f, 0.3f, 0.0f, 1.0f));
				SpawnVolcanoeTop (230, xDireciton, rabX, 1.1f);
				SpawnVolcanoeFire(230, xDireciton, rabX, 1.25f);
				Debug.Log ("Drawns Fissure 2");
			}
		}
		
		Vector2 v 				= Vector2.zero;
		
		// Building chance is Random.value > destroyed - 0.4: always while destruction is below
		// 40%, about 50% at 90%; the ground must also be smooth within 0.15 (0.4 at sea) and, at
		// sea, at row 215 or above.
		if(Random.value > TotalScore.statPercentageDestroyed - 0.4f)
		{
			Debug.Log ("Spawn Building " );
			var bldg 			= buildings[Random.Range(0, buildings.Length)];
			var distCl 			= bldg.xSize / 2f * 0.0f;
			
			var snoth 			= GetSmoothGroundAt (210 * xDireciton, 0.15f + (state == 3 ? 0.25f : 0.0f));
			if(Random.value > 0.01f)
			{
				if(state != 3 || GetGroundRowAt (210 * xDireciton) >= 215)
				{
					if(snoth) 
					{
						Collideable wall 	= Instantiate (bldg) as Collideable;
						collideables.Add (wall);
						float x1 			= x - rabX + 4.921875f * xDireciton;
						float y1 			= GetGroundHeightAt (210 * xDireciton);
						int dr 				= GetGroundRowAt (210 * xDireciton);
						
						// Ground under the building is levelled over 2.5 times its xSize before it
						// is placed.
						FlattenGround (210 * xDireciton + 4, dr, wall.xSize* 2.5f);
						wall.transform.position = new Vector3 (x1, y1, -2.0f);
					} 
				}
			}
		}
		
		// Animals spawn with chance above destroyed - 0.6: land animals on ground higher than -1
		// with a slope limit that leans by direction, sea animals over sea floor below -1.4.
		if(Random.value > TotalScore.statPercentageDestroyed - 0.6f)
		{
			var height 			= GetGroundHeightAt (235 * xDireciton);
			
			if(state != 3 || height > -1.0f)
			{
				var cl 			= groundAnimals[Random.Range(0, groundAnimals.Length)];
				var distCl 		= cl.xSize / 2f * 0.5f;
				
				var angle 		= GetGroundAngleAt (235 * xDireciton, ref v);
				if(Random.value > 0.2f)
				{
					if( (xI > 0 && angle < 0.58f && angle > -0.4f) ||
					    (xI < 0 && angle > -0.58f && angle < 0.4f) )
					{
						Collideable m1 	= Instantiate (cl) as Collideable;
						collideables.Add (m1);
						float c2X 		= x - rabX + (5.5078125f - distCl) * xDireciton;
						float c2Y 		= height;
						m1.transform.position = new Vector3 (c2X, c2Y, -2.0f);
					}
				}
			}
			else if(height < -1.4f)
			{
				var sl 			= seaAnimals[Random.Range(0, seaAnimals.Length)];
				var distCl2 	= sl.xSize / 2f * 0.5f;
				
				if(Random.value > 0.2f)
				{
					Collideable m2 	= Instantiate (sl) as Collideable;
					collideables.Add (m2);
					float c3X 		= x - rabX  + (5.5078125f - distCl2) * xDireciton;
					// Sea animals sit from 0.3 above the floor up through the water column: floor
					// -3 gives y between -2.7 and -1.1.
					float c3Y 		= height + 0.3f + (-1.4f - height) * Random.value;
					
					m2.transform.position = new Vector3 (c3X, c3Y, -2.0f);
				}
				
				height 			= GetGroundHeightAt (215 * xDireciton);
				if(height < -1.9f &&  Random.value > 0.5f)
				{
					sl 			= seaAnimals[Random.Range(0, seaAnimals.Length)];
					var slg 	= Instantiate (sl) as Collideable;
					collideables.Add (slg);
					float c3X 	= x - rabX + (5.0390625f - distCl2) * xDireciton;
					float c3Y 	= height + 0.3f + (-1.9f - height) * Random.value;
					slg.transform.position = new Vector3 (c3X, c3Y, -2.0f);
				}
			}
		}
		
		// Bush chance is 0.25 plus 0.3 in mountain blocks and 0.5 in sea blocks.
		float bh 				= state == 1 ? 0.3f : 0f;
		if(state == 3)
		{
			bh = 0.5f;
		}
		
		if(state == 4)
		{
			// In volcano blocks, ground above row 260 gets fires instead of bushes.
			if(GetGroundRowAt (247 * xDireciton) > 260 )
			{
				SpawnVolcanoeFire (250, xDireciton, rabX, 0.25f);
				SpawnVolcanoeFire (242, xDireciton, rabX, 0.25f);
				SpawnVolcanoeFire (218, xDireciton, rabX, 0.25f);
			}
			else
			{
				SpawnBush (247, xDireciton, rabX, 0.25f);
				SpawnBush (238, xDireciton, rabX, 0.25f);
				SpawnBush (230, xDireciton, rabX, 0.25f);
				SpawnBush (220, xDireciton, rabX, 0.25f);
			}
		}
		else if(state == 2)
		{
			SpawnDesertBush (247, xDireciton, rabX, 0.2f);
			SpawnDesertBush (238, xDireciton, rabX, 0.2f);
			SpawnDesertBush (230, xDireciton, rabX, 0.2f);
			SpawnDesertBush (220, xDireciton, rabX, 0.2f);
		}
		else
		{
			// Sea columns below row 215 get seaweed, higher ones bushes.
			if(state == 3 && GetGroundRowAt (247 * xDireciton) < 215 )
			{
				SpawnSeaweed (247, xDireciton, rabX, 0.25f + bh);
			}
			else
			{
				SpawnBush (247, xDireciton, rabX, 0.25f + bh);
			}
			
			if(state == 3 && GetGroundRowAt (240 * xDireciton) < 215 )
			{
				SpawnSeaweed (240, xDireciton, rabX, 0.25f + bh);
			}
			else
			{
				SpawnBush (240, xDireciton, rabX, 0.25f + bh);
			}
			
			if(state == 3  && GetGroundRowAt (230 * xDireciton) < 215 )
			{
				SpawnSeaweed( 230, xDireciton, rabX, 0.25f + bh);
			}
			else
			{
				SpawnBush (230, xDireciton, rabX, 0.25f + bh);
			}
			
			if(state == 3  && GetGroundRowAt (220 * xDireciton) < 215 )
			{
				SpawnSeaweed( 220, xDireciton, rabX, 0.25f + bh);
			}
			else
			{
				SpawnBush (220, xDireciton, rabX, 0.25f + bh);
			}
		}
		
		if(xDireciton > 0)
		{
			for(int i = 0; i < collideables.Count; i++)
			{
				// Null entries are removed first so the distance test never reads a destroyed
				// object.
				if(collideables[i] == null)
				{
					collideables.RemoveAt (i);
					
					i--;
				}
				else
				{
					if(collideables[i].transform.position.x < x - 13.0f)
					{
						Destroy (collideables[i].gameObject);
						collideables.RemoveAt (i);
						
						i--;
					}
				}
			}
		}
		else
		{
			for(int i = 0; i < collideables.Count; i++)
			{
				if(collideables[i] == null)
				{
					collideables.RemoveAt (i);
					
					i--;
				}
				else
				{
					if(collideables[i].transform.position.x > x + 13.0f)
					{
						Destroy (collideables[i].gameObject);
						collideables.RemoveAt (i);
						
						i--;
					}
				}
			}
		}
	}
	
	protected void SpawnDesertBush (int inc, int xDirection, float landerXOffset, float chance)
	{
		SpawnObject (bushesDesertObjects[Random.Range(0, bushesDesertObjects.Length)], inc, 0.6f, xDirection, landerXOffset, chance);
	}
	
	protected void SpawnBush (int inc, int xDirection, float landerXOffset, float chance)
	{
		SpawnObject (bushesObjects[Random.Range(0, bushesObjects.Length)], inc, 0.6f, xDirection, landerXOffset, chance);
	}
	
	/// <summary>
	/// Spawns with probability chance on ground whose slope is within ±maxAngle, at the world x of
	/// column offset inc, on the surface and slightly in front of other objects at z -1.6.
	/// </summary>
	protected void SpawnObject (Collideable objectPrefab, int inc, float maxAngle, int xDirection, float landerXOffset, float chance)
	{
		
		var distCl 				= objectPrefab.xSize / 2f * 0.0f;
		
		if(Random.value < chance)
		{
			Vector2 v 				= Vector2.zero;
			float angle 		= GetGroundAngleAt (inc * xDirection, ref v);
			
			if(angle < maxAngle && angle > -maxAngle)
			{
				Collideable m1 	= Instantiate (objectPrefab) as Collideable;
				collideables.Add (m1);
				float c2X 		= x - landerXOffset + (inc / 512.0f * 12.0f - distCl) * xDirection;
				float c2Y 		= GetGroundHeightAt (inc * xDirection);
				
				m1.transform.position = new Vector3 (c2X, c2Y, -1.6f);
			}
		}
	}
	
	protected void SpawnVolcanoeTop (int inc, int xDirection, float landerXOffset, float chance)
	{
		SpawnObject (volcanoeTop, inc, 0.75f, xDirection, landerXOffset, chance);
	}
	
	protected void SpawnVolcanoeFire (int inc, int xDirection, float landerXOffset, float chance)
	{
		SpawnObject (volcanoeFireObjects[Random.Range(0, volcanoeFireObjects.Length)], inc, 0.75f, xDirection, landerXOffset, chance);
	}
	
	protected void SpawnSeaweed (int inc, int xDirection, float landerXOffset, float chance)
	{
		SpawnObject (seaWeedObjects[Random.Range(0, seaWeedObjects.Length)], inc, 0.75f, xDirection, landerXOffset, chance);
	}
	
	protected void EmitDirt (int state, Vector3 pos, float range)
	{
		if (state == 0) 
		{
			EmitParticles (dirtEmitterBrown, pos, range, 2.0f, 1.0f, 2.0f, 0.2f, 0.1f);
		} 
		else 
		{
			EmitParticles (dirtEmitterBrown, pos, range, 2.0f, 1.0f, 2.0f, 0.2f, 0.1f);
		}
	}
	
	/// <summary>
	/// Emits range*density*45 particles, e.g. a 55 pixel crater (1.29 units) with density 2 gives
	/// 116, spread around pos and thrown outward with extra upward speed.
	/// </summary>
	protected void EmitParticles (ParticleEmitter emitter, Vector3 pos, float range, float density, float force, float upwardForce, float maxSize, float minSize)
	{
		int particles 			= (int) (range * density * 45.0f);
		for(int i = 0; i < particles; i++)
		{
			var pointInside 	= Math.GetRandomPointInsideSphere ();
			float rng 			= Random.value;
			emitter.Emit (
				pos + new Vector3 (pointInside.x * range * 0.45f, pointInside.y * range * 0.45f, 0.0f),
				new Vector3(pointInside.x * force, pointInside.y * force + upwardForce, 0.0f), 
				minSize * rng + maxSize * (1.0f - rng), 2.0f - rng, Color.white);
		}
	}
	
	/// <summary>
	/// Blue count is 6 + 3*(int)force and white is 1.5 times that: force 5.5 gives 21 blue and 32
	/// white.
	/// </summary>
	protected void MakeSplash (Vector3 position, float force)
	{
		int pcount 				= 6 + (int)force * 3;
		for(int i = 0; i < pcount * 1.5f ; i++)
		{
			FoamParticle fp = (Instantiate (foamWhite, position, Quaternion.identity) as FoamParticle);
			fp.Explode (force * 0.25f);
		}
		for(int i = 0; i < pcount; i++)
		{
			FoamParticle fp = (Instantiate (foamBlue, position, Quaternion.identity) as FoamParticle);
			fp.Explode (force * 0.25f);
		}
	}
	
	/// <summary>
	/// Lets other objects join the collision list; the call does nothing when no instance exists.
	/// </summary>
	public static void AddCollideable (Collideable c)
	{
		if(instance != null)
		{
			instance.collideables.Add (c);
		}
	}
}
