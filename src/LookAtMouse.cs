using UnityEngine;

public class LookAtMouse : MonoBehaviour
{
	/// <summary>
	/// Normal of the plane through this object's position that the cursor ray is cast onto; (0,1,0)
	/// gives a horizontal plane at the object's height.
	/// </summary>
	public Vector3 plane;
  	/// <summary>
  	/// Used as the Slerp fraction per second; at 60 fps each frame covers 1.5/60 = 0.025 of the
  	/// remaining angle, so turning eases out.
  	/// </summary>
  	float speed = 1.5f;

	// Use this for initialization
	void Start() {
	}
	
	// Update is called once per frame
	void Update() {
  		// Rebuilt every frame so the plane follows the object as it moves.
  		Plane playerPlane = new Plane(plane, transform.position);
 
   		// Generate a ray from the cursor position
   		Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
   
   		// Determine the point where the cursor ray intersects the plane.
   		// This will be the point that the object must look towards to be looking at the mouse.
   		// Raycasting to a Plane object only gives us a distance, so we'll have to take the distance,
   		//   then find the point along that ray that meets that distance.  This will be the point
   		//   to look at.
   		float hitdist = 0.0f;
   		// If the ray is parallel to the plane, Raycast will return false.
   		if (playerPlane.Raycast(ray, out hitdist)) {
     		// Get the point along the ray that hits the calculated distance.
			Vector3 targetPoint = ray.GetPoint(hitdist);
			
			// Determine the target rotation.  This is the rotation if the transform looks at the target point.
	       	Quaternion targetRotation = Quaternion.LookRotation(targetPoint - transform.position);
			
       		// Smoothly rotate towards the target point.
       		transform.rotation = Quaternion.Slerp(transform.rotation, targetRotation, speed * Time.deltaTime);
   		}
	}
}
