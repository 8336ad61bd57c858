using UnityEngine;

// The main camera's orbit script: it circles the target at distance, with yaw x and pitch y in
// degrees. The game's code sets these statics; there is no mouse or touch input here.
public class ManualCameraZoom : MonoBehaviour
{
	public static Transform target;
	public static float distance;
	public static float x;
	public static float y;
	public static float sensitivity;
	public static bool followingAircraft;
	public static float minAircraftDistance;

	void Awake()
	{
		GameDataManager.manualcamerazoom = this;
	}

	// Public because the game calls it to place the camera at once on a new target.
	public void LateUpdate()
	{
		if (target == null)
		{
			return;
		}

		// An aircraft view is never closer than minAircraftDistance.
		if (followingAircraft && distance < minAircraftDistance)
		{
			distance = minAircraftDistance;
		}

		// x = 0, y = 14 looks north at the target from 14 degrees above the horizon, behind it.
		Quaternion rotation = Quaternion.Euler(y, x, 0);
		transform.rotation = rotation;
		transform.position = target.position + rotation * new Vector3(0, 0, -distance);
	}
}
