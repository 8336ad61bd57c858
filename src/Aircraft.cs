/*
 * Flies one pooled aircraft through an attack on up to three target vessels. Start resets the
 * flight flags, timers and random offsets, then fills three parallel slot arrays: target position,
 * AAA strength and the vessel whose tracers fire back. FixedUpdate runs each physics step in a
 * fixed order: water impact, player-triggered release, flak near targets, AI release by distance,
 * steering forces from crashDown, and the two countdowns that freeze the aircraft and return it to
 * the pool. It shares static state in GameDataManager: the in-air counters, dropbomb, ActionDone,
 * PlayersTurn, currentProjectile, and the camera fields read by ManualCameraZoom.
 */
using System;
using System.Collections;
using UnityEngine;
using Random = UnityEngine.Random;

public class Aircraft : MonoBehaviour
{
	public GameObject Bomb;
	
	public GameObject HeavyBomb;
	
	public GameObject HydrogenBomb;
	
	public GameObject Torpedo;
	
	public GameObject SplashHorizontalm;
	
	public GameObject SplashVerticlem;
	
	public GameObject SplashVerticlem2;
	
	public GameObject SplashVerticlem3;
	
	/// <summary>
	/// Base chance of being shot down on each flak roll. Start overwrites it from the spawn
	/// altitude, so any inspector value is replaced.
	/// </summary>
	public float shotDownPercent = 0.001f;

	/// <summary>
	/// Set once ordnance is released or a kamikaze dive starts. It blocks any further release and
	/// starts the short despawn timer.
	/// </summary>
	public bool bombsAway;

	/// <summary>
	/// Set by flakCheck when a roll shoots the aircraft down, which switches it to the crash-force
	/// branch.
	/// </summary>
	public bool goingDown;

	public bool diving;

	/// <summary>
	/// Guards the one-time choice of a random crashDown vector. The release branch, the shot-down
	/// branch and KamikazeDive share this flag, so whichever sets it first fixes the vector.
	/// </summary>
	public bool doOnce;

	/// <summary>
	/// Makes the water-impact handling in FixedUpdate run only once.
	/// </summary>
	public bool doOnce2;
	
	/// <summary>
	/// Seconds left after release before the aircraft is frozen and pooled.
	/// </summary>
	public float timer;

	/// <summary>
	/// Sortie time limit. If it runs out with nothing released, the aircraft is pooled and the
	/// action ends.
	/// </summary>
	public float timerLong;

	public int whichNavy;

	public int actionToTake;

	private Vector3 currentPosition;

	/// <summary>
	/// Relative force direction applied each step. x pushes sideways and rolls the mesh, y pushes
	/// vertically.
	/// </summary>
	public Vector3 crashDown;

	public int count;

	private float distance;

	/// <summary>
	/// Random offsets to the AI release distances: this one is in ±1.5, the next in ±1.
	/// </summary>
	private float bombDropModifier;

	private float bombDropModifier2;

	private bool kamikaze;

	private Vector3 kamikazeDown;

	public float xdirection;

	public float ydirection;

	/// <summary>
	/// Number of slots in the three arrays below that the loops read.
	/// </summary>
	public int numberofenemies;

	public Vector3[] enemyLocations = new Vector3[3];

	public float[] enemyAAAStrength = new float[3];

	public Vessel[] vesseltracers = new Vessel[3];

	/// <summary>
	/// True while that slot's vessel is firing tracers at this aircraft. CalculateTotalflak sums
	/// only slots that are switched on.
	/// </summary>
	public bool[] flakswitch = new bool[3];

	public GameObject flakburst;

	public GameObject tinysplash;

	public GameObject thinsmoke;
	
	public GameObject thicksmoke;

	public GameObject firesmoke;

	private float smoketimer;

	private GameObject smoketype;

	public ParticleSystem[] smoke;

	/// <summary>
	/// Scales the summed AAA only when it is positive; zero or below leaves the sum unscaled.
	/// </summary>
	public float shotDownModifier;

	/// <summary>
	/// Makes the pool return and the in-air counter decrement happen at most once, even if both
	/// timers reach zero.
	/// </summary>
	public bool destroyed;

	/// <summary>
	/// Set when a torpedo clone comes within 4 of a target or a diving aircraft drops below 1002.7.
	/// It blocks player releases, applies the veer-off force and cuts timerLong to 12 without
	/// spawning ordnance.
	/// </summary>
	public bool forcedrop;

	public bool smokeon;

	public Renderer aircraftrender;

	public Renderer proprender;

	public float xrotation;

	public float flaktimer;

	/// <summary>
	/// True when slot 0 is an island. Flak misses then spawn air bursts instead of water splashes.
	/// </summary>
	private bool island;

	public BoxCollider aircraftcollider;

	public GameObject bombsight;

	public Projectile projectile;

	public bool hasOrdnance;

	public Renderer ordnanceRenderer;

	public float diveMod;

	public Transform meshHolder;

	public Vector3 startRotation;

	public Vector3 targetLocation;

	/// <summary>
	/// Roll rate applied to the mesh per unit of crashDown.x. It is halved for actionToTake 999 and
	/// scaled by a random 0–3 when shot down.
	/// </summary>
	private float rollmod;

	public bool isDiveBomber;

