/*
 * Each frame, turns this object so its forward axis points at faceCamera.
 */
using UnityEngine;

public class FaceCamera : MonoBehaviour
{
    public Transform faceCamera;
    
	// Update is called once per frame
	void Update()
	{
		transform.LookAt(faceCamera);
	}
}
