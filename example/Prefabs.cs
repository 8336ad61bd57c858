// The prefabs a Unity scene would hold (ships 0..26, shells, torpedoes, bombs, depth charges, aircraft,
// explosions, splashes, skyboxes), built in code by the host and put in the fields that hold them.
using UnityEngine;

public static class Prefabs
{
	// Scale, as the code uses it: the sea is world y 1000, one unit is about 100 m (a destroyer is 1.2 long,
	// a battleship 2.6), ships spawn 4 units apart, guns reach up to about 40, torpedoes run about 30.
	// A ship's bow is its local +x: src trains mounts with Euler(0, bearing, 0) (0 ahead, 270 towards +z)
	// and elevates barrels about z; its waterline is local y 0.
	// Layers: src puts navy 0 blast zones on 10 and navy 1 on 12; rounds and aircraft take the same layer
	// and each navy's ships take their own (9, 11), and a navy's rounds pass through its own ships.
	public const int UsnShips = 9, UsnRounds = 10, IjnShips = 11, IjnRounds = 12;

	class Ship
	{
		public string name, mounts;
		public float length, beam, height, aaa;
		public int launchers;
		public Ship(string name, float length, float beam, float height, string mounts, int launchers, float aaa)
		{
			this.name = name; this.length = length; this.beam = beam; this.height = height;
			this.mounts = mounts; this.launchers = launchers; this.aaa = aaa;
		}
	}

	// Per ship id: name, length, beam, superstructure height, gun mounts (f gunf, r gunr, F gunhf, R gunhr,
	// s gunsh, p gunph; one barrel each, one mount per turret of GameDataManager.shipdata_guns), torpedo
	// launchers, AAA. Navy, speed, armour and tonnage come from GameDataManager's tables.
	static readonly Ship[] ships = {
		new Ship("gato",       0.95f, 0.12f, 0.08f, "f",        1, 0.1f),
		new Ship("fletcher",   1.15f, 0.17f, 0.12f, "ffrrr",    2, 0.6f),
		new Ship("cleveland",  1.85f, 0.28f, 0.18f, "ffrr",     0, 1.2f),
		new Ship("casablanca", 1.55f, 0.30f, 0.15f, "r",        0, 0.5f),
		new Ship("baltimore",  2.05f, 0.30f, 0.20f, "ffr",      0, 1.0f),
		new Ship("iowa",       2.70f, 0.40f, 0.28f, "ffr",      0, 2.0f),
		new Ship("essex",      2.65f, 0.42f, 0.20f, "FFRRpppp", 0, 1.8f),
		new Ship("akizuki",    1.35f, 0.18f, 0.12f, "ffrr",     1, 1.2f),
		new Ship("agano",      1.75f, 0.26f, 0.16f, "ffr",      2, 0.6f),
		new Ship("taiyo",      1.80f, 0.30f, 0.15f, "ssp",      0, 0.4f),
		new Ship("takao",      2.05f, 0.30f, 0.20f, "fffrr",    2, 0.8f),
		new Ship("kongo",      2.20f, 0.35f, 0.26f, "ffrr",     0, 0.8f),
		new Ship("yamato",     2.60f, 0.45f, 0.28f, "ffr",      0, 1.5f),
		new Ship("shokaku",    2.55f, 0.40f, 0.20f, "sssspppp", 0, 1.0f),
		new Ship("transport",  1.40f, 0.20f, 0.12f, "",         0, 0f),
		new Ship("oiler",      1.60f, 0.22f, 0.10f, "",         0, 0f),
		null, null, null, null, null, null, null, null, null, null,
		new Ship("neosho",     1.60f, 0.22f, 0.10f, "",         0, 0f),
	};

	// Islands 16..25 (shore targets): prefab name (SimpleEnemyResponse knows the Iwo Jima and Midway prefabs as
	// island4 and island5; Tarawa island1, Wake island3), AAA, and the targets SetIslandStats lists, one compartment
	// a line: A aircraft, H hangar (1"), D depot or ammo dump, B bunker (10"), F docked freighter.
	static readonly string[] islands = {
		"island1 0.6 HAAADF", "island1 0.6 DABBB", "island4 1.0 AAHDAH", "island4 1.0 AAHDDD", "island4 1.0 BBBBBB",
		"island3 0.8 AAAHDD", "island3 0.8 DDDBBB", "island5 1.0 AAHDFF", "island5 1.0 DDDBBB", "island5 1.0 BBBBFF",
	};

