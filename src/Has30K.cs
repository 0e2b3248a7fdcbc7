using UnityEngine;

public class Has30K : MonoBehaviour {

	// Use this for initialization
	void Start () {
		if (TotalScore.achievement30K > 0) {
		}
		else {
			gameObject.SetActiveRecursively(false);
		}
	}
	
	// Update is called once per frame
	void Update () {

	}
}
