/*
 * After a 0.2 s delay, eases this object's scale toward endScale and its y and z toward endPos,
 * leaving x alone, with each frame closing a fraction of the remaining gap. About 8.2 s after
 * start it fades to the credits and disables itself, so the fade is requested only once.
 */
using UnityEngine;

using ExtensionMethods;

public class HighFiveReveal : MonoBehaviour {
	
	public float startScale = 1;
	public float endScale = 1;
	
	protected Vector3 startPos;
	public Vector3 endPos;

	private float delay = 0.2f;
	// Use this for initialization
	void Start () {
		transform.localScale = Vector3.one * startScale;
		startPos = transform.position;
	}
	
	// Update is called once per frame
	void Update () {
		var delta = Mathf.Clamp(Time.deltaTime,0,0.0334f);
		if(delay < 0)
		{
			transform.localScale = Vector3.Lerp(transform.localScale, Vector3.one * endScale, 0.5f * delta);
			
			// The z axis moves 3.2 times faster than y, so depth settles well before height.
			transform.position = new Vector3(transform.position.x, 
				Mathf.Lerp(transform.position.y, endPos.y, delta*0.25f),
				Mathf.Lerp(transform.position.z, endPos.z, 0.8f*delta));
		}
		delay -= delta;

		// The delay keeps decreasing after the motion starts, so this threshold is reached 8 s
		// after the easing began.
		if(delay < -8f) {
			Fader.nextScene = "Credits";
			Fader.FadeSolid();
			enabled = false;
		}
	}
}