	// Effects and rounds shared by several prefabs.
	class Fx
	{
		public GameObject splashSH, splashSV, splashMH, splashMV, splashMV2, splashMV3, splashLH, splashLV;
		public GameObject landS, landM, landL, plumeH, plumeV, puff, wake, flak, tinysplash, thinsmoke, thicksmoke, firesmoke;
		public GameObject[] explosion;
		public GameObject muzzle, magazine, secondary, atomic, mushroom;
		public AudioClip whistle, dud, screech;
	}

	public static void Build(GameDataManager gdm, LevelLoadManager llm, UIFunctions ui)
	{
		// The project's layer collision matrix: a navy's rounds and planes pass through its own ships.
		Physics.IgnoreLayerCollision(UsnRounds, UsnShips);
		Physics.IgnoreLayerCollision(IjnRounds, IjnShips);

		Fx fx = new Fx();
		fx.splashSH = Effect("splash small", 1.5f, "splash", 0.3f);
		fx.splashSV = Effect("splash small vertical", 1.5f, "splash", 0.3f);
		fx.splashMH = Effect("splash medium", 1.5f, "splash", 0.5f);
		fx.splashMV = Effect("splash medium vertical", 1.5f, "splash", 0.5f);
		fx.splashMV2 = Effect("splash medium vertical2", 1.5f, "splash", 0.4f);
		fx.splashMV3 = Effect("splash medium vertical3", 1.5f, "splash", 0.3f);
		fx.splashLH = Effect("splash large", 2f, "splash", 0.8f);
		fx.splashLV = Effect("splash large vertical", 2f, "splash", 0.8f);
		fx.landS = Effect("land hit small", 1.5f, "dust", 0.3f);
		fx.landM = Effect("land hit medium", 1.5f, "dust", 0.5f);
		fx.landL = Effect("land hit large", 2f, "dust", 0.8f);
		fx.plumeH = Effect("torpedo plume", 2f, "splash", 0.6f);
		fx.plumeV = Effect("torpedo plume vertical", 2f, "splash", 1f);
		fx.puff = Effect("puff", 1f, "smoke", 0.2f);
		fx.wake = Effect("torpedo wake", 1f, "wake", 0.1f);
		fx.flak = Effect("flakburst", 1f, "flak", 0.2f);
		fx.tinysplash = Effect("tinysplash", 1f, "splash", 0.1f);
		fx.thinsmoke = Effect("thinsmoke", 2f, "smoke", 0.2f);
		fx.thicksmoke = Effect("thicksmoke", 2f, "smoke", 0.3f);
		fx.firesmoke = Effect("firesmoke", 2f, "fire", 0.3f);
		fx.explosion = new GameObject[] { Effect("explosion large", 2f, "explode", 0.8f),
			Effect("explosion medium", 1.5f, "explode", 0.5f), Effect("explosion small", 1f, "explode", 0.3f) };
		fx.muzzle = Effect("muzzleflash", 0.3f, "flash", 0.2f);
		fx.magazine = Effect("magazine explosion", 4f, "explode", 1.5f);
		fx.secondary = Effect("secondary explosion", 2f, "explode", 0.6f);
		fx.mushroom = Effect("a-bomb column", 20f, "mushroom", 6f);
		fx.atomic = AtomicBlastPrefab();
		fx.whistle = Clip("whistle");
		fx.dud = Clip("dudhit");
		fx.screech = Clip("screech");

		GameObject usnTorpedo = Round("usn_torpedo", 0, 0, 21, 3, 1, TorpedoMass, false, fx);
		GameObject ijnTorpedo = Round("ijn_torpedo", 1, 0, 24, 3, 1, TorpedoMass, false, fx);
		GameObject usnAerial = Round("usn_aerial_torpedo", 0, 0, 18, 3, 1, TorpedoMass, false, fx);
		GameObject ijnAerial = Round("ijn_aerial_torpedo", 1, 0, 18, 3, 1, TorpedoMass, false, fx);
		GameObject usnBomb = Round("usn_bomb", 0, 2, 7, 2, 2, BombMass, true, fx);
		GameObject ijnBomb = Round("ijn_bomb", 1, 2, 7, 2, 2, BombMass, true, fx);
		GameObject usnHeavy = Round("usn_heavy_bomb", 0, 2, 10.5f, 3, 1, BombMass, true, fx);
		GameObject ijnHeavy = Round("ijn_heavy_bomb", 1, 2, 10.5f, 3, 1, BombMass, true, fx);
		GameObject abomb = ABomb(fx);

		ui.Projectile = Round("usn_projectile", 0, 1, 5, 1, 2, ShellMass, false, fx);
		ui.ijnProjectile = Round("ijn_projectile", 1, 1, 5, 1, 2, ShellMass, false, fx);
		ui.Projectile.GetComponent<Projectile>().Torpedo = usnTorpedo;
		ui.ijnProjectile.GetComponent<Projectile>().Torpedo = ijnTorpedo;
		ui.Torpedo = usnTorpedo;
		ui.ijnTorpedo = ijnTorpedo;
		ui.ijnDepthCharge = Round("depthcharge", 1, 2, 6, 3, 0.5f, ChargeMass, false, fx);
		ui.gunsmokes = Effect("gunsmoke small", 2f, "smoke", 0.2f);
		ui.gunsmokem = Effect("gunsmoke medium", 2f, "smoke", 0.35f);
		ui.gunsmokel = Effect("gunsmoke large", 2.5f, "smoke", 0.5f);
		ui.sonarping = Effect("sonarping", 2f, "ping", 1f);

		// Aircraft: name, navy, actionToTake (5 torpedo plane, 6 bomber, 99 kamikaze, 10 Ohka, 999 B-29),
		// dive bomber, ordnance carried, crash calibre/damage/AP.
		ui.AircraftBomber = Plane("usn_aircraft bomb", 0, 6, true, true, 4, 1, 2, usnBomb, usnHeavy, usnAerial, null, fx);
		ui.AircraftBomber2 = Plane("usn_aircraft2 bomb", 0, 6, true, true, 4, 1, 2, usnBomb, usnHeavy, usnAerial, null, fx);
		ui.AircraftTorpedo = Plane("usn_aircraft torpedo", 0, 5, false, true, 4, 1, 2, usnBomb, usnHeavy, usnAerial, null, fx);
		ui.AircraftTorpedo2 = Plane("usn_aircraft2 torpedo", 0, 5, false, true, 4, 1, 2, usnBomb, usnHeavy, usnAerial, null, fx);
		ui.AircraftNuclear = Plane("usn_aircraft b29", 0, 999, false, true, 4, 1, 2, usnBomb, usnHeavy, usnAerial, abomb, fx);
		ui.ijnAircraftBomb = Plane("ijn_aircraft bomb", 1, 6, true, true, 4, 1, 2, ijnBomb, ijnHeavy, ijnAerial, null, fx);
		ui.ijnAircraftTorpedo = Plane("ijn_aircraft torpedo", 1, 5, false, true, 4, 1, 2, ijnBomb, ijnHeavy, ijnAerial, null, fx);
		ui.ijnAircraftKamikaze = Plane("ijn_kamikaze", 1, 99, false, false, 10, 3, 1, ijnBomb, ijnHeavy, ijnAerial, null, fx);
		ui.ijnAircraftKamikazelow = Plane("ijn_okha", 1, 10, false, false, 12, 4, 0.5f, ijnBomb, ijnHeavy, ijnAerial, null, fx);

		gdm.shipdata_shipobjects = new GameObject[27];
		for (int id = 0; id < 27; id++)
			gdm.shipdata_shipobjects[id] = id >= 16 && id <= 25 ? Island(gdm, id, fx) : ShipPrefab(gdm, id, fx);

		string[] skies = { "Sunny1", "Sunny1", "Sunny2", "Sunny3", "Overcast1", "Overcast2", "Eerie", "Sunset", "Moonlight", "Starry" };
		llm.skyboxes = new GameObject[skies.Length];
		for (int i = 0; i < skies.Length; i++)
		{
			GameObject sky = new GameObject("Skybox_" + skies[i]);
			sky.AddComponent<Renderer>();
			llm.skyboxes[i] = Done(sky);
		}
		GameObject star = new GameObject("starshell");
		star.AddComponent<Renderer>();
		llm.starshell = Done(star);
	}

