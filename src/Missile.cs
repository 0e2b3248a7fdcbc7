/*
 * Homing missile that each frame steers toward landerTransform, which must be set before Update
 * runs. It speeds toward speedMax while facing the lander and eases back to its base speed
 * otherwise. Kill bursts the death emitters, launches each debris piece, stops thrust particles
 * and destroys itself after a second.
 */
using UnityEngine;

public class Missile : MonoBehaviour
{
	
	public Transform landerTransform;
	
	public float angle;
	
	public float angleDiff;
	
	public float speed = 22;
	
	public float turnLerpSpeed = 3.0f;
	public float turnSpeedI;
	
	public float speedMax = 40.0f;
	protected float currentSpeed = 22.0f;
	
	public ParticleEmitter speedEmitter1;
	public ParticleEmitter speedEmitter2;
	
	public ParticleEmitter deathEmitter1;
	public ParticleEmitter deathEmitter2;
	public ParticleEmitter deathEmitter3;
	
	public Debri[] debri;

	// Use this for initialization
	void Start () {
		
		// Base speed becomes 0.9 to 1.1 times, e.g. 22 gives 19.8 to 24.2, and turn rate 1 to 3
		// times.
		speed *= 0.9f + 0.2f*Random.value;
		turnLerpSpeed *= 1.0f + 2.0f*Random.value;
		
	}
	
	public void RegisterLander( HurtleLander lander )
	{
		landerTransform = lander.transform;
	}
	
	public void Kill()
	{
		deathEmitter1.Emit( 30 );
		deathEmitter2.Emit( 30 );
		
		for( int i = 0, n = debri.Length; i < n; i++ )
		{
			debri[i].gameObject.SetActiveRecursively( true );
			debri[i].Explode();
		}
		
		speedEmitter1.emit = false;
		speedEmitter2.emit = false;
		
		enabled = false;
		
		Destroy( gameObject, 1.0f );
	}
	
	protected float t;
	
	// Update is called once per frame
	void Update () {
		
		t = Mathf.Clamp( Time.deltaTime, 0f, 0.033f );
		
		Vector3 diff = landerTransform.position - transform.position;
		// Subtracts 90 degrees so that local up, the direction Translate moves in, points at the
		// lander.
		angle = Math.GetAngle( diff ) * 180.0f/Mathf.PI - 90.0f;
		angleDiff = angle - transform.eulerAngles.z;
		
		// Treats within 50 degrees as facing; past 310 is the same small offset wrapped around
		// 360.
		if( Mathf.Abs( angleDiff ) < 50f ||
			Mathf.Abs( angleDiff ) > 310f )
		{
			currentSpeed = Mathf.Lerp( currentSpeed, speedMax, t*4.0f );
		}
		else
		{
			currentSpeed = Mathf.Lerp( currentSpeed, speed, t*1.0f );
		}
		
	
		float easedAngle = Mathf.LerpAngle( transform.eulerAngles.z, angle, t*turnLerpSpeed );
		
		float turnStep = easedAngle - transform.eulerAngles.z;
		// Accumulates the eased step into an angular velocity, so turns build up and overshoot
		// rather than snap.
		turnSpeedI += turnStep * t* 25;
		transform.eulerAngles = new Vector3( 0, 0, transform.eulerAngles.z + turnSpeedI*t );
		transform.Translate( Vector3.up * t*currentSpeed, Space.Self );
		
		// Decays the angular velocity by 3 per second so the turning settles.
		turnSpeedI *= 1.0f - t*3.0f;
	}
	
}
