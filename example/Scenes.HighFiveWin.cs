using UnityEngine;

static partial class Scenes {

	// The reward: the high five grows into view before a star, then the credits follow.
	static void HighFiveWin() {
		MainCamera(5);
		GameObject star = Obj("Star", 0, 0, 2);
		star.AddComponent<Sprite>();
		star.AddComponent<StarGrow>();

		GameObject picture = Obj("HighFive", 0, -3, 1);
		picture.AddComponent<Sprite>();
		HighFiveReveal reveal = picture.AddComponent<HighFiveReveal>();
		reveal.startScale = 0.5f;
		reveal.endScale = 1;
		reveal.endPos = new Vector3(0, 0, 0);
		Basics();
	}
}