	static GameObject Done(GameObject root)
	{
		Engine.MarkPrefab(root);
		return root;
	}

	static GameObject Child(GameObject parent, string name, float x, float y, float z)
	{
		GameObject go = new GameObject(name);
		go.transform.parent = parent.transform;
		go.transform.localPosition = new Vector3(x, y, z);
		go.layer = parent.layer;
		return go;
	}

	static BoxCollider Box(GameObject go, float x, float y, float z, bool trigger)
	{
		BoxCollider box = go.AddComponent<BoxCollider>();
		box.size = new Vector3(x, y, z);
		box.isTrigger = trigger;
		return box;
	}

	static AudioClip Clip(string name)
	{
		AudioClip clip = new AudioClip();
		clip.name = name;
		return clip;
	}

	// A short pooled effect: a sprite that plays one animation and returns itself to the pool (Gunfire).
	static GameObject Effect(string name, float seconds, string anim, float size)
	{
		GameObject root = new GameObject(name);
		GameObject smoke = Child(root, "smoke", 0, 0, 0);
		SpriteComplex shape = root.AddComponent<SpriteComplex>();
		shape.startwidth = size;
		shape.startheight = size;
		Gunfire fire = root.AddComponent<Gunfire>();
		fire.mastertimer = seconds;
		fire.sprite = smoke.AddComponent<PackedSprite>();
		fire.sprite.animations = new string[] { anim };
		fire.smokesprite = shape;
		fire.animname = anim;
		fire.somkelocation = smoke.transform;
		root.AddComponent<CameraFacingBillboard>().smoke = anim == "smoke";
		return Done(root);
	}

