/*
 * On the first visit in a session, the object starts at y = -2.3 and rises to 0, and only then
 * activates the alien controller and both aliens. On later visits the static flag skips the rise.
 * The object is placed at 0 at once, the aliens are activated and blinked, and the component is
 * disabled so Update never runs.
 */
using UnityEngine;

using ExtensionMethods;

public class PurchaseController : MonoBehaviour {
	protected bool spaceIsDown;
	public AliensControl alienController;
	public Alien alien1;
	public Alien alien2;
	protected bool fadingToScene = true;
	private float y,z;

	public static bool hasAppeared;

	void Awake() {
		if(!TotalScore.hasSavedStats)
			TotalScore.Load();
	}

	void Start () {
		if(!hasAppeared) {
			y = -2.3f;
			z = transform.position.z;
			// x is forced to 0 and the existing z is kept for the rise.
			transform.position = new Vector3(0,y,z);

			hasAppeared = true;
		} else {
			y = 0;

			alienController.gameObject.SetActiveRecursively(true);
			alienController.BlinkAliens();
			alien1.gameObject.SetActiveRecursively(true);
			alien2.gameObject.SetActiveRecursively(true);


			z = transform.position.z;
			transform.position = new Vector3(0,y,z);

			enabled = false;
		}

	}
	
	// Update is called once per frame
	void Update () {
		var delta = Mathf.Clamp(Time.deltaTime, 0,0.033f);

		if(fadingToScene)
		{
			// The lerp alone would only approach 0, so the constant 0.1 per second climb makes y
			// actually cross the -0.001 threshold and end the rise.
			y = Mathf.Lerp(transform.position.y, 0f, delta*0.3f);
			y += delta*0.1f;
			if(y > -0.001f) {
				fadingToScene = false;
				y = 0;
				// The aliens are activated only when the rise ends, so they do not appear
				// mid-slide.
				alienController.gameObject.SetActiveRecursively(true);
				alien1.gameObject.SetActiveRecursively(true);
				alien2.gameObject.SetActiveRecursively(true);
			}

			transform.position = new Vector3(0,y,z);
		}

		if (Input.GetButtonDown("Fire1") || Input.GetKeyDown(KeyCode.Space)) { spaceIsDown = true; }
		if (Input.GetButtonUp("Fire1") || Input.GetKeyUp(KeyCode.Space)) { spaceIsDown = false; }
	}
}
