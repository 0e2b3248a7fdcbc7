/*
 * An empty component whose Start and Update do nothing.
 */
using UnityEngine;

public class BloodGib : MonoBehaviour {
	
	void Start () {
	
	}
	
	void Update () {
	
	}
}