	public AudioSource diveSound;
	
	
	private void Start()
	{
		if (isDiveBomber)
		{
			diveSound.Stop();
		}
		
		foreach (ParticleSystem ps in smoke)
		{
			ps.Stop();
		}
		
		diving = false;
		diveMod = 40f;
		rollmod = 15f;
		
		if (actionToTake == 999)
		{
			rollmod = rollmod / 2f;
		}
		// A Slerp with t = 1 returns the second rotation, so the mesh holder simply takes
		// startRotation.
		meshHolder.localRotation = Quaternion.Slerp(transform.localRotation, Quaternion.Euler(startRotation), 1);
		
		crashDown = Vector3.zero;
		if (hasOrdnance)
		{
			ordnanceRenderer.enabled = true;
		}
		
		rigidbody.isKinematic = false;
		
		// These three bomber clones hide their bombsight object.
		if(name == "usn_aircraft bomb(Clone)" ||
		   name == "usn_aircraft2 bomb(Clone)" ||
		   name == "ijn_aircraft bomb(Clone)")
		{
			bombsight.SetActive(false);
		}
		
		rigidbody.velocity = Vector3.zero;
		// Every clone except the b29 clears its Projectile hit state. The water-impact splash only
		// spawns while alreadyHit is 0.
		if (name != "usn_aircraft b29(Clone)")
		{
			projectile.alreadyHit = 0;
			projectile.explodeSprite = 0;
			projectile.waterHit = false;
		}
		
		aircraftrender.enabled = true;
		proprender.enabled = true;
		audio.Play();
		if (actionToTake != 999)
		{
			projectile.enabled = false;
		}
		flaktimer = 0f;
		forcedrop = false;
		audio.volume = GameDataManager.currentvolume;
		xrotation = 25f;
		destroyed = false;
		
		// Clears all three slots so unused ones (fewer than three ships) hold a zero position and
		// zero AAA.
		Vector3 aLocation = new Vector3(0f, 0f, 0f);
		enemyLocations[0] = aLocation;
		enemyLocations[1] = aLocation;
		enemyLocations[2] = aLocation;
		
		enemyAAAStrength[0] = 0f;
		enemyAAAStrength[1] = 0f;
		enemyAAAStrength[2] = 0f;
		
		flakswitch[0] = false;
		flakswitch[1] = false;
		flakswitch[2] = false;
		
		island = false;
		
		// Aircraft of the player's navy target the enemy vessels. Slot 0 is read without a count
		// check, so at least one enemy vessel must exist.
		if (whichNavy == GameDataManager.playerNavy)
		{
			GameDataManager.playerinair++;
			
			if(name == "usn_aircraft bomb(Clone)" || 
			   name == "usn_aircraft2 bomb(Clone)" ||
			   name == "ijn_aircraft bomb(Clone)")
			{
				// Bomber clones start up to 0.4 higher at random.
				transform.position = new Vector3(transform.position.x, transform.position.y + Random.value * 0.4f, transform.position.z);
			}
			
			numberofenemies = GameDataManager.enemyNumberofShips;
			
			Vessel aVessel = GameDataManager.enemyvesselsonlevel[0];
			
			// A sinking or capsizing enemy keeps the zero position set above and adds no AAA.
			if (!aVessel.isSinking && !aVessel.isCapsizing)
			{
				enemyLocations[0] = aVessel.transform.position;
				aircraftcollider.isTrigger = false;
				// Against an island the collider is a trigger.
				if (GameDataManager.shipdata_island[aVessel.shipID])
				{
					// The aim point moves to the island's pivot point.
					enemyLocations[0] = aVessel.pivotpoint.position;
					island = true;
					aircraftcollider.isTrigger = true;
				}
				
				enemyAAAStrength[0] = aVessel.currentAAA;
			}
			else
			{
				enemyAAAStrength[0] = 0f;
			}
			
			vesseltracers[0] = GameDataManager.enemyvesselsonlevel[0];
			
			if (numberofenemies > 1)
			{
				aVessel = GameDataManager.enemyvesselsonlevel[1];
				if (!aVessel.isSinking && !aVessel.isCapsizing)
				{
					enemyLocations[1] = aVessel.transform.position;
					
					enemyAAAStrength[1] = aVessel.currentAAA;
				}
				else
				{
					enemyAAAStrength[1] = 0f;
				}
				
				vesseltracers[1] = GameDataManager.enemyvesselsonlevel[1];
			}
			
			if (numberofenemies > 2)
			{
				aVessel = GameDataManager.enemyvesselsonlevel[2];
				
				if (!aVessel.isSinking && !aVessel.isCapsizing)
				{
					enemyLocations[2] = aVessel.transform.position;
					
					enemyAAAStrength[2] = aVessel.currentAAA;
				}
				else
				{
					enemyAAAStrength[2] = 0f;
				}
				
				vesseltracers[2] = GameDataManager.enemyvesselsonlevel[2];
			}
			
			// With AI disabled and the first player vessel in another navy, slots are refilled
			// from the player vessels. This uses the same rules as enemy aircraft but without the
			// XP bonus, while numberofenemies stays at the enemy ship count.
			if(GameDataManager.aiDisabled && GameDataManager.playerNavy != GameDataManager.playervesselsonlevel[0].whichNavy)
			{
				aVessel = GameDataManager.playervesselsonlevel[0];
				enemyLocations[0] = aVessel.transform.position;
				
				if (!aVessel.isSinking && !aVessel.isCapsizing && !aVessel.submerged)
				{
					
					enemyAAAStrength[0] = aVessel.currentAAA;

					// A non-zero entry 19 or 31 raises that slot's AAA by 10%; for example, 10
					// becomes 11.
					if (aVessel.equipmentlist[19] != 0 ||
					    aVessel.equipmentlist[31] != 0)
					{
						enemyAAAStrength[0] *= 1.1f;
					}
				}
				else
				{
					enemyAAAStrength[0] = 0f;
				}
				
				vesseltracers[0] = GameDataManager.playervesselsonlevel[0];
				
				// An escort1 of -1 leaves slot 1 as cleared above.
				if (GameDataManager.escort1 != -1)
				{
					aVessel = GameDataManager.playervesselsonlevel[1];
					enemyLocations[1] = aVessel.transform.position;
					
					if (!aVessel.isSinking && !aVessel.isCapsizing && !aVessel.submerged)
					{
						
						enemyAAAStrength[1] = aVessel.currentAAA;

						if (aVessel.equipmentlist[19] != 0 ||
						    aVessel.equipmentlist[31] != 0)
						{
							enemyAAAStrength[1] *= 1.1f;
						}
					}
					else
					{
						enemyAAAStrength[1] = 0f;
					}
					
					vesseltracers[1] = GameDataManager.playervesselsonlevel[1];
				}
				
				if (GameDataManager.escort2 != -1)
				{
					aVessel = GameDataManager.playervesselsonlevel[2];
					enemyLocations[2] = aVessel.transform.position;
					
					if (!aVessel.isSinking && !aVessel.isCapsizing && !aVessel.submerged)
					{
						
						enemyAAAStrength[2] = aVessel.currentAAA;

						if (aVessel.equipmentlist[19] != 0 ||
						    aVessel.equipmentlist[31] != 0)
						{
							enemyAAAStrength[2] *= 1.1f;
						}
					}
					else
					{
						enemyAAAStrength[2] = 0f;
					}
					
					vesseltracers[2] = GameDataManager.playervesselsonlevel[2];
				}
			}
		}
		else
		{
			// Enemy aircraft target the player's vessels. Each vessel's position is taken even
			// when it is sinking, capsizing or submerged, but its AAA is then 0.
			GameDataManager.enemyinair++;
			
			numberofenemies = GameDataManager.playerNumberofShips;
			
			Vessel aVessel = GameDataManager.playervesselsonlevel[0];
			
			enemyLocations[0] = aVessel.transform.position;

			if (!aVessel.isSinking && !aVessel.isCapsizing && !aVessel.submerged)
			{
				
				// Only slot 0 gets the XP bonus of 10% per point: AAA 20 with bonus 2 gives 20 + 2
				// × 2 = 24, and ×1.1 with the equipment gives 26.4.
				enemyAAAStrength[0] = aVessel.currentAAA +
				                      (aVessel.currentAAA / 10f * GameDataManager.playershipxpbonus);

				if (aVessel.equipmentlist[19] != 0 ||
				    aVessel.equipmentlist[31] != 0)
				{
					enemyAAAStrength[0] *= 1.1f;
				}
			}
			else
			{
				enemyAAAStrength[0] = 0f;
			}
			
			vesseltracers[0] = GameDataManager.playervesselsonlevel[0];
			
			if (GameDataManager.escort1 != -1)
			{
				aVessel = GameDataManager.playervesselsonlevel[1];
				enemyLocations[1] = aVessel.transform.position;
				
				if (!aVessel.isSinking && !aVessel.isCapsizing && !aVessel.submerged)
				{
					
					enemyAAAStrength[1] = aVessel.currentAAA;

					if (aVessel.equipmentlist[19] != 0 ||
					    aVessel.equipmentlist[31] != 0)
					{
						enemyAAAStrength[1] *= 1.1f;
					}
				}
				else
				{
					enemyAAAStrength[1] = 0f;
				}
				
				vesseltracers[1] = GameDataManager.playervesselsonlevel[1];
			}
			
			if (GameDataManager.escort2 != -1)
			{
				aVessel = GameDataManager.playervesselsonlevel[2];
				enemyLocations[2] = aVessel.transform.position;
				
				if (!aVessel.isSinking && !aVessel.isCapsizing && !aVessel.submerged)
				{
					
					enemyAAAStrength[2] = aVessel.currentAAA;

					if (aVessel.equipmentlist[19] != 0 ||
					    aVessel.equipmentlist[31] != 0)
					{
						enemyAAAStrength[2] *= 1.1f;
					}
				}
				else
				{
					enemyAAAStrength[2] = 0f;
				}
				
				vesseltracers[2] = GameDataManager.playervesselsonlevel[2];
			}
		}
		
		xdirection = 0f;
		ydirection = 0f;
		
		count = 0;
		
		doOnce = false;
		
		doOnce2 = false;
		
		goingDown = false;
		
		bombsAway = false;
		
		// The post-release timer is 8 s. The sortie limit is 35 s, 100000 when game option 1 is
		// set, and 15 for enemy aircraft, which overrides the option.
		timer = 8f;
		
		timerLong = 35f;
		
		if (GameDataManager.CurrentGameOptions[1] != 0)
		{
			timerLong = 100000f;
		}
		
		if (whichNavy != GameDataManager.playerNavy)
		{
			timerLong = 15f;
		}
		
		bombDropModifier = Random.value * 1.5f;
		
		if (Random.value < 0.5f)
		{
			bombDropModifier = bombDropModifier * -1f;
		}
		
		bombDropModifier2 = Random.value * 1f;
		
		if (Random.value < 0.5f)
		{
			bombDropModifier2 = bombDropModifier2 * -1f;
		}
		
		// Aircraft spawned below 1000.5 get a fivefold higher base chance of being shot down.
		if (transform.position.y < 1000.5f)
		{
			shotDownPercent = 0.005f;
		}
		else
		{
			shotDownPercent = 0.001f;
		}
		
		if (whichNavy == GameDataManager.playerNavy)
		{
			// The XP bonus lowers the chance by 10% per point: 0.005 with bonus 2 becomes 0.004.
			shotDownPercent -= (shotDownPercent / 10f * GameDataManager.playershipxpbonus);
		}
	
		if (whichNavy == GameDataManager.playerNavy)
		{
			// Player aircraft start 15 units back along their forward axis, or 30 when
			// CurrentAction is 14.
			transform.position = transform.position + transform.forward * -15f;
			if (GameDataManager.CurrentAction == 14)
			{
				transform.position = transform.position + transform.forward * -15f;
			}
		}
		
		// Calls the camera's LateUpdate directly so it picks up the new aircraft at once.
		GameDataManager.manualcamerazoom.LateUpdate();
	}
	
