/*
 * Turns the object each frame to match the main camera's facing while the HUD is active.
 */
using UnityEngine;

public class CameraFacingBillboard : MonoBehaviour
{

	public bool smoke;

	private void Update()
	{
		if(!GameDataManager.HUDActive)
			return;

		transform.LookAt(transform.position + Camera.main.transform.rotation * Vector3.back,
			Camera.main.transform.rotation * Vector3.up);
		
		if(smoke){
			// For smoke, pitches between 20 and 320 degrees snap to 320, because Slerp with t of 1
			// returns the target.
			if(transform.rotation.eulerAngles.x > 20f)
			if(transform.rotation.eulerAngles.x < 320f)
				transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.Euler(320f, transform.eulerAngles.y, transform.eulerAngles.z), 1f);
		}
	}
}
