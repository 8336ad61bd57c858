/*
 * Keeps an ocean tile under the player. When the horizontal distance exceeds 16, it takes the
 * player's bearing relative to the ocean's yaw. It snaps that bearing to one of eight directions
 * and moves the ocean one offset step along its own axes.
 */
using UnityEngine;

public class OceanTiling : MonoBehaviour {

	public float x;
		
	public float z;
		
	public float distance;
	
	public float angletotarget;
	
	public int currentx;
	
	public int currentz;
	
	public bool moved;
		
	public Transform oceanposition;
	
	public Transform directionfinder;
	
	public Vector2 offset;
	
	// Use this for initialization
	void Start () {
		currentx = 0;
		currentz = 0;
		offset.x = 13.6364f;
		offset.y = 13.6364f;
	}
	
	
	// Update is called once per frame
	void Update () {
		x = 0.0f;
		z = 0.0f;
		
		
		
		Vector3 playerposition = gameObject.transform.position;
		
		// Giving both points the same height makes only the XZ separation count.
		distance = Vector3.Distance(new Vector3(playerposition.x, 1000, playerposition.z), new Vector3(oceanposition.position.x, 1000, oceanposition.position.z));

		
		if (distance > 16) {
		directionfinder.LookAt(gameObject.transform);
		
		
		
		angletotarget = directionfinder.eulerAngles.y;
		
		
		angletotarget = angletotarget - oceanposition.transform.eulerAngles.y;
		
		// Both yaws lie in 0–360, so their difference lies in −360 to 360, and one wrap brings it
		// back into 0–360.
		if (angletotarget < 0) {
			angletotarget += 360;
		}
				
		else if (angletotarget > 360) {
			angletotarget = angletotarget - 360;
		}
				
		// Each direction covers a 45-degree sector, and a boundary value goes to the earlier
		// branch. For example, 100 gives x=1, so the ocean moves 13.6364 along its right axis.
		if ((angletotarget >= 337.5f) || (angletotarget <= 22.5f)) {
			z = 1.0f;
		}
		
		else if ((angletotarget >= 157.5f) && (angletotarget <= 202.5f)) {
			z = -1.0f;
		}
		
		else if ((angletotarget >= 67.5f) && (angletotarget <= 112.5f)) {
			x = 1.0f;
		}
		
		else if ((angletotarget >= 247.5f) && (angletotarget <= 292.5f)) {
			x = -1.0f;
		}
		
		else if ((angletotarget >= 22.5f) && (angletotarget <= 67.5f)) {
			x = 1.0f;
			z = 1.0f;
		}
		
		else if ((angletotarget >= 112.5f) && (angletotarget <= 157.5f)) {
			x = 1.0f;
			z = -1.0f;
		}
		
		else if ((angletotarget >= 202.5f) && (angletotarget <= 247.5f)) {
			x = -1.0f;
			z = -1.0f;
		}
		
		else if ((angletotarget >= 292.5f) && (angletotarget <= 337.5f)) {
			x = -1.0f;
			z = 1.0f;
		}
		
		
		
		oceanposition.position = oceanposition.position + (oceanposition.forward * (offset.x * z));
		oceanposition.position = oceanposition.position + (oceanposition.right * (offset.y * x));
		}
	}
	
	
}
