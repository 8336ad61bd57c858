/*
 * Drives the running game through a host that taps, toggles and slides controls, waits game
 * seconds and steps frames, checking a battle from the player's action through each enemy's reply
 * to rounds landing and doing damage. Each test first calls Battle or NextZoneOfASave to start
 * play and load a zone, since the static Player and Enemy read the vessel lists that loading
 * fills. Bearing, Range and Elevation turn positions and gun parameters into the slider values
 * that Aim sets. Rounds gathers the live projectiles after a DoAction so a test can follow them.
 */
using System.Globalization;
using System.Linq;
using UnityEngine;
using Xunit;

// A battle from the player's first action to rounds landing and ships taking damage.
public class BattleTests
{
	// A new campaign (navy 0 USN / 1 IJN, navigation 0 basic / 1 full) with zone `level` loaded; `bought` runs
	// before the zone is loaded.
	static void Battle(int navy, int nav, int level, System.Action bought = null)
	{
		// Seeded before the start too: the start screen's backdrop ship goes back to the pool the battle takes ships from.
		Random.seed = 1;
		Play.Start(0);
		Host.Do("tap NewGame");
		Host.Do("toggle optionButtons[1] " + nav);
		Host.Do("toggle optionButtons[3] " + navy);
		Host.Do("tap OptionsAccept");
		if (bought != null)
			bought();
		// Reseeded so the zone loads from the same random state however many numbers the menu taps
		// and `bought` drew.
		Random.seed = 1;
		Host.Do("tap levelButtons[" + level + "]");
		Host.Do("tap LoadLevel");
		// Lets the loaded zone run ten frames before the test reads its vessels.
		Host.Do("frames 10");
	}

	// A save of a basic-navigation campaign with zone `won` won; the game is restarted, continued, and the next
	// zone loaded.
	static void NextZoneOfASave(int navy, int won)
	{
		Play.Start(0);
		Host.Do("tap NewGame");
		Host.Do("toggle optionButtons[1] 0");
		Host.Do("toggle optionButtons[3] " + navy);
		Host.Do("tap OptionsAccept");
		// Marks zone `won` complete at its maximum score and writes the save that the restart and
		// ContinueGame then load.
		Data.LevelsCompleted[won] = Data.LevelMaxScores[won];
		Data.SaveGameData();
		Play.Restart(0);
		Host.Do("tap ContinueGame");
		Random.seed = 1;
		// NextZoneOfASave(1, 47) taps levelButtons[48].
		Host.Do("tap levelButtons[" + (won + 1) + "]");
		Host.Do("tap LoadLevel");
		Host.Do("frames 10");
	}

	static GameDataManager Data { get { return Host.Get<GameDataManager>("GameDataManager"); } }
	static Vessel Player { get { return GameDataManager.playervesselsonlevel[0]; } }
	static Vessel Enemy { get { return GameDataManager.enemyvesselsonlevel[0]; } }

	static string Text(string name)
	{
		SpriteText text = Host.Get<SpriteText>(name);
		// Falls back to the UIControl of that name when no SpriteText has it.
		return text != null ? text.Text : Host.Get<UIControl>(name).Text;
	}

	static bool In(string panel)
	{
		// A panel counts as in only when it sits exactly at its in position, so one still sliding
		// reads false.
		return Host.Get<UIPanel>(panel).transform.localPosition == Host.Get<UIPanel>(panel).inPosition;
	}

	static bool Shown(string name)
	{
		GameObject go = Host.Find(name);
		SpriteRoot sprite = go.GetComponent<SpriteRoot>();
		// An inactive object is never shown; an active one with a SpriteRoot must also not be
		// hidden, and one without counts as shown.
		return go.activeInHierarchy && (sprite == null || !sprite.IsHidden());
	}

	static string Num(float f)
	{
		// Invariant culture keeps '.' as the decimal mark in slide commands whatever the machine's
		// locale.
		return f.ToString(CultureInfo.InvariantCulture);
	}

	// Waits up to `seconds` for the complete button, then taps it.
	static void Complete(float seconds = 20)
	{
		// Polls four times a second, so the default 20 seconds is at most 80 waits; asserting
		// before the tap makes a button that never arrives fail here rather than at the tap.
		for (int i = 0; i < seconds * 4 && !In("CompleteActionButton"); i++)
			Host.Do("wait 0.25");
		Assert.True(In("CompleteActionButton"));
		Host.Do("tap CompleteAction");
	}

