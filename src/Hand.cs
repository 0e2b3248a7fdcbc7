/*
 * Animates a hand that bobs vertically and drifts sideways, and shows damage through texture swaps
 * and particle bursts. Start randomizes the sine phases, shifts the hand 0.15 units against
 * `direction`, and sets health and shake strength from `TotalScore.handCream`. Hurt lowers health
 * and picks a texture by what remains. Update advances the coupled phases into a bob and a lerped
 * x position that follows the shared static `encroachment`, and adds periodic blood squirts once
 * health is zero or below.
 */
using UnityEngine;

public class Hand : MonoBehaviour {

	public int direction = 1;
	float sin1 = 0;
	float sin2 = 0;
	float sin3 = 0;
	float sin1I = 0;
	float sin2I = 0;
	float counter = 0;
	
	public int health = 3;
	
	/// <summary>
	/// Shared by every Hand; each Start resets it to 0.
	/// </summary>
	public static float encroachment = 0;
	
	protected Vector3 pos;
	
	public Texture fineTexture;
	public Texture okayTexture;
	public Texture hurtTexture ;
	public Texture failTexture;
	public Texture nearDeathTexture;
	public Texture deathTexture;
	
	public ParticleEmitter bloodParticles;
	public ParticleEmitter squirtParticles;
	public ParticleEmitter fleshParticles;
	
	protected float bloodTime = 0;
	
	protected float shakeM = 1;
	
	// Use this for initialization
	void Start () {
		sin1 = Random.value * 2;
		sin1I = Random.value * 2;
		sin2 = Random.value * 2;
		sin2I = Random.value * 2;
		sin3 = Random.value * 2;
		encroachment = 0;
		
		pos = transform.position;
		
		transform.position = new Vector3 (pos.x - direction * 0.15f, pos.y, pos.z);
		
		// Example: handCream 2 gives health 4 and shakeM 0.88, so the hand shakes 12% slower.
		health = 2 + TotalScore.handCream;
		shakeM = 1.0f - TotalScore.handCream * 0.06f;
	}
	
	public void Hurt() {
		
		--health;
		
		// Below 2 hand cream there are four live textures; from 2 up there are five, adding
		// nearDeathTexture. Example: handCream 2 starts at health 4, and the first Hurt leaves 3,
		// which fails "> 3" and passes "> 2", giving hurtTexture.
		if (TotalScore.handCream < 2) {
		
			if (health > 3) {
				renderer.material.mainTexture = fineTexture;
				bloodParticles.transform.position = this.transform.position;
				bloodParticles.Emit(12);
			}
			else if (health > 2) {
				renderer.material.mainTexture = okayTexture;
				bloodParticles.transform.position = this.transform.position;
				bloodParticles.Emit(12);
			}
			else if (health > 1) {
				renderer.material.mainTexture = hurtTexture;	
				bloodParticles.transform.position = this.transform.position;
				bloodParticles.Emit(12);
			}
			else if (health > 0) {
				renderer.material.mainTexture = failTexture;
				bloodParticles.transform.position = this.transform.position;
				bloodParticles.Emit(12);
			}
			else {
				// Reached at zero or below, so each further Hurt repeats the 30 flesh and 90 blood
				// burst.
				fleshParticles.transform.position = this.transform.position;
				fleshParticles.Emit(30);
				bloodParticles.transform.position = this.transform.position;
				bloodParticles.Emit(90);
				
				renderer.material.mainTexture = deathTexture;
			}
		}
		else {
			if (health > 5) {
				renderer.material.mainTexture = fineTexture;
				bloodParticles.transform.position = this.transform.position;
				bloodParticles.Emit(12);
			}
			else if (health > 3) {
				renderer.material.mainTexture = okayTexture;
				bloodParticles.transform.position = this.transform.position;
				bloodParticles.Emit(12);
			}
			else if (health > 2) {
				renderer.material.mainTexture = hurtTexture;	
				bloodParticles.transform.position = this.transform.position;
				bloodParticles.Emit(12);
			}
			else if (health > 1) {
				renderer.material.mainTexture = failTexture;
				bloodParticles.transform.position = this.transform.position;
				bloodParticles.Emit(12);
			}
			else if (health > 0) {
				renderer.material.mainTexture = nearDeathTexture;
				bloodParticles.transform.position = this.transform.position;
				bloodParticles.Emit(22);
			}
			else {
				fleshParticles.transform.position = this.transform.position;
				fleshParticles.Emit(30);
				bloodParticles.transform.position = this.transform.position;
				bloodParticles.Emit(90);
				
				renderer.material.mainTexture = deathTexture;
			}
		}
	}
	