	// The A-bomb's blast: a trigger sphere that AtomicBlast grows to radius 14; Compartment damages what it reaches.
	static GameObject AtomicBlastPrefab()
	{
		GameObject root = new GameObject("a-bomb blast");
		SphereCollider sphere = root.AddComponent<SphereCollider>();
		sphere.isTrigger = true;
		sphere.radius = 0f;
		root.AddComponent<Rigidbody>().isKinematic = true;
		root.AddComponent<AtomicBlast>().collisionvolume = sphere;
		return Done(root);
	}

	// A fired round with its trigger box ahead of its centre (so the blast zone, born at the centre, is still
	// outside what was struck and enters it as it grows), a blast zone child and the effects it spawns.
	static Projectile Shell(GameObject root, int navy, int weaponType, float calibre, float damage, float ap, float mass, float length, Fx fx)
	{
		root.layer = navy == 0 ? UsnRounds : IjnRounds;
		Rigidbody body = root.AddComponent<Rigidbody>();
		body.mass = mass;
		body.useGravity = false;
		root.AddComponent<AudioSource>();
		Projectile p = root.AddComponent<Projectile>();
		p.weaponType = weaponType;
		p.whichNavy = navy;
		p.projectileCalibre = calibre;
		p.projectileDamageModifier = damage;
		p.projectileArmorPiercing = ap;
		p.projectilebody = body;
		p.SplashHorizontals = fx.splashSH;
		p.SplashVerticles = fx.splashSV;
		p.SplashHorizontalm = fx.splashMH;
		p.SplashVerticlem = fx.splashMV;
		p.SplashHorizontall = fx.splashLH;
		p.SplashVerticlel = fx.splashLV;
		p.Landhitverticles = fx.landS;
		p.Landhitverticlem = fx.landM;
		p.Landhitverticlel = fx.landL;
		p.PlumeHorizontal = fx.plumeH;
		p.PlumeVerticle = fx.plumeV;
		p.Explosion = fx.explosion;
		p.Puff = fx.puff;
		p.torpedowake = fx.wake;
		p.whistle = fx.whistle;
		p.dudhit = fx.dud;
		GameObject model = Child(root, "model", 0, 0, 0);
		p.projectilerenderer = model.AddComponent<Renderer>();
		p.projectileaudio = Child(root, "whistle", 0, 0, 0).AddComponent<AudioSource>();
		if (length > 0)
		{
			p.shellbox = Box(root, 0.06f, 0.06f, length, true);
			p.shellbox.center = new Vector3(0, 0, length / 2);
		}
		GameObject zone = Child(root, "blastzone", 0, 0, 0);
		SphereCollider sphere = zone.AddComponent<SphereCollider>();
		sphere.isTrigger = true;
		sphere.radius = 0.01f;
		Blastzone blast = zone.AddComponent<Blastzone>();
		blast.collisionvolume = sphere;
		blast.parentprojectile = p;
		p.blastzone = blast;
		return p;
	}

