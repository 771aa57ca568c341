/*
 * Moves the sky object onto the camera in LateUpdate, so it follows camera moves made during
 * Update.
 */
using UnityEngine;

public class SKYDOME : MonoBehaviour {
	public Transform CAMERA;

	void LateUpdate () 
	{
		transform.position=CAMERA.transform.position;
	
	}
};
