using UnityEngine;

// On a carrier: hides its airwing (the Vessel's airwing1/airwing2) while it burns or is wrecked,
// and shows again whichever wing was showing before.
public class LOD : MonoBehaviour
{
	bool hidden;
	bool wing1shown;
	bool wing2shown;

	// Resent by the pool when the vessel is reused, so a new spawn starts with its wing shown.
	void Start()
	{
		hidden = false;
	}

	public void HideAirwing()
	{
		Vessel vessel = GetComponent<Vessel>();
		if (!hidden)
		{
			wing1shown = vessel.airwing1 != null && vessel.airwing1.activeSelf;
			wing2shown = vessel.airwing2 != null && vessel.airwing2.activeSelf;
			hidden = true;
		}
		if (vessel.airwing1 != null)
		{
			vessel.airwing1.SetActive(false);
		}
		if (vessel.airwing2 != null)
		{
			vessel.airwing2.SetActive(false);
		}
	}

	public void ShowAirwing()
	{
		if (!hidden)
		{
			return;
		}
		Vessel vessel = GetComponent<Vessel>();
		hidden = false;
		if (vessel.airwing1 != null)
		{
			vessel.airwing1.SetActive(wing1shown);
		}
		if (vessel.airwing2 != null)
		{
			vessel.airwing2.SetActive(wing2shown);
		}
	}
}
