using UnityEngine;

static partial class Scenes {

	// The high five: two shaking hands, pushed together by Space, while a star pulses behind them.
	static void HighFive() {
		MainCamera(0.6f);
		Add<Sound>("Sound");

		GameObject star = Obj("Star", 0, 0, 1);
		star.AddComponent<Sprite>();
		star.AddComponent<StarGrow>();

		HighFiveControl control = Add<HighFiveControl>("HighFiveControl");
		GameObject distance = Obj("Distance", 0, 0.45f, -1);
		Text(distance);
		control.infoText = distance.AddComponent<InfoText>();
		control.starSprite = star.GetComponent<Sprite>();
		// hand1 is the right hand, reaching left; the distance is hand1.x - hand2.x.
		control.hand1 = HighFiveHand("Hand1", 0.25f, -1);
		control.hand2 = HighFiveHand("Hand2", -0.25f, 1);
		control.speech1 = HighFiveSpeech("Speech1", 0.3f);
		control.speech2 = HighFiveSpeech("Speech2", -0.3f);
		control.hitSounds = Clips("hit", 2);
		control.deathSounds = Clips("death", 2);
		control.bonusSounds = Clips("bonus", 2);
		Basics();
	}

	static Hand HighFiveHand(string name, float x, int direction) {
		GameObject go = Obj(name, x, -0.2f, 0);
		go.AddComponent<MeshRenderer>();
		Hand hand = go.AddComponent<Hand>();
		hand.direction = direction;
		hand.fineTexture = Blank();
		hand.okayTexture = Blank();
		hand.hurtTexture = Blank();
		hand.failTexture = Blank();
		hand.nearDeathTexture = Blank();
		hand.deathTexture = Blank();
		hand.bloodParticles = Emitter(name + "Blood");
		hand.squirtParticles = Emitter(name + "Squirt");
		hand.fleshParticles = Emitter(name + "Flesh");
		return hand;
	}

	// A bro's balloon line (it hides itself on Awake, so it is built active).
	static SpeechText HighFiveSpeech(string name, float x) {
		GameObject go = Obj(name, x, 0.3f, -1);
		Text(go);
		SpeechText speech = go.AddComponent<SpeechText>();
		speech.baloon = Add<Sprite>(name + "Balloon", 0, 0, 1, go.transform);
		return speech;
	}
}
