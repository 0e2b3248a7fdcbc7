using UnityEngine;

static partial class Scenes {

	// The briefing: the ship rises into view, then the two aliens talk the bros through the next round.
	static void ShipScene() {
		MainCamera(5);
		Add<Sound>("Sound");

		PurchaseController ship = Add<PurchaseController>("Ship");
		ship.alien1 = ShipAlien("Alien1", 0, -1.5f, ship.transform);
		ship.alien2 = ShipAlien("Alien2", 1, 1.5f, ship.transform);

		// The aliens and their talk wait, inactive, until the ship has arrived.
		AliensControl talk = Add<AliensControl>("AliensControl");
		talk.alien1 = ship.alien1;
		talk.alien2 = ship.alien2;
		ship.alienController = talk;
		talk.gameObject.active = false;

		RandomObjectPassing rock = Add<RandomObjectPassing>("PassingRock", 12, 0, 5);
		rock.xI = -2;
		rock.randomRotation = 30;
		Basics();
	}

	// An alien in the ship, built inactive. Its balloon stays at the root, built active (it hides itself on Awake), so
	// that activating the alien does not show an empty balloon.
	static Alien ShipAlien(string name, int number, float x, Transform ship) {
		GameObject go = Obj(name, x, 0.5f, 0, ship);
		go.AddComponent<Sprite>();
		Alien alien = go.AddComponent<Alien>();
		alien.alienNumber = number;
		alien.speech = Clips("speech", 3);

		GameObject balloon = Obj("Speech" + (number + 1), x * 1.4f, 2.5f, -2);
		Text(balloon);
		alien.speechText = balloon.AddComponent<SpeechText>();
		alien.speechText.baloon = Add<Sprite>("Balloon" + (number + 1), 0, 0, 1, balloon.transform);
		go.active = false;
		return alien;
	}
}
