/*
 * Keeps the object inactive until Jump places it, activates it and gives it a starting velocity.
 * Each frame the object falls, loses horizontal speed, bounces off the ground height at half speed
 * and can turn to face its motion. An optional emitter leaves a trail, emitting in 0.0334-second
 * steps along the path since the last emission.
 */
using UnityEngine;

public class JumpOut : MonoBehaviour {
	
	public bool slows = true;
	private float xI;
	private float yI;
	private float x;
	private float y;
	private float ground;
	public bool rotate;
	public ParticleEmitter emitter;
	
	private float particleCounter;
	private Vector3 lastEmitPosition = Vector3.zero;
	
	public void Jump (Vector3 pos, float xSpeed, float groundHeight) {
		xI = xSpeed;
		yI = 2 + Random.value;
		x = pos.x;
		y = pos.y;
		transform.position = pos;
		ground = groundHeight;
		gameObject.active = true;
		lastEmitPosition = transform.position;
	}
	
	public void Jump (Vector3 pos, float xSpeed, float ySpeed, float groundHeight) {
		xI = xSpeed;
		yI = ySpeed;
		x = pos.x;
		y = pos.y;
		transform.position = pos;
		ground = groundHeight;
		gameObject.active = true;
		lastEmitPosition = transform.position;
	}
	
	void Awake () {
		// Deactivating here means the object only appears and moves after a Jump call.
		gameObject.active = false;
	}
	
	void Update () {
		float t = Mathf.Clamp(Time.deltaTime, 0, 0.033f);
		
		if (slows) {
			yI -= 12 * t;
			xI *= 1 - t * 3;
		} else {
			yI -= 4 * t;
			xI *= 1 - t * 0.2f;
		}
		
		x += xI * t;
		y += yI * t;
		
		if (y <= ground) {
			y = ground;
			yI *= -0.5f;
		}
		
		if (rotate) {
			float angle = Mathf.Atan2(-yI, xI);
			// Atan2(-yI, xI) is the negated velocity angle, so the rotation comes to that angle
			// minus 90 degrees, which points the object's local up axis along its motion.
			transform.eulerAngles = new Vector3(0, 0, -angle * 180 / Mathf.PI - 90);
		}
		
		if (emitter != null) {
			Vector3 v = new Vector3(xI, yI, 0);
			float speed = v.magnitude;
			particleCounter += t;
			float chunkTime = 0.0334f;
			if (particleCounter > chunkTime) {
				// Above speed 2 the emit point sits 0.2 units behind the object along its
				// velocity.
				Vector3 emitPosition = transform.position - (speed > 2 ? v.normalized * 0.2f : Vector3.zero);
				Vector3 dist = emitPosition - lastEmitPosition;
				// One particle plus one for each 0.1 units travelled, spaced evenly back toward
				// the last emit point; for example 0.25 units gives 3.
				int times = (int)(1 + dist.magnitude * 10);
				particleCounter -= chunkTime;
				for (int i = 0; i < times; i++) {
					Vector3 pos = emitPosition - (dist / times) * i + Vector3.forward * 1f;
					emitter.transform.position = pos;
					emitter.Emit(1);
				}
				lastEmitPosition = emitPosition;
			}
		}
		transform.position = new Vector3(x, y, 0);
	}
}
