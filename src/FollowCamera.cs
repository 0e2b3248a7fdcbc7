/*
 * Keeps its camera on a target, at the offset the two had at the start, plus a shake offset that
 * grows with shake. The camera's orthographic size eases toward endOrtho. StopFollowing leaves the
 * camera where it is; disabling the component freezes it altogether.
 */
using UnityEngine;

public class FollowCamera : MonoBehaviour {
	public Transform target;
	public float shake;
	/// <summary>
	/// Orthographic size the camera eases toward. Left at 0, it takes the camera's own size.
	/// </summary>
	public float endOrtho;
	protected Camera followingCamera;
	protected Vector3 offset;
	protected bool following = true;
	private float counter;

	void Awake() {
		followingCamera = GetComponent<Camera>();
		if (endOrtho <= 0 && followingCamera != null) {
			endOrtho = followingCamera.orthographicSize;
		}
	}

	void Start() {
		if (target != null) {
			offset = transform.position - target.position;
		}
	}

	public void StopFollowing() {
		following = false;
	}

	void LateUpdate() {
		float t = Mathf.Clamp(Time.deltaTime, 0, 0.033f);
		counter += t;
		if (following && target != null) {
			// Two fast sines at unrelated rates make an irregular jitter of up to a quarter of
			// shake in each axis.
			Vector3 shakeOffset = new Vector3(Mathf.Sin(counter * 53.0f), Mathf.Sin(counter * 71.0f + 1.3f), 0) * shake * 0.25f;
			transform.position = target.position + offset + shakeOffset;
		}
		if (followingCamera != null) {
			followingCamera.orthographicSize = Mathf.Lerp(followingCamera.orthographicSize, endOrtho, t * 4.0f);
		}
	}
}