	// Heading (as the ship's own CurrentHeading reads) and range from the player's ship to a vessel.
	static float Bearing(Vessel target)
	{
		Vector3 d = target.transform.position - Player.transform.position;
		// A ship turned by yaw θ points along (cos θ, 0, −sin θ), so atan2(−z, x) gives that θ
		// back, and subtracting the player's yaw makes it relative to the ship.
		float heading = Mathf.Atan2(-d.z, d.x) * Mathf.Rad2Deg - Player.transform.eulerAngles.y;
		// C#'s % keeps the dividend's sign, so adding 360 and taking % again brings negatives into
		// 0..360: −30 becomes 330.
		return (heading % 360 + 360) % 360;
	}

	static float Range(Vessel target)
	{
		Vector3 d = target.transform.position - Player.transform.position;
		return new Vector2(d.x, d.z).magnitude;
	}

	// The elevation the range curve gives for a distance (FireControlUpdate without its range error).
	static float Elevation(float distance)
	{
		Vector3 g = GameDataManager.shipdata_gunparameters[Player.shipID];
		// Solves distance = g.z + g.x·(g.y − e)² for the elevation e, taking the root below g.y.
		return g.y - Mathf.Sqrt((distance - g.z) / g.x);
	}

	// Basic navigation: the heading slider spans 225..315.
	static void Aim(Vessel target, bool guns)
	{
		// A bearing of 270 gives (270 − 225)/90 = 0.5; the elevation slider spans 0..45, so an
		// elevation of 22.5 also gives 0.5.
		Host.Do("slide HeadingSlider " + Num((Bearing(target) - 225) / 90));
		if (guns)
			Host.Do("slide ElevationSlider " + Num(Elevation(Range(target)) / 45));
	}

	static Projectile[] Rounds()
	{
		// Inactive objects are skipped, so rounds already back in their pool do not count.
		return Engine.Objects.Where(o => o.activeInHierarchy).Select(o => o.GetComponent<Projectile>()).Where(p => p != null).ToArray();
	}

	[Fact]
	public void AfterTheActionTheEnemyMovesThenThePlayer()
	{
		Battle(1, 0, 46);
		Assert.True(GameDataManager.PlayersTurn);
		Aim(Enemy, true);
		Host.Do("tap DoAction");
		// The HUD leaves while the action plays out; the first Complete hands over to the enemy
		// and the second gives the turn back with the enemy text cleared.
		Assert.False(In("HUD"));
		Complete();
		Assert.True(In("EnemyActionDisplay"));
		Assert.StartsWith("USS Fletcher : ", Text("enemyactionText"));
		Assert.False(GameDataManager.PlayersTurn);
		Complete();
		Assert.True(In("HUD"));
		Assert.True(GameDataManager.PlayersTurn);
		Assert.Equal("", Text("enemyactionText"));
	}

	[Fact]
	public void EachEnemyActsInTurnThenThePlayer()
	{
		// IJN zone 3: two enemies.
		NextZoneOfASave(1, 47);
		Assert.Equal(2, GameDataManager.enemyNumberofShips);
		// PrevAction from the starting shell action selects None, and doneActionButton ends the
		// turn without firing.
		Host.Do("tap PrevAction");
		Assert.Equal("None", Text("ActionDisplayBar"));
		Host.Do("tap doneActionButton");
		// Each Complete closes one step: the player's action, then each of the two enemies in
		// order, then back to the HUD.
		Complete();
		Assert.StartsWith("USS Fletcher : ", Text("enemyactionText"));
		Complete();
		Assert.StartsWith("USS Neosho : ", Text("enemyactionText"));
		Assert.False(GameDataManager.PlayersTurn);
		Complete();
		Assert.True(GameDataManager.PlayersTurn);
		Assert.True(In("HUD"));
	}

	[Fact]
	public void FullNavigationMovesFirstThenAttacks()
	{
		Battle(1, 1, 46);
		// In full navigation the first action is a move; after it plays out, the HUD returns on
		// the same turn with the gun action selected.
		Assert.Equal("Move Ahead", Text("ActionDisplayBar"));
		Host.Do("toggle telegraph 3");
		Host.Do("tap moveActionButton");
		Host.Do("wait 8");
		Assert.True(In("HUD"));
		Assert.Equal("3.9\" Common Shell", Text("ActionDisplayBar"));
		Assert.True(GameDataManager.PlayersTurn);
	}

