/*
 * Moves an object across the screen at (xI, yI) world units per second while spinning it rI
 * degrees per second. Start scatters it from its spawn point and picks a random spin. When it
 * drifts past x = -20 it is put back at its spawn point and Start runs again.
 */
using UnityEngine;

using ExtensionMethods;

public class RandomObjectPassing : MonoBehaviour {
	
	public float yI = -1;
	public float xI;
	public float rI;
	public float randomRotation;
	private Vector3 origin;
	private float startRotation;
	
	void Awake () {
		// Keeps the spin set in the editor, so each restart randomizes around it rather than
		// around the last random value.
		startRotation = rI;
	}
	
	void Start () {
		// The spin ends up between startRotation - randomRotation and startRotation +
		// randomRotation.
		rI = startRotation + Random.value*randomRotation*2-randomRotation;
		origin = transform.position;
		transform.position += Vector3.up * Random.value*5 + Vector3.right * Random.value * -3;		
	}
	
	void Update () {
		var delta = Mathf.Clamp(Time.deltaTime,0,0.033f);
		transform.Rotate(0,0,rI*delta,Space.Self);
		transform.Translate(xI*delta,yI*delta,0,Space.World);

		if(transform.position.x < -20) {
			// Restoring the position before calling Start keeps origin unchanged when Start reads
			// it again.
			transform.position = origin;
			Start();
		}
	}
}
