using UnityEngine;

public class HasHighFived : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
		if (TotalScore.successfullHighFives > 0) {
		}
		else {
			gameObject.SetActiveRecursively(false);
		}
	}
	
	// Update is called once per frame
	void Update () {

	}
}