	private void FixedUpdate()
	{
		// When the HUD is off, the aircraft is frozen, unfollowed, pooled and its flak stopped.
		// The in-air counters are not decremented on this path.
		if (!GameDataManager.HUDActive)
		{
			FreezeAircraft();
			ManualCameraZoom.followingAircraft = false;
			ObjectPoolManager.DestroyPooled(gameObject);
			Disableflak();
			return;
		}
		
		// After a dive bomber's doOnce is set, the engine volume climbs back at 0.3 per second,
		// capped at the game volume, while the dive sound fades.
		if (audio.volume < GameDataManager.currentvolume && isDiveBomber && doOnce)
		{
			audio.volume += 0.3f * Time.deltaTime;
			if (audio.volume >= GameDataManager.currentvolume)
			{
				audio.volume = GameDataManager.currentvolume;
			}
		
			diveSound.volume -= 0.3f * Time.deltaTime;
		}
		
		if (goingDown || bombsAway)
		{
			if (GameDataManager.followIJN || goingDown)
			{
				// With a single aircraft left in the air, the minimum camera distance grows by
				// half of lastZoom per second, capped at lastZoom. A lastZoom of 20 reaches the
				// cap in 2 s.
				if (GameDataManager.playerinair + GameDataManager.enemyinair == 1)
				{
					float lastZoom = GameDataManager.lastcamerazoom;
					
					ManualCameraZoom.minAircraftDistance += lastZoom * 0.5f * Time.deltaTime;
					
					if (ManualCameraZoom.minAircraftDistance > lastZoom)
					{
						ManualCameraZoom.minAircraftDistance = lastZoom;
					}
				}
			}
		}
		
		flaktimer += Time.deltaTime;
		currentPosition = transform.position;
		Quaternion currentRotation = transform.rotation;
		
		// The aircraft faces along its velocity; this is skipped at zero velocity, which has no
		// direction.
		if (rigidbody.velocity != Vector3.zero)
		{
			currentRotation.SetLookRotation(rigidbody.velocity);
		}

		// This feedback overwrites crashDown.y. Climbing faster than 0.3 gives -0.05, falling
		// faster than 1.1 gives +0.05, and speeds between keep the last value, so a -1.2 dive
		// flips to +0.05 once it falls faster than 1.1.
		if (rigidbody.velocity.y > 0.3f)
		{
			crashDown.y = -0.05f;
		} else if (rigidbody.velocity.y < -1.1f)
		{
			crashDown.y = 0.05f;
		}

		if (crashDown.x != 0f)
		{
			// The mesh rolls -x × rollmod degrees per second; x = 0.3 with rollmod 15 gives 4.5
			// degrees per second.
			meshHolder.transform.Rotate(Vector3.right * -crashDown.x * Time.deltaTime * rollmod, Space.Self);
		}
		transform.rotation = currentRotation;
		
		// On reaching the water, the splash only spawns if the projectile had not already hit. It
		// then marks the projectile hit, and KillAircraft sets both timers to 1 so a timer branch
		// below pools it about a second later.
		if (currentPosition.y < 999.98f && !doOnce2)
		{
			if (projectile.alreadyHit == 0)
			{
				ObjectPoolManager.CreatePooled(SplashVerticlem,
					new Vector3(currentPosition.x, 999.45f, currentPosition.z),
					Quaternion.Euler(0f, 45f, 0f));
				
				StartCoroutine(CreateVertSplash(0.1f, 1f));
				StartCoroutine(CreateVertSplash(0.2f, 2f));
				
				projectile.alreadyHit = 2;
				projectile.waterHit = true;
				
				if (smoke[0].isPlaying)
				{
					smoke[0].Stop();
				}
			}
			
			// An actionToTake of 7 reverts to 6 here and at both despawn points.
			if (actionToTake == 7)
			{
				actionToTake = 6;
			}
			
			doOnce2 = true;
			KillAircraft();
		}

		int currentAction = GameDataManager.CurrentAction;
		// Player releases happen only once, only for player-navy aircraft and never after
		// forcedrop. The dropbomb flag together with actionToTake or CurrentAction picks the
		// weapon.
		if (!bombsAway && whichNavy == GameDataManager.playerNavy && !forcedrop)
		{
			if (GameDataManager.dropbomb && actionToTake == 999)
			{
				GameObject aBomb = ObjectPoolManager.CreatePooled(HydrogenBomb,
					new Vector3(
						currentPosition.x,
						currentPosition.y,
						currentPosition.z),
					currentRotation);
				
				// The 75-unit push is along the ordnance's own forward axis, which copies the
				// velocity-facing rotation.
				aBomb.rigidbody.AddRelativeForce(Vector3.forward * 75f);
				
				bombsAway = true;
				
				if (hasOrdnance)
				{
					ordnanceRenderer.enabled = false;
				}
				
				GameDataManager.currentProjectile = aBomb;
				GameDataManager.currentProjectileType = 0;
			}
			if (GameDataManager.dropbomb && currentAction == 12 && !goingDown)
			{
				GameObject aTorpedo = ObjectPoolManager.CreatePooled(Torpedo,
					currentPosition,
					currentRotation);
				
				aTorpedo.rigidbody.AddRelativeForce(Vector3.forward * 75f);
				
				bombsAway = true;
				
				if (hasOrdnance)
				{
					ordnanceRenderer.enabled = false;
				}
				
				GameDataManager.currentProjectile = aTorpedo;
				GameDataManager.currentProjectileType = 0;
			} else if (GameDataManager.dropbomb && currentAction == 13 && !goingDown)
			{
				// The first dropbomb under action 13 only starts the dive and clears the flag, so
				// the same input cannot also release. A later dropbomb releases the bomb.
				if (!diving)
				{
					DiveBomber();
					GameDataManager.dropbomb = false;
					diving = true;
					
				} else
				{
					// Active ship IDs 3 and 9 get the light Bomb, all others the HeavyBomb. An
					// actionToTake of 1 raises calibre and damage (7/2 versus 5/1.34, or 12/4
					// versus 9/3), and actionToTake is reset to 0 afterwards.
					if (GameDataManager.playervesselsonlevel[GameDataManager.activePlayerSlot].shipID == 3 ||
					    GameDataManager.playervesselsonlevel[GameDataManager.activePlayerSlot].shipID == 9)
					{
						
						GameObject aBomb = ObjectPoolManager.CreatePooled(Bomb,
							currentPosition,
							currentRotation);

						Projectile bombProjectile = aBomb.GetComponent<Projectile>();

						aBomb.rigidbody.AddRelativeForce(Vector3.forward * 75f);

						bombsAway = true;

						if (hasOrdnance)
						{
							ordnanceRenderer.enabled = false;
						}
						
						if (actionToTake == 1)
						{
							bombProjectile.projectileCalibre = 7f;
							bombProjectile.projectileDamageModifier = 2f;
							actionToTake = 0;
						}
						else
						{
							bombProjectile.projectileCalibre = 5f;
							bombProjectile.projectileDamageModifier = 1.34f;
							actionToTake = 0;
						}

						GameDataManager.currentProjectile = aBomb;
						GameDataManager.currentProjectileType = 0;
					}
					else
					{
						GameObject aBomb = ObjectPoolManager.CreatePooled(HeavyBomb,
							currentPosition,
							currentRotation);

						Projectile bombProjectile = aBomb.GetComponent<Projectile>();

						aBomb.rigidbody.AddRelativeForce(Vector3.forward * 75f);

						bombsAway = true;

						if (hasOrdnance)
						{
							ordnanceRenderer.enabled = false;
						}
						
						if (actionToTake == 1)
						{
							bombProjectile.projectileCalibre = 12f;
							bombProjectile.projectileDamageModifier = 4f;
							actionToTake = 0;
						}
						else
						{
							bombProjectile.projectileCalibre = 9f;
							bombProjectile.projectileDamageModifier = 3f;
							actionToTake = 0;
						}

						GameDataManager.currentProjectile = aBomb;
						GameDataManager.currentProjectileType = 0;
					}
					

				}
			} else if (GameDataManager.dropbomb && currentAction == 21 && !goingDown)
			{
				KamikazeDive();
				bombsAway = true;
			}
			else if (GameDataManager.dropbomb && currentAction == 22 && !goingDown)
			{
				KamikazeDive();
				bombsAway = true;
			}
		}

		// Flak runs only above 1000 and never for actionToTake 999. flaktimer is shared, so after
		// one in-range slot rolls, the others wait for the next interval. At a distance of exactly
		// 15, neither branch runs.
		if (currentPosition.y > 1000f && actionToTake != 999)
		{
			for (int index = 0; index < numberofenemies; index++)
			{
				distance = Vector3.Distance(currentPosition, enemyLocations[index]);
				
				if (distance < 15f)
				{
					if (!flakswitch[index])
					{
						flakswitch[index] = true;
						EnableAAA(vesseltracers[index], enemyAAAStrength[index]);
					}
					
					if (flaktimer > 0.015f)
					{
						flakCheck(distance);
						flaktimer = 0f;
					}
					
					if (distance < 4f && !goingDown && !forcedrop)
					{
						// Torpedo clones that get within 4 veer off without releasing and get a 12
						// s limit.
						if (name == "usn_aircraft torpedo(Clone)" == true ||
						    name == "usn_aircraft2 torpedo(Clone)" == true ||
						    name == "ijn_aircraft torpedo(Clone)" == true)
						{
							forcedrop = true;
							timerLong = 12f;
						}
					}
				}
				else if (distance > 15f && flakswitch[index])
				{
					DisableAAA(vesseltracers[index]);
					flakswitch[index] = false;
				}
			}
		}
		
		// Enemy aircraft release by distance to targetLocation. For example, with bombDropModifier
		// -1.5, an action 6 or 7 dive starts inside 10.1, and an action 5 torpedo drops inside 7 -
		// 3 = 4.
		if (whichNavy != GameDataManager.playerNavy)
		{
			distance = Vector3.Distance(currentPosition, targetLocation);
			if (!bombsAway && actionToTake < 98)
			{
				if (actionToTake == 6 || actionToTake == 7)
				{
					if (distance < 11.6f + bombDropModifier && !goingDown && !diving)
					{
						diving = true;
						
						DiveBomber();
					}
				}
				if (distance < 4.6f + bombDropModifier2 && actionToTake == 6 && !goingDown)
				{
					GameObject aBomb = ObjectPoolManager.CreatePooled(Bomb,
						currentPosition,
						currentRotation);

					Projectile bombProjectile = aBomb.GetComponent<Projectile>();
					bombProjectile.projectileArmorPiercing = 2f;
					bombProjectile.projectileCalibre = 7f;
					bombProjectile.projectileDamageModifier = 2f;
					
					aBomb.rigidbody.AddRelativeForce(Vector3.forward * 75f);
					
					bombsAway = true;
					
					if (hasOrdnance)
					{
						ordnanceRenderer.enabled = false;
					}
				}
				if (distance < 4.6f + bombDropModifier2 && actionToTake == 7 && !goingDown)
				{
					GameObject aBomb = ObjectPoolManager.CreatePooled(HeavyBomb,
						currentPosition,
						currentRotation);

					Projectile bombProjectile = aBomb.GetComponent<Projectile>();
					bombProjectile.projectileArmorPiercing = 1f;
					bombProjectile.projectileCalibre = 10.5f;
					bombProjectile.projectileDamageModifier = 3f;
					
					aBomb.rigidbody.AddRelativeForce(Vector3.forward * 75f);
					
					bombsAway = true;
					
					if (hasOrdnance)
					{
						ordnanceRenderer.enabled = false;
					}
				}
				if (distance < 7f + bombDropModifier * 2f && actionToTake == 5 && !goingDown)
				{
					GameObject aTorpedo = ObjectPoolManager.CreatePooled(Torpedo,
						currentPosition,
						currentRotation);
					
						
					aTorpedo.rigidbody.AddRelativeForce(Vector3.forward * 75f);
					
					bombsAway = true;
					
					if (hasOrdnance)
					{
						ordnanceRenderer.enabled = false;
					}
				}
			}
			else if(actionToTake > 50 &&
			        actionToTake != 999 &&
			        distance < 3f + bombDropModifier &&
			        !doOnce)
			{
				KamikazeDive();
			}
		}
		
		// A random vector is chosen once: x in ±0.5, y in 0.1–0.3 (0.8 when diving), or zero for
		// actionToTake 999. The force applied each step scales x by 40 and y by diveMod.
		if (bombsAway || forcedrop)
		{
			if (!doOnce)
			{
				xdirection = Random.value / 2f;
				ydirection = Random.Range(0.1f, 0.3f);
				
				if (diving)
				{
					ydirection = 0.8f;
				}
				if (Random.value < 0.5f)
				{
					xdirection *= -1f;
				}
				
				doOnce = true;
				
				if (actionToTake == 999)
				{
					xdirection = 0f;
					ydirection = 0f;
					
				}
				crashDown = new Vector3(xdirection, ydirection, 0f);
			}
			
			// x is quartered every step, so it decays (0.4, 0.1, 0.025…), while y stays at -0.2.
			if (actionToTake == 99 && whichNavy == GameDataManager.playerNavy)
			{
				xdirection /= 4f;
				ydirection = -0.2f;
				crashDown = new Vector3(xdirection, ydirection, 0f);
			}
			
			rigidbody.AddRelativeForce(crashDown.x * Time.deltaTime * 40f,
				crashDown.y * Time.deltaTime * diveMod,
				0f);
			
			// At zero, only a released aircraft is pooled. A forcedrop alone just stops flak and
			// waits for timerLong.
			if (timer > 0f)
			{
				timer -= Time.deltaTime;
			}
			else
			{
				if (bombsAway)
				{

					Disableflak();
					FreezeAircraft();
					
					if (actionToTake == 7)
					{
						actionToTake = 6;
					}
					
					if (!destroyed)
					{
						
						ObjectPoolManager.DestroyPooled(gameObject);
						
						
						if (whichNavy == GameDataManager.playerNavy)
						{
							GameDataManager.playerinair--;
						}
						else
						{
							GameDataManager.enemyinair--;
						}
						destroyed = true;
						
						// The okha and kamikaze clones end the action when they are pooled.
						if (name == "ijn_okha(Clone)" || name == "ijn_kamikaze(Clone)")
						{
							GameDataManager.ActionDone = true;
						}
					}
				}
				else
				{
					Disableflak();
				}
			}
		}
		
		// This path acts only if nothing was released. It pools the aircraft, ends the action and
		// restores the camera distance.
		if (timerLong > 0f)
		{
			timerLong -= Time.deltaTime;
		}
		else
		{
			if (!bombsAway)
			{
				FreezeAircraft();
				
				if (actionToTake == 7)
				{
					actionToTake = 6;
				}
				
				Disableflak();
				
				if (!destroyed)
				{
				
					if (whichNavy == GameDataManager.playerNavy)
					{
						GameDataManager.playerinair--;
					}
					else
					{
						GameDataManager.enemyinair--;
					}
					ObjectPoolManager.DestroyPooled(gameObject);
					destroyed = true;
				}
				
				GameDataManager.ActionDone = true;
				ManualCameraZoom.distance = GameDataManager.lastcamerazoom;
			}
		}
		
		if (goingDown)
		{
			// y = (-(0 to 0.5) - 0.1) × 2 lies between -1.2 and -0.2; a draw of 0.3 gives -0.8. If
			// a release already set doOnce, the earlier vector is kept and no smoke starts.
			if (!doOnce)
			{
				xdirection = Random.value / 2f;
				ydirection = Random.value / 2f;
				
				if (Random.value < 0.5f)
				{
					xdirection *= -1f;
				}
				
				crashDown = new Vector3(xdirection, (-ydirection - 0.1f) * 2f, 0f);
				doOnce = true;
				rollmod *= Random.Range(0f, 3f);
				smoke[0].Clear();
				smoke[0].Play();
				diving = false;
			}
			rigidbody.AddRelativeForce(crashDown.x * Time.deltaTime * 40f,
				crashDown.y * Time.deltaTime * diveMod,
				crashDown.z * Time.deltaTime * 40f);
		}
		
		
		// While diving, an extra downward force is applied. Dropping below 1002.7 sets forcedrop
		// with a 12 s limit, and the engine-to-dive-sound crossfade runs until doOnce is set.
		if (diving && !goingDown && !forcedrop)
		{
			rigidbody.AddRelativeForce(0f, crashDown.y * Time.deltaTime * 40f, 0f);
			
			if (transform.position.y < 1002.7f)
			{
				forcedrop = true;
				timerLong = 12f;
			}

			if (!doOnce)
			{
				audio.volume -= 0.3f * Time.deltaTime;
				if (audio.volume < 0f)
				{
					audio.volume = 0f;
				}
				diveSound.volume += 0.3f * Time.deltaTime;
				if (diveSound.volume >= GameDataManager.currentvolume)
				{
					diveSound.volume = GameDataManager.currentvolume;
				}
			}
		}

		// The player's turn ends once the action is done for a player aircraft.
		if (GameDataManager.ActionDone && whichNavy == GameDataManager.playerNavy)
		{
			GameDataManager.PlayersTurn = false;
		}
		
		if (bombsAway && name != "ijn_okha(Clone)" && name != "ijn_kamikaze(Clone)")
		{
			audio.volume -= 0.15f * Time.deltaTime;
		}
		
		if (name == "ijn_kamikaze(Clone)" && bombsAway)
		{
			xrotation += 3f * Time.deltaTime;
		}
	}