	[Fact]
	public void AllPlayerShipsSunkEndsTheLevel()
	{
		Battle(1, 0, 46);
		// With every buoyancy compartment at maximum damage the only player ship sinks; the
		// complete button then reads DONE and the end screen shows a defeat.
		foreach (Compartment hull in Player.bouyancyCompartments)
			hull.compartmentCurrentDamage = hull.compartmentMaximumDamage;
		Host.Do("wait 30");
		Assert.Equal("DONE", Text("completeActionText"));
		Host.Do("tap DoAction");
		Assert.True(In("CompleteActionButton"));
		Host.Do("tap CompleteAction");
		Assert.Equal("Defeat", Text("pointsDisplay[9]"));
	}

	[Fact]
	public void NextAndPreviousWalkTheCapableActions()
	{
		Battle(1, 0, 46);
		Assert.Equal("3.9\" Common Shell", Text("ActionDisplayBar"));
		// NextAction walks shell, torpedo with its count, then Move Closer; a movement action
		// hides the heading slider and PrevAction brings it back.
		Host.Do("tap NextAction");
		Assert.Equal("Torpedo  4", Text("ActionDisplayBar"));
		Host.Do("tap NextAction");
		Assert.Equal("Move Closer", Text("ActionDisplayBar"));
		Assert.False(Shown("HeadingSlider"));
		Host.Do("tap PrevAction");
		Assert.Equal("Torpedo  4", Text("ActionDisplayBar"));
		Assert.True(Shown("HeadingSlider"));
		Assert.True(Shown("fireActionButton"));
		Host.Do("tap PrevAction");
		Assert.Equal("3.9\" Common Shell", Text("ActionDisplayBar"));
		Assert.True(Shown("ElevationSlider"));
		Host.Do("tap PrevAction");
		Assert.Equal("None", Text("ActionDisplayBar"));
		Assert.True(Shown("doneActionButton"));
		Host.Do("tap PrevAction");
		Assert.Equal("Disengage  1", Text("ActionDisplayBar"));
	}

	[Fact]
	public void SlidersFineButtonsAndFineTuneAimTheGuns()
	{
		Battle(1, 0, 46);
		// 0.3 of the 225..315 span reads 225 + 27 = 252, and 0.5 of 0..45 reads 22.5.
		Host.Do("slide HeadingSlider 0.3");
		Host.Do("slide ElevationSlider 0.5");
		Assert.Equal("252.0%", Text("HeadingDisplay"));
		Assert.Equal("22.5%", Text("ElevationDisplay"));
		// Fine-tune recentres the heading slider at 0.5 without changing the heading; each fine
		// tap steps 0.1 degree, so one Up gives 252.1 and two give 22.7.
		Host.Do("toggle finetunesliders 1");
		Assert.Equal(0.5f, Host.Get<UISlider>("HeadingSlider").Value);
		Assert.Equal("252.0%", Text("HeadingDisplay"));
		Host.Do("tap FineHeadingUp");
		Host.Do("tap FineElevationUp");
		Host.Do("tap FineElevationUp");
		Assert.Equal("252.1%", Text("HeadingDisplay"));
		Assert.Equal("22.7%", Text("ElevationDisplay"));
		// The new aim reaches the ship, its bearing label (ship yaw plus heading), every gun
		// mount's yaw and every barrel's pitch.
		Assert.Equal(252.1f, Player.CurrentHeading, 2);
		Assert.Equal(22.7f, Player.CurrentElevation, 2);
		Assert.Equal(Player.transform.eulerAngles.y + 252.1f, Host.Find("bearinglabels[0]").transform.eulerAngles.y, 1);
		foreach (Transform mount in Player.gunMounts)
			Assert.Equal(252.1f, mount.localEulerAngles.y, 1);
		foreach (Transform barrel in Player.gunBarrels)
			Assert.Equal(22.7f, barrel.localEulerAngles.z, 1);
		Host.Do("toggle finetunesliders 0");
		// Leaving fine-tune puts the slider back at the heading's place in the coarse span: (252.1
		// − 225)/90 ≈ 0.301.
		Assert.Equal((252.1f - 225) / 90, Host.Get<UISlider>("HeadingSlider").Value, 3);

		// After a Move Closer the shell flies along the heading shown from the ship's own heading.
		float yaw = Player.transform.eulerAngles.y;
		// Two NextActions reach Move Closer; the two Completes run the move and the enemy's turn,
		// and two PrevActions return to the shell.
		Host.Do("tap NextAction");
		Host.Do("tap NextAction");
		Host.Do("tap moveActionButton");
		Complete();
		Complete();
		Host.Do("tap PrevAction");
		Host.Do("tap PrevAction");
		Host.Do("tap DoAction");
		Vector3 v = Rounds()[0].rigidbody.velocity;
		float shown = yaw + float.Parse(Text("HeadingDisplay").TrimEnd('%'), CultureInfo.InvariantCulture);
		// The round's horizontal velocity, read in Bearing's atan2(−z, x) sense, must lie within
		// 10 degrees of the ship's old yaw plus the shown heading.
		Assert.InRange((Mathf.Atan2(-v.z, v.x) * Mathf.Rad2Deg + 360) % 360, shown - 10, shown + 10);
	}

