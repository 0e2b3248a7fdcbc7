/*
 * The heat glow around the plummeting lander. HurtleLander sets heat every frame: about 0.4 to 0.8
 * in normal flight and 1 while overheating. The glow eases toward it, growing, brightening from
 * orange toward yellow and pulsing as it rises.
 */
using UnityEngine;

public class FireBall : MonoBehaviour {
	public float heat;
	protected float glow;
	protected float counter;
	protected Sprite sprite;
	protected Vector3 baseScale;

	void Awake() {
		sprite = GetComponent<Sprite>();
		baseScale = transform.localScale;
	}

	void Update() {
		float t = Mathf.Clamp(Time.deltaTime, 0, 0.033f);
		counter += t;
		glow = Mathf.Lerp(glow, Mathf.Clamp(heat, 0, 1), t * 4.0f);
		// Half size when cold, one and a half when overheating, pulsing by up to 8%.
		float pulse = 1.0f + Mathf.Sin(counter * 30.0f) * 0.08f * glow;
		transform.localScale = baseScale * (0.5f + glow) * pulse;
		// Opacity is glow squared: about 0.25 at heat 0.5, 0.64 at 0.8 and full at 1.
		sprite.SetColor(new Color(1.0f, 0.5f + 0.4f * glow, 0.2f * glow, glow * glow));
	}
}
