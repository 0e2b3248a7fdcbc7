/*
 * Moves a particle by its own velocity with gravity and damping, fades it over its last second and
 * destroys it when its randomised lifetime ends. Explode sets the launch velocity. Below
 * waterHeight, vertical speed is pulled toward a gentle rise instead of falling.
 */
using UnityEngine;

public class FoamParticle : MonoBehaviour {
	
	protected float x;
	protected float y;
	protected float z;
	protected float xI;
	protected float yI;
	
	public float waterHeight = -0.5f;
	public float gravity = -5;
	private float counter;
	private float lifetime = 2;
	private Sprite sprite;
	
	private float rAngular;
	public bool rotates;
	
	void Start () {
		x = transform.position.x;
		y = transform.position.y;
		z = transform.position.z;
		lifetime *= 1 + Random.value * 0.5f;
		gravity *= 1 + Random.value * 0.3f;
		sprite = GetComponent<Sprite>();
		
		if (rotates) {
			rAngular = -200 + Random.value * 400;
			transform.localScale = Vector3.one * (0.5f + Random.value * 1.2f);
		}
	}
	
	public void Explode(float force) {
		Vector3 p = Random.onUnitSphere;
		p.z = 0;
		xI = p.x;
		// Upward speed grows with force and shrinks with sideways speed; for example p = (1, 0)
		// and force 1 give 0.1 + 0 + (0.5 to 1) × (1.5 − 1.5) = 0.1.
		yI = 0.1f + p.y * p.y + (0.5f + Random.value * 0.5f) * (force * 1.5f - Mathf.Abs(p.x * 1.5f));
	}
	
	void Update () {
		float t = Mathf.Clamp(Time.deltaTime, 0, 0.033f);
		x += xI * t;
		y += yI * t;
		
		if (y <= waterHeight) {
			yI = Mathf.Lerp(yI, 0.5f, t * 7);
		} else {
			yI += gravity * t;
		}
		
		xI *= 1 - t * 1;
		yI *= 1 - t * 0.5f;
		counter += t;
		
		// The remaining lifetime, from 1 down to 0, is used directly as alpha.
		if (lifetime - counter < 1) {
			sprite.SetColor(new Color(sprite.color.r, sprite.color.g, sprite.color.b, lifetime - counter));
		}
		
		if (rotates) {
			transform.Rotate(0, 0, rAngular * t);
		}
			
		transform.position = new Vector3(x, y, z);
		if (counter > lifetime) {
			Destroy(this.gameObject);	
		}
	}
}
