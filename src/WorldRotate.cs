/*
 * Spins the object about its local Y axis at 10 degrees per second, independent of frame rate.
 */
using UnityEngine;

using ExtensionMethods;

public class WorldRotate : MonoBehaviour {
	
	void Start () {
	}
	
	void Update () {
		transform.Rotate(0,10*Time.deltaTime,0,Space.Self);
	}
}
