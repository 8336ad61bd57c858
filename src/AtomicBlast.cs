/*
 * Spawns an expanding blast: it sets a 21-second global cooldown, saves the camera zoom, centres
 * the manual camera on itself, then grows its collider.
 */
using UnityEngine;

public class AtomicBlast : MonoBehaviour {

		public SphereCollider collisionvolume;
		
		private void Start()
	{
		collisionvolume.radius = 0f;
		GameDataManager.globalcooldown = 21f;
		GameDataManager.cooldownonce = true;
		GameDataManager.lastcamerazoom = ManualCameraZoom.distance;
		ManualCameraZoom.distance = 48f;
		ManualCameraZoom.y = 2f;
		ManualCameraZoom.target = base.transform;
		GameDataManager.freeLookMode = 0;
		
		
	}
		
		private void Update ()
		{
			
			collisionvolume.radius += 0.7f * Time.deltaTime;
				
				if(!GameDataManager.HUDActive){
					ObjectPoolManager.DestroyPooled(this.gameObject);
					return;
				}
				
				// The radius grows 0.7 per second from zero, so the 14 cap is reached after 20
				// seconds.
				if(collisionvolume.radius > 14f)
					collisionvolume.radius = 14f;
		}
}
