using System.Collections.Generic;
using UnityEngine;
using Xunit;

// J34 skirmish (scene 2), J26 two-player battles, J7 the full-version scene.
public class SkirmishTests
{
	// Each test is a new launch of the game: a battle another test left leaves the HUD flag set, and a campaign its options.
	public SkirmishTests()
	{
		GameDataManager.HUDActive = false;
		GameDataManager.CurrentGameOptions = new int[3];
	}

	static GameDataManager Data { get { return Host.Get<GameDataManager>("GameDataManager"); } }

	// Scene 0's Skirmish button, then the skirmish scene's start button (its random picks made repeatable).
	static void StartSkirmish(int seed, bool twoPlayers)
	{
		Host.Do("tap Skirmish");
		Host.Do("wait 0.3");
		Assert.Equal(2, Application.loadedLevel);
		if (twoPlayers)
			Host.Do("toggle twoPlayer 1");
		UnityEngine.Random.seed = seed;
		Host.Do("tap StartSkirmish");
	}

	static void QuitBattle()
	{
		Host.Do("tap QuitLevel");
		Host.Do("tap QuitLevelYes");
	}

	[Fact]
	public void SkirmishFightsTheRandomFleetsAtSlotZeroWithBaseEquipmentAndGivesNoRenown()
	{
		Play.Start(0);
		StartSkirmish(2, false);
		LevelLoadManager levels = Host.Get<LevelLoadManager>("LevelLoadManager");
		Assert.Equal(0, Data.currentLevel);
		Assert.Equal(SkirmishManager.weather, GameDataManager.weathertype);
		Vessel player = GameDataManager.playervesselsonlevel[0];
		Assert.Equal(GameDataManager.ActiveShip, player.shipID);
		Assert.Same(typeof(GameDataManager).GetField("baseequipment" + player.shipID).GetValue(Data), player.equipmentlist);
		Assert.Equal(1, GameDataManager.enemyNumberofShips);
		Vessel enemy = GameDataManager.enemyvesselsonlevel[0];
		Assert.Equal(levels.enemy0OnLevel[0], enemy.shipID);
		Assert.NotEqual(player.whichNavy, enemy.whichNavy);

		// heavy damage to the only enemy: 3/4 of slot 0's maximum score
		enemy.vesselTotalDamage = 3;
		QuitBattle();
		Assert.Equal("Strategic Victory", Host.Get<SpriteText>("pointsDisplay[9]").Text);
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
		Data.PlayerOwnedShips[0] = 3000;
		Data.SaveGameData();

		StartSkirmish(1, false);
		Host.Do("tap ScuttleShip");
		Assert.Equal("Scuttled", Host.Get<SpriteText>("statusDisplay[0]").Text);
		Host.Do("tap CleanupLevel");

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
		StartSkirmish(3, true);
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
		Assert.Equal(new[] { "0/" + navy1, "1/" + navy1, "3/" + (1 - navy1), "4/" + (1 - navy1), "0/" + navy1 }, turns);

		QuitBattle();
		Assert.StartsWith("Player 1: ", Host.Get<SpriteText>("pointsDisplay[9]").Text);
	}

	[Fact]
	public void TheCampaignAfterATwoPlayerSkirmishHasItsAIBack()
	{
		Play.Start(0);
		StartSkirmish(3, true);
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
		Assert.False(GameDataManager.enemyvesselsonlevel[0].playercontrolled);
		Assert.Equal(3, GameDataManager.playerSlots.Length);
	}

	[Fact]
	public void BringInFullShowsTheFullVersionSceneAndDismissFullMainClosesIt()
	{
		Play.Start(0);
		Host.Do("tap BringInFull");
		Host.Do("wait 0.3");
		Assert.Equal(3, Application.loadedLevel);
		Assert.Contains("fullVersionMain = in", Host.Do("show fullVersionMain"));
		Assert.Contains("fullVersionMain: Dismiss Back", Host.Do("tap DismissFullMain"));
		Assert.Contains("fullVersionMain = out", Host.Do("show fullVersionMain"));
	}
}
