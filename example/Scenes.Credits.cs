using UnityEngine;

static partial class Scenes {

	// The credits: Space (after 5 s) goes back to the ship, or after about 205 s they do by themselves.
	static void Credits() {
		MainCamera(5);
		GameObject credits = Obj("Credits");
		credits.AddComponent<Sprite>();
		credits.AddComponent<WaitFade>();
		Basics();
	}
}
