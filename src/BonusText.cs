/*
 * Shows floating text whose colour cycles through hues while it rises, fades and is destroyed once
 * alpha drops below zero. Permanent text neither fades nor rises. Follow makes the text track a
 * transform's movement, with the share of that movement it copies easing from full to none over
 * the given time.
 */
using UnityEngine;

public class BonusText : MonoBehaviour {
	
	protected TextMesh text;
	public float alpha = 3;
	private float counter;
	public bool permanent;
	
	protected float followCounter = 1;
	protected float followTime = 1;
	protected Transform followTransform;
	protected Vector3 followPosition;
	protected Vector3 followOffset;
	
	void Awake () {
		text = GetComponent<TextMesh>();	
		// The colour phase starts from alpha, so alpha 3 gives a starting counter of 1.955.
		counter = 2 - alpha * 0.015f;
	}
	
	public void SetText(string s) {
		text.text = s;	
	}
	
	public void Follow(Transform transformF, float time) {
		followTransform = transformF;	
		followCounter = 0;
		followTime = time;
		followPosition = transformF.position;
	}
	
	void Update () {
		float t = Mathf.Clamp(Time.deltaTime, 0, 0.033f);
		counter += t;
		if (!permanent) {
			alpha -= t;
		}
		float r = 0.8f + Mathf.Sin(counter * 20) * 0.8f;	
		float g = 0.8f + Mathf.Sin(counter * 20 + 1.7f) * 0.8f;	
		float b = 0.8f + Mathf.Sin(counter * 20 + 4.23f) * 0.8f;	
		// Opacity is alpha times two, clamped, so the text stays opaque until alpha reaches 0.5
		// and then fades over its last half second.
		text.renderer.material.SetColor("_Color", new Color(r, g, b, Mathf.Clamp(alpha * 2, 0, 1)));
		if (!permanent) {
			transform.Translate(0, 0.05f * t, 0);
		}
		
		if (alpha < 0) {
			Destroy(gameObject);
		} else if (followTransform != null) {
			if (followCounter < followTime) {
				// The weight falls linearly from 1 to 0, so the text copies less of the target's
				// motion as followCounter nears followTime.
				float followFraction = 1f - (followCounter / followTime);
				followCounter += t;
				Vector3 followDelta = (followTransform.position - followPosition) * followFraction;
				transform.position += followDelta;
				followPosition = followTransform.position;
			}
		}
	}
}