	private void Update()
	{
		// Released aircraft other than the okha and kamikaze clones stop taking the camera.
		if (bombsAway && name != "ijn_okha(Clone)" && name != "ijn_kamikaze(Clone)")
		{
			return;
		}
		
		if (GameDataManager.followIJN)
		{
			ManualCameraZoom.followingAircraft = true;
			ManualCameraZoom.target = transform;
		}
	}
	
	/// <summary>
	/// The summed AAA multiplies shotDownPercent. A chance of 0.005 against AAA of 3 gives 0.015
	/// per roll while within 10 of a target and before any release.
	/// </summary>
	private void flakCheck(float distance)
	{
		float flakAccuracy = CalculateTotalflak();
		
		if (distance < 10f &&
		    !bombsAway &&
		    !forcedrop)
		{
			count++;
			
			if (Random.value < shotDownPercent * flakAccuracy)
			{
				ObjectPoolManager.CreatePooled(flakburst, transform.position, transform.rotation);
				goingDown = true;
			}
		}
		
		// actionToTake 10 gets a second roll inside 5, even after forcedrop.
		if (actionToTake == 10 && distance < 5f && !bombsAway)
		{
			count++;

			if (Random.value < shotDownPercent * flakAccuracy)
			{
				goingDown = true;
			}
		}
		
		// Clamped only after the shot-down rolls, so a cosmetic burst appears on at most 1 in 30
		// checks.
		if (flakAccuracy > 1f)
		{
			flakAccuracy = 1f;
		}
		
		if (Random.value < flakAccuracy / 30f)
		{
			// Vector3.forward is the world z axis, so the burst centre sits 2 units along world z,
			// not ahead of the aircraft.
			Vector3 position = transform.position + Vector3.forward * 2f;
			Vector3 randomPoint = Random.insideUnitSphere;
			
			float randomX = position.x + randomPoint.x;
			float randomY = position.y + randomPoint.y;
			float randomZ = position.z + randomPoint.z;

			if (randomY < 1000.1 &&
			    !island)
			{
				ObjectPoolManager.CreatePooled(tinysplash, new Vector3(randomX, 999.55f + Random.value * 0.2f, randomZ),
					transform.rotation);
			}
			else
			{
				ObjectPoolManager.CreatePooled(flakburst, new Vector3(randomX, randomY, randomZ), transform.rotation);
			}
		}
	}
	
