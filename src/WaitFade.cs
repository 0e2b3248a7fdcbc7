using UnityEngine;

public class WaitFade : MonoBehaviour {
	public string nextScene = "ShipScene";
	public float wait =  5f;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		wait -= Mathf.Clamp(Time.deltaTime,0f,0.033f);
		if(wait < -200){
			gameObject.active=false;
			Fader.nextScene = nextScene;
			Fader.FadeSolid();
		}
		if(wait < 0){
			if(Input.GetButtonDown("Fire1") || Input.GetKeyDown(KeyCode.Space)){
				Fader.nextScene = nextScene;
				Fader.FadeSolid();
			}
		}
	}
}