	// Shells (weaponType 1), torpedoes (0: they run at the height they are launched at), bombs and depth charges
	// (2: they blow at the surface). Projectile pulls weaponType > 0 down by 12.5 * deltaTime itself; bombs also
	// fall under gravity, so one released from a diving plane lands about where the plane points. Mass sets the
	// speed a launch force gives (F * step / mass): shells as GameDataManager's range table assumes (0.12),
	// torpedoes 2.5 units/s (75), planes 2.1, bombs leave a plane at 1.25; depth charges roll off at 0.8 and
	// sink by Projectile's pull alone, so the three land 1 to 3 units astern.
	const float ShellMass = 0.12f, TorpedoMass = 0.5f, BombMass = 1f, ChargeMass = 0.3f, AircraftMass = 0.6f;

	static GameObject Round(string name, int navy, int weaponType, float calibre, float damage, float ap, float mass, bool gravity, Fx fx)
	{
		GameObject root = new GameObject(name);
		Shell(root, navy, weaponType, calibre, damage, ap, mass, 0.25f, fx).projectilebody.useGravity = gravity;
		return Done(root);
	}

	// The A-bomb: its own blast zone is nominal; any impact spawns the a-bomb blast, which does the damage.
	static GameObject ABomb(Fx fx)
	{
		GameObject root = new GameObject("usn_a-bomb");
		Projectile p = Shell(root, 0, 2, 8, 0, 8, BombMass, 0.25f, fx);
		p.projectilebody.useGravity = true;
		p.SplashHorizontals = p.SplashHorizontalm = p.SplashHorizontall = fx.atomic;
		p.SplashVerticles = p.SplashVerticlem = p.SplashVerticlel = fx.mushroom;
		p.Landhitverticles = p.Landhitverticlem = p.Landhitverticlel = fx.atomic;
		p.Explosion = new GameObject[] { fx.atomic, fx.atomic, fx.atomic };
		return Done(root);
	}

	// An aircraft: Aircraft with its own Projectile (isaircraft, weaponType -1: inert while flying, its blast
	// zone is the crash or the kamikaze hit), mesh holder, renderers, dive sound, smoke trail.
	static GameObject Plane(string name, int navy, int action, bool diver, bool ordnance, float calibre, float damage, float ap,
		GameObject bomb, GameObject heavy, GameObject torpedo, GameObject hbomb, Fx fx)
	{
		GameObject root = new GameObject(name);
		Projectile p = Shell(root, navy, -1, calibre, damage, ap, AircraftMass, 0, fx);
		p.isaircraft = true;
		p.blastzone.isaircraft = true;
		Aircraft a = root.AddComponent<Aircraft>();
		p.aircraft = a;
		a.projectile = p;
		a.whichNavy = navy;
		a.actionToTake = action;
		a.isDiveBomber = diver;
		a.hasOrdnance = ordnance;
		a.Bomb = bomb;
		a.HeavyBomb = heavy;
		a.Torpedo = torpedo;
		a.HydrogenBomb = hbomb;
		a.SplashHorizontalm = fx.splashMH;
		a.SplashVerticlem = fx.splashMV;
		a.SplashVerticlem2 = fx.splashMV2;
		a.SplashVerticlem3 = fx.splashMV3;
		a.flakburst = fx.flak;
		a.tinysplash = fx.tinysplash;
		a.thinsmoke = fx.thinsmoke;
		a.thicksmoke = fx.thicksmoke;
		a.firesmoke = fx.firesmoke;
		a.aircraftcollider = Box(root, 0.3f, 0.08f, 0.25f, false);
		GameObject mesh = Child(root, "mesh", 0, 0, 0);
		a.meshHolder = mesh.transform;
		a.aircraftrender = Child(mesh, "body", 0, 0, 0).AddComponent<Renderer>();
		a.proprender = Child(mesh, "propeller", 0, 0, 0.12f).AddComponent<Renderer>();
		a.ordnanceRenderer = Child(mesh, "ordnance", 0, -0.03f, 0).AddComponent<Renderer>();
		p.projectilerenderer = a.aircraftrender;
		a.bombsight = Child(root, "bombsight", 0, -0.5f, 2f);
		a.diveSound = Child(root, "divesound", 0, 0, 0).AddComponent<AudioSource>();
		a.smoke = new ParticleSystem[] { Child(root, "smoke", 0, 0, -0.1f).AddComponent<ParticleSystem>() };
		return Done(root);
	}

