using UnityEngine;

// A ship (or island target). The prefab holds the ship data, transforms and compartments; the game
// scripts set the turn state and the orders. Vessel carries out the orders: it moves the ship,
// floats it on its flooding and sinks it, puts it to sleep and wakes it, lays its guns, puts out
// its smoke and shows its stats.
// Frame of a ship: the bow is local +x, the beam local z, the sea surface is world y 1000.
public class Vessel : MonoBehaviour
{
	// Ship data (prefab)
	public int shipID;
	public int whichNavy;
	public Compartment[] bouyancyCompartments = new Compartment[0]; //children of the vessel, >=10 for a player ship
	public Compartment[] otherCompartments = new Compartment[0];
	public float compartmentvolume;
	// x: list (degrees) a sinking ship rolls over to; y: world height below which a buoyancy
	// compartment is under water (Compartment then starts the sinking), e.g. 999.9.
	public Vector2 sinkingparameters;
	// y: top speed in tens of knots (3.3 = 33 kt), also the distance in units of one move at full
	// speed; the hull makes shipSpeed.y * SpeedScale units a second. Damage scales it down.
	public Vector2 shipSpeed;
	public float actualAAA;
	public float sleepTimer = 20f;
	public Transform pivotpoint;
	public Transform[] gunMounts = new Transform[0]; //named gunf, gunr, gunhf, gunhr, gunsh, gunph
	public Transform[] gunBarrels = new Transform[0]; //parallel to gunMounts
	public Transform[] finders = new Transform[0];
	public Transform[] muzzleflashes = new Transform[0];
	public Transform[] torpedoLaunchers = new Transform[0];
	public GameObject muzzleFlash;
	public GameObject magazineExplosion;
	public GameObject secondaryExplosion;
	public GameObject smokeObject;
	public float smokeheight;
	public float smokeMax;
	public ParticleSystem bowwave;
	public PackedSprite wakesprite;
	public AudioClip screech1;
	public GameObject airwing1;
	public GameObject airwing2;
	public ParticleEmitter tracerEmitter;
	public ParticleRenderer tracerfire;
	public Transform tracertarget;

	// Turn state
	public bool playercontrolled;
	public bool[] capableactions = new bool[23];
	public int[] equipmentlist = new int[33];
	public int takenaction;
	public int turnNumber;
	public int lastActionTaken;
	public int disengaging;
	public bool detected = true;
	public bool grounded;
	public bool isSleeping;
	public bool isSinking;
	public bool isCapsizing;
	public bool sinknotice;
	public float sinkModifier; //0..1, speeds up the sinking
	public float bouyancymodifier; //extra sinking speed in units a second (a magazine explosion sets it)
	public bool submerged;
	public bool diving;
	public bool surfacing;
	public bool forcedsurface;

	// Orders
	public bool moveForward; //basic nav: along z up to newXLocation
	public bool moveBack; //basic nav: along z down to newXLocation
	public bool moveAhead; //full nav: ahead for aheadtimer seconds; basic nav: to newXLocation
	public float newXLocation; //a z target
	public float aheadtimer;
	public float RudderAngle; //player rudder, degrees, + to starboard
	public int Telegraphvalue; //0 ahead full, 1 half, 2 slow, else stop
	public Vector3 navdata = new Vector3(0f, 1f, 0f); //AI: x rudder, y speed fraction, z hard turn

	// Aim and fire
	public float CurrentHeading;
	public float CurrentElevation;
	public float CurrentAircraftHeading;
	public float CurrentAircraftElevation;
	public Vector4 lastSliderValues;
	public bool gunsaimed;
	public Vector4[] shotHistory = new Vector4[7];
	public int shotsfired;
	public int totalshotsfired;
	public int torpsfired;
	public int torpedoReload;
	public Vector2 lastShotXY;
	public Vector3 lastShotSolution;
	public bool lastShotHit;
	public int lastPlayerSlotAttacked;
	public bool closinggunrange;
	public bool maglasthit;
	public bool depthchargerun;
	public bool depthchargedrop;

	// Damage
	public float vesselTotalDamage; //1 = 100%
	public float vesselTotalFlooding; //mean flooding of the buoyancy compartments
	public float vesselPropulsionDamage;
	public float vesselNavigationDamage;
	public bool vesselIsBurning;
	public bool smokeUp;
	public bool smokeDown;
	public bool flightdecknotice;
	public int atomichits;
	public float currentAAA;
	public float maxAAA;

