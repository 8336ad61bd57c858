/*
 * Plays campaigns to the end of a level and checks the enemy's turn, the end screen's statuses,
 * points, verdict and stars, and the renown, XP and achievements it records, then the return to
 * the map and the save. Campaign builds the state a save would hold (completed zones, the owned
 * active ship and any edits from its callback) before Play.ContinueAt loads the level. Round plays
 * one player action and taps Complete until the turn returns or the level ends, collecting what
 * each enemy did. Tests force results by flooding compartments or writing damage rather than
 * fighting.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// The enemy turn, the end of a level, clean-up and save, the full-version scene and the zone-5 message.
public class EndOfLevelTests
{
	static GameDataManager Gdm { get { return Host.Get<GameDataManager>("GameDataManager"); } }
	static Vessel Enemy(int i) { return GameDataManager.enemyvesselsonlevel[i]; }
	static Vessel Mine(int i) { return GameDataManager.playervesselsonlevel[i]; }
	static string Text(string name)
	{
		SpriteText t = Host.Get<SpriteText>(name);
		return t != null ? t.Text : Host.Get<UIButton>(name).Text;
	}

	// A campaign that has come as far as `level` (the save file a player would have), continued and the level loaded.
	static void Campaign(int level, int ship, bool full = false, int difficulty = 0, System.Action<GameDataManager> save = null)
	{
		UnityEngine.Random.seed = 7;
		Play.Start(0);
		Host.Do("tap NewGame");
		Host.Do("toggle optionButtons[0] " + difficulty);
		Host.Do("toggle optionButtons[1] " + (full ? 1 : 0));
		// Ships above 6 take navy option 1 and count zones from 46: Campaign(47, 7) marks only
		// zone 46 complete, while Campaign(8, 1) marks zones 1 to 7.
		Host.Do("toggle optionButtons[3] " + (ship > 6 ? 1 : 0));
		Host.Do("tap OptionsAccept");
		GameDataManager gdm = Gdm;
		for (int i = ship > 6 ? 46 : 1; i < level; i++)
			gdm.LevelsCompleted[i] = gdm.LevelMaxScores[i];
		// A value of 1 owns the ship; the tests read XP added onto it, 1 + 8400 after one win.
		gdm.PlayerOwnedShips[ship] = 1;
		GameDataManager.ActiveShip = ship;
		// The callback edits the campaign before ContinueAt loads the level, so escorts and
		// upgrades set there take part in the battle.
		if (save != null)
			save(gdm);
		Play.ContinueAt(gdm, level);
	}

	static void Flood(Vessel v)
	{
		foreach (Compartment c in v.bouyancyCompartments)
			c.compartmentCurrentDamage = c.compartmentMaximumDamage;
	}

	// The player acts, then taps the complete button until the HUD comes back or the level is over; returns what the enemy did.
	static string Round(string action = null)
	{
		// With an action name, NextAction is tapped up to 25 times until the bar shows it, and the
		// move button then acts; without one, DoAction fires the current action.
		for (int n = 0; action != null && n < 25 && Text("ActionDisplayBar") != action; n++)
			Host.Do("tap NextAction");
		Host.Do(action == null ? "tap DoAction" : "tap moveActionButton");
		Host.Do("wait 15");
		string did = "";
		// At most six Complete taps of 20 seconds each, appending each non-empty enemy text with a
		// '|', stopping once the HUD comes back or the button reads DONE; an empty result means no
		// enemy acted.
		for (int k = 0; k < 6; k++)
		{
			string shown = Host.Do("tap CompleteAction") + Host.Do("wait 20");
			if (Text("enemyactionText") != "")
				did += Text("enemyactionText") + "|";
			if (shown.Contains("HUD: Bring In Forward") || Text("completeActionText") == "DONE")
				break;
		}
		return did;
	}

	// Every enemy shell fired has gone back to the one pool of the shell prefab.
	static void ShellsBackInThePrefabsPool()
	{
		// Inactive shells count too, so none may be left outside the pool.
		Assert.All(Engine.Objects.Where(o => o.GetComponent<Projectile>() != null && o.name.StartsWith("ijn_projectile")),
			o => Assert.Equal("ijn_projectile pool", o.transform.parent.name));
	}

	static float Elevation(Vector3 gun, float range)
	{
		// The same curve as the battle tests, but ranges past gun.z are clamped there, so the
		// square root is 0 and the elevation stops at gun.y.
		return -(Mathf.Sqrt((Mathf.Min(range, gun.z) - gun.z) / gun.x) - gun.y);
	}

	[Fact]
	public void BasicNavEnemyFiresOnTheRangeCurveThenCorrectsFromItsFallOfShot()
	{
		Campaign(8, 1);
		Vessel agano = Enemy(0);
		float d = Vector3.Distance(agano.transform.position, Mine(0).transform.position);
		Vector3 gun = GameDataManager.shipdata_gunparameters[8];

		Assert.Equal("IJN Agano : Main Guns|", Round());
		Assert.True(GameDataManager.PlayersTurn);
		Assert.Equal(1, agano.shotsfired);
		// Shot history is indexed by shot count; x holds the elevation fired and y the distance at
		// which the shell fell.
		float first = agano.shotHistory[1].x, fell = agano.shotHistory[1].y;
		float hi = Elevation(gun, 1.2f * d);
		// On this curve elevation grows with range, so 0.8d and 1.2d bound the first aim; the
		// upper bound becomes 41.6 when the curve gives over 41.
		Assert.InRange(first, Elevation(gun, 0.8f * d) - 0.01f, hi > 41f ? 41.6f : hi + 0.01f);
		Assert.True(fell > 0, "the shell flew and its fall was recorded");

		Assert.Equal("IJN Agano : Main Guns|", Round());
		float second = agano.shotHistory[2].x;
		// A short shot must be followed by a higher elevation and a long one by a lower: falling
		// at 10 of 12 makes d − fell positive, so second must exceed first.
		Assert.True((second - first) * (d - fell) > 0, "long shots come down, short ones go up: " + first + " fell " + fell + " of " + d + ", then " + second);
		ShellsBackInThePrefabsPool();
	}

	[Fact]
	public void FullNavEnemySteersThenFiresAndThePlayerGetsTheTurnBack()
	{
		Campaign(8, 1, full: true);
		Vessel agano = Enemy(0);
		Vector3 at = agano.transform.position;
		// In full navigation the player's move comes first; Round then fires, and the enemy steers
		// before it fires.
		Host.Do("tap moveActionButton");
		Host.Do("wait 15");
		Assert.Equal("IJN Agano : Movement|IJN Agano : Main Guns|", Round());
		Assert.True(Vector3.Distance(at, agano.transform.position) > 1f);
		Assert.Equal(1, agano.shotsfired);
		Assert.True(GameDataManager.PlayersTurn);
		Assert.Equal(0, agano.takenaction);
		Host.Do("wait 15");
		ShellsBackInThePrefabsPool();
	}

	// Level 5 in full navigation after the player's move: the enemy that steers first.
	static Transform FirstToSteer()
	{
		Campaign(5, 1, full: true);
		Host.Do("tap moveActionButton");
		Host.Do("wait 15");
		return Enemy(0).transform;
	}

	[Fact]
	public void FullNavEnemyMakesNoHardTurnForAShipOutsideItsAvoidanceCones()
	{
		Transform e = FirstToSteer();
		// With the ship's forward on its +x axis, the second enemy sits 6 units astern and the
		// player 25 ahead, and navdata.z must stay 0.
		Enemy(1).transform.position = e.position - e.right * 6;
		Mine(0).transform.position = e.position + e.right * 25;
		Round();
		Assert.Equal(0f, Enemy(0).navdata.z);
	}

	[Fact]
	public void FullNavEnemyOutOfGunRangeTurnsTowardsAPlayerOnItsPortQuarter()
	{
		Transform e = FirstToSteer();
		// With identity rotation the bow points along +x. Rotating by −120° about y gives (−0.5,
		// 0, 0.87), putting the player 25 units off, 120° from the bow on the +z side. After the
		// round the bow must point less than 120° from the player.
		e.rotation = Quaternion.identity;
		Mine(0).transform.position = e.position + Quaternion.Euler(0, -120, 0) * Vector3.right * 25;
		Round();
		Assert.True(Vector3.Angle(e.right, Mine(0).transform.position - e.position) < 120f);
	}

	[Fact]
	public void EnemyUsesTorpedoesInsideFourteen()
	{
		Campaign(8, 2);
		// Move Closer brings the enemy inside 14, and its reply 1.2 seconds later is a torpedo
		// that is now running.
		for (int n = 0; n < 25 && Text("ActionDisplayBar") != "Move Closer"; n++)
			Host.Do("tap NextAction");
		Host.Do("tap moveActionButton");
		Host.Do("wait 15");
		Assert.True(Vector3.Distance(Enemy(0).transform.position, Mine(0).transform.position) < 14f);
		Host.Do("tap CompleteAction");
		Host.Do("wait 1.2");
		Assert.Equal("IJN Agano : Torpedo", Text("enemyactionText"));
		Assert.Equal(1, Enemy(0).torpsfired);
		Assert.Contains(Engine.Objects, o => o.name.StartsWith("ijn_torpedo") && o.activeSelf);
	}

	[Fact]
	public void EnemyCarrierSendsItsAircraftAtThePlayersCarrier()
	{
		Campaign(7, 1, save: g => {
			// Escort 1 is ship 3, spawned as Mine(1), which the enemy aircraft targets in the
			// second round.
			g.PlayerOwnedShips[3] = 1;
			GameDataManager.escort1 = 3;
		});
		Assert.Equal("", Round());
		Assert.Equal("IJN Taiyo : Aircraft|", Round());
		Aircraft plane = Engine.Objects.Select(o => o.GetComponent<Aircraft>()).Single(a => a != null && a.whichNavy == 1);
		Assert.True(Vector3.Distance(plane.targetLocation, Mine(1).transform.position) < 0.1f);
		Assert.True(GameDataManager.PlayersTurn);
	}

	[Fact]
	public void DamagedEnemyDisengagesAndTheLevelEndsInAVictory()
	{
		Campaign(4, 1);
		Enemy(0).vesselTotalDamage = 3f;
		// Damage 3 makes the enemy disengage over three rounds, which ends the level; the second
		// tap finds the DONE button gone and renown unchanged.
		string did = Round("Move Away") + Round("Move Away") + Round("Move Away");
		Assert.Equal("IJN Akizuki : Disengage 1|IJN Akizuki : Disengage 2|IJN Akizuki : Disengaged|", did);
		Assert.Equal("DONE", Text("completeActionText"));
		Host.Do("tap CompleteAction");
		int renown = Gdm.CurrentRenown;
		// The end screen's tally counts once: the DONE button went with the HUD.
		Assert.Contains("CompleteAction is not on screen", Host.Do("tap CompleteAction"));
		Assert.Equal(renown, Gdm.CurrentRenown);
		Assert.Equal("Heavy Damage", Text("statusDisplay[3]"));
		Assert.Equal("2,026", Text("pointsDisplay[3]"));
		Assert.Equal("Strategic Victory", Text("pointsDisplay[9]"));
		// Star 0 is hidden; stars 1 and 2 show.
		Assert.Equal(new[] { true, false, false }, Enumerable.Range(0, 3).Select(i => Host.Get<PackedSprite>("victoryStars[" + i + "]").IsHidden()));
	}

	/// <summary>
	/// Floods the only enemy, lets it sink, plays one round and taps through to the end screen.
	/// </summary>
	static void WinLevelOne()
	{
		Campaign(1, 0);
		Flood(Enemy(0));
		Host.Do("wait 20");
		Round();
		Host.Do("tap CompleteAction");
	}

	[Fact]
	public void SinkingTheEnemyShowsTheScoreAndRaisesRenownAndXP()
	{
		WinLevelOne();
		Assert.Equal(new Vector3(-500, 1, 0), Host.Find("endLevelScreen").transform.position);
		Assert.Equal(new[] { "Undamaged", "Sunk" }, new[] { Text("statusDisplay[0]"), Text("statusDisplay[3]") });
		Assert.Equal(new[] { "0", "8,400", "8,400", "0", "8,400", "Major Strategic Victory" },
			new[] { 0, 3, 6, 7, 8, 9 }.Select(i => Text("pointsDisplay[" + i + "]")));
		Assert.DoesNotContain(Enumerable.Range(0, 3), i => Host.Get<PackedSprite>("victoryStars[" + i + "]").IsHidden());
		Assert.Contains("QuitLevelYes is not on screen", Host.Do("tap QuitLevelYes")); // no quit dialogue on the end screen
		// Renown and the level's score both take the 8,400 points, and the ship's owned value of 1
		// gains them as XP.
		Assert.Equal(8400, Gdm.CurrentRenown);
		Assert.Equal(8400, Gdm.LevelsCompleted[1]);
		Assert.Equal(1 + 8400, Gdm.PlayerOwnedShips[0]);
	}

	[Fact]
	public void CleanupReturnsToTheMapWithTheStarsAndContinueFindsTheSave()
	{
		WinLevelOne();
		string shown = Host.Do("tap CleanupLevel");
		Assert.Contains("Level Selection: Bring In Forward", shown);
		// Level 1 shows star index 3 and level 2 is unlocked; after a restart, continuing finds
		// the same in the save.
		Assert.Equal(3, Host.Get<PackedSprite>("StarsPerLevel[1]").CurAnimIndex);
		Assert.True(Host.Get<UIButton>("levelButtons[2]").controlIsEnabled);

		Play.Restart(0);
		Host.Do("tap ContinueGame");
		Assert.Equal("Renown\n8,400", Host.Get<UIButton>("renownDisplay").Text);
		Assert.Equal(3, Host.Get<PackedSprite>("StarsPerLevel[1]").CurAnimIndex);
		Assert.Equal(8401, Gdm.PlayerOwnedShips[0]);
	}

	[Fact]
	public void ZoneFiveWinShowsTheFullVersionMessageAndSavesOnlyAfterItIsDismissed()
	{
		WinZoneFive();
		Assert.Contains("get the FULL VERSION", Text("shipyardError"));
		Assert.True(Host.Find("buyButton").activeSelf);
		// The saved comma-separated LevelsCompleted keeps entry 5 at 0 while the message is up,
		// and takes the maximum score only after DismissShipyardError.
		Assert.Equal("0", PreviewLabs.PlayerPrefs.GetString("LevelsCompleted").Split(',')[5]);
		Assert.Contains("OpenURL: https://", Host.Do("tap buyButton"));

		Assert.Contains("Level Selection: Bring In Forward", Host.Do("tap DismissShipyardError"));
		Assert.Equal(Gdm.LevelMaxScores[5].ToString(), PreviewLabs.PlayerPrefs.GetString("LevelsCompleted").Split(',')[5]);
		Assert.False(Host.Find("buyButton").activeSelf);
		Play.Restart(0);
		Assert.DoesNotContain("Exception", Host.Do("tap ContinueGame"));
		Assert.True(Host.Get<UIButton>("levelButtons[6]").controlIsEnabled);
	}

	// The main menu's full-version button shows the full-version scene; its panel's dismiss button closes it.
	[Fact]
	public void BringInFullShowsTheFullVersionSceneAndDismissFullMainClosesIt()
	{
		Play.Start(0);
		Host.Do("tap BringInFull");
		Host.Do("wait 0.3");
		Assert.Equal(3, Application.loadedLevel);
		Assert.Contains("fullVersionMain = in", Host.Do("show fullVersionMain"));
		Assert.Contains("fullVersionMain: Dismiss Back", Host.Do("tap DismissFullMain"));
		Assert.Contains("DismissFullMain is not on screen", Host.Do("tap DismissFullMain"));
	}

	static void WinZoneFive()
	{
		Campaign(5, 1);
		Flood(Enemy(0));
		Flood(Enemy(1));
		Host.Do("wait 20");
		Round();
		Host.Do("tap CompleteAction");
		Assert.Equal("Major Strategic Victory", Text("pointsDisplay[9]"));
		Assert.Contains("Dialogue Error Box: Bring In Forward", Host.Do("tap CleanupLevel"));
	}

	[Fact]
	public void LosingTheOnlyShipIsADefeatThatResetsItsXPAndUnlocksForTheDifficultyPlayed()
	{
		// At difficulty 1 with 5000 XP, losing the ship resets its value to 1 and records
		// achievement 29 in achievementscompletedeasy, not in achievementscompleted.
		Campaign(4, 1, difficulty: 1, save: g => g.PlayerOwnedShips[1] = 5000);
		Flood(Mine(0));
		Host.Do("wait 20");
		Assert.Equal("DONE", Text("completeActionText"));
		Host.Do("tap DoAction");
		Host.Do("tap CompleteAction");
		Assert.Equal("Sunk", Text("statusDisplay[0]"));
		Assert.Equal("-2,050", Text("pointsDisplay[0]"));
		Assert.Equal("Defeat", Text("pointsDisplay[9]"));
		Assert.Equal(1, Gdm.PlayerOwnedShips[1]);
		Assert.Equal(1, Gdm.achievementscompletedeasy[29]);
		Assert.Equal(0, Gdm.achievementscompleted[29]);
	}

	[Fact]
	public void QuittingGradesEachEnemyByItsDamage()
	{
		Campaign(6, 1);
		// Damage of 0.5, 1.5 and 3 grades light, moderate and heavy, scoring 675 + 5,000 + 6,300 =
		// 11,975.
		float[] damage = { 0.5f, 1.5f, 3f };
		for (int i = 0; i < 3; i++)
			Enemy(i).vesselTotalDamage = damage[i];
		Host.Do("tap QuitLevel");
		Host.Do("tap QuitLevelYes");
		Assert.Equal(new[] { "Light Damage", "Moderate Damage", "Heavy Damage" }, new[] { 3, 4, 5 }.Select(i => Text("statusDisplay[" + i + "]")));
		Assert.Equal(new[] { "675", "5,000", "6,300", "11,975", "Tactical Victory" }, new[] { 3, 4, 5, 6, 9 }.Select(i => Text("pointsDisplay[" + i + "]")));
	}

	[Fact]
	public void AWreckedIslandCountsAsDestroyed()
	{
		Campaign(10, 1);
		// Wrecking every non-buoyancy compartment leaves the island with no action; it is graded
		// destroyed and scores ship 16's tonnage with thousands separators.
		foreach (Compartment c in Enemy(0).otherCompartments)
			c.compartmentCurrentDamage = c.compartmentMaximumDamage;
		Assert.Equal("Betio Airfield : No Action|", Round());
		Host.Do("tap CompleteAction");
		Assert.Equal("Destroyed", Text("statusDisplay[3]"));
		Assert.Equal(Gdm.shipdata_tonnage[16].ToString("#,0"), Text("pointsDisplay[3]"));
	}

	[Fact]
	public void ASunkImperialShipLosesItsOwnXP()
	{
		// Ship 7's XP falls to 1, while ship 0 stays at 0.
		Campaign(47, 7, save: g => g.PlayerOwnedShips[7] = 5000);
		Flood(Mine(0));
		Host.Do("wait 20");
		Host.Do("tap DoAction");
		Host.Do("tap CompleteAction");
		Assert.Equal("Sunk", Text("statusDisplay[0]"));
		Assert.Equal(1, Gdm.PlayerOwnedShips[7]);
		Assert.Equal(0, Gdm.PlayerOwnedShips[0]);
	}

	[Fact]
	public void LostEscortsCountForThemselvesNotForTheFlagship()
	{
		// Escort 1 is ship 3 and escort 2 is ship 1. On quitting, the flooded Mine(1) is sunk and
		// Mine(2) at 4.5 damage is scuttled, both reset to 1 while the flagship keeps 5000.
		Campaign(4, 0, save: g => {
			g.PlayerOwnedShips[0] = 5000;
			g.PlayerOwnedShips[3] = g.PlayerOwnedShips[1] = 3000;
			GameDataManager.escort1 = 3;
			GameDataManager.escort2 = 1;
		});
		Flood(Mine(1));
		Mine(2).vesselTotalDamage = 4.5f;
		Host.Do("wait 20");
		Host.Do("tap QuitLevel");
		Host.Do("tap QuitLevelYes");
		Assert.Equal(new[] { "Undamaged", "Sunk", "Scuttled" }, new[] { 0, 1, 2 }.Select(i => Text("statusDisplay[" + i + "]")));
		Assert.Equal(new[] { 5000, 1, 1 }, new[] { 0, 3, 1 }.Select(i => Gdm.PlayerOwnedShips[i]));
		Assert.Equal(new[] { 1, 0, 1 }, new[] { 1, 2, 29 }.Select(i => Gdm.achievementscompleted[i]));
	}

	[Fact]
	public void WinningTheWarAfterBuyingTheAtomicBombIsNotUnrestrictedSubmarineWarfare()
	{
		// Upgrade 25 is installed before loading; sinking all three enemies wins and sets
		// achievement 8 but not 13.
		Campaign(45, 0, save: g => g.USN0InstalledUpgrades[25] = 1);
		for (int i = 0; i < 3; i++)
			Flood(Enemy(i));
		Host.Do("wait 20");
		Round();
		Host.Do("tap CompleteAction");
		Assert.Equal("Major Strategic Victory", Text("pointsDisplay[9]"));
		Assert.Equal(1, Gdm.achievementscompleted[8]);
		Assert.Equal(0, Gdm.achievementscompleted[13]);
	}
}
