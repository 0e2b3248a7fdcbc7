/*
 * Flies a spinning lava ball under drag and gravity, and registers it with CrashLander on Awake
 * when it has a Collideable. Awake launches the ball upward at once, and Explode or ExplodeUpwards
 * restart the launch from the current position. Once life falls below 1, the size and energy of
 * the trail particles shrink in proportion. When life runs out, the ball stops and the object is
 * destroyed after its last particles can expire.
 */
using UnityEngine;

public class LavaBall : MonoBehaviour {
	
	public ParticleEmitter emitter;
	
	public float debriSize = 0.5f;
	public float debriLife = 0.7f;
	public float life = 1.4f;
	public float speed = 10;
	public float gravity = -3;
	protected float xI;
	protected float yI;
	protected float x;
	protected float y;
	protected float z;
	
	protected float randomRotation;
	
	protected float t;	
	
	void Awake () {
		// Randomises speed to between 1 and 1.33 times its set value.
		speed *= 1 + Random.value * 0.33f;
		ExplodeUpwards();
		
		Collideable c = GetComponent<Collideable>();
		if (c != null) {
			CrashLander.AddCollideable(c);
		}

	}
	
	public void Explode () {
		x = transform.position.x;
		y = transform.position.y;
		z = transform.position.z;
		
		Vector3 r = Math.RandomPointOnCircle();
		xI = r.x * (0.9f * speed + 0.2f * Random.value * speed);
		// Adding a full speed upward shifts the spread circle up, so most balls rise.
		yI = r.y * (0.9f * speed + 0.2f * Random.value * speed) + speed;
		
		gameObject.SetActiveRecursively(true);
		transform.parent = null;
	}
	
	public void ExplodeUpwards () {
		x = transform.position.x;
		y = transform.position.y;
		z = transform.position.z;
		
		Vector3 r = Math.RandomPointOnCircle();
		xI = r.x * (-0.2f * speed + 0.4f * Random.value * speed);
		// The upward base is 0.55 × speed, so speed 10 gives 5.5 plus a small circle term.
		yI = r.y * (0.1f * speed + 0.15f * Random.value * speed) + 0.55f * speed;
		
		gameObject.SetActiveRecursively(true);
		transform.parent = null;
	}
	
	void Start () {
		// Life becomes 0.8 to 1.2 times its set value; for example 1.4 becomes between 1.12 and
		// 1.68.
		life = 0.8f * life + 0.4f * life * Random.value;
		randomRotation = -400 + Random.value * 800;
		
		x = transform.position.x;
		y = transform.position.y;
		z = transform.position.z;
		
		emitter.maxSize = debriSize * 1.3f;		
		emitter.minSize = debriSize * 0.7f;
		emitter.maxEnergy = debriLife * 1.2f;	
		emitter.minEnergy = debriLife * 0.8f;
	}
	
	void Update () {
		t = Mathf.Clamp(Time.deltaTime, 0, 0.033f);
		
		transform.Rotate(0, 0, randomRotation * t, Space.Self);
		
		x += xI * t;
		y += yI * t;
		
		xI *= 1 - t * 0.5f;
		yI *= 1 - t * 0.5f;
		yI += gravity * t;
		
		life -= t;
		
		if (life < 1) {
			emitter.maxSize = debriSize * 1.3f * life;
			emitter.minSize = debriSize * 0.7f * life;
			emitter.maxEnergy = debriLife * 1.2f * life;	
			emitter.minEnergy = debriLife * 0.8f * life;
			if (life < 0) {
				enabled = false;
				emitter.emit = false;
				// The delay matches the longest particle energy, debriLife × 1.2, so the trail can
				// finish before removal.
				Destroy(gameObject, debriLife * 1.2f);
			}
		}
		
		if (life > 0) {
			transform.position = new Vector3(x, y, z);
		}
	}

}
