using UnityEngine;

// The HUD wind meter: points along the wind (degrees counter-clockwise from +x, as
// LevelLoadManager computes it) and takes the wind colour; hidden while not enabled.
public class Windmeter : MonoBehaviour
{
	public static float winddirection;
	public static Color windcolor;
	public static bool windmeterenabled;

	// Public so the game can refresh the meter after setting the wind.
	public void Start()
	{
		transform.localRotation = Quaternion.Euler(0, 0, winddirection);
		Renderer meter = GetComponent<Renderer>();
		if (meter != null)
		{
			meter.enabled = windmeterenabled;
			meter.material.color = windcolor;
		}
	}
}