	[Fact]
	public void FullNavigationHeadingCoversTheCircle()
	{
		// After the first move, the heading slider covers the whole circle rather than 225..315:
		// 0.25 reads 270 and the slider's end reads 180.
		Battle(1, 1, 46);
		Host.Do("toggle telegraph 3");
		Host.Do("tap moveActionButton");
		Host.Do("wait 8");
		Host.Do("slide HeadingSlider 0.25");
		Assert.Equal("270.0%", Text("HeadingDisplay"));
		Host.Do("slide HeadingSlider 1");
		Assert.Equal("180.0%", Text("HeadingDisplay"));
		Assert.Equal(180f, Player.CurrentHeading);
	}

	[Fact]
	public void FireHitsTheEnemyAndTheShotHistoryShowsIt()
	{
		Battle(1, 0, 46);
		// The aimed salvo is four shells, sorted by name because Rounds returns them in object
		// order.
		Aim(Enemy, true);
		string elevation = Text("ElevationDisplay");
		Host.Do("tap DoAction");
		Projectile[] salvo = Rounds();
		Assert.Equal(new[] { "ijn_projectile(Clone)0", "ijn_projectile(Clone)1", "ijn_projectile(Clone)2", "ijn_projectile(Clone)3" },
			salvo.Select(p => p.name).OrderBy(n => n));
		Complete();
		Assert.True(Enemy.vesselTotalDamage > 0);
		Complete();
		Host.Do("toggle shotHistoryButton 1");
		// The readout lists the elevation fired. Shot history is indexed from 1, so slot 1 is this
		// first shot, and its w lies within 0.6 of the enemy's z offset from the player.
		Assert.Equal(elevation + "\n", Text("historyReadout[0]"));
		Assert.True(Shown("bearinglabels[1]"));
		Vector4 shot = Player.shotHistory[1];
		Assert.InRange(shot.w, Enemy.transform.position.z - Player.transform.position.z - 0.6f, Enemy.transform.position.z - Player.transform.position.z + 0.6f);
		Host.Do("wait 15");
		// Every shell of the salvo goes back to the shell prefab's one pool.
		Assert.All(salvo, p => Assert.Equal("ijn_projectile pool", p.transform.parent.name));
	}

	[Fact]
	public void NoGunsOnTargetWhenNoMountBears()
	{
		// The submarine (one forward gun) surfaces, then aims astern in full navigation.
		Battle(0, 1, 1);
		// The first full-navigation step is a move; two NextActions then reach Dive/Surface, and
		// the three Completes bring the turn back to the player.
		Host.Do("toggle telegraph 3");
		Host.Do("tap moveActionButton");
		Host.Do("wait 8");
		Host.Do("tap NextAction");
		Host.Do("tap NextAction");
		Assert.Equal("Dive/Surface", Text("ActionDisplayBar"));
		Host.Do("tap moveActionButton");
		Complete();
		Complete();
		Complete();
		Host.Do("toggle telegraph 3");
		Host.Do("tap moveActionButton");
		Host.Do("wait 8");
		Host.Do("tap NextAction");
		Host.Do("tap NextAction");
		Assert.Equal("4\" Common Shell", Text("ActionDisplayBar"));
		// Slider 1 turns the aim to 180, astern, where no mount bears: the refusal shows, no round
		// fires and the HUD stays up.
		Host.Do("slide HeadingSlider 1");
		Host.Do("tap DoAction");
		Assert.Equal("No Guns on Target", Text("USNactionTextlocal"));
		Assert.Empty(Rounds());
		Assert.True(In("HUD"));
	}

