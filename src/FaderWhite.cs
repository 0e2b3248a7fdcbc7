/*
 * Full-screen white flash out of the plummet: Fade turns the screen white and then loads
 * nextScene, read when the screen is white. Like Fader, it acts on the fader that woke last (or
 * makes one), ignores calls while fading and keeps its pace whatever Time.timeScale is.
 */
using UnityEngine;

public class FaderWhite : MonoBehaviour {
	public static string nextScene = "CrashLand";
	protected static FaderWhite instance;
	protected Sprite sprite;
	protected float alpha;
	protected float speed;

	void Awake() {
		instance = this;
		sprite = GetComponent<Sprite>();
	}

	/// <summary>
	/// Starts the fade; a speed of 1 takes one second.
	/// </summary>
	public static void Fade(int fadeSpeed) {
		if (instance == null) {
			instance = new GameObject("FaderWhite").AddComponent<FaderWhite>();
		}
		if (instance.speed == 0) {
			instance.speed = fadeSpeed;
			instance.gameObject.active = true;
		}
	}

	void Update() {
		if (speed > 0) {
			alpha += (Time.timeScale > 0 ? Mathf.Clamp(Time.deltaTime / Time.timeScale, 0, 0.033f) : 0.033f) * speed;
			if (alpha >= 1) {
				alpha = 1;
				Application.LoadLevel(nextScene);
				enabled = false;
			}
		}
		if (sprite != null) {
			sprite.SetColor(new Color(1, 1, 1, alpha));
		}
	}
}
