/*
 * Builds two rings of lights and animates their colors, then moves to the ship scene on any Fire1
 * or Space press. Start spreads lightsCount lights evenly around a 2.4-unit ring under rotateRing.
 * It then scatters lightsRandomCount tiny sparkles at radii 5.4 to 9.4 and heights -2 to 2 under
 * rotateRing2, and loads stats if that has not been done yet. Update gives each light a rainbow
 * color that changes with time and with its place in the ring.
 */
using UnityEngine;

using ExtensionMethods;

public class UFOLights : MonoBehaviour {
	
	public int lightsCount = 24;
	public int lightsRandomCount = 24;
	public Transform lightObjectPrefab;
	public Transform lightObjectTinyPrefab;
	public Transform rotateRing;
	public Transform rotateRing2;
	private float counter;
	protected Sprite[] lights;
	protected Sprite[] sparkles;

	void Start () {
		// The lookup tables are set up before Math.Sin is used in Update.
		Math.SetupLookupTables();
		lights = new Sprite[lightsCount];
		sparkles = new Sprite[lightsRandomCount];

		for(var i=0; i < lightsCount; i++)
		{
			var l = GameObject.Instantiate(lightObjectPrefab) as Transform;
			var p = Math.Point3OnCircle(2*Mathf.PI*i/lightsCount, 2.4f);
			l.transform.parent = rotateRing;
			// The circle point's x and y become local x and z, so the ring lies flat around the
			// rotateRing.
			l.transform.localPosition = new Vector3(p.x,-0.05f,p.y);
			lights[i] = l.gameObject.GetComponent<Sprite>();
		}

		for(var i=0; i < lightsRandomCount; i++)
		{
			var l = GameObject.Instantiate(lightObjectTinyPrefab) as Transform;
			// Each sparkle's angle gets up to 0.5/lightsRandomCount radians of extra jitter on top
			// of its even spacing.
			var p = Math.Point3OnCircle((2*Mathf.PI*i + Random.value*0.5f)/lightsRandomCount, 5.4f + Random.value*4f);
			l.transform.parent = rotateRing2;
			l.transform.localPosition = new Vector3(p.x,Random.value*4-2,p.y);
			sparkles[i] = l.gameObject.GetComponent<Sprite>();
		}

		if(!TotalScore.hasLoadedStats)
			TotalScore.Load();
	}

	void Update () {
		counter += Time.deltaTime;

		for(var i=0; i < lightsCount; i++)
		{
			var l = lights[i];
			// The offset of i*8π/count puts four full color waves around the ring; the three
			// phases give the red, green and blue parts different timings.
			var c1 = 0.8f + Math.Sin(counter*10 + i * Mathf.PI*8 / lightsCount)*0.8f;
			var c2 = 0.8f + Math.Sin(counter*10+1.7f + i * Mathf.PI*8 / lightsCount)*0.8f;
			var c3 = 0.8f + Math.Sin(counter*10+4.23f + i * Mathf.PI*8 / lightsCount)*0.8f;
			l.SetColor(new Color(c1,c2,c3,1));
		}

		for(var i=0; i < lightsRandomCount; i++)
		{
			var l = sparkles[i];
			// Sparkles use counter*2 instead of counter*10, so their colors change five times more
			// slowly than the ring lights.
			var c1 = 0.8f + Math.Sin(counter*2 + i * Mathf.PI*8 / lightsRandomCount)*0.8f;
			var c2 = 0.8f + Math.Sin(counter*2+1.7f + i * Mathf.PI*8 / lightsRandomCount)*0.8f;
			var c3 = 0.8f + Math.Sin(counter*2+4.23f + i * Mathf.PI*8 / lightsRandomCount)*0.8f;
			l.SetColor(new Color(c1,c2,c3,1));
		}


		if (Input.GetButtonDown("Fire1") || Input.GetKeyDown(KeyCode.Space)) { 
			Fader.nextScene = "ShipScene";
			Fader.FadeSolid();			
		}
	}
}