	[Fact]
	public void RadarFireControlGivesTheElevationForTheRange()
	{
		// The callback runs before the zone loads, so the upgrade is in place when the battle sets
		// up and the radar button shows.
		Battle(1, 0, 46, () => Data.USN0InstalledUpgrades[21] = 1);
		Assert.True(Shown("radarbutton"));
		Host.Do("toggle firecontrol 1");
		// Fire control shows question marks until a target is picked. Tapping the enemy's object
		// then gives the curve's elevation for its range, give or take 2.5 percent, with 0.1 of
		// slack.
		Assert.Equal("? ? ", Text("firecontrol"));
		Host.Do("tap fletcher(Clone)");
		float shown = float.Parse(Text("firecontrol").TrimEnd('%'), CultureInfo.InvariantCulture);
		Assert.InRange(shown, Elevation(Range(Enemy) * 0.975f) - 0.1f, Elevation(Range(Enemy) * 1.025f) + 0.1f);
		Assert.Equal(0, Host.Get<UIStateToggleBtn>("firecontrol").StateNum);
		Assert.Equal(2, GameDataManager.freeLookMode);

		// A submarine escort spawned after the radar was set up leaves the flagship's radar on.
		Battle(0, 0, 1, () => { Data.USN1InstalledUpgrades[21] = 1; Data.PlayerOwnedShips[1] = 1; GameDataManager.ActiveShip = 1; GameDataManager.escort1 = 0; });
		Assert.True(Shown("radarbutton"));
	}

	[Fact]
	public void TorpedoRunsHitsOrIsADudAndTheCountFalls()
	{
		Battle(1, 0, 46);
		// NextAction selects the torpedo, which is aimed by heading only; reseeding just before
		// firing makes the draws at firing repeat between runs.
		Host.Do("tap NextAction");
		Aim(Enemy, false);
		Random.seed = 1;
		Host.Do("tap DoAction");
		Projectile torpedo = Rounds().Single();
		Assert.Equal("ijn_torpedo(Clone)", torpedo.name);
		float start = torpedo.transform.position.z;
		Host.Do("wait 1");
		Assert.True(torpedo.transform.position.z > start + 2);
		Assert.Equal(1000.02f, torpedo.transform.position.y, 3);
		Assert.NotEqual(0f, torpedo.torpedoDrift);
		bool dud = false;
		// Up to 80 quarter-second waits (20 seconds), noting whether any wait reported a dud; a
		// dud must leave the enemy undamaged and a hit must damage it.
		for (int i = 0; i < 80 && !In("CompleteActionButton"); i++)
			dud |= Host.Do("wait 0.25").Contains("Dud Torpedo");
		Assert.True(dud ? Enemy.vesselTotalDamage == 0 : Enemy.vesselTotalDamage > 0);
		Complete();
		Complete();
		Assert.Equal("Torpedo  3", Text("ActionDisplayBar"));
	}

	[Fact]
	public void TorpedoesReloadThreeTurnsAfterTheLastIsFired()
	{
		Battle(1, 0, 46);
		// With three of four fired, one is left; firing it clears capable action 5.
		Player.torpsfired = 3;
		Host.Do("tap NextAction");
		Assert.Equal("Torpedo  1", Text("ActionDisplayBar"));
		Host.Do("tap DoAction");
		Assert.False(Player.capableactions[5]);
		// Three turns pass without the bar showing a zero count; in the first two, DoAction fires
		// whatever action is now selected.
		for (int turn = 0; turn < 3; turn++)
		{
			Complete();
			Complete();
			Assert.NotEqual("Torpedo  0", Text("ActionDisplayBar"));
			if (turn < 2)
				Host.Do("tap DoAction");
		}
		Assert.Equal("Torpedo Reloaded", Text("USNactionTextlocal"));
		Host.Do("tap NextAction");
		Assert.Equal("Torpedo  1", Text("ActionDisplayBar"));
	}