	// A compartment: a trigger box with its type (0 hull/buoyancy, 1 magazine, 2 engine, 3 superstructure,
	// 4 deck, 5 rudder), armour (inches/3, the scale of the damage formula) and maximum damage 1.
	static Compartment Room(GameObject parent, Vessel v, string name, int type, float armour,
		float x, float y, float z, float sx, float sy, float sz)
	{
		GameObject go = Child(parent, name, x, y, z);
		Box(go, sx, sy, sz, true);
		Compartment c = go.AddComponent<Compartment>();
		c.activeVessel = v;
		c.compartmentType = type;
		c.whichNavy = v.whichNavy;
		c.compartmentArmor = armour / 3f;
		c.compartmentMaximumDamage = 1f;
		c.compartmentHeight = sy;
		return c;
	}

	// What every ship and island carries: rigidbody (asleep: kinematic, no gravity), sound, Vessel, pivot,
	// select handle, master switch, bow wave, wake, fire smoke, AA tracers.
	static Vessel Hull(string name, int id, int navy, float length, float beam, float height, float aaa, Fx fx, out GameObject root)
	{
		root = new GameObject(name);
		root.layer = navy == 0 ? UsnShips : IjnShips;
		Rigidbody body = root.AddComponent<Rigidbody>();
		body.isKinematic = true;
		body.useGravity = false;
		root.AddComponent<AudioSource>();
		root.AddComponent<Mastervolume>();
		Vessel v = root.AddComponent<Vessel>();
		v.shipID = id;
		v.whichNavy = navy;
		v.currentAAA = v.maxAAA = v.actualAAA = aaa;
		v.magazineExplosion = fx.magazine;
		v.secondaryExplosion = fx.secondary;
		v.muzzleFlash = fx.muzzle;
		v.screech1 = fx.screech;
		v.pivotpoint = Child(root, "pivot", 0, 0.05f, 0).transform;
		GameObject handle = Child(root, "Select Handle", 0, 0.02f, 0);
		Box(handle, length, 0.2f, beam, true);
		handle.AddComponent<SetCameraTarget>();
		GameObject master = Child(root, "masterswitch", 0, 0.1f, 0);
		Box(master, length + 0.6f, 0.6f, beam + 0.6f, true);
		MasterSwitch sw = master.AddComponent<MasterSwitch>();
		sw.thisVessel = v;
		sw.thisRigidbody = body;
		v.bowwave = Child(root, "bowwave", length / 2, 0, 0).AddComponent<ParticleSystem>();
		v.wakesprite = Child(root, "wake", -length / 2, 0.001f, 0).AddComponent<PackedSprite>();
		v.wakesprite.SetSize(beam, length * 2);
		v.wakesprite.gameObject.AddComponent<HorizontalBillboard>();
		v.smokeheight = height;
		v.smokeMax = length / 3;
		v.smokeObject = Child(root, "fire", 0, height, 0);
		v.smokeObject.AddComponent<ParticleSystem>();
		v.smokeObject.SetActive(false);
		GameObject tracers = Child(root, "tracers", 0, height, 0);
		v.tracerEmitter = tracers.AddComponent<ParticleEmitter>();
		v.tracerfire = tracers.AddComponent<ParticleRenderer>();
		v.tracerfire.enabled = false;
		tracers.AddComponent<AudioSource>();
		v.tracertarget = v.pivotpoint;
		return v;
	}

