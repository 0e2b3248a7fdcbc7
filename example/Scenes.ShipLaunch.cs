using UnityEngine;

static partial class Scenes {

	// The launch: the arrow swings on the pad below the field; Space launches the lander, which falls toward the centre
	// through rings of seagulls and clouds around a space kitten, and reaching the centre fades to Plummet.
	static void ShipLaunch() {
		MainCamera(12);
		Basics();

		// Built active: its Awake scatters the field and hides it until the arrow launches it.
		GameObject lander = Obj("LaunchLander", 0, -11.5f);
		LaunchLander launch = lander.AddComponent<LaunchLander>();
		launch.flame = Obj("Flame", 0, -0.2f, 0, lander.transform);
		launch.emitter = Emitter("Trail", lander.transform);
		launch.flameEmitter = Emitter("FlameEmitter", lander.transform);
		launch.sparkleEmitter = Emitter("Sparkles", lander.transform);
		launch.beamLine = Add<LineRenderer>("Beam");
		launch.beamLine.gameObject.active = false;
		launch.soundLaunch = Clips("launch");
		launch.soundExplosions = Clips("explosion");

		GameObject bonus = Obj("BonusText");
		Text(bonus);
		launch.bonusText = Prefab(bonus.AddComponent<BonusText>());
		GameObject info = Obj("InfoText", 0, 4);
		Text(info);
		launch.infoText = info.AddComponent<InfoText>();
		launch.speech1 = LaunchBubble("Speech1", -3);
		launch.speech2 = LaunchBubble("Speech2", 3);

		Collideable seagull = LaunchCollideable("Seagull", 100, "SEAGULL!", 0.3f);
		seagull.isSeagull = true;
		seagull.gameObject.AddComponent<AnimatedSprite>();
		Collideable cloud = LaunchCollideable("Cloud", 0, "CLOUD!", 0.5f);
		cloud.coolant = true;
		Collideable kitten = LaunchCollideable("Kitten", 200, "SPACE KITTEN!", 0.3f);
		kitten.fleshy = true;
		launch.objects = new[] { Prefab(seagull), Prefab(cloud) };
		launch.closeObjects = new[] { seagull };
		launch.farObjects = new[] { cloud, seagull };
		launch.specialObjects = new[] { Prefab(kitten) };

		Add<LaunchArrow>("LaunchArrow", 0, -11.5f).lander = lander;
	}

	// A field object: its sprite, and the Orbital with the highlight sprite the space hook shows on it.
	static Collideable LaunchCollideable(string name, int score, string bonusText, float size) {
		GameObject go = Obj(name);
		go.AddComponent<Sprite>();
		Collideable collideable = go.AddComponent<Collideable>();
		collideable.score = score;
		collideable.bonusText = bonusText;
		collideable.size = size;
		go.AddComponent<Orbital>().hilightSprite = Add<Sprite>("Hilight", 0, 0, 0, go.transform);
		return collideable;
	}

	// A bro's speech bubble, built active: it hides itself until the lander speaks.
	static SpeechBubbleInGame LaunchBubble(string name, float x) {
		GameObject go = Obj(name, x, -8, -2);
		Text(go);
		return go.AddComponent<SpeechBubbleInGame>();
	}
}