	[Fact]
	public void DepthChargesGoAsternSinkAndExplode()
	{
		Battle(1, 1, 46);
		Host.Do("toggle telegraph 3");
		Host.Do("tap moveActionButton");
		Host.Do("wait 8");
		Host.Do("tap NextAction");
		Host.Do("tap NextAction");
		Assert.Equal("Depth Charges", Text("ActionDisplayBar"));
		// At the starting heading the charges are refused with the rear-only message and nothing
		// fires; slider 1 then turns the heading to 180, astern.
		Host.Do("tap DoAction");
		Assert.Equal("Depth Charges deployed to rear only", Text("USNactionTextlocal"));
		Assert.Empty(Rounds());
		Host.Do("slide HeadingSlider 1");
		Host.Do("tap DoAction");
		Projectile[] charges = Rounds();
		Assert.Equal(new[] { "depthcharge1", "depthcharge2", "depthcharge2" }, charges.Select(p => p.name).OrderBy(n => n));
		Host.Do("wait 1");
		// The ship's forward is its +x (right) axis, so astern is −right; after one second each
		// charge must be more than 0.3 units astern and below its drop height.
		Vector3 astern = -Player.transform.right;
		foreach (Projectile charge in charges)
		{
			Vector3 d = charge.transform.position - Player.transform.position;
			Assert.True(Vector3.Dot(new Vector3(d.x, 0, d.z), astern) > 0.3f);
			Assert.True(charge.transform.position.y < charge.startPosition.y);
		}
		Host.Do("wait 3");
		Assert.All(charges, c => Assert.True(c.waterHit));
		Assert.True(In("CompleteActionButton"));
	}

	[Fact]
	public void ShellsFallUnderGravityTheCameraFollowsTheLeadAndTheWaterStopsThem()
	{
		Battle(1, 0, 46);
		// Slider 0.2 is 9 degrees of elevation; the lead shell is the one whose name ends in 0.
		Host.Do("slide ElevationSlider 0.2");
		Host.Do("tap DoAction");
		Projectile lead = Rounds().Single(p => p.name == "ijn_projectile(Clone)0");
		Host.Do("frames 2");
		float climb = lead.rigidbody.velocity.y;
		Assert.True(climb > 0);
		Host.Do("wait 1");
		Assert.True(lead.rigidbody.velocity.y < climb);
		// After stepping to the top of the arc and five frames more, the camera follows the lead
		// shell. At the water its velocity is zeroed, this elevation does no damage, and a small
		// splash is live.
		while (lead.rigidbody.velocity.y > 0)
			Host.Do("frames 5");
		Host.Do("frames 5");
		Assert.Same(lead.transform, ManualCameraZoom.target);
		while (!lead.waterHit)
			Host.Do("frames 5");
		Assert.Equal(Vector3.zero, lead.rigidbody.velocity);
		Assert.Equal(0f, Enemy.vesselTotalDamage);
		Assert.Contains(Engine.Objects, o => o.activeInHierarchy && o.name == "splash small(Clone)");
		Complete();
		Assert.True(In("EnemyActionDisplay"));
	}

	[Fact]
	public void ATorpedoStopsAtAnIslandsShore()
	{
		// USN zone 10: Tarawa, ahead of the submarine (whose heading reads 90 less than its bearing).
		NextZoneOfASave(0, 9);
		Assert.True(GameDataManager.shipdata_island[Enemy.shipID]);
		// The submarine's heading reads 90 less than the bearing, then maps onto the 225..315
		// slider as in Aim.
		Host.Do("slide HeadingSlider " + Num((Bearing(Enemy) - 90 - 225) / 90));
		Host.Do("tap DoAction");
		Projectile torpedo = Rounds().Single();
		// Steps until the torpedo is deactivated; it must stop on land 1.2 to 2 units short of the
		// island's position and leave its other compartments undamaged.
		while (torpedo.gameObject.activeSelf)
			Host.Do("frames 5");
		Assert.True(torpedo.landhit);
		Assert.InRange(Range(Enemy) - (torpedo.transform.position - Player.transform.position).magnitude, 1.2f, 2f);
		Assert.Equal(0f, Enemy.otherCompartments.Sum(c => c.compartmentCurrentDamage));
		Complete();
	}

