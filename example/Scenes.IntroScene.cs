using UnityEngine;

static partial class Scenes {

	// The title: the spinning UFO with its two rings of lights, and the badges earned so far.
	static void IntroScene() {
		Camera camera = MainCamera(5);

		// Built before the badges: its Start loads the save that their Starts read.
		UFOLights ufo = Add<UFOLights>("UFOLights");
		ufo.lightObjectPrefab = Prefab(Add<Sprite>("Light")).transform;
		ufo.lightObjectTinyPrefab = Prefab(Add<Sprite>("TinyLight")).transform;

		// The UFO tilts to and fro and bobs; each ring spins about its own y axis.
		GameObject body = Obj("UFO", 0, 0, 0);
		body.AddComponent<WorldWobble>();
		body.AddComponent<Hover>();
		ufo.rotateRing = Add<WorldRotate>("Ring", 0, 0, 0, body.transform).transform;
		ufo.rotateRing2 = Add<WorldRotate>("Ring2", 0, 0, 0, body.transform).transform;

		GameObject title = Obj("Title", 0, 3, -1);
		title.AddComponent<Sprite>();
		title.AddComponent<FaceCamera>().faceCamera = camera.transform;

		IntroBadge<Has10K>("Badge10K", -4, "10K");
		IntroBadge<Has30K>("Badge30K", -2, "30K");
		IntroBadge<HasKitten>("BadgeKitten", 0, "KITTEN");
		IntroBadge<HasFacePlant>("BadgeFacePlant", 2, "FACE PLANT");
		IntroBadge<HasHighFived>("BadgeHighFive", 4, "HIGH FIVE");
		Basics(false);
	}

	// An achievement badge, labelled; its script hides it on Start unless it has been earned.
	static void IntroBadge<T>(string name, float x, string label) where T : MonoBehaviour {
		GameObject badge = Obj(name, x, -4, -1);
		Text(badge, label);
		badge.AddComponent<T>();
	}
}
