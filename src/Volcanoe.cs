/*
 * Spawns two lava balls at start, one raised 1 to 2 units, then another one each time the counter
 * passes 0.66 seconds.
 */
using UnityEngine;

public class Volcanoe : MonoBehaviour {

	protected float counter;
	
	public LavaBall lavaBallPRefab;
	protected float t;
	public Vector3 offSet = Vector3.forward;
	
	void Start() {
		Instantiate(lavaBallPRefab, transform.position + offSet, Quaternion.identity);
		LavaBall l = Instantiate(lavaBallPRefab, transform.position + offSet, Quaternion.identity) as LavaBall;
		l.transform.position += Vector3.up * (1 + Random.value);
	}
	
	void Update() {
		t = Mathf.Clamp(Time.deltaTime, 0, 0.033f);
		counter += t;
		if (counter > 0.66f) {
			// A negative restart adds up to 0.5 seconds of random wait.
			counter = -Random.value * 0.5f;
			Instantiate(lavaBallPRefab, transform.position + offSet, Quaternion.identity);
		}
	}
}