	// Update is called once per frame
	void Update () {
		
		// Capping the step at 0.033 s keeps a long frame stall from jumping the phases or the
		// lerp.
		float deltaTime = Mathf.Clamp(Time.deltaTime,0,0.033f);
		
		counter += deltaTime;
		// Ramps from 0 to 1 over the first second, easing the hand in from its Start offset.
		float cLerp = Mathf.Clamp(counter,0,1);
		
		if (health <= 0) { // add blood droplets
			
			bloodTime -= deltaTime;
			
			if (bloodTime < 0) {
				// The next squirt comes 0.1 to 1.3 s later; Random.Range's integer upper bound is
				// exclusive, so each squirt emits 2 or 3 particles.
				bloodTime = 0.1f + Random.value * 1.2f;
				
				squirtParticles.transform.position = transform.position + new Vector3(direction * - 0.12f, - 0.2f, 0.2f);
				squirtParticles.worldVelocity = new Vector3(direction * 0.6f, 1.2f, 0);
				squirtParticles.Emit(2 + Random.Range(0, 2));
			}
		}
		
		// Example: a spaceTime of 0.25 gives 1.5; a spaceTime of -0.5 or lower gives 0, which
		// stops sin1, sin2 and the x lerp.
		float speed = Mathf.Clamp(1 + HighFiveControl.spaceTime * 2, 0, 1.8f);
		
		sin1 += (5.3f + encroachment * 3 + Mathf.Sin(sin1I) * 3.66f) * deltaTime * speed * shakeM;
		sin2 += (3.9f + encroachment * 7 + Mathf.Sin(sin2I) * 1.96f) * deltaTime * speed * shakeM;
		// This phase ignores speed, so the slow drift continues even when speed is 0.
		sin3 += (1   + Mathf.Sin(sin1) * 0.8f) * deltaTime * shakeM;
		
		sin1I += (1.4f + Mathf.Sin(sin2) * 0.82f) * deltaTime * shakeM;
		sin2I += (0.57f) * deltaTime * shakeM;
		
		if (health <= 0) {
			// While dead, the slow phase gains roughly 2 extra radians per second.
			sin3 += (2.0f + Mathf.Sin(sin1) * 0.3f) * deltaTime;
		}
		
		float y = Mathf.Sin(sin1) * 0.0212f + Mathf.Sin (sin2) * 0.06f + Mathf.Sin(sin3) * 0.054f;
		
		if (health > 0) {
			// Speed multiplies the whole target x, including pos.x, and also the lerp rate.
			transform.position = new Vector3(Mathf.Lerp(transform.position.x, (pos.x + encroachment * direction + Mathf.Sin(sin3 * Mathf.Sin(sin1)) * (encroachment * 0.05f + 0.05f)) * speed, deltaTime * 8 * cLerp * speed), pos.y + y, pos.z);
		}
		else {
			// While dead, the sideways wobble is wider (0.15 base), speed is ignored, and the hand
			// sits 0.03 higher.
			transform.position = new Vector3(Mathf.Lerp(transform.position.x, (pos.x + encroachment * direction + Mathf.Sin(sin3 * Mathf.Sin(sin1)) * (encroachment * 0.03f + 0.15f)), deltaTime * 8 * cLerp), pos.y + y + 0.03f, pos.z);
		}
	}
}
