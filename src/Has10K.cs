using UnityEngine;

public class Has10K : MonoBehaviour {

	// Use this for initialization
	void Start () {
		if (TotalScore.achievement10K > 0) {
		}
		else {
			gameObject.SetActiveRecursively(false);
		}
	}
	
	// Update is called once per frame
	void Update () {
	}
}