	const float SpeedScale = 0.5f; //units a second per unit of shipSpeed.y
	const float MoveTime = 2f; //seconds of a full-nav move ahead: shipSpeed.y units at full speed
	const float TurnRate = 1.5f; //degrees of yaw a second per degree of rudder at full speed
	const float DiveRate = 0.1f; //units a second
	const float SubmergedY = 999.8f; //periscope depth, as LevelLoadManager places a submerged sub
	const float SinkRate = 0.02f; //units a second, times 1..2 by sinkModifier
	const float GoneY = 999f; //a sinking ship this deep is gone and put to sleep

	bool moving;
	float moveSign;
	float appliedDrop;
	float lostDrop; //the part of the settling too small to change y yet
	float restYaw; //the heading before a basic-nav move swings the ship
	float floatRoll;
	float floatPitch;
	float sinkRoll;
	float surfaceY = 1000.01f; //the submarine's waterline (LevelLoadManager.GetShipY(0)) until it dives

	void Start()
	{
		// The hull is moved by Vessel, not by the physics step.
		if(rigidbody != null)
		{
			rigidbody.isKinematic = true;
		}
	}

	void FixedUpdate()
	{
		float dt = Time.deltaTime;
		bool sinking = isSinking && !GameDataManager.shipdata_island[shipID];
		if(sinking)
		{
			// A wrecked ship's orders lapse; whoever wrecked it brings in the complete button.
			moveForward = moveBack = moveAhead = diving = surfacing = false;
			if(transform.position.y <= GoneY)
			{
				if(!isSleeping)
				{
					SleepVessel();
					wakesprite.Hide(true);
					bowwave.Stop();
					smokeObject.SetActive(false);
				}
				return;
			}
			if(isSleeping)
			{
				WakeVessel(20f);
			}
			transform.position += new Vector3(0f, -(SinkRate * (1f + sinkModifier) + bouyancymodifier) * dt, 0f);
			// Rolls over toward the side it already lists to.
			float target = floatRoll < 0f ? -sinkingparameters.x : sinkingparameters.x;
			sinkRoll += Mathf.Clamp(target - sinkRoll, -3f * dt, 3f * dt);
		}

		if(moveForward || moveBack || moveAhead)
		{
			Move(dt);
		}
		else if(moving)
		{
			moving = false;
			aheadtimer = 0;
		}
		else
		{
			restYaw = transform.eulerAngles.y;
		}

		if(surfacing && !submerged)
		{
			surfacing = false;
		}
		if(diving || surfacing)
		{
			DiveOrSurface(dt);
		}

		bool flooding = false;
		if(!isSleeping && !submerged)
		{
			flooding = Float();
		}
		if(!isSleeping || sinking)
		{
			float roll = Mathf.Clamp(floatRoll + sinkRoll, -80f, 80f);
			transform.rotation = Quaternion.Euler(roll, transform.eulerAngles.y, floatPitch);
		}

		if(smokeDown)
		{
			smokeDown = false;
			smokeUp = false;
			smokeObject.SetActive(false);
		}
		else if(smokeUp && vesselIsBurning)
		{
			smokeUp = false;
			smokeObject.SetActive(true);
		}
		// A ship dead in the water makes no bow wave.
		if(shipSpeed.y < 0.1f && bowwave != null && bowwave.isPlaying)
		{
			bowwave.Stop();
		}

		// Asleep after sleepTimer seconds with nothing going on.
		if(!isSleeping && !moving && !diving && !surfacing && !sinking && !flooding)
		{
			sleepTimer -= dt;
			if(sleepTimer <= 0)
			{
				SleepVessel();
			}
		}
	}

