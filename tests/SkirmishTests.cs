/*
 * Tests skirmishes, reached from scene 0 through StartSkirmish, which switches to scene 2, sets
 * its toggles and starts a battle. The tests check the battle loaded from the chosen fleets and
 * weather, how it ends and scores, and that it leaves the campaign save and a later campaign as
 * they were. Two-player skirmishes place the enemy ships in the player list, so turns alternate
 * between navies.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

// The skirmish (scene 2) and two-player battles.
public class SkirmishTests
{
	static GameDataManager Data { get { return Host.Get<GameDataManager>("GameDataManager"); } }

	// Scene 0's Skirmish button, the skirmish scene's toggles (`NAME STATE` each), then its start button.
	static void StartSkirmish(bool twoPlayers, params string[] toggles)
	{
		Host.Do("tap Skirmish");
		// The scene switch needs 0.3 s before loadedLevel reads 2.
		Host.Do("wait 0.3");
		Assert.Equal(2, Application.loadedLevel);
		if (twoPlayers)
			Host.Do("toggle twoPlayer 1");
		foreach (string t in toggles)
			Host.Do("toggle " + t);
		Host.Do("tap StartSkirmish");
	}

	static readonly string[] IowaAndFletcherVsYamato = { "weatherType Sunset", "navy USN", "ship Iowa", "escort1 Fletcher", "escort2 None", "enemy1 Yamato", "enemy2 None", "enemy3 None" };

	static void QuitBattle()
	{
		Host.Do("tap QuitLevel");
		Host.Do("tap QuitLevelYes");
	}

	[Fact]
	public void SkirmishFightsTheChosenFleetsInTheChosenWeatherAtSlotZeroAndGivesNoRenown()
	{
		foreach (bool twoPlayers in new[] { true, false })
		{
			Play.Start(0);
			StartSkirmish(twoPlayers, IowaAndFletcherVsYamato);
			Assert.Equal(0, Data.currentLevel);
			// Sunset is weather type 7; ships 5, 1 and 12 are the Iowa, Fletcher and Yamato.
			Assert.Equal(7, GameDataManager.weathertype);
			Assert.Equal(new[] { 5, 1, 12 }, new[] { GameDataManager.playervesselsonlevel[0].shipID, GameDataManager.playervesselsonlevel[1].shipID, GameDataManager.enemyvesselsonlevel[0].shipID });
			// With two players the enemy also counts as a player ship, giving one more.
			Assert.Equal(twoPlayers ? 3 : 2, GameDataManager.playerNumberofShips);
			Assert.Equal(1, GameDataManager.enemyNumberofShips);
			// The Iowa gets the baseequipment5 array itself, so no campaign upgrades apply.
			Assert.Same(Data.baseequipment5, GameDataManager.playervesselsonlevel[0].equipmentlist);
			// the empty enemy slots' camera buttons
			Host.Do("tap EnemyRoster");
			// The taps on the two empty enemy slots output nothing.
			Assert.Equal("", Host.Do("tap uiinfoButtons[6]") + Host.Do("tap uiinfoButtons[7]"));
		}

		// heavy damage to the only enemy: 3/4 of slot 0's maximum score
		GameDataManager.enemyvesselsonlevel[0].vesselTotalDamage = 3;
		QuitBattle();
		Assert.Equal("Strategic Victory", Host.Get<SpriteText>("pointsDisplay[9]").Text);
		// Worked number: a slot-0 maximum of 1,000 gives a tally of 1,000 − 250 = 750, and renown
		// stays 0.
		Assert.Equal(Data.LevelMaxScores[0] - Data.LevelMaxScores[0] / 4, Data.tonnageTally);
		Assert.Equal(0, Data.CurrentRenown);
	}

	[Fact]
	public void ScuttledSkirmishLeavesTheCampaignSaveAsItWas()
	{
		Play.Start(0);
		Host.Do("tap NewGame");
		Host.Do("tap OptionsAccept");
		Data.CurrentRenown = 5000;
		// Distinct marker values that the restart below must find unchanged in the save.
		Data.PlayerOwnedShips[0] = 3000;
		Data.SaveGameData();

		StartSkirmish(false, IowaAndFletcherVsYamato);
		Host.Do("tap QuitLevel");
		Host.Do("tap ScuttleShip");
		Assert.Equal("Scuttled", Host.Get<SpriteText>("statusDisplay[0]").Text);
		Host.Do("tap CleanupLevel");
		// The skirmish scene has no campaign to continue; another skirmish starts from it.
		Assert.Contains("ContinueGame is not on screen", Host.Do("tap ContinueGame"));
		Vessel scuttled = GameDataManager.playervesselsonlevel[0];
		Host.Do("tap StartSkirmish");
		// A new skirmish spawns a new vessel that is not sinking.
		Assert.NotSame(scuttled, GameDataManager.playervesselsonlevel[0]);
		Assert.False(GameDataManager.playervesselsonlevel[0].isSinking);

		// The restart reads the save written before the skirmish: renown, ships, navy and the
		// commanded ship are all as they were.
		Play.Restart(0);
		Host.Do("tap ContinueGame");
		Assert.Equal(5000, Data.CurrentRenown);
		Assert.Equal(3000, Data.PlayerOwnedShips[0]);
		Assert.Equal(0, GameDataManager.playerNavy);
		Assert.Equal(0, GameDataManager.ActiveShip);
	}

	[Fact]
	public void TwoPlayersCommandBothFleetsInTurn()
	{
		Play.Start(0);
		StartSkirmish(true, "ship Iowa", "escort1 Fletcher", "escort2 None", "enemy1 Yamato", "enemy2 Kongo", "enemy3 None");
		// With two players, enemy ship 0 also fills player slot 3 and marks it as a player slot.
		Assert.Same(GameDataManager.enemyvesselsonlevel[0], GameDataManager.playervesselsonlevel[3]);
		Assert.True(GameDataManager.playerSlots[3]);
		int navy1 = GameDataManager.playervesselsonlevel[0].whichNavy;

		List<string> turns = new List<string>();
		for (int i = 0; i < 5; i++)
		{
			turns.Add(GameDataManager.activePlayerSlot + "/" + GameDataManager.playerNavy);
			// A turn that opens with Move Ahead moves first; the HUD comes back for the second action.
			if (Host.Get<SpriteText>("ActionDisplayBar").Text == "Move Ahead")
			{
				Host.Do("tap moveActionButton");
				Host.Do("wait 10");
			}
			Host.Do("tap DoAction");
			Host.Do("wait 6");
			Host.Do("tap CompleteAction");
		}
		// Turns run through slots 0 and 1 of one navy, then slots 3 and 4 of the other, then back
		// to 0; slot 2 is skipped because escort2 is None.
		Assert.Equal(new[] { "0/" + navy1, "1/" + navy1, "3/" + (1 - navy1), "4/" + (1 - navy1), "0/" + navy1 }, turns);

		QuitBattle();
		Assert.StartsWith("Player 1: ", Host.Get<SpriteText>("pointsDisplay[9]").Text);
	}

	[Fact]
	public void TheCampaignAfterATwoPlayerSkirmishHasItsAIBack()
	{
		Play.Start(0);
		StartSkirmish(true, IowaAndFletcherVsYamato);
		QuitBattle();
		Host.Do("tap CleanupLevel");
		Host.Do("tap BringInHelp");
		Host.Do("wait 0.3");
		Host.Do("tap ReturnToMain");
		Host.Do("wait 0.3");
		Host.Do("tap NewGame");
		Host.Do("tap OptionsAccept");
		Host.Do("tap levelButtons[1]");
		Host.Do("tap LoadLevel");
		// The campaign's enemy is AI again, and playerSlots is back to three.
		Assert.False(GameDataManager.enemyvesselsonlevel[0].playercontrolled);
		Assert.Equal(3, GameDataManager.playerSlots.Length);
	}
}
