/*
 * xUnit tests that drive the game through Host commands (tap, toggle, slide, wait, frames) and
 * then check Vessel fields, positions and the static GameDataManager counters. Each test starts
 * with Battle, which sets up a campaign and loads a level, and some tests call it twice to begin a
 * fresh battle. Select cycles the action bar, and NextTurn passes play back to the player. Tests
 * then read the static vessel arrays through Player and Enemy. Many assertions also search the
 * text that Host.Do returns for UI messages, such as a button being brought in.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// Movement, the roster and ship info, flooding and sinking, collisions and MasterSwitch: what Vessel
// carries out of the orders the controls, the compartments and the land give it.
public class VesselTests
{
	// A new campaign in basic (0) or full (1) navigation with `level` loaded. Another fleet than the lone Gato, or
	// a later level, comes from a save that owns the ships and has won the levels before.
	static GameDataManager Battle(int level, int nav, int ship = 0, int escort1 = -1, int escort2 = -1, int seed = 1)
	{
		// Seeding Unity's Random before the start makes a given seed give the same draws.
		// RunningIntoLandGroundsTheShip changes the seed until a layout has land.
		Random.seed = seed;
		Play.Start(0);
		Host.Do("tap NewGame");
		Host.Do("toggle optionButtons[1] " + nav);
		Host.Do("tap OptionsAccept");
		GameDataManager gdm = Host.Get<GameDataManager>("GameDataManager");
		// The save path runs only when level > 1, ship > 0 or escort1 >= 0. Battle(1, 0) skips it,
		// and Battle(6, 0, 0, 1, 2) takes it. An escort2 given with escort1 left at -1 does not
		// trigger it.
		if (level > 1 || ship > 0 || escort1 >= 0)
		{
			// Marks every level from 1 up to level - 1 as won with its maximum score, so level 6
			// fills indices 1 to 5. Index 0 is never touched.
			for (int i = 1; i < level; i++)
				gdm.LevelsCompleted[i] = gdm.LevelMaxScores[i];
			GameDataManager.ActiveShip = ship;
			GameDataManager.escort1 = escort1;
			GameDataManager.escort2 = escort2;
			// Escort ids of -1 are filtered out, so only real ship ids are marked as owned. The
			// active ship is always included because it is never negative.
			foreach (int id in new[] { ship, escort1, escort2 }.Where(id => id >= 0))
				gdm.PlayerOwnedShips[id] = 1;
			// The edited data is saved, the game is restarted and the save is continued, so the
			// battle loads from these values. The manager is then fetched again rather than
			// reusing the earlier reference.
			gdm.SaveGameData();
			Play.Restart(0);
			Host.Do("tap ContinueGame");
			gdm = Host.Get<GameDataManager>("GameDataManager");
		}
		Host.Do("tap levelButtons[" + level + "]");
		Host.Do("tap LoadLevel");
		// Ten frames let the level place its vessels before tests read playervesselsonlevel and
		// enemyvesselsonlevel.
		Host.Do("frames 10");
		return gdm;
	}

	static void Select(string action)
	{
		// Taps NextAction at most 25 times until the bar text starts with the action. The match is
		// on a prefix, so a longer label still counts. If the action never appears, the assert
		// below fails.
		for (int i = 0; i < 25 && !Host.Get<SpriteText>("ActionDisplayBar").Text.StartsWith(action); i++)
			Host.Do("tap NextAction");
		Assert.StartsWith(action, Host.Get<SpriteText>("ActionDisplayBar").Text);
	}

	// Taps the complete button until the enemy has had its turn and the HUD is back for the player.
	static void NextTurn()
	{
		UIPanel hud = Host.Get<UIPanel>("HUD");
		// Makes up to six rounds of tapping and waiting 8. It returns only once PlayersTurn is set
		// and the HUD sits at its inPosition.
		for (int i = 0; i < 6; i++)
		{
			Host.Do("tap CompleteAction");
			Host.Do("wait 8");
			if (GameDataManager.PlayersTurn && hud.transform.localPosition == hud.inPosition)
				return;
		}
		Assert.Fail("the player's turn did not come back");
	}

	static Vessel Player(int slot) { return GameDataManager.playervesselsonlevel[slot]; }
	static Vessel Enemy(int slot) { return GameDataManager.enemyvesselsonlevel[slot]; }
	/// <summary>
	/// Maps an Euler angle from 0–360 to −180–180. For example, 350 becomes −10 and 90 stays 90.
	/// </summary>
	static float Signed(float angle) { return angle > 180f ? angle - 360f : angle; }
	/// <summary>
	/// Roll reads the x Euler angle, signed, as the ship's list.
	/// </summary>
	static float Roll(Vessel v) { return Signed(v.transform.eulerAngles.x); }

	[Fact]
	public void MoveCloserSailsTheShipItsSpeedAndHandsTheTurnOn()
	{
		Battle(1, 0);
		Vessel sub = Player(0);
		Vector3 from = sub.transform.position;
		Select("Move Closer");
		string shown = Host.Do("tap DoAction") + Host.Do("wait 6"); // the action button on show, the move one
		// Move Closer advances along +z by exactly shipSpeed.y and leaves x unchanged.
		Assert.Equal(from.z + sub.shipSpeed.y, sub.transform.position.z, 3);
		Assert.Equal(from.x, sub.transform.position.x, 3);
		Assert.Contains("CompleteActionButton: Bring In Forward", shown);
	}

	[Fact]
	public void MoveAwaySwingsTo45DegreesAndBacksOffItsSpeed()
	{
		Battle(1, 0, 1);
		Vessel ship = Player(0);
		Vector3 from = ship.transform.position;
		float yaw = ship.transform.eulerAngles.y;
		Select("Move Away");
		Host.Do("tap moveActionButton");
		Host.Do("wait 1");
		// One wait into the move, the ship has swung to 45°. By the end of the move it has gone
		// back to its starting heading.
		Assert.Equal(45f, ship.transform.eulerAngles.y, 2);
		Host.Do("wait 5");
		Assert.Equal(from.z - ship.shipSpeed.y, ship.transform.position.z, 3);
		Assert.Equal(from.x, ship.transform.position.x, 3);
		Assert.Equal(yaw, ship.transform.eulerAngles.y, 2); // back on its heading when the move ends
	}

	[Fact]
	public void FullNavigationMoveAheadTurnsWithTheRudderAndGivesTheSecondActionBack()
	{
		Battle(1, 1);
		Vessel sub = Player(0);
		Vector3 from = sub.transform.position;
		Select("Move Ahead");
		Host.Do("slide RudderSlider 1");
		Host.Do("toggle telegraph 0");
		string shown = Host.Do("tap moveActionButton") + Host.Do("wait 4");
		// The heading is shifted by 90 and signed before the check. A yaw of 0 gives 90 and
		// passes, while a yaw of 300 gives 30 and fails.
		Assert.True(Signed((sub.transform.eulerAngles.y + 90f) % 360f) > 45f);
		Assert.True(Vector3.Distance(from, sub.transform.position) > 0.5f);
		Assert.Contains("HUD: Bring In Forward", shown);
		// The action bar has moved on from Move Ahead, and the HUD came back, so the player still
		// has a second action this turn.
		Assert.NotEqual("Move Ahead", Host.Get<SpriteText>("ActionDisplayBar").Text);
	}

	[Fact]
	public void SubmarineSurfacesAndDives()
	{
		Battle(1, 0);
		Vessel sub = Player(0);
		Assert.True(sub.submerged);
		Select("Dive/Surface");
		string shown = Host.Do("tap moveActionButton") + Host.Do("wait 4");
		Assert.False(sub.submerged);
		Assert.Equal(1000.01f, sub.transform.position.y, 3);
		Assert.Contains("CompleteActionButton: Bring In Forward", shown);

		NextTurn();
		Select("Dive/Surface");
		Host.Do("tap moveActionButton");
		Host.Do("wait 4");
		Assert.True(sub.submerged);
		// Diving again clears detected as well as setting submerged.
		Assert.False(sub.detected);
		Assert.Equal(999.8f, sub.transform.position.y, 3);
	}

	[Fact]
	public void DisengagingThreeTimesLeavesTheBattle()
	{
		Battle(1, 0, 1);
		Vessel ship = Player(0);
		string shown = "";
		// Three Disengage actions are taken, with the enemy's turn in between. The first two each
		// back the ship off by shipSpeed.y. The third lifts it above y 2000 and counts it in
		// playersunk.
		for (int i = 0; i < 3; i++)
		{
			if (i > 0)
				NextTurn();
			Select("Disengage");
			float z = ship.transform.position.z;
			shown = Host.Do("tap moveActionButton") + Host.Do("wait 6");
			if (i < 2)
				Assert.Equal(z - ship.shipSpeed.y, ship.transform.position.z, 3);
		}
		Assert.True(ship.transform.position.y > 2000f);
		Assert.Equal(1, GameDataManager.playersunk);
		Assert.Contains("completeActionText: \"\" -> \"DONE\"", shown);
	}

	[Fact]
	public void DisengageLeavesAtOnceWhenSubmergedAndNeedsTenKnotsOtherwise()
	{
		Battle(1, 0);
		Select("Disengage");
		Host.Do("tap moveActionButton");
		// A submerged submarine leaves on the tap itself, with no waiting.
		Assert.True(Player(0).transform.position.y > 2000f);

		Battle(1, 0, 1);
		Vessel ship = Player(0);
		// A top speed of 0.8 fails the 10 kt check. The message is shown, disengaging stays 0 and
		// the ship does not move.
		ship.shipSpeed.y = 0.8f; // engines shot up
		float z = ship.transform.position.z;
		Select("Disengage");
		Host.Do("tap moveActionButton");
		Host.Do("wait 3");
		Assert.StartsWith("Ship max. speed of 10kt", Host.Get<SpriteText>("USNactionTextlocal").Text);
		Assert.Equal(0, ship.disengaging);
		Assert.Equal(z, ship.transform.position.z);
	}

	[Fact]
	public void HoledShipFloodsListsAndSinksCountedOnce()
	{
		Battle(1, 0);
		Vessel ship = Enemy(0);
		float y = ship.transform.position.y;
		// Full damage on compartment 4 alone makes the ship settle and list but does not sink it.
		ship.bouyancyCompartments[4].compartmentCurrentDamage = 1f;
		Host.Do("wait 40");
		Assert.False(ship.isSinking);
		Assert.True(ship.transform.position.y < y - 0.001f); // one flooded compartment: settled lower, though each frame's drop is tiny
		Assert.InRange(Roll(ship), 5f, 30f);
		foreach (int i in new[] { 0, 2, 6 })
			ship.bouyancyCompartments[i].compartmentCurrentDamage = 1f; // holed along the port side
		Host.Do("wait 8");
		Assert.True(Roll(ship) > 10f);
		Assert.False(ship.isSinking);
		// Sinking starts only after further waiting. enemysunk stays at 1 through another 60
		// waits, so the loss is counted once.
		Host.Do("wait 30");
		Assert.True(ship.isSinking);
		Assert.Equal(1, GameDataManager.enemysunk);
		Host.Do("wait 60");
		Assert.True(ship.transform.position.y <= 999f);
		Assert.True(ship.isSleeping);
		Assert.Equal(1, GameDataManager.enemysunk);
	}

	[Fact]
	public void RunningIntoLandGroundsTheShip()
	{
		GameObject land = null;
		// Tries seeds 1 to 9 until one of lands[0] to lands[8] is active.
		for (int seed = 1; land == null && seed < 10; seed++)
		{
			Battle(1, 0, 1, seed: seed);
			land = Enumerable.Range(0, 9).Select(i => Host.Find("lands[" + i + "]")).FirstOrDefault(l => l.activeSelf);
		}
		Vessel ship = Player(0);
		// Puts the ship 41 units short of the land on the same x, so Move Closer runs into it. The
		// ship ends less than 1.5 units further on.
		ship.transform.position = new Vector3(land.transform.position.x, ship.transform.position.y, land.transform.position.z - 41f);
		float z = ship.transform.position.z;
		Select("Move Closer");
		string shown = Host.Do("tap moveActionButton") + Host.Do("wait 4");
		Assert.True(ship.grounded);
		Assert.True(ship.isSinking);
		Assert.Equal(0f, ship.shipSpeed.y);
		Assert.True(ship.transform.position.z < z + 1.5f);
		Assert.Equal(1, GameDataManager.playersunk);
		Assert.Contains("CompleteActionButton: Bring In Forward", shown);
	}

	[Fact]
	public void RammingAnotherPlayerShipWrecksIt()
	{
		Battle(1, 0, 1, 2);
		Vessel rammer = Player(0), rammed = Player(1);
		// The rammer starts 1.2 units behind and to the side of the other ship. The rammed ship
		// takes 5 damage and sinks, and the rammer stops more than 0.5 short of its full move.
		rammer.transform.position = rammed.transform.position + new Vector3(-1.2f, 0, -1.2f);
		float z = rammer.transform.position.z;
		Select("Move Closer");
		Host.Do("tap moveActionButton");
		Host.Do("wait 4");
		Assert.True(rammed.isSinking);
		Assert.Equal(5f, rammed.vesselTotalDamage);
		Assert.True(rammer.transform.position.z < z + rammer.shipSpeed.y - 0.5f);
		Assert.Equal(2, GameDataManager.playersunk); // each wreck once, however many compartments touched
		Host.Do("wait 20");
		Assert.True(rammed.transform.position.y < 999.9f);
	}

	[Fact]
	public void SubmergedSubmarinePassesUnderASurfaceShip()
	{
		Battle(1, 0, 0, 1);
		Vessel sub = Player(0), ship = Player(1);
		// The submerged submarine starts 1.5 units behind the surface ship on the same x. It
		// completes its whole move with no damage to either vessel.
		sub.transform.position = new Vector3(ship.transform.position.x, sub.transform.position.y, ship.transform.position.z - 1.5f);
		float z = sub.transform.position.z;
		Select("Move Closer");
		Host.Do("tap moveActionButton");
		Host.Do("wait 6");
		Assert.Equal(z + sub.shipSpeed.y, sub.transform.position.z, 3);
		Assert.False(sub.isSinking);
		Assert.False(ship.isSinking);
		Assert.Equal(0, GameDataManager.playersunk);
	}

	[Fact]
	public void RosterButtonsShowEachShipAndItsStats()
	{
		// Level 6 with the submarine and escorts 1 and 2 gives three ships on each side for the
		// roster.
		GameDataManager gdm = Battle(6, 0, 0, 1, 2);
		Vessel[] ships = { Player(0), Player(1), Player(2), Enemy(0), Enemy(1), Enemy(2) };
		UIPanel panel = Host.Get<UIPanel>("shipPanel");
		Host.Do("tap " + Enemy(0).name); // a tap on a ship focuses on it, a second shows its info
		Host.Do("tap " + Enemy(0).name);
		Assert.Contains(gdm.shipdata_class[Enemy(0).shipID], Host.Get<UIButton>("shipDisplay").Text);
		for (int i = 0; i < 6; i++)
		{
			// DismissInfo comes before each roster tap because the info display takes the HUD and
			// its roster button away.
			Host.Do("tap DismissInfo"); // the info puts the HUD and its roster button away
			Host.Do("tap EnemyRoster");
			// Buttons 2 to 7 map, in order, to players 0 to 2 and then enemies 0 to 2. Each tap
			// focuses the camera on that ship and slides the ship panel in.
			Host.Do("tap uiinfoButtons[" + (i + 2) + "]");
			Assert.Same(ships[i].transform, ManualCameraZoom.target);
			Assert.Contains(gdm.shipdata_class[ships[i].shipID], Host.Get<UIButton>("shipDisplay").Text);
			Assert.Equal(panel.inPosition, panel.transform.localPosition);
		}
		Host.Do("tap DismissInfo");
		Assert.Equal(panel.outPosition, panel.transform.localPosition);
		Assert.Equal(Vector3.zero, Host.Find("HUDholder").transform.localPosition);

		// The submarine leaves at once (it is submerged): its roster button is greyed out.
		Select("Disengage");
		Host.Do("tap moveActionButton");
		Host.Do("tap EnemyRoster");
		// Button 2 belongs to the submarine that has just left, so it is disabled. Button 3, the
		// first escort, stays enabled.
		Assert.False(Host.Get<UIButton>("uiinfoButtons[2]").controlIsEnabled);
		Assert.True(Host.Get<UIButton>("uiinfoButtons[3]").controlIsEnabled);

		// Zone 10's island: a second tap shows its info on the ship panel too, and DismissInfo brings the HUD back.
		Battle(10, 0);
		Host.Do("tap " + Enemy(0).name);
		Host.Do("tap " + Enemy(0).name);
		Assert.Contains("Island (20,000 renown)", Host.Get<UIButton>("shipDisplay").Text);
		Host.Do("tap DismissInfo");
		Assert.Equal(Vector3.zero, Host.Find("HUDholder").transform.localPosition);
	}

	[Fact]
	public void ACollidingObjectWakesASleepingShip()
	{
		Battle(1, 0);
		Vessel ship = Enemy(0), sub = Player(0);
		// After 22 waits, the untouched enemy and its compartments all report sleeping.
		Host.Do("wait 22");
		Assert.True(ship.isSleeping);
		Assert.True(ship.bouyancyCompartments[0].isSleeping);
		// The submarine comes alongside, inside the sleeping ship's master switch but clear of its hull.
		sub.transform.position = new Vector3(ship.transform.position.x, sub.transform.position.y, ship.transform.position.z + 0.75f);
		Host.Do("frames 1");
		Assert.False(ship.isSleeping);
		Assert.False(ship.bouyancyCompartments[0].isSleeping);
		Assert.False(ship.otherCompartments[0].isSleeping);
		// Waking resets sleepTimer to 20.
		Assert.Equal(20f, ship.sleepTimer);
	}
}