	// A ship. Compartment volume (the damage divisor) is 100 + tons/150; speed is knots/10 (Vessel's unit).
	static GameObject ShipPrefab(GameDataManager gdm, int id, Fx fx)
	{
		Ship s = ships[id];
		float L = s.length, B = s.beam, H = s.height, belt = gdm.shipdata_beltarmor[id];
		bool carrier = id == 3 || id == 6 || id == 9 || id == 13;
		GameObject root;
		Vessel v = Hull(s.name, id, gdm.shipdata_navy[id], L, B, H, s.aaa, fx, out root);
		v.compartmentvolume = 100 + gdm.shipdata_tonnage[id] / 150f;
		v.shipSpeed = new Vector2(gdm.shipdata_speed[id] / 10f, gdm.shipdata_speed[id] / 10f);
		v.sinkingparameters = new Vector2(45f, 999.9f);

		// Buoyancy: ten hull boxes from stern to bow, port (even, +z) and starboard (odd); [8]/[9] are the bow
		// (running aground), [2..5] amidships (rammed). Keel -0.08, waterline 0, main deck 0.05.
		v.bouyancyCompartments = new Compartment[10];
		for (int i = 0; i < 10; i++)
			v.bouyancyCompartments[i] = Room(root, v, "hull" + i, 0, belt, -L * 0.4f + (i / 2) * L / 5, -0.015f,
				i % 2 == 0 ? B / 4 : -B / 4, L / 5, 0.13f, B / 2);
		Compartment magF = Room(root, v, "magazine fore", 1, belt, L / 4, -0.02f, 0, L * 0.15f, 0.08f, B * 0.6f);
		Compartment magA = Room(root, v, "magazine aft", 1, belt, -L / 4, -0.02f, 0, L * 0.15f, 0.08f, B * 0.6f);
		magF.linkedCompartment1 = magA;
		magF.linkedCompartment2 = v.bouyancyCompartments[7];
		magA.linkedCompartment1 = magF;
		magA.linkedCompartment2 = v.bouyancyCompartments[2];
		Compartment engine = Room(root, v, "engine", 2, belt, -L * 0.05f, -0.02f, 0, L * 0.2f, 0.08f, B * 0.6f);
		Compartment deck = Room(root, v, "deck", 4, gdm.shipdata_deckarmor[id], 0, 0.07f, 0, L * 0.7f, 0.04f, B);
		Compartment rudder = Room(root, v, "rudder", 5, 0, -L * 0.47f, -0.04f, 0, L * 0.06f, 0.08f, B * 0.3f);
		Compartment upper, lower;
		float top = 0.09f;
		if (carrier)
		{
			lower = Room(root, v, "flight deck", 3, 0, 0, 0.115f, 0, L, 0.05f, B * 1.2f);
			upper = Room(root, v, "island", 3, 0, L * 0.05f, 0.14f + H / 2, -B * 0.45f, L * 0.15f, H, B * 0.2f);
			top = 0.16f;
		}
		else
		{
			upper = Room(root, v, "bridge", 3, 0, L * 0.12f, 0.09f + H / 2, 0, L * 0.2f, H, B * 0.5f);
			lower = Room(root, v, "funnels", 3, 0, -L * 0.08f, 0.09f + H * 0.4f, 0, L * 0.15f, H * 0.8f, B * 0.4f);
		}
		v.otherCompartments = new Compartment[] { magF, magA, engine, upper, lower, deck, rudder };

		// Gun mounts named as CheckWeaponOnTarget reads their arcs, each with a barrel and a muzzle (parallel
		// arrays), standing clear of the ship's own boxes: turrets fore and aft of the superstructure, beam
		// mounts outboard.
		int n = s.mounts.Length;
		v.gunMounts = new Transform[n];
		v.gunBarrels = new Transform[n];
		v.muzzleflashes = new Transform[n];
		int[] count = new int[128];
		for (int i = 0; i < n; i++)
		{
			char m = s.mounts[i];
			int k = count[m]++;
			float x, z = 0, y = top + 0.02f;
			string mount;
			if (m == 'f' || m == 'r')
			{
				mount = m == 'f' ? "gunf" : "gunr";
				x = (m == 'f' ? 1 : -1) * L * (0.4f - 0.08f * k);
				y += 0.03f * k;
			}
			else if (m == 'F' || m == 'R')
			{
				mount = m == 'F' ? "gunhf" : "gunhr";
				x = (m == 'F' ? 1 : -1) * L * (0.2f + 0.07f * k);
				z = -B * 0.45f;
			}
			else
			{
				mount = m == 's' ? "gunsh" : "gunph";
				x = L * (0.3f - 0.2f * k);
				z = (m == 's' ? -1 : 1) * B * 0.65f;
			}
			GameObject g = Child(root, mount, x, y, z);
			GameObject b = Child(g, "barrel", 0.02f, 0.015f, 0);
			v.gunMounts[i] = g.transform;
			v.gunBarrels[i] = b.transform;
			v.muzzleflashes[i] = Child(b, "muzzle", 0.04f + L * 0.03f, 0, 0).transform;
		}
		v.finders = new Transform[] { Child(root, "finder", L * 0.12f, 0.1f + H, 0).transform };
		v.torpedoLaunchers = new Transform[s.launchers];
		for (int i = 0; i < s.launchers; i++)
			v.torpedoLaunchers[i] = Child(root, "torpedolauncher", id == 0 ? L * 0.45f : -L * 0.2f * i, id == 0 ? 0 : 0.1f, 0).transform;

		if (carrier)
		{
			root.AddComponent<LOD>();
			v.airwing1 = Child(root, "airwing1", -L * 0.25f, 0.15f, 0);
			v.airwing1.AddComponent<Renderer>();
			v.airwing2 = Child(root, "airwing2", -L * 0.25f, 0.15f, 0);
			v.airwing2.AddComponent<Renderer>();
			v.airwing2.SetActive(false);
		}
		return Done(root);
	}

