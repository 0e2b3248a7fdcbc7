using UnityEngine;

static partial class Scenes {

	static void IntroScene() {
	}
}
