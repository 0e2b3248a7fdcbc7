/*
 * Copies the follow renderer's main texture offset onto this renderer every LateUpdate.
 */
using UnityEngine;

public class FollowFollower : MonoBehaviour {
	
	public Renderer follow;

	void Start () {
	
	}
	
	void LateUpdate () {
		renderer.material.SetTextureOffset("_MainTex", follow.material.GetTextureOffset("_MainTex"));
	}
}
