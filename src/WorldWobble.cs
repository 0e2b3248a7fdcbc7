/*
 * Rocks the object about its X axis with a sine wave. Globally, the X angle is set to its start
 * value plus amount*sin, repeating every 2π/speed seconds, about 12.6 s at speed 0.5. Locally, the
 * sine is used as a rotation rate in degrees per second and added each frame.
 */
using UnityEngine;
using System;

public class WorldWobble : MonoBehaviour {
	
	public float amount = 15;
	public float speed = 0.5f;
	public bool isLocal;
	private float xAxisStart;
	private float counter;

	void Start () {
		Math.SetupLookupTables();
		xAxisStart = transform.eulerAngles.x;
	}
	
	void Update () {
		var delta = Mathf.Clamp(Time.deltaTime,0,0.0334f);
		
		counter += delta;
		if(!isLocal)
			transform.eulerAngles = new Vector3(xAxisStart + Math.Sin(counter*speed) * amount,transform.eulerAngles.y,transform.eulerAngles.z);			
		else
			transform.Rotate(Math.Sin(counter*speed)*amount*delta,0,0,Space.Self);			
	}
}
