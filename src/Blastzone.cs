/*
 * Grows a projectile's blast collider while expand is set, then resets it and destroys the parent
 * projectile unless the blast belongs to an aircraft; Start picks the layer by navy.
 */
using UnityEngine;

public class Blastzone : MonoBehaviour {

		public SphereCollider collisionvolume;

		public bool superstructurehit;
		public bool bouyancyhit;
		public bool damagedealt;
		public bool expand;
		public Projectile parentprojectile;
		public bool isaircraft;
		
		public void Start()
		{
			expand = false;
			collisionvolume.radius = 0.01f;
			superstructurehit = false;
			bouyancyhit = false;
			damagedealt = false;
				if(parentprojectile.whichNavy == 0)
				{
					gameObject.layer = 10;
				}
				else {
					gameObject.layer = 12;
				}
		}
		
		
		private void Update ()
		{
			if (expand) {
				collisionvolume.radius += 0.7f * Time.deltaTime;
				
				// Stops past the larger of calibre/20 and 0.4; for example, calibre 16 gives 0.8,
				// reached about 1.1 seconds after starting from 0.01.
				if(collisionvolume.radius > parentprojectile.projectileCalibre / 20f && collisionvolume.radius > 0.4f)
				{
					collisionvolume.radius = 0.01f;
					expand = false;
					if(!isaircraft) parentprojectile.DestroyProjectile();
				}
				
				if(!GameDataManager.HUDActive){
					if(!isaircraft) parentprojectile.DestroyProjectile();
					return;
				}
			}
				
		}
}
