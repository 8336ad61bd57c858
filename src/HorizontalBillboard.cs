/*
 * After each frame's updates, keeps only the object's yaw so it stays level, and pins its height
 * to billboardheight when that is positive.
 */
using UnityEngine;

public class HorizontalBillboard : MonoBehaviour
{
	public float billboardheight;
	
	void LateUpdate() 
	{
		transform.rotation = Quaternion.Euler(0, transform.eulerAngles.y, 0);
		Vector3 currentpos = transform.position;
			if(billboardheight > 0)
			transform.position = new Vector3(currentpos.x, billboardheight,currentpos.z);
	}
}