	// Basic nav (and every moveForward/moveBack): advances along world z, towards or away from the
	// other side, until z reaches newXLocation. Full nav moveAhead: sails ahead at the telegraph
	// (AI: navdata.y) with the rudder (AI: navdata.x) for aheadtimer seconds. Then stops and hands
	// the turn back.
	void Move(float dt)
	{
		bool zmove = !moveAhead || GameDataManager.CurrentGameOptions[1] == 0;
		if(!moving)
		{
			moving = true;
			moveSign = newXLocation < transform.position.z ? -1f : 1f;
			if(aheadtimer <= 0)
			{
				aheadtimer = zmove ? 10f : MoveTime; //a z move ends at its target, 10 s at most
			}
			if(isSleeping)
			{
				WakeVessel(20f);
			}
		}
		aheadtimer -= dt;
		bool done = aheadtimer <= 0 || shipSpeed.y <= 0;
		float speed = shipSpeed.y * SpeedScale * (submerged ? 0.5f : 1f);
		float yaw = transform.eulerAngles.y;
		Vector3 step;
		if(zmove)
		{
			step = new Vector3(0f, 0f, moveSign * speed * dt);
			float left = Mathf.Max((newXLocation - transform.position.z) * moveSign, 0f);
			if(speed * dt >= left)
			{
				step.z = moveSign * left;
				done = true;
			}
		}
		else
		{
			float fraction = MoveFraction();
			float rudder = playercontrolled ? RudderAngle : navdata.x;
			yaw += rudder * TurnRate * fraction * Mathf.Clamp01(1f - vesselNavigationDamage) * dt;
			transform.rotation = Quaternion.Euler(transform.eulerAngles.x, yaw, transform.eulerAngles.z);
			step = Quaternion.Euler(0f, yaw, 0f) * Vector3.right * (speed * fraction * dt);
		}
		transform.position += step;
		if(done)
		{
			if(moveForward || moveBack)
			{
				// Move Closer/Away swung the ship to -45/+45 (-90); it turns back to its heading.
				transform.rotation = Quaternion.Euler(transform.eulerAngles.x, restYaw, transform.eulerAngles.z);
			}
			moveForward = moveBack = moveAhead = false;
			moving = false;
			aheadtimer = 0;
			GameDataManager.ActionDone = true;
		}
	}

	float MoveFraction()
	{
		if(!playercontrolled)
		{
			return navdata.y;
		}
		return Telegraphvalue == 0 ? 1f : Telegraphvalue == 1 ? 0.5f : Telegraphvalue == 2 ? 0.25f : 0f;
	}

	// A dive is submerged from its start, so Compartment does not take the sub for a sinking ship.
	void DiveOrSurface(float dt)
	{
		float y = transform.position.y;
		if(diving)
		{
			if(!submerged)
			{
				submerged = true;
				surfaceY = y;
			}
			y -= DiveRate * dt;
			if(y <= SubmergedY)
			{
				y = SubmergedY;
				diving = false;
				detected = false;
				wakesprite.SetSize(0.2f, 1); //the periscope wake LevelLoadManager gives a submerged sub
				wakesprite.transform.localPosition = new Vector3(0.2f, 0, 0);
				GameDataManager.ActionDone = true;
			}
		}
		else
		{
			y += DiveRate * dt;
			if(y >= surfaceY)
			{
				y = surfaceY;
				surfacing = false;
				submerged = false;
				detected = true;
				wakesprite.SetSize(0.4f, 5.4f); //the surfaced sub's wake (LevelLoadManager's backdrop)
				wakesprite.transform.localPosition = new Vector3(0.6668594f, 0, 0);
				if(!bowwave.isPlaying)
				{
					bowwave.Play();
				}
				if(!forcedsurface && !grounded)
				{
					GameDataManager.ActionDone = true; //only an ordered surfacing is an action
				}
			}
		}
		transform.position = new Vector3(transform.position.x, y, transform.position.z);
	}

	// The rigid hull takes the plane that best fits the drops of its buoyancy compartments (each
	// floodingAmount * compartmentHeight at the compartment's local x/z): it settles by the drop at
	// its origin, trims by the slope along x and lists by the slope along z. Returns true while
	// water is still coming in.
	bool Float()
	{
		int n = bouyancyCompartments.Length;
		if(n == 0)
		{
			return false;
		}
		float sx = 0, sz = 0, sd = 0, sxx = 0, szz = 0, sxd = 0, szd = 0, flood = 0;
		bool rising = false;
		foreach(Compartment compartment in bouyancyCompartments)
		{
			Vector3 p = compartment.transform.localPosition;
			float d = compartment.floodingAmount * compartment.compartmentHeight;
			sx += p.x; sz += p.z; sd += d;
			sxx += p.x * p.x; szz += p.z * p.z; sxd += p.x * d; szd += p.z * d;
			flood += compartment.floodingAmount;
			if(compartment.floodingAmount < compartment.compartmentCurrentDamage && compartment.floodingAmount < compartment.compartmentMaximumDamage)
			{
				rising = true;
			}
		}
		sx /= n; sz /= n; sd /= n;
		float vx = sxx / n - sx * sx, vz = szz / n - sz * sz;
		float a = vx > 1e-6f ? (sxd / n - sx * sd) / vx : 0; //drop per unit toward the bow
		float b = vz > 1e-6f ? (szd / n - sz * sd) / vz : 0; //drop per unit toward +z
		float drop = sd - a * sx - b * sz;
		floatPitch = -Mathf.Atan2(a, 1f) * Mathf.Rad2Deg;
		floatRoll = Mathf.Atan2(b, 1f) * Mathf.Rad2Deg;
		// A frame's settling is below float precision at y 1000: what y does not take is carried on.
		float y = transform.position.y;
		transform.position += new Vector3(0f, appliedDrop - drop + lostDrop, 0f);
		lostDrop += appliedDrop - drop - (transform.position.y - y);
		appliedDrop = drop;
		vesselTotalFlooding = Mathf.Max(vesselTotalFlooding, flood / n);
		return rising;
	}

