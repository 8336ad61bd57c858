/*
 * Moves one fired projectile from spawn until it is removed. The projectile can be a shell, a
 * torpedo, an AA round, a depth charge or a blast that rides with an aircraft. Start resets the
 * per-shot flags and reads the wind, and for the player's shells it sets calibre, damage modifier
 * and armour piercing from the current action. Each frame, Update counts down a lifetime, applies
 * gravity, wind or torpedo drift, and treats y 1000 as the water surface, where it spawns pooled
 * splash or explosion effects and expands the Blastzone through CreateBlastEffect.
 * DestroyProjectile completes the turn action and returns the object to ObjectPoolManager.
 * explodeSprite, alreadyHit and waterHit decide which branch runs each frame, and static
 * GameDataManager and ManualCameraZoom fields carry shared game and camera state.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using System.Linq;

public class Projectile : MonoBehaviour
{

	/// <summary>
	/// CreateSplashEffect picks one of the three horizontal/vertical splash pairs below by calibre:
	/// under 8, from 8 to under 12, and 12 or more.
	/// </summary>
	public GameObject SplashHorizontals;
	public GameObject SplashVerticles;

	public GameObject SplashHorizontalm;
	public GameObject SplashVerticlem;

	public GameObject SplashHorizontall;
	public GameObject SplashVerticlel;

	/// <summary>
	/// These are the land impact prefabs, used in place of water splashes when landhit is set, with
	/// the same three calibre bands.
	/// </summary>
	public GameObject Landhitverticlel;
	public GameObject Landhitverticlem;
	public GameObject Landhitverticles;

	/// <summary>
	/// This plume pair is used when a splash is requested with calibre 0, which is the torpedo hit
	/// path.
	/// </summary>
	public GameObject PlumeHorizontal;
	public GameObject PlumeVerticle;

	/// <summary>
	/// Explosion needs at least three entries. Index 0 is used for calibre above 12, index 1 for
	/// above 7, and index 2 for the rest; a weaponType 4 round reaching the surface also uses index
	/// 0.
	/// </summary>
	public GameObject[] Explosion;
	public GameObject Puff;

	/// <summary>
	/// A weaponType 3 round turns into this torpedo prefab, just above the surface, when it reaches
	/// the water.
	/// </summary>
	public GameObject Torpedo;

	/// <summary>
	/// alreadyHit is 0 while in flight and is set to 1 on water contact. While it is 0, torpedo
	/// wake, wind, gravity and drift forces keep running.
	/// </summary>
	public int alreadyHit = 0;
	public bool waterHit = false;
	public float torpedoDrift = 0;
	/// <summary>
	/// A value from 1 to 9 makes the next Update play the hit effect once and then set the value to
	/// 10. At 10 or more, Update zeroes velocity and returns early every frame.
	/// </summary>
	public int explodeSprite = 0;
	public int weaponType; //0 = Torpedo, 1 = Shell, 2 = AA shell, 3 = AA ASW shell, 4 = AA munition!
	public int whichNavy;

	/// <summary>
	/// Start fills these from ship data for player-navy shells only; other projectiles keep the
	/// values already on the component.
	/// </summary>
	public float projectileCalibre;
	public float projectileDamageModifier;
	public float projectileArmorPiercing;
	public float projectileThroughDeck;

	/// <summary>
	/// This is recorded at the end of Start's setup, after the shell's forward nudge, and
	/// CreateBlastEffect measures the range travelled from it.
	/// </summary>
	public Vector3 startPosition;

	Vector3 currentPosition;
	float timer;
	/// <summary>
	/// This countdown spaces torpedo wake spawns 0.05 seconds apart.
	/// </summary>
	float waketimer;
	/// <summary>
	/// The lifetime in seconds is 13, or 60 for depth charges (weaponType below 0). After it runs
	/// out, Update calls DestroyProjectile.
	/// </summary>
	public float timerProjectile;
	public bool DoOnce;
	/// <summary>
	/// DoOnce2 limits the torpedo drift roll to the first Update after Start.
	/// </summary>
	public bool DoOnce2;
	public bool DoOnce3;

	/// <summary>
	/// A torpedo drift divisor of 6 becomes 24 when hasTDC is set, which cuts the maximum drift to
	/// a quarter.
	/// </summary>
	public bool hasTDC;
	public bool hasDetonators;

	public Aircraft aircraft;

	public GameObject torpedowake;

	public float xdestroy;
	public Rigidbody projectilebody;
	public float xrotation;

	public AudioClip dudhit;
	/// <summary>
	/// When landhit is set, CreateSplashEffect raycasts onto the ground and spawns land effects; a
	/// torpedo with landhit set is destroyed in Update.
	/// </summary>
	public bool landhit = false;

	public Renderer projectilerenderer;

	/// <summary>
	/// These latches flip once when a shell starts descending; the whistle then plays only once per
	/// shot.
	/// </summary>
	public bool shellfollow;
	public bool shellwhistle;
	public AudioClip whistle;
	public AudioSource projectileaudio;

	public float projectilepitch;
	public BoxCollider shellbox;
	public float windX;
	public float windY;

	public Blastzone blastzone;

	/// <summary>
	/// An aircraft projectile keeps its blastzone on the projectile's position each frame, and
	/// splash effects are skipped for it.
	/// </summary>
	public bool isaircraft = false;

	public bool cameraSet = false;

	// Use this for initialization
	void Start ()
	{
		cameraSet = false;

			// Named torpedo, bomber and bomb clones skip the blastzone start and renderer enable.
			// Both depth charge names start the blastzone but stay hidden.
			if (transform.name != "usn_torpedomodel(Clone)"
				 && transform.name != "ijn_torpedomodel(Clone)"
				 && transform.name != "usn_aircraft b29(Clone)"
				 && transform.name != "usn_a-bomb(Clone)" )
			{
					blastzone.Start ();
					projectilerenderer.enabled = true;

				   if (transform.name == "depthcharge1" || transform.name == "depthcharge2")
					{
						projectilerenderer.enabled = false;
					}
			}


		//Disable depth charges from external wind settings for now
		windX = GameDataManager.windX;
		windY = GameDataManager.windY;
			if (transform.name == "depthcharge1" || transform.name == "depthcharge2")
			{
				windX = 0;
				windY = 0;
			}


		// Volume is applied for weapon types 0, 1, 2 and 4, except depth charges. For type 2 with
		// followIJNAutoRotate, ManualCameraZoom.y is also set to 14.
		if (weaponType == 1 || weaponType == 2 || weaponType == 4 || weaponType ==0)
		{
			if (transform.name != "depthcharge1" && transform.name != "depthcharge2")
			{
				audio.volume = GameDataManager.currentvolume;

				if(weaponType == 2)
				{
					if(GameDataManager.followIJNAutoRotate)
					{ManualCameraZoom.y = 14;}
				}

			}
		}

		if(weaponType == 1) //If shell, boost Z offset to account for larger calibre guns
		{
			// The shell moves 0.35 units along its own z axis before startPosition is recorded, so
			// range is measured from the shifted point.
			transform.Translate(0, 0, 0.35f, Space.Self);
		}

		shellfollow = false;
		shellwhistle = false;
		landhit = false;

		if(GameDataManager.followIJN)
		{xrotation = ManualCameraZoom.y;}

		DoOnce = false;
		DoOnce2= false;
		DoOnce3 = false;
		startPosition = transform.position;

		int CurrentAction = GameDataManager.CurrentAction;

		alreadyHit = 0;
		explodeSprite = 0;
		waterHit = false;
		projectileThroughDeck = 0;
	
		// Only the player's own shells are configured from the active ship and
		// GameDataManager.CurrentAction.
		if (weaponType == 1 )
		{
			if(whichNavy == GameDataManager.playerNavy)
			{

			projectileCalibre = GameDataManager.shipdata_gunsize[GameDataManager.ActiveShip];

			// The modifier is a per-ammo factor times gunmultiplier divided by 3. With a
			// multiplier of 3, AP gives 2.0 with piercing 8 and HE gives -0.1 with piercing 0.5.
			// Any action outside 0 to 6 leaves the previous values in place.
			switch(CurrentAction)
			{
				case 0: //Normal
					projectileDamageModifier = 1.0f * GameDataManager.shipdata_gunmultiplier[GameDataManager.ActiveShip] / 3.0f;
					projectileArmorPiercing = 2.0f;
					break;
				case 1: //AP
					projectileDamageModifier = 2.0f * GameDataManager.shipdata_gunmultiplier[GameDataManager.ActiveShip] / 3.0f;
					projectileArmorPiercing = 8.0f;
					break;
				case 2: //HE
					projectileDamageModifier = 0.0f - 0.1f * GameDataManager.shipdata_gunmultiplier[GameDataManager.ActiveShip] / 3.0f;
					projectileArmorPiercing = 0.5f;
					break;
				case 3: //WP
					projectileDamageModifier = 0.5f * GameDataManager.shipdata_gunmultiplier[GameDataManager.ActiveShip] / 3.0f;
					projectileArmorPiercing = 18.0f;
					break;
				case 4: //HEAP
					projectileDamageModifier = 0.5f * GameDataManager.shipdata_gunmultiplier[GameDataManager.ActiveShip] / 3.0f;
					projectileArmorPiercing = 3.0f;
					break;
				case 5: //DFN
					projectileDamageModifier = 0.5f * GameDataManager.shipdata_gunmultiplier[GameDataManager.ActiveShip] / 3.0f;
					projectileArmorPiercing = 3.0f;
					break;
				case 6: //ILL
					projectileDamageModifier = 0.5f * GameDataManager.shipdata_gunmultiplier[GameDataManager.ActiveShip] / 3.0f;
					projectileArmorPiercing = 1.0f;
					break;
				
			}
		
			// Pitch falls by 0.05 per unit of calibre, so calibre 14 gives 1.3 - 0.7 = 0.6.
			projectilepitch = (0 - (0.05f * projectileCalibre)) + 1.3f ;
			}

		}

		timer = 0.4f;
		timerProjectile = 13;
		if(weaponType < 0)
		{timer = 0f; timerProjectile = 60f;}



	}
	
	// Update is called once per frame
	void Update ()
	{

		// When the lifetime reaches zero, DestroyProjectile runs and the rest of Update still
		// executes this frame.
		if(timerProjectile > 0)
		{timerProjectile -= Time.deltaTime;}
		else {DestroyProjectile();}

		if(isaircraft)
		{
			blastzone.transform.position = transform.position;
		}

		//Setup some stuff
		if(explodeSprite >= 10 || waterHit)
		{rigidbody.velocity = Vector3.zero; return;}


		// This code is reached only while no finished hit (explodeSprite below 10) and no water
		// contact has frozen the projectile.
		if(DoOnce2 == false)
		{

			if(weaponType == 0)
			{
				float torpedoDriftforce = 6;
				if(hasTDC ) {torpedoDriftforce = torpedoDriftforce * 4;}

				// Drift is a random value from 0 to 1, times 2, divided by the divisor. For
				// example, 0.6 without TDC gives 0.6 / 6 * 2 = 0.2. With no XP bonus, a 50% chance
				// of flipping left or right, and the final 0.75 factor, that becomes ±0.15.
				torpedoDrift = (UnityEngine.Random.value) / torpedoDriftforce * 2.0f;

				if(whichNavy == GameDataManager.playerNavy)
				{torpedoDrift = torpedoDrift - (torpedoDrift/10) * GameDataManager.playershipxpbonus;}

				if(UnityEngine.Random.value < 0.5f)
				{torpedoDrift = torpedoDrift * -1;}

				if(transform.name == "usn_aerial_torpedo(Clone)" || transform.name == "ijn_aerial_torpedo(Clone)")
				{torpedoDrift = torpedoDrift * 1.15f;}

				//Always apply Drift Modifier
				torpedoDrift = torpedoDrift * 0.75f;

				// In the listed zones, a surface torpedo whose drift magnitude is at least 0.12
				// shows the player the drift hint once. This happens only if the active ship's
				// equipmentlist[10] is not 1 and the torpedo belongs to the player navy.
				if(GameDataManager.zoneNumber == 1 || GameDataManager.zoneNumber == 2 || GameDataManager.zoneNumber == 46 || GameDataManager.zoneNumber == 47)
				{			
					if(transform.name == "usn_torpedo(Clone)" || transform.name == "ijn_torpedo(Clone)")
					{
						if(torpedoDrift >= 0.12f || torpedoDrift <= -0.12f )
						{
							if(GameDataManager.driftMessage == false && GameDataManager.playervesselsonlevel[GameDataManager.activePlayerSlot].equipmentlist[10] != 1)
							{if(whichNavy == GameDataManager.playerNavy)
							{GameDataManager.playermessage = "Torpedoes randomly drift left/right\nUse at close range and/or purchase TDC to reduce drift\nIncreasing ship experience rank also reduces drift";							GameDataManager.driftMessage = true;}
							}
						}
					}
				}
			}
			DoOnce2 = true;


		}

		if(weaponType == 0 && alreadyHit == 0)
		{
			// A wake object is pooled at the torpedo every 0.05 seconds until it hits something.
			if(waketimer < 0)
			{ObjectPoolManager.CreatePooled(torpedowake, transform.position, transform.rotation); waketimer = 0.05f;} else {waketimer -= Time.deltaTime;}
		}


		currentPosition = transform.position;

		//Points forward while following path, even after hitting target
		Quaternion rotation = transform.rotation;
			// Above the y 1000 surface, the body faces along its velocity so it follows its arc.
			if(currentPosition.y > 1000 && rigidbody.velocity != Vector3.zero) 
			{
				rotation.SetLookRotation (rigidbody.velocity);
				transform.rotation = rotation;
			}

		if(weaponType > 0)
		{
			// A requested hit on a non-aircraft projectile plays a calibre-sized explosion and the
			// blast once. The return skips surface checks and camera handling this frame.
			if(explodeSprite != 0 && explodeSprite < 10)
			{
				if(isaircraft == false)
				{CreateExplosionEffect(projectileCalibre); explodeSprite = 10; CreateBlastEffect(currentPosition);}
				return;
			}
			else if(alreadyHit == 0)
			{
				// Gravity is 12.5 units per second down, and wind is scaled by 25 (1/0.04). AA
				// types 2 and 4 get the wind force a second time.
				rigidbody.AddForce(windX/0.04f*Time.deltaTime, 0-12.5f*Time.deltaTime, windY/0.04f*Time.deltaTime);

				if(weaponType == 2 || weaponType == 4)
				{rigidbody.AddForce(windX/0.04f*Time.deltaTime, 0f, windY/0.04f*Time.deltaTime);}
			}

			// 999.98 acts as the water surface for weapon types above 0.
			if(currentPosition.y < 999.98f && waterHit == false)
			{	
				if(isaircraft)
				{CreateSplashEffect(projectileCalibre); waterHit = true; alreadyHit = 1; projectileThroughDeck = 0; CreateBlastEffect(currentPosition); return;}

                else if(weaponType < 3)
				{
					if(alreadyHit == 0)
					{CreateSplashEffect(projectileCalibre); waterHit = true; alreadyHit = 1; projectileThroughDeck = 0; CreateBlastEffect(currentPosition); return;}
				
				}
                else if (weaponType == 3)
				{

					// The torpedo is spawned at 1000.02 with the round's heading and pushed
					// forward. GameDataManager.currentProjectile is handed to it, and this object
					// goes back to the pool.
					GameObject shellTorpedo = ObjectPoolManager.CreatePooled(Torpedo, new Vector3(currentPosition.x, 1000.02f, currentPosition.z), Quaternion.Euler(0, rotation.eulerAngles.y, rotation.eulerAngles.z));
					TorpedoSplash(currentPosition);
					shellTorpedo.rigidbody.AddRelativeForce(Vector3.forward*50);
					rigidbody.velocity = Vector3.zero;
					ObjectPoolManager.DestroyPooled(gameObject);
					GameDataManager.currentProjectile = shellTorpedo;
					GameDataManager.currentProjectileType = 0;
				}
                else if (weaponType == 4)
				{
					// A weaponType 4 round explodes at the surface instead of splashing and then
					// ends through DestroyProjectile.
					ObjectPoolManager.CreatePooled(Explosion[0], new Vector3(currentPosition.x, 1000.04f, currentPosition.z), Quaternion.identity);
					DestroyProjectile();
				}

				// Repeated calls here only zero velocity and hide the renderer, because the
				// blastzone expands only once.
				if(weaponType > 0 && weaponType < 3 && alreadyHit < 2)
				{CreateBlastEffect(currentPosition); return;}
			}
		
		}
		else if (weaponType == 0)
		{
			if(alreadyHit == 0)
			{rigidbody.AddRelativeForce((torpedoDrift*12.5f)*Time.deltaTime, 0, 0);}	

			if(explodeSprite != 0 && explodeSprite < 10)
			{CreateSplashEffect(0); explodeSprite = 10; CreateBlastEffect(currentPosition);}

			if(landhit == true)
			{DestroyProjectile();}


		}
		else if(weaponType < 0) //Depth charge
		{
			// Depth charges use the calibre-sized explosion on a hit but never the blast effect
			// here.
			if(explodeSprite != 0 && explodeSprite < 10)
			{CreateExplosionEffect(projectileCalibre); explodeSprite = 10;}

		}


		// Without the HUD, the projectile is pooled away directly, so CompleteAction and the turn
		// change in DestroyProjectile do not run.
		if(GameDataManager.HUDActive == false)
		{
			rigidbody.velocity = Vector3.zero;
			ObjectPoolManager.DestroyPooled(gameObject);
			return;
		}


		//First person free look control
		if(weaponType == 1) //Separate things for shells
		{
			//Check for descent
			if(rigidbody.velocity.y < 0)
			{
				if(shellwhistle == false)
				{
					// The whistle pitch drops with calibre: calibre 16 gives 1 - 0.2 = 0.8.
					projectileaudio.pitch = 1- (projectileCalibre/80);
					projectileaudio.PlayOneShot(whistle);
				shellwhistle = true;
				}

				//Sets the follow player proejctile camera actions
				if(shellfollow == false)
				{shellfollow = true;}
			}

		}

		// Everything below only steers the follow camera.
		if(GameDataManager.followIJN == false)
		{return;}



		if(weaponType == 1 )
		{
			if(rigidbody.velocity.y > 0)
			{return;}

			if(shellfollow == false)
			{return;}
		}

		if(transform.name == "depthcharge1" || transform.name == "depthcharge2")
		{return;}

		if(isaircraft) //Follow camera following aircraft
		{return;}

		//Set player targetting to shell position, then Execute LateUpdate() to ensure positioning before firing damage calcs. 6/30/18

			if(transform.name == "usn_projectile(Clone)0" || transform.name == "ijn_projectile(Clone)0")
			{
				// Only projectiles with the trailing 0 in their name drive the camera this way. On
				// the first frame, the camera yaw snaps to the shell's heading when auto-rotate is
				// on.
				if(cameraSet == false)
				{
						if(GameDataManager.followIJNAutoRotate)
						{ManualCameraZoom.x = transform.rotation.eulerAngles.y;}
				if(GameDataManager.followIJN)
				{ManualCameraZoom.target = transform;}
			
				cameraSet = true;
				}

				// After impact the camera target is no longer reassigned from here.
				if(alreadyHit == 0)
				{ManualCameraZoom.target = transform;}

				GameDataManager.manualcamerazoom.LateUpdate();
				return;
			}

		if (weaponType == 1) {return;}


		// Non-shell projectiles, such as torpedoes, take the camera target every frame.
		if(GameDataManager.followIJN)
		{
			ManualCameraZoom.target = transform;
			GameDataManager.manualcamerazoom.LateUpdate();}

	}

		/// <summary>
		/// Aircraft projectiles only set the aircraft's timerLong to 2 and are not pooled here. For
		/// other projectiles, the turn action is completed when the type is not a shell, or when
		/// the name has the trailing 0 or the renamed enemy form; depthcharge2 never completes it.
		/// Enemy shells are renamed before pooling, and the renamed form matches that same name
		/// check.
		/// </summary>
		public void DestroyProjectile()
{
	rigidbody.velocity = Vector3.zero;

	if(isaircraft)
	{aircraft.timerLong = 2f;}
	else
	{
		if(weaponType != 1 || transform.name == "usn_projectile(Clone)0" || transform.name == "ijn_projectile(Clone)0" || transform.name == "ijn_projectile(Clone)")
		{if(transform.name != "depthcharge2")
			{CompleteAction();

				if(GameDataManager.ActionDone)
				{
					// Once the action is done, the player's turn ends only for projectiles of the
					// player's navy.
					if (whichNavy == GameDataManager.playerNavy)
					{GameDataManager.PlayersTurn = false;}
				}
			}
		}

		if(whichNavy != GameDataManager.playerNavy && weaponType == 1)
		{transform.name = "ijn_projectile(Clone)";}

		ObjectPoolManager.DestroyPooled(gameObject);
	}
	
}

/// <summary>
/// ActionDone is set only once. If the camera was following this non-aircraft projectile, aircraft
/// following is switched off.
/// </summary>
void CompleteAction()
{
		if(GameDataManager.ActionDone == false)
		{GameDataManager.ActionDone = true;
            if (ManualCameraZoom.target == this.transform && isaircraft == false)
            {ManualCameraZoom.followingAircraft = false;}
			}

}

/// <summary>
/// For example, calibre 14 picks index 0, calibre 8 picks index 1 and calibre 7 picks index 2.
/// Calibre 12 still picks index 1, while CreateSplashEffect uses the large splash for 12.
/// </summary>
public void CreateExplosionEffect(float calibre)
{
	if(calibre > 12)
	{
		ObjectPoolManager.CreatePooled(Explosion[0], currentPosition, Quaternion.identity);
	}
	else if(calibre > 7)
	{
		ObjectPoolManager.CreatePooled(Explosion[1], currentPosition, Quaternion.identity);
	}
	else
	{
		ObjectPoolManager.CreatePooled(Explosion[2], currentPosition, Quaternion.identity);
	}

	// smoke[0] on the aircraft is stopped when the aircraft's blast explodes.
	if(isaircraft && aircraft.smoke[0].isPlaying)
	{
		Debug.Log ("OFF");
		aircraft.smoke[0].Stop();
	}
}

public void CreateSplashEffect(float calibre)
{
	if(isaircraft)
	{return;}
	
	if(landhit == false)
	{
	if(transform.name == "depthcharge1" || transform.name == "depthcharge2")
	{
		// TorpedoSplash reads only the x and z of the location, so the y of 0 has no effect.
		TorpedoSplash(new Vector3(currentPosition.x, 0, currentPosition.z));
	}
	else{
		
	//Torpedo Hit
	if(calibre == 0)
	{
			// Horizontal effects sit at 1000.01, just over the surface, and vertical ones start
			// lower at 999.45.
			ObjectPoolManager.CreatePooled(PlumeHorizontal, new Vector3(currentPosition.x, 1000.01f,currentPosition.z),Quaternion.identity);
			ObjectPoolManager.CreatePooled(PlumeVerticle, new Vector3(currentPosition.x, 999.45f, currentPosition.z),Quaternion.Euler(0,315,0));

	}

	//<8 Hit
	else if(calibre < 8)
	{
			ObjectPoolManager.CreatePooled(SplashHorizontals, new Vector3(currentPosition.x, 1000.01f,currentPosition.z),Quaternion.identity);
			ObjectPoolManager.CreatePooled(SplashVerticles, new Vector3(currentPosition.x, 999.45f, currentPosition.z),Quaternion.Euler(0,315,0));
	}
	
	//8->12 Hit
	else if(calibre < 12)
	{
			ObjectPoolManager.CreatePooled(SplashHorizontalm, new Vector3(currentPosition.x, 1000.01f,currentPosition.z),Quaternion.identity);
			ObjectPoolManager.CreatePooled(SplashVerticlem, new Vector3(currentPosition.x, 999.45f, currentPosition.z),Quaternion.Euler(0,45,0));

	}
	
	//>12 Hit
	else
	{
			ObjectPoolManager.CreatePooled(SplashHorizontall, new Vector3(currentPosition.x, 1000.01f,currentPosition.z),Quaternion.identity);
		// The large vertical splash of a depth charge is raised to 1000.40.
		if(transform.name == "depthcharge1" || transform.name == "depthcharge2")
			{ObjectPoolManager.CreatePooled(SplashVerticlel, new Vector3(currentPosition.x, 1000.40f, currentPosition.z),Quaternion.Euler(0,45,0));}
		else
			{ObjectPoolManager.CreatePooled(SplashVerticlel, new Vector3(currentPosition.x, 999.45f, currentPosition.z),Quaternion.Euler(0,45,0));}
	}
	}
	}

	else //Land splash
	{
			Vector3 RaycastPosition = Vector3.zero;
			RaycastHit hit;
			// The mask ignores layer 13. The ray starts at y 1005 and reaches 20 units down, so
			// ground between 985 and 1005 is found.
			int layerMask = 1 << 13;
			layerMask = ~layerMask;
			if (Physics.Raycast( new Vector3 (transform.position.x, 1005, transform.position.z) , (-Vector3.up), out hit, 20f, layerMask))
			{
				RaycastPosition = hit.point;
				// On a hit, the projectile is moved to the ground point. On a miss,
				// RaycastPosition stays Vector3.zero and the effect spawns there.
				transform.position = RaycastPosition;
			}

			if(calibre < 8)
			{
				ObjectPoolManager.CreatePooled(Landhitverticles, RaycastPosition,Quaternion.identity);
			}
			else if(calibre < 12)
			{
				ObjectPoolManager.CreatePooled(Landhitverticlem, RaycastPosition,Quaternion.identity);
			}
			else
			{
				ObjectPoolManager.CreatePooled(Landhitverticlel, RaycastPosition,Quaternion.identity);
			}
	}
}

/// <summary>
/// A small horizontal splash is paired with a vertical effect: a plume for depth charges, a raised
/// splash for aircraft, and otherwise a splash at 999.75.
/// </summary>
void TorpedoSplash(Vector3 splashlocation)
{
	ObjectPoolManager.CreatePooled(SplashHorizontals, new Vector3(splashlocation.x, 1000.01f, splashlocation.z),Quaternion.identity);
		if(transform.name == "depthcharge1" || transform.name == "depthcharge2")
		{ObjectPoolManager.CreatePooled(PlumeVerticle, new Vector3(splashlocation.x, 999.45f, splashlocation.z),Quaternion.Euler(0,45,0));}
		else
		{
			if(isaircraft)
			{
					ObjectPoolManager.CreatePooled(SplashVerticles, new Vector3(splashlocation.x, 1000.3f, splashlocation.z),Quaternion.Euler(0,45,0));
			}
			else
			{
				ObjectPoolManager.CreatePooled(SplashVerticles, new Vector3(splashlocation.x, 999.75f, splashlocation.z),Quaternion.Euler(0,45,0));
			}
		}
}

/// <summary>
/// Every call stops motion and hides the renderer. Audio is also stopped, except for depth charges.
/// </summary>
public void CreateBlastEffect(Vector3 location)
{
		rigidbody.velocity = Vector3.zero;
		projectilerenderer.enabled = false;
	if(transform.name != "depthcharge1" && transform.name != "depthcharge2")
	{audio.Stop();}

		// The blastzone expands once per projectile. Only the first call records the shell's
		// incidence angle and the range travelled.
		if(blastzone.expand == false)
		{
			blastzone.expand = true;

            if (weaponType == 1)
            {GameDataManager.persistangleofincidence = transform.eulerAngles.x;}

            float distanceTraveled = Vector3.Distance(startPosition, transform.position);

			if(transform.name == "usn_projectile(Clone)0" || transform.name == "ijn_projectile(Clone)0")
			{
				if(weaponType == 1 && whichNavy != GameDataManager.playerNavy)
				{
					// The enemy shooter is found by tag. shotHistory at its shotsfired index keeps
					// its x, stores the range in y and the impact x in z, and lastShotSolution.z
					// receives the range.
					Vessel enemyvessellevel = (GameObject.FindWithTag(GameDataManager.enemyshootertag)).GetComponent<Vessel>();
					enemyvessellevel.shotHistory[enemyvessellevel.shotsfired] = new Vector3(enemyvessellevel.shotHistory[enemyvessellevel.shotsfired].x, distanceTraveled, transform.position.x);

					enemyvessellevel.lastShotXY.x = transform.position.x;
					enemyvessellevel.lastShotXY.y = transform.position.z;

					enemyvessellevel.lastShotSolution = new Vector3(enemyvessellevel.lastShotSolution.x, enemyvessellevel.lastShotSolution.y, distanceTraveled);
				}
				else if(weaponType == 1 && whichNavy == GameDataManager.playerNavy)
				{
					//Save to playervessel vars
					GameObject player = GameDataManager.playershipsonlevel[GameDataManager.activePlayerSlot];
					Vessel playerVessel = GameDataManager.playervesselsonlevel[GameDataManager.activePlayerSlot];
									
					// The player's log stores the impact offset from the active player ship in z
					// and w, with the range in y.
					float dX = transform.position.x - player.transform.position.x;
					float dY = transform.position.z - player.transform.position.z;

					playerVessel.shotHistory[playerVessel.shotsfired] = new Vector4(playerVessel.shotHistory[playerVessel.shotsfired].x, distanceTraveled, dX, dY);
				}
			}
		}

}

/// <summary>
/// Spawns a vertical plume at the last recorded position one second after the coroutine starts.
/// </summary>
private IEnumerator CreateTorpedoPlume(float waitTime)
{
	yield return new WaitForSeconds(1);

	ObjectPoolManager.CreatePooled(PlumeVerticle, new Vector3(currentPosition.x, 999.75f, currentPosition.z),Quaternion.Euler(0,45,0));
}

}
