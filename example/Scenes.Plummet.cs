/*
 * Builds the Plummet scene and wires almost everything into the HurtleLander: its emitters,
 * sounds, on-screen texts, blood stains, jettison button, arrow camera and the prefabs it spawns.
 * Objects parented to the main camera's transform ride with the view, while the lander's own
 * effects sit under the lander. PlummetMissile assembles the missile prefab separately, giving it
 * a firey Collideable, a Missile script, five emitters and two debri pieces.
 */
using UnityEngine;

static partial class Scenes {

	static void Plummet() {
		Basics();
		Camera camera = MainCamera(7);
		Transform hud = camera.transform;

		// The lander, nose down, with its particles and heat glow.
		HurtleLander lander = Add<HurtleLander>("Lander");
		GameObject landerObject = lander.gameObject;
		landerObject.AddComponent<MeshRenderer>();
		landerObject.transform.eulerAngles = new Vector3(0, 0, 180);
		lander.heatStages = new Texture[] { Blank(), Blank(), Blank() };
		lander.sparkleEmitter = Emitter("SparkleEmitter", landerObject.transform);
		lander.flameEmitter = Emitter("FlameEmitter", landerObject.transform);
		lander.destructionEmitter = Emitter("DestructionEmitter", landerObject.transform);
		lander.explosionEmitter = Emitter("ExplosionEmitter", landerObject.transform);
		lander.explosionEmitter2 = Emitter("ExplosionEmitter2", landerObject.transform);
		lander.debriEmitter = Emitter("DebriEmitter", landerObject.transform);
		// The two cloud systems hang under the camera rather than the lander, so they stay in view
		// however the lander moves.
		lander.cloudSystem1 = Emitter("CloudSystem1", hud);
		lander.cloudSystem2 = Emitter("CloudSystem2", hud);
		lander.fireBall = Add<FireBall>("FireBall", 0, 0, 0.5f, landerObject.transform);
		lander.fireBall.gameObject.AddComponent<Sprite>();
		lander.explosionSounds = Clips("explosion", 2);
		lander.bonusSounds = Clips("bonus", 2);
		lander.deathSounds = Clips("death", 2);
		lander.chargeSound = Clips("charge")[0];

		FollowCamera follow = camera.gameObject.AddComponent<FollowCamera>();
		follow.target = landerObject.transform;
		lander.followCamera = follow;

		// Shown by the lander after three seconds of full heat.
		JettisonButton button = Add<JettisonButton>("JettisonButton", 0, 0, -3);
		Text(button.gameObject, "JETTISON\nCREW!");
		button.lander = lander;
		// The button stays hidden until the lander activates it.
		button.gameObject.active = false;
		lander.jetticonButton = button;

		// On-screen texts and blood stains ride with the camera.
		lander.altitudeText = Add<InfoText>("AltitudeText", 0, 5.5f, 5, hud);
		Text(lander.altitudeText.gameObject);
		lander.speech1 = Add<SpeechBubbleInGame>("Speech1", -4, 3, 5, hud);
		Text(lander.speech1.gameObject);
		lander.speech2 = Add<SpeechBubbleInGame>("Speech2", 4, 3, 5, hud);
		Text(lander.speech2.gameObject);
		lander.bloodStains = new FlickerFader[3];
		for (int i = 0; i < lander.bloodStains.Length; i++) {
			// The three stains spread diagonally across the view: i = 0 sits at (-5, -2), i = 1 at
			// (0, 0) and i = 2 at (5, 2), all at z 4.
			FlickerFader stain = Add<FlickerFader>("BloodStain", -5 + i * 5, -2 + i * 2, 4, hud);
			stain.gameObject.AddComponent<Sprite>();
			// Each stain is built inactive, so none shows until the lander turns it on.
			stain.gameObject.active = false;
			lander.bloodStains[i] = stain;
		}
		GameObject white = Obj("FaderWhite", 0, 0, 1, hud);
		white.AddComponent<Sprite>();
		white.AddComponent<FaderWhite>();

		// Arrows at the screen edge point to what is coming; this camera holds them.
		lander.arrowCamera = Add<Camera>("ArrowCamera");
		// This is the same size as the 7 given to MainCamera, so both cameras frame the same
		// extent.
		lander.arrowCamera.orthographicSize = 7;
		lander.arrowPrefab = Prefab(Obj("Arrow").transform);
		lander.arrowBadPrefab = Prefab(Obj("ArrowBad").transform);

		Collideable seagull = Add<Collideable>("Seagull");
		seagull.gameObject.AddComponent<Sprite>();
		seagull.gameObject.AddComponent<AnimatedSprite>();
		seagull.isSeagull = true;
		seagull.fleshy = true;
		seagull.size = 0.5f;
		seagull.bonusText = "SEAGULL!";
		Collideable balloon = Add<Collideable>("Balloon");
		balloon.gameObject.AddComponent<MeshRenderer>();
		balloon.fluffy = true;
		balloon.size = 0.8f;
		balloon.score = 50;
		balloon.bonusText = "BALLOON!";
		lander.objects = new Collideable[] { Prefab(seagull), Prefab(balloon) };
		lander.missileObject = Prefab(PlummetMissile());

		JettisonCrewMember crew = Add<JettisonCrewMember>("CrewMember");
		crew.gameObject.AddComponent<Sprite>();
		// A jettisoned crew member also carries a fleshy Collideable, so it counts as something to
		// hit.
		crew.gameObject.AddComponent<Collideable>().fleshy = true;
		lander.jettisonCrewMember = Prefab(crew);

		BonusText bonus = Add<BonusText>("BonusText");
		Text(bonus.gameObject);
		lander.bonusText = Prefab(bonus);
		lander.cloudBasePrefab = new Transform[] { Prefab(Obj("CloudBase").transform) };
	}

	// The missile: a firey Collideable with its trails, blast and two debri pieces (built active: they hide themselves).
	static Collideable PlummetMissile() {
		Collideable missile = Add<Collideable>("Missile");
		missile.firey = true;
		// Its score of 50 matches the balloon's.
		missile.size = 0.4f;
		missile.score = 50;
		missile.bonusText = "MISSILE!";
		Missile flight = missile.gameObject.AddComponent<Missile>();
		Transform parent = missile.transform;
		flight.speedEmitter1 = Emitter("SpeedEmitter1", parent);
		flight.speedEmitter2 = Emitter("SpeedEmitter2", parent);
		flight.deathEmitter1 = Emitter("DeathEmitter1", parent);
		flight.deathEmitter2 = Emitter("DeathEmitter2", parent);
		flight.deathEmitter3 = Emitter("DeathEmitter3", parent);
		flight.debri = new Debri[2];
		for (int i = 0; i < flight.debri.Length; i++) {
			Debri piece = Add<Debri>("MissileDebri", 0, 0, 0, parent);
			// Each piece gets a ParticleEmitter of its own as its emitter, rather than one built
			// by Emitter.
			piece.emitter = piece.gameObject.AddComponent<ParticleEmitter>();
			flight.debri[i] = piece;
		}
		return missile;
	}
}
