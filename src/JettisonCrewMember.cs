/*
 * Ejected crew member that starts one unit lower in z than the given position. It then flies with
 * gravity, heavy damping and constant spin.
 */
using UnityEngine;

public class JettisonCrewMember : MonoBehaviour
{
		
	private float xI;
	private float yI;
	
	private float x;
	private float y;
	private float z;
	
	public void Jettison( float xI, float yI, Vector3 pos )
	{
		transform.position = pos - Vector3.forward;
		
		x = transform.position.x;
		y = transform.position.y;
		z = transform.position.z;
		
		this.xI = xI;
		this.yI = yI;
		
	}
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
		float t = Mathf.Clamp( Time.deltaTime, 0f, 0.033f );
		
		yI -= 12f*t;
		// Damping of 5 per second soon balances the 12 of gravity, capping fall speed.
		yI *= 1.0f - t*5f;
		
		x += xI*t;
		xI *= 1.0f - t*5f;

		y += yI*t;

		transform.Rotate( 0f, 0f, 600f*t );
		
		transform.position = new Vector3( x, y, z );
	}
}
