using UnityEngine;

public class HasKitten : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
		if (TotalScore.achievementCaughtKittens > 0) {
		}
		else {
			gameObject.SetActiveRecursively(false);
		}
	}
	
	// Update is called once per frame
	void Update () {
	}
}