	// A shore target: a ring of destructible ss_* compartments (debris beside each; debris inside a compartment
	// would hide with it) and no hull, guns or speed; its zero compartment volume makes Compartment use the
	// fixed ss_* divisors.
	static GameObject Island(GameDataManager gdm, int id, Fx fx)
	{
		string[] row = islands[id - 16].Split(' ');
		GameObject root;
		Vessel v = Hull(row[0], id, gdm.shipdata_navy[id], 4f, 4f, 0.2f, float.Parse(row[1], System.Globalization.CultureInfo.InvariantCulture), fx, out root);
		string targets = row[2];
		v.otherCompartments = new Compartment[targets.Length];
		for (int i = 0; i < targets.Length; i++)
		{
			char t = targets[i];
			float angle = i * Mathf.PI * 2 / targets.Length, x = Mathf.Cos(angle) * 1.2f, z = Mathf.Sin(angle) * 1.2f;
			string name = t == 'A' ? "ss_aircraft" : t == 'H' ? "ss_hanger" : t == 'D' ? "ss_depot" : t == 'B' ? "ss_bunker" : "ss_shed";
			float size = t == 'A' ? 0.15f : t == 'H' ? 0.35f : t == 'F' ? 0.5f : 0.25f;
			Compartment c = Room(root, v, name, t == 'D' ? 1 : 3, t == 'B' ? 10 : t == 'H' ? 1 : 0, x, size / 2, z, size, size, size);
			c.isdestructible = true;
			c.debris = Child(root, "debris mesh" + i, x, 0.01f, z);
			c.debris.AddComponent<Renderer>();
			c.debris.SetActive(false);
			v.otherCompartments[i] = c;
		}
		// The island's ground (LandCollision): rounds falling on it raise dust, torpedoes stop at its shore.
		Box(Child(root, "ground", 0, -0.05f, 0), 3f, 0.1f, 3f, true).gameObject.AddComponent<LandCollision>();
		return Done(root);
	}
}
