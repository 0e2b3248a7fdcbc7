/*
 * Button that tracks the lander's position and wobbles. It calls lander.Jettison and hides itself
 * on Fire1 once its delay has run out, or on Space at any time.
 */
using UnityEngine;

public class JettisonButton : MonoBehaviour
{
	public HurtleLander lander;
	
	// Use this for initialization
	void Start () {
	}
	
	private void MakeActive()
	{
		
		delay = 2.0f;
		Debug.Log("Delayed");
	}
	
	protected float counter = -1;
	protected float delay = 0.5f;
	
	// Update is called once per frame
	void Update () {
	
		if( ( delay <= 0.0f && Input.GetButtonDown( "Fire1" ) ) ||
			Input.GetKeyDown( KeyCode.Space ) )
		{
			lander.Jettison();
			
			gameObject.SetActiveRecursively( false );
		}
		
		// Dividing by timeScale counts real seconds while the game runs slowed.
		delay -= Time.deltaTime / Time.timeScale;
		counter += Time.deltaTime / Time.timeScale;
		
		
		// Swings between -30 and 30 degrees, one full cycle per second.
		float angle = Mathf.PingPong( counter*120f, 60.0f ) - 30.0f;
		
		transform.eulerAngles = new Vector3( 0, 0, angle );
		
		
		transform.position = new Vector3( lander.transform.position.x, lander.transform.position.y, transform.position.z );
	
	}
}