	/// <summary>
	/// Emission scales with AAA: a strength of 2 gives 16 to 40. Sound starts only when the AAA is
	/// positive.
	/// </summary>
	private void EnableAAA(Vessel activeVessel, float flakamount)
	{
		if (activeVessel.isSinking || activeVessel.isCapsizing)
		{
			return;
		}

		activeVessel.tracerEmitter.emit = true;
		activeVessel.tracerfire.enabled = true;
		activeVessel.tracertarget = transform;
		activeVessel.tracerEmitter.minEmission = flakamount * 8f;
		activeVessel.tracerEmitter.maxEmission = flakamount * 20f;
		
		if (!activeVessel.tracerEmitter.audio.isPlaying && flakamount > 0f)
		{
			activeVessel.tracerEmitter.audio.volume = GameDataManager.currentvolume;
			activeVessel.tracerEmitter.audio.Play();
		}
	}
	
	private void DisableAAA(Vessel activeVessel)
	{
		activeVessel.tracerEmitter.emit = false;
		activeVessel.tracerEmitter.audio.Stop();
	}
	
	public void Disableflak()
	{
		bool disableAAA = false;

		// Each vessel has one tracer emitter shared by all aircraft near it, so an enemy aircraft
		// stops it only when it is the last enemy in the air. Player aircraft always stop it.
		if (whichNavy != GameDataManager.playerNavy && GameDataManager.enemyinair <= 1)
		{
			disableAAA = true;
		}
		else if (whichNavy == GameDataManager.playerNavy)
		{
			disableAAA = true;
		}

		if (disableAAA)
		{
			for (int index = 0; index < numberofenemies; index++)
			{
				if (flakswitch[index])
				{
					vesseltracers[index].tracerEmitter.emit = false;
					vesseltracers[index].tracerEmitter.audio.Stop();
				}
			}
		}
	}

