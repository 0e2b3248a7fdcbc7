/*
 * A blood stain on the screen. It starts hidden; Restart shows it at full strength, and it then
 * flickers, fades over fadeTime seconds and hides itself again, ready for the next Restart.
 */
using UnityEngine;

public class FlickerFader : MonoBehaviour {
	public float fadeTime = 2.5f;
	protected float alpha;
	protected float counter;
	protected Sprite sprite;

	void Awake() {
		sprite = GetComponent<Sprite>();
		// Hidden until the first Restart. When it was inactive in the scene, the Restart that
		// activates it has already set alpha, so it stays.
		if (alpha <= 0) {
			gameObject.SetActiveRecursively(false);
		}
	}

	public void Restart() {
		alpha = 1.0f;
		counter = 0.0f;
		gameObject.SetActiveRecursively(true);
	}

	void Update() {
		float t = Mathf.Clamp(Time.deltaTime, 0, 0.033f);
		counter += t;
		alpha -= t / fadeTime;
		if (alpha <= 0) {
			gameObject.SetActiveRecursively(false);
		} else {
			// Dips by up to 30% at 8 Hz while fresh, steadying as the stain fades.
			float flicker = 1.0f - 0.3f * alpha * (0.5f + 0.5f * Mathf.Sin(counter * 50.0f));
			sprite.SetColor(new Color(1, 1, 1, alpha * flicker));
		}
	}
}
