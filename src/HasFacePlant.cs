using UnityEngine;

public class HasFacePlant : MonoBehaviour {

	// Use this for initialization
	void Start () {

		if (TotalScore.achievementFacePlant > 0) {
		}
		else {
			gameObject.SetActiveRecursively(false);
		}
	}
	
	// Update is called once per frame
	void Update () {

	}
}