	/// <summary>
	/// Sums only switched-on slots: AAA of 2 and 3 with a modifier of 1.5 gives 7.5.
	/// </summary>
	private float CalculateTotalflak()
	{
		float totalCurrentAAA = 0f;

		for (int index = 0; index < numberofenemies; index++)
		{
			if (flakswitch[index])
			{
				totalCurrentAAA += enemyAAAStrength[index];
			}
		}

		if (shotDownModifier > 0f)
		{
			totalCurrentAAA *= shotDownModifier;
		}

		return totalCurrentAAA;
	}
	
	/// <summary>
	/// The spread and halving steps are replaced by the branch below. Enemies get y = 5.172 ×
	/// distance^-2.0612 (about 0.54 at distance 3) and x in ±0.5, while the player's navy gets y =
	/// 0.5 and x in ±0.1. distance is whatever FixedUpdate last stored.
	/// </summary>
	private void KamikazeDive()
	{
		float xValue = Random.value / 2f;
		float yValue = 5.172f * Mathf.Pow(distance, -2.0612f);
		float ySpread = Random.value / 4f;
		
		if (Random.value < 0.5f)
		{
			ySpread *= -1f;
		}
		
		if (Random.value < 0.5f)
		{
			xValue *= -1f;
		}

		if (currentPosition.y < 1000.5f)
		{
			yValue /= 2f;
		}

		yValue = yValue + yValue * ySpread;
		
		if (GameDataManager.playerNavy != whichNavy)
		{
			yValue = 5.172f * Mathf.Pow(distance, -2.0612f);
		}
		else
		{
			yValue = 0.5f;
			xValue = xValue / 5;
		}

		crashDown = new Vector3(xValue, -yValue, 0f);
		doOnce = true;
		bombsAway = true;
		
		// A single push at the 60 scale; after this, the release branch keeps pushing at 40 and
		// diveMod.
		rigidbody.AddRelativeForce(crashDown.x * Time.deltaTime * 40f,
			crashDown.y * Time.deltaTime * 60f,
			crashDown.z * Time.deltaTime * 40f);
	}

