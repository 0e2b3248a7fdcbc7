/*
 * Full-screen black fade between scenes. FadeSolid and Fade darken the screen and then load
 * nextScene, read only when the screen is black, so a caller may set it just after the call. A call
 * while a fade runs changes nothing, so callers may repeat it every frame. The static methods act
 * on the fader that woke last: each scene places one, possibly inactive, and a call activates it;
 * when a scene has none, one is made. A fader starts black and fades the scene in, unless a fade
 * out is asked for before it has shown anything. The fade keeps its pace whatever Time.timeScale
 * is, so slow motion does not stretch it.
 */
using UnityEngine;

public class Fader : MonoBehaviour {
	public static string nextScene = "ShipScene";
	protected static Fader instance;
	protected Sprite sprite;
	protected float alpha;
	/// <summary>
	/// Opacity per second while fading out; 0 until a fade starts.
	/// </summary>
	protected float speed;
	/// <summary>
	/// Set by the first Update: from then on a fade out starts from the darkness shown.
	/// </summary>
	protected bool shown;

	void Awake() {
		instance = this;
		sprite = GetComponent<Sprite>();
		if (speed == 0) {
			alpha = 1.0f;
		}
	}

	/// <summary>
	/// Fades to black in one second.
	/// </summary>
	public static void FadeSolid() {
		FadeOut(1.0f);
	}

	/// <summary>
	/// Fades to black in half a second.
	/// </summary>
	public static void Fade() {
		FadeOut(2.0f);
	}

	protected static void FadeOut(float fadeSpeed) {
		if (instance == null) {
			instance = new GameObject("Fader").AddComponent<Fader>();
		}
		if (instance.speed == 0) {
			instance.speed = fadeSpeed;
			// A fader woken just for this fade, such as CrashLander's, starts clear.
			if (!instance.shown) {
				instance.alpha = 0;
			}
			instance.gameObject.active = true;
		}
	}

	void Update() {
		shown = true;
		// Time.deltaTime shrinks with Time.timeScale; dividing it back out keeps real time.
		float t = Time.timeScale > 0 ? Mathf.Clamp(Time.deltaTime / Time.timeScale, 0, 0.033f) : 0.033f;
		if (speed > 0) {
			alpha += t * speed;
			if (alpha >= 1) {
				alpha = 1;
				Application.LoadLevel(nextScene);
				enabled = false;
			}
		} else if (alpha > 0) {
			alpha = Mathf.Max(alpha - t, 0);
		}
		if (sprite != null) {
			sprite.SetColor(new Color(0, 0, 0, alpha));
		}
	}
}