	public void SleepVessel()
	{
		MasterSwitch masterswitch = GetComponentInChildren<MasterSwitch>();
		if(masterswitch != null)
		{
			masterswitch.SleepVessel();
		}
		else
		{
			isSleeping = true;
		}
	}

	public void WakeVessel(float seconds)
	{
		foreach(Compartment compartment in bouyancyCompartments)
		{
			compartment.isSleeping = false;
		}
		foreach(Compartment compartment in otherCompartments)
		{
			compartment.isSleeping = false;
		}
		isSleeping = false;
		sleepTimer = seconds;
		if(rigidbody != null)
		{
			rigidbody.useGravity = true;
		}
	}

	public void ResetGuns()
	{
		for(int i = 0; i < gunMounts.Length; i++)
		{
			TrainMount(i, false);
		}
		gunsaimed = false;
	}

	public void RotateGuns()
	{
		for(int i = 0; i < gunMounts.Length; i++)
		{
			TrainMount(i, Bears(gunMounts[i].name, CurrentHeading));
		}
		gunsaimed = true;
	}

	// A mount that bears trains to CurrentHeading and its barrel to CurrentElevation; the others
	// are stowed (gunr and gunhr aft) with the barrel level, as UIFunctions.CheckWeaponOnTarget does.
	void TrainMount(int i, bool bears)
	{
		string mountname = gunMounts[i].name;
		float stow = mountname == "gunr" || mountname == "gunhr" ? 180f : 0f;
		gunMounts[i].localRotation = Quaternion.Euler(0f, bears ? CurrentHeading : stow, 0f);
		if(i < gunBarrels.Length)
		{
			gunBarrels[i].localRotation = Quaternion.Euler(0f, 0f, bears ? CurrentElevation : 0f);
		}
	}

	// The arcs of CheckWeaponOnTarget: all but gunsh/gunph bear on the beam (45..135 off the bow),
	// gunr astern, gunf ahead; gunsh covers headings 0..180, gunph the other side.
	bool Bears(string mountname, float heading)
	{
		if(mountname == "gunsh")
		{
			return heading >= 0 && heading <= 180;
		}
		if(mountname == "gunph")
		{
			return heading <= 0 || heading >= 180;
		}
		float offbow = heading < 0 ? -heading : heading > 180 ? 360 - heading : heading;
		if(offbow >= 45 && offbow <= 135)
		{
			return true;
		}
		if(mountname == "gunhf" || mountname == "gunhr")
		{
			return false;
		}
		return offbow > 135 ? mountname == "gunr" : mountname == "gunf";
	}

	// Camera on this ship and its stats panel in (islands: the island panel).
	public void CameraShipSelection()
	{
		UIFunctions uifunctions = GameObject.FindWithTag("UIFunctionsObject").GetComponent<UIFunctions>();
		ManualCameraZoom.target = transform;
		if(GameDataManager.shipdata_island[shipID])
		{
			ManualCameraZoom.target = pivotpoint;
			uifunctions.SetIslandStats(true);
		}
		else
		{
			uifunctions.ManualGetShipStats();
			uifunctions.SetShipStats(shipID, vesselTotalDamage, vesselTotalFlooding, currentAAA, vesselPropulsionDamage, shipSpeed.y * 10f, shipSpeed.y * 10f * MoveFraction(), submerged);
		}
		uifunctions.shipPanel.StartTransition("Bring In Forward");
	}
}
