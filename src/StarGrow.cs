/*
 * After an optional delay, repeatedly grows a sprite from a small size while cycling its color and
 * then fading it out. Each cycle restarts from the same small size. The x and y position are
 * pinned at 0 and z creeps back as the sprite grows.
 */
using UnityEngine;

using ExtensionMethods;

public class StarGrow : MonoBehaviour {
	protected Sprite sprite;
	private float counter;
	private float alpha = 3;
	public float delay;
	private float z;

	void Awake() {
		sprite = GetComponent<Sprite>();
		z = transform.position.z;
		counter = 0.2f;
	}
	

	void Start () {
		// Starts fully transparent so nothing shows during the delay.
		sprite.SetColor(new Color(1,1,1,0));
	}
	
	void Update () {
		var delta = Mathf.Clamp(Time.deltaTime,0,0.033f);

		if(delay > 0) {
			delay -= delta;
		} else {
			counter += delta*2;
			alpha -= delta;

			var c1 = 0.8f + Mathf.Sin(counter*4)*0.8f;
			var c2 = 0.8f + Mathf.Sin(counter*4+1.7f)*0.8f;
			var c3 = 0.8f + Mathf.Sin(counter*4+4.23f)*0.8f;
			// Alpha*2 clamped to 1 keeps the sprite opaque until alpha drops below 0.5, that is
			// 2.5 s into the cycle, and it then fades over the last 0.5 s.
			sprite.SetColor(new Color(c1,c2,c3, Mathf.Clamp(alpha*2,0,1)));

			// Scale grows with the square of the counter: 0.12 at the start of a cycle and about
			// 115 after 3 s, when the counter is 6.2.
			transform.localScale = Vector3.one*counter*counter*3;
			transform.position = new Vector3(0,0,z + counter*0.1f);

			if(alpha < 0) {
				counter = 0.2f;
				alpha = 3;
			}
		}
	}
}
