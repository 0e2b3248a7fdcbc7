/*
 * Debris piece that stays hidden until Explode or ExplodeUpwards gives it a random launch
 * velocity, shows it and detaches it. Update then moves its own x and y with drag and gravity,
 * spins it and burns down a randomized life. Once life drops below 1, the emitter's size and
 * energy shrink with it, and below 0 the piece stops, ends emission and destroys itself later.
 */
using UnityEngine;

public class Debri : MonoBehaviour
{
	
	private void Awake()
	{ 
		// Hidden at load so the piece shows only when an Explode call activates it.
		gameObject.SetActiveRecursively( false );
	}
	
	protected float xI;
	protected float yI;
	
	protected float x;
	protected float y;
	protected float z;
	
	protected float randomRotation;
	
	
	public float debriSize = 0.5f;
	public float debriLife = 0.7f;
	
	public float life = 1.4f;
	
	public float speed = 10.0f;
	public float gravity = -3.0f;
	
	public ParticleEmitter emitter;
	
	public void Explode()
	{
		x = transform.position.x;
		y = transform.position.y;
		z = transform.position.z;
		
		Vector3 pt = Math.RandomPointOnCircle();
		
		// Scales the circle point by 0.9 to 1.1 times speed, e.g. 9 to 11 for speed 10.
		xI = (pt.x * (0.9f*speed + 0.2f*Random.value*speed ) );
		// Adding speed biases every launch upward.
		yI = (pt.y * (0.9f*speed + 0.2f*Random.value*speed ) ) + speed;
		
		
		gameObject.SetActiveRecursively( true );
		
		transform.parent = null;
	}
	
	public void ExplodeUpwards()
	{
		x = transform.position.x;
		y = transform.position.y;
		z = transform.position.z;
		
		Vector3 pt = Math.RandomPointOnCircle();
		
		xI = (pt.x * (0.9f*speed + 0.2f*Random.value*speed ) );
		// Vertical spread is cut to 30% and the base lift raised to 1.2 times speed, giving a
		// taller, narrower burst.
		yI = (pt.y * (0.9f*speed + 0.2f*Random.value*speed ) )*0.3f + speed*1.2f;
		
		gameObject.SetActiveRecursively( true );
		transform.parent = null;
	}
	
	// Use this for initialization
	void Start () {
		
		// Randomizes life to 0.8 to 1.2 times its value, e.g. 1.4 becomes 1.12 to 1.68.
		life = 0.8f * life + 0.4f * life * Random.value;
		
		randomRotation = -200.0f + Random.value*400.0f;
		
		x = transform.position.x;
		y = transform.position.y;
		z = transform.position.z;
		
		
		emitter.maxSize = debriSize*1.3f*1.0f;
		emitter.minSize = debriSize*0.7f*1.0f;
		
		emitter.maxEnergy = debriLife*1.2f*1.0f;
		emitter.minEnergy = debriLife*0.8f*1.0f;

	}
	
	protected float t;
	
	// Update is called once per frame
	void Update () {
		
		// The clamp keeps one long frame from throwing the piece far.
		t = Mathf.Clamp( Time.deltaTime, 0f, 0.033f );
		
		transform.Rotate( 0.0f, 0.0f, randomRotation* t, Space.Self );
		
		x += xI * t;
		y += yI * t;
		
		xI *= 1.0f - t*0.5f;
		yI *= 1.0f - t*0.5f;
		
		yI += gravity*t;
		
		life -= t;
		
		// Below 1, emitter values scale with life, e.g. 0.5 halves size and energy.
		if( life < 1f )
		{
			emitter.maxSize = debriSize*1.3f*life;
			emitter.minSize = debriSize*0.7f*life;
			
			emitter.maxEnergy = debriLife*1.2f*life;
			emitter.minEnergy = debriLife*0.8f*life;
			
			if( life < 0f )
			{
				enabled = false;
				emitter.emit = false;
				
				// Waits the longest particle energy so emitted particles can fade out.
				Destroy( gameObject, debriLife * 1.2f );
			}
			
		}
		
		if( life > 0f )
			transform.position = new Vector3( x, y, z );
		
	}
	
}