	[Fact]
	public void TheRangeCurveElevationLandsAtTheRange()
	{
		float range = 12;
		Battle(1, 0, 46);
		GameDataManager.windX = GameDataManager.windY = 0;
		Host.Do("slide ElevationSlider " + Num(Elevation(range) / 45));
		Vector3 from = Player.transform.position;
		Host.Do("tap DoAction");
		Projectile lead = Rounds().Single(p => p.name == "ijn_projectile(Clone)0");
		// Steps single frames until the lead shell hits water or a target; the allowed error is
		// 0.05 × 18.2 = 0.91 either side of 12.
		while (!lead.waterHit && lead.alreadyHit == 0)
			Host.Do("frames 1");
		float landed = new Vector2(lead.transform.position.x - from.x, lead.transform.position.z - from.z).magnitude;
		Assert.InRange(landed, range - 0.05f * 18.2f, range + 0.05f * 18.2f);
	}

	[Fact]
	public void WindCarriesTheShells()
	{
		float[] landed = new float[2];
		// Two reseeded battles differ only in windX, 0 and then 0.05; the lead shell's landing x
		// must move more than 0.2 towards +x.
		for (int run = 0; run < 2; run++)
		{
			Battle(1, 0, 46);
			GameDataManager.windX = run * 0.05f;
			GameDataManager.windY = 0;
			Host.Do("slide ElevationSlider 0.3");
			Host.Do("tap DoAction");
			Projectile lead = Rounds().Single(p => p.name == "ijn_projectile(Clone)0");
			while (!lead.waterHit)
				Host.Do("frames 1");
			landed[run] = lead.transform.position.x;
		}
		Assert.True(landed[1] > landed[0] + 0.2f);
	}

	[Fact]
	public void AHitDamagesFloodsSlowsAndSetsAfireAndTheStatsPanelShowsIt()
	{
		Battle(1, 0, 46);
		float speed = Enemy.shipSpeed.y;
		Aim(Enemy, true);
		Host.Do("tap DoAction");
		Complete();
		// One hit damages the enemy, cuts its speed, sets it burning with smoke showing and
		// damages a buoyancy compartment; two seconds later it is flooding.
		Vessel enemy = Enemy;
		Assert.True(enemy.vesselTotalDamage > 0);
		Assert.True(enemy.shipSpeed.y < speed);
		Assert.True(enemy.vesselIsBurning);
		Assert.True(enemy.smokeObject.activeSelf);
		Assert.Contains(enemy.bouyancyCompartments, c => c.compartmentCurrentDamage > 0);
		Host.Do("wait 2");
		Assert.True(enemy.vesselTotalFlooding > 0);
		// The roster button is back once the enemy has acted.
		Host.Do("wait 15");
		Assert.DoesNotContain("not on screen", Host.Do("tap rosterbutton"));
		// Info button 5 opens the ship panel, whose bars 4 and 3 show the enemy's damage and AAA
		// and whose bar 5 reads above zero.
		Host.Do("tap uiinfoButtons[5]");
		Assert.True(In("shipPanel"));
		Assert.Equal(enemy.vesselTotalDamage, Host.Get<UISlider>("shipStatBars[4]").Value);
		Assert.Equal(enemy.currentAAA, Host.Get<UISlider>("shipStatBars[3]").Value);
		Assert.True(Host.Get<UISlider>("shipStatBars[5]").Value > 0);
	}

	[Fact]
	public void ATorpedoReachesMagazinesSuperstructureAndPropulsionAndAMagazineBlowsAWreckUp()
	{
		Battle(1, 0, 46);
		// Damage preset at 4 so that this torpedo hit sinks the enemy; reseeding before firing
		// repeats the torpedo's random draws.
		Enemy.vesselTotalDamage = 4;
		Host.Do("tap NextAction");
		Aim(Enemy, false);
		Random.seed = 1;
		Host.Do("tap DoAction");
		Complete();
		Vessel enemy = Enemy;
		// The hit damages the first two non-buoyancy compartments, AAA and propulsion, and the
		// sinking counts one enemy sunk and spawns a magazine explosion.
		Assert.All(enemy.otherCompartments.Take(2), m => Assert.True(m.compartmentCurrentDamage > 0));
		Assert.True(enemy.currentAAA < enemy.maxAAA);
		Assert.True(enemy.vesselPropulsionDamage > 0);
		Assert.True(enemy.isSinking);
		Assert.Equal(1, GameDataManager.enemysunk);
		Assert.Contains(Engine.Objects, o => o.name == "magazine explosion(Clone)");
	}
}
