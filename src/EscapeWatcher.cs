/*
 * Loads the scene named IntroScene whenever the Escape key is pressed.
 */
using UnityEngine;

public class EscapeWatcher : MonoBehaviour {
	
	void Start () {
	
	}
	
	void Update () {
		if (Input.GetKeyDown(KeyCode.Escape)) {
			Application.LoadLevel("IntroScene");
		}
	}
}