	/// <summary>
	/// Hides the aircraft, silences it and expands the blast zone. Both timers set to 1 pool it
	/// about a second later through whichever branch applies.
	/// </summary>
	public void KillAircraft()
	{
		FreezeAircraft();
		timerLong = 1f;
		timer = 1f;
		aircraftrender.enabled = false;
		proprender.enabled = false;
		audio.Stop();
		projectile.blastzone.expand = true;
	}
	
	private void FreezeAircraft()
	{
		// Velocities are zeroed while the body is dynamic, then it is made kinematic so it stays
		// in place. Start makes it dynamic again.
		rigidbody.isKinematic = false;
		
		rigidbody.velocity = Vector3.zero;
		rigidbody.angularVelocity = Vector3.zero;
		
		rigidbody.isKinematic = true;
	}
	
	/// <summary>
	/// number 1 places horizontal and vertical splashes 0.15 ahead, and number 2 places a third
	/// splash 0.3 ahead, each after its delay.
	/// </summary>
	private IEnumerator CreateVertSplash(float waitTime, float number)
	{
		yield return new WaitForSeconds(waitTime);
		
		var positionForward = (transform.position + transform.forward * (0.15f * number));
		
		if (number == 1)
		{
			ObjectPoolManager.CreatePooled(SplashHorizontalm,
				new Vector3(positionForward.x, 1000.01f, positionForward.z), Quaternion.identity);

			ObjectPoolManager.CreatePooled(SplashVerticlem2, 
				new Vector3(positionForward.x, 999.45f, positionForward.z), Quaternion.identity);
		}
		else
		{
			ObjectPoolManager.CreatePooled(SplashVerticlem3, 
				new Vector3(positionForward.x, 999.45f, positionForward.z), Quaternion.identity);
		}
		
	}
	
	/// <summary>
	/// Sets a -1.2 vertical dive vector with one push. The dive sound starts at zero volume and the
	/// diving branch fades it in.
	/// </summary>
	private void DiveBomber()
	{
		crashDown = new Vector3(0f, -1.2f, 0f);
		rigidbody.AddRelativeForce(0f, crashDown.y * Time.deltaTime * 60f, 0f);
		diveSound.volume = 0f;
		diveSound.Play();
	}
}
