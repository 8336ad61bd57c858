using UnityEngine;

// A wave clock: rocks its transform, pitching about x by sin(t * xspeed) * xlength and rolling
// about z by sin(t * yspeed) * ylength degrees, speeds in degrees per second.
public class Clock : MonoBehaviour
{
	public float xspeed;
	public float yspeed;
	public float xlength;
	public float ylength;

	float time;

	// Public so LevelLoadManager can restart the clock after changing its values.
	public void Start()
	{
		time = 0;
		Rock();
	}

	void Update()
	{
		time += Time.deltaTime;
		Rock();
	}

	void Rock()
	{
		float pitch = Mathf.Sin(time * xspeed * Mathf.Deg2Rad) * xlength;
		float roll = Mathf.Sin(time * yspeed * Mathf.Deg2Rad) * ylength;
		transform.localRotation = Quaternion.Euler(pitch, 0, roll);
	}
}
