/*
 * Retargets the shared follow camera or updates fire control, whichever applies to this object.
 */
using UnityEngine;

public class SetCameraTarget : MonoBehaviour
{
	public SetCameraTarget()
	{
	}

	private void SetCamera()
	{
		// Leaving aircraft follow restores the zoom distance saved in
		// GameDataManager.lastcamerazoom.
		if(ManualCameraZoom.followingAircraft)
		{ManualCameraZoom.followingAircraft = false; ManualCameraZoom.distance = GameDataManager.lastcamerazoom;}

		UIFunctions uifunctions = GameObject.FindWithTag("UIFunctionsObject").GetComponent<UIFunctions>();

		// In free look mode 10, the camera is left unchanged; the distance from the active player
		// ship and the gun size go to FireControlUpdate, unless closer than 0.01.
		if(GameDataManager.freeLookMode == 10)
		{
			float dist = Vector3.Distance(gameObject.transform.position, GameDataManager.playershipsonlevel[GameDataManager.activePlayerSlot].transform.position);
			float gunsize = GameDataManager.shipdata_gunsize[GameDataManager.ActiveShip];
			if(dist > 0.01f)
			{uifunctions.FireControlUpdate(dist, gunsize);}
			return;
		}

        // POINT TO SHIP
        if (ManualCameraZoom.target == transform)
        {
            // If the camera already targets this object, the parent Vessel's ship selection runs
            // and bearing label 8 is hidden.
            transform.parent.GetComponent<Vessel>().CameraShipSelection();
            uifunctions.bearinglabels[8].SetActive(false);
        }
        // POINT TO BUOY
        else
        {ManualCameraZoom.target = transform;}

		uifunctions.SolutionUpdate();
	}
}
