/*
 * Plays battle scenes through text commands sent to Host ("tap", "toggle", "slide", "frames",
 * "wait", "show") and checks the game's state with xUnit. Each test sets up a saved campaign with
 * Battle, picks an action with Select and points it with Aim, then launches. Until then advances
 * one frame at a time until a condition holds. The tests assert object names, button texts, damage
 * totals and which actions remain. Several tests set UnityEngine.Random.seed just before a launch,
 * which fixes the sequence that UnityEngine.Random gives from then on.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

// Battle: air strikes, the atomic bomb, the camera, quit and scuttle, anti-aircraft fire.
public class AirTests
{
	// A saved campaign (basic navigation) that owns `ship` with equipment `slots` installed and has won the zones
	// before `level`; continued, and `level` loaded from the map.
	static void Battle(int level, int ship, params int[] slots)
	{
		Play.Start(0);
		Host.Do("tap NewGame");
		Host.Do("toggle optionButtons[1] 0");
		// Zones above 45 also switch optionButtons[3] on, and the loop below then starts at 46
		// instead of 1. So Battle(46, ...) marks no zone won, Battle(10, ...) marks zones 1 to 9,
		// and Battle(44, ...) marks zones 1 to 43.
		if (level > 45)
			Host.Do("toggle optionButtons[3] 1");
		Host.Do("tap OptionsAccept");
		GameDataManager gdm = Host.Get<GameDataManager>("GameDataManager");
		GameDataManager.ActiveShip = ship;
		gdm.PlayerOwnedShips[ship] = 1;
		// The upgrade array is fetched by field name through reflection, using ship % 7: ship 13
		// gives 6 and so reads USN6InstalledUpgrades, the same array as ship 6. A ship whose field
		// does not exist makes GetField return null and the GetValue call throw.
		int[] fit = (int[])typeof(GameDataManager).GetField("USN" + ship % 7 + "InstalledUpgrades").GetValue(gdm);
		foreach (int s in slots)
			fit[s] = 1;
		for (int i = level > 45 ? 46 : 1; i < level; i++)
			gdm.LevelsCompleted[i] = gdm.LevelMaxScores[i];
		Play.ContinueAt(gdm, level);
	}

	static string Bar()
	{
		return Host.Get<SpriteText>("ActionDisplayBar").Text;
	}

	static string Select(string action)
	{
		// Taps NextAction at most 25 times, stopping as soon as the bar shows the action. It
		// returns the bar text so callers can assert that the action was reached; if the action is
		// not there, the text left after 25 taps comes back.
		for (int i = 0; i < 25 && Bar() != action; i++)
			Host.Do("tap NextAction");
		return Bar();
	}

	// The actions the player can cycle through.
	static HashSet<string> Actions()
	{
		HashSet<string> seen = new HashSet<string>();
		// The bar is read before each of the 25 taps, so an action is only seen if the cycle
		// reaches it within 25 steps. The selection is left wherever the last tap puts it.
		for (int i = 0; i < 25; i++)
		{
			seen.Add(Bar());
			Host.Do("tap NextAction");
		}
		return seen;
	}

	// Camera on the first enemy ship (roster, its info button, the info put away), the strike heading straight at it.
	static Vessel Aim()
	{
		Host.Do("tap EnemyRoster");
		Host.Do("tap uiinfoButtons[5]");
		Host.Do("tap DismissInfo");
		Host.Do("slide HeadingSliderAircraft 0.5");
		return GameDataManager.enemyvesselsonlevel[0];
	}

	static float Flat(Component a, Component b)
	{
		// This is the distance in the x-z plane, with height ignored. For example, points (3, 10,
		// 4) and (0, 0, 0) are 5 apart.
		Vector3 d = a.transform.position - b.transform.position;
		return new Vector2(d.x, d.z).magnitude;
	}

	static void Until(Func<bool> done, float seconds)
	{
		// Up to seconds * 60 single frames are stepped, so a limit of 10 allows 600 frames. The
		// condition is checked before each frame, and once more after the loop, so that a timeout
		// fails with "timed out".
		for (int i = 0; i < seconds * 60 && !done(); i++)
			Host.Do("frames 1");
		Assert.True(done(), "timed out");
	}

	static float Damage(Vessel v)
	{
		// Hull, flooding and propulsion damage are summed, so any value above 0 shows that the
		// target took damage of some kind.
		return v.vesselTotalDamage + v.vesselTotalFlooding + v.vesselPropulsionDamage;
	}

	static string Shown(string name)
	{
		// Returns the trimmed output of "show", which the tests compare against texts such as
		// "CompleteActionButton = in".
		return Host.Do("show " + name).Trim();
	}

	[Fact]
	public void TorpedoBombersFlyAtTheMarkerDropOnReleaseHitAndGoBackToThePool()
	{
		Battle(1, 6);
		Assert.Equal("Torpedo Airstrike", Select("Torpedo Airstrike"));
		Vessel target = Aim();
		Transform marker = Host.Find("bearinglabels[8]").transform;
		// Before elevation is changed, the marker sits on the target. Raising the elevation slider
		// to 1 moves it 5 units out (checked to 2 decimals), and the slider is then set back to
		// 0.5.
		Assert.True(Flat(marker, target) < 0.01f);
		Host.Do("slide ElevationSliderAircraft 1");
		Assert.Equal(5f, Flat(marker, target), 2);
		Host.Do("slide ElevationSliderAircraft 0.5");
		UnityEngine.Random.seed = 3;
		Host.Do("tap launchActionButton");
		Aircraft plane = GameDataManager.currentProjectile.GetComponent<Aircraft>();
		Assert.Equal("usn_aircraft torpedo(Clone)", plane.name);
		Assert.Equal("Release Torpedo", Host.Get<UIButton>("bombbutton").Text);
		Assert.Equal("BombRelease = in", Shown("BombRelease"));
		// The plane starts more than 14 units from the target. The torpedo is released once the
		// plane is within 6 units.
		Assert.True(Flat(plane, target) > 14f);

		Until(() => Flat(plane, target) < 6f, 10);
		Host.Do("tap bombbutton");
		Assert.Equal("usn_aerial_torpedo(Clone)", GameDataManager.currentProjectile.name);
		Until(() => GameDataManager.ActionDone, 10);
		Assert.True(Damage(target) > 0);
		// The two frames after the action ends must print the message that brings the
		// complete-action button in.
		Assert.Contains("CompleteActionButton: Bring In Forward", Host.Do("frames 2"));
		Host.Do("wait 8");
		// After 8 seconds the plane is only deactivated, not destroyed, and the count of player
		// aircraft in the air is back to 0.
		Assert.False(plane.gameObject.activeSelf);
		Assert.Equal(0, GameDataManager.playerinair);
	}

	[Fact]
	public void DiveBombersDiveOnTheFirstPressAndDropTheHeavyBombOfSlot14OnTheSecond()
	{
		Battle(1, 6, 14);
		Select("Bomber Airstrike");
		Vessel target = Aim();
		UnityEngine.Random.seed = 3;
		Host.Do("tap launchActionButton");
		Aircraft plane = GameDataManager.currentProjectile.GetComponent<Aircraft>();
		Assert.Equal("usn_aircraft bomb(Clone)", plane.name);
		Assert.Equal("Dive", Host.Get<UIButton>("bombbutton").Text);
		Until(() => Flat(plane, target) < 9f, 10);

		float height = plane.transform.position.y;
		string shown = Host.Do("tap bombbutton");
		// The first tap only changes the button from "Dive" to "Release Bomb". A second later the
		// plane is still the current projectile and has lost more than 0.3 in height.
		Assert.Contains("bombbutton: \"Dive\" -> \"Release Bomb\"", shown);
		Assert.Equal("BombRelease = in", Shown("BombRelease"));
		Host.Do("wait 1");
		Assert.Same(plane.gameObject, GameDataManager.currentProjectile);
		Assert.True(plane.transform.position.y < height - 0.3f);

		Until(() => Flat(plane, target) < 1.2f, 6);
		Host.Do("tap bombbutton");
		Projectile bomb = GameDataManager.currentProjectile.GetComponent<Projectile>();
		Assert.Equal("usn_heavy_bomb(Clone)", bomb.name);
		// With slot 14 installed, the bomb dropped is the heavy one, with calibre 12.
		Assert.Equal(12f, bomb.projectileCalibre);
		Until(() => GameDataManager.ActionDone, 10);
		Assert.True(Damage(target) > 0);
	}

	[Fact]
	public void OhkaDivesOnReleaseEndsTheActionAndIsGoneForTheLevelWhileKamikazeStays()
	{
		// Ship 13 shares the USN6 upgrade array. Slots 30 and 32 are set on it.
		Battle(46, 13, 30, 32);
		Select("Ohka");
		Vessel target = Aim();
		UnityEngine.Random.seed = 3;
		Host.Do("tap launchActionButton");
		Aircraft plane = GameDataManager.currentProjectile.GetComponent<Aircraft>();
		Assert.Equal("ijn_okha(Clone)", plane.name);
		Until(() => Flat(plane, target) < 5f, 10);
		Host.Do("tap bombbutton");
		Until(() => GameDataManager.ActionDone, 12);
		Assert.False(plane.gameObject.activeSelf);
		Assert.True(Damage(target) > 0);

		// This runs two rounds of waiting for the complete-action button and tapping it. The
		// action list is then read: Kamikaze must remain and Ohka must be gone.
		Until(() => Shown("CompleteActionButton") == "CompleteActionButton = in", 5);
		Host.Do("tap CompleteAction");
		Until(() => Shown("CompleteActionButton") == "CompleteActionButton = in", 20);
		Host.Do("tap CompleteAction");
		HashSet<string> actions = Actions();
		Assert.Contains("Kamikaze", actions);
		Assert.DoesNotContain("Ohka", actions);
	}

	[Fact]
	public void AtomicBombFromTheB29GrowsToItsLimitDamagesWhatItReachesAndIsUsedOnce()
	{
		Battle(1, 6, 25);
		Assert.Equal("Atomic Bomb", Select("Atomic Bomb"));
		Vessel target = Aim();
		Host.Do("tap launchActionButton");
		GameObject b29 = GameDataManager.currentProjectile;
		Assert.Equal("usn_aircraft b29(Clone)", b29.name);
		Assert.Equal("Release Bomb", Host.Get<UIButton>("bombbutton").Text);
		Until(() => Flat(b29.transform, target) < 12f, 20);
		Host.Do("tap bombbutton");
		Assert.Equal("usn_a-bomb(Clone)", GameDataManager.currentProjectile.name);

		Until(() => Host.Find("a-bomb blast(Clone)") != null, 5);
		Host.Do("frames 1");
		AtomicBlast blast = Host.Get<AtomicBlast>("a-bomb blast(Clone)");
		// One frame after the blast object appears, the camera is at distance 48 and height 2 and
		// targets the blast.
		Assert.Equal(48f, ManualCameraZoom.distance);
		Assert.Equal(2f, ManualCameraZoom.y);
		Assert.Same(blast.transform, ManualCameraZoom.target);
		Until(() => Shown("CompleteActionButton") == "CompleteActionButton = in", 25);
		Assert.Equal(14f, blast.collisionvolume.radius);
		Assert.True(Damage(target) > 0);
		// When the action ends, the blast collider has radius 14 and the target has damage, but
		// compartment 0 of otherCompartments has none.
		Assert.Equal(0f, target.otherCompartments[0].compartmentCurrentDamage);

		Host.Do("tap CompleteAction");
		Until(() => Shown("CompleteActionButton") == "CompleteActionButton = in", 20);
		Host.Do("tap CompleteAction");
		Assert.DoesNotContain("Atomic Bomb", Actions());
	}

	[Fact]
	public void SubmarineAloneOnAnIslandZoneHasDiveBombersAndKeepsThemAfterAStrike()
	{
		// Ship 0 on zone 10, with zones 1 to 9 won. This test uses fixed waits instead of distance
		// checks before each bomb-button tap.
		Battle(10, 0);
		Assert.Equal("Bomber Airstrike", Select("Bomber Airstrike"));
		Aim();
		Host.Do("tap launchActionButton");
		Assert.Equal("usn_aircraft bomb(Clone)", GameDataManager.currentProjectile.name);
		Host.Do("wait 4");
		Host.Do("tap bombbutton");
		Host.Do("wait 2");
		Host.Do("tap bombbutton");
		Until(() => Shown("CompleteActionButton") == "CompleteActionButton = in", 15);
		Host.Do("tap CompleteAction");
		Until(() => Shown("CompleteActionButton") == "CompleteActionButton = in", 20);
		Host.Do("tap CompleteAction");
		Assert.Contains("Bomber Airstrike", Actions());
	}

	[Fact]
	public void FlakFromAnArmedShipShootsDownAPlaneThatCrashesAndSplashes()
	{
		Battle(44, 6);
		Select("Torpedo Airstrike");
		Vessel target = Aim();
		UnityEngine.Random.seed = 3;
		Host.Do("tap launchActionButton");
		Aircraft plane = GameDataManager.currentProjectile.GetComponent<Aircraft>();
		Until(() => Flat(plane, target) < 14.5f, 5);
		Host.Do("frames 1");
		// One frame after the plane comes within 14.5 units, the target's tracer emitter is on and
		// aimed at the plane.
		Assert.True(target.tracerEmitter.emit);
		Assert.Same(plane.transform, target.tracertarget);

		Until(() => plane.goingDown, 8);
		Assert.NotNull(Host.Find("flakburst(Clone)"));
		Until(() => GameDataManager.ActionDone, 8);
		// After the plane is shot down, a flak burst exists, a medium splash is active, the plane
		// is inactive, the tracers are off and no player aircraft is in the air.
		Assert.True(Host.Find("splash medium vertical(Clone)").activeSelf);
		Assert.False(plane.gameObject.activeSelf);
		Assert.False(target.tracerEmitter.emit);
		Assert.Equal(0, GameDataManager.playerinair);
	}

	[Fact]
	public void TorpedoPlaneThatClosesInsideFourUnitsBreaksOffAndDropsNothing()
	{
		Battle(1, 6);
		Select("Torpedo Airstrike");
		Vessel target = Aim();
		UnityEngine.Random.seed = 3;
		Host.Do("tap launchActionButton");
		Aircraft plane = GameDataManager.currentProjectile.GetComponent<Aircraft>();
		Until(() => plane.forcedrop, 10);
		// forcedrop is set once the plane is inside 4 units. Tapping the bomb button after that
		// drops nothing, so the plane stays the current projectile.
		Assert.True(Flat(plane, target) < 4f);
		Host.Do("tap bombbutton");
		Assert.Same(plane.gameObject, GameDataManager.currentProjectile);
		Until(() => GameDataManager.ActionDone, 13);
		Assert.False(plane.gameObject.activeSelf);
	}

	[Fact]
	public void CameraFollowsTheEnemyInFollowStatesFreelookLeavesTheShipAndOffReturnsToIt()
	{
		Battle(7, 6);
		Host.Do("tap Freelook");
		// Freelook points the camera at the map. The follow button starts in state 0, "Follow and
		// Rotate".
		Assert.Same(Host.Find("pacificmap").transform, ManualCameraZoom.target);

		Assert.Equal("followIJNButton = 0 (Follow and Rotate)", Shown("followIJNButton"));
		Select("None");
		Host.Do("tap doneActionButton");
		UnityEngine.Random.seed = 3;
		Host.Do("tap CompleteAction");
		Assert.Same(GameDataManager.enemyvesselsonlevel[0].transform, ManualCameraZoom.target);
		Until(() => GameDataManager.enemyinair > 0, 5);
		Host.Do("frames 1");
		// Once an enemy aircraft is in the air, one frame later the camera follows it.
		// Substring(0, 12) throws if the target's name is shorter than 12 characters.
		Assert.Equal("ijn_aircraft", ManualCameraZoom.target.name.Substring(0, 12));
		Assert.True(ManualCameraZoom.followingAircraft);

		// The first tap sets follow without auto-rotate. The second turns following off and puts
		// the camera on player ship 0, where it still is 30 frames later.
		Host.Do("tap followIJNButton");
		Assert.True(GameDataManager.followIJN);
		Assert.False(GameDataManager.followIJNAutoRotate);
		Host.Do("tap followIJNButton");
		Assert.False(GameDataManager.followIJN);
		Assert.Same(GameDataManager.playershipsonlevel[0].transform, ManualCameraZoom.target);
		Host.Do("frames 30");
		Assert.Same(GameDataManager.playershipsonlevel[0].transform, ManualCameraZoom.target);
	}

	[Fact]
	public void CancelEndsAPlaneInFlightAndTheTorpedoItDropped()
	{
		Battle(1, 6);
		Select("Torpedo Airstrike");
		Aim();
		Host.Do("tap launchActionButton");
		GameObject plane = GameDataManager.currentProjectile;
		Host.Do("wait 1");
		// Cancelling one second into the flight deactivates the plane. The combined output must
		// dismiss the bomb-release control and bring in the complete-action button.
		string shown = Host.Do("tap cancelprojectilebutton") + Host.Do("frames 2");
		Assert.False(plane.activeSelf);
		Assert.Contains("BombRelease: Dismiss Forward", shown);
		Assert.Contains("CompleteActionButton: Bring In Forward", shown);

		Host.Do("tap CompleteAction");
		Until(() => Shown("CompleteActionButton") == "CompleteActionButton = in", 20);
		Host.Do("tap CompleteAction");
		Vessel target = Aim();
		Host.Do("tap launchActionButton");
		plane = GameDataManager.currentProjectile;
		Until(() => Flat(plane.transform, target) < 8f, 10);
		Host.Do("tap bombbutton");
		GameObject torpedo = GameDataManager.currentProjectile;
		Host.Do("frames 5");
		// In the second round, the torpedo is cancelled 5 frames after release, so the target ends
		// with zero damage.
		shown = Host.Do("tap cancelprojectilebutton") + Host.Do("frames 2");
		Assert.False(torpedo.activeSelf);
		Assert.Contains("CompleteActionButton: Bring In Forward", shown);
		Assert.Equal(0f, Damage(target));
	}

	[Fact]
	public void QuitLevelAsksAndNoBringsTheHudBack()
	{
		Battle(1, 6);
		string shown = Host.Do("tap QuitLevel");
		Assert.Contains("HUDholder: hidden", shown);
		// Quitting hides the HUD and places the dialogue box exactly at (-500, 1, 0).
		Assert.Equal(new Vector3(-500, 1, 0), Host.Find("dialogueBox").transform.position);
		shown = Host.Do("tap QuitLevelNo");
		Assert.Contains("HUDholder: shown", shown);
		Assert.Contains("bearinglabels[0]: shown", shown);
		// Answering no shows the HUD and bearing label 0 again and leaves startRender false.
		Assert.False(GameDataManager.startRender);
	}

	[Fact]
	public void ScuttleSinksThePlayersShipsAndEndsTheLevelInDefeat()
	{
		Battle(1, 6);
		Host.Do("tap QuitLevel");
		string shown = Host.Do("tap ScuttleShip");
		// Scuttling sets player vessel 0's total damage to 100. It must print "Scuttled" in status
		// display 0 and "Defeat" in points display 9.
		Assert.Equal(100f, GameDataManager.playervesselsonlevel[0].vesselTotalDamage);
		Assert.Contains("statusDisplay[0]: \"\" -> \"Scuttled\"", shown);
		Assert.Contains("pointsDisplay[9]: \"\" -> \"Defeat\"", shown);
	}
}
