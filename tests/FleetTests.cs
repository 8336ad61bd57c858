/*
 * Each test drives the fleet manager through Host taps and reads the results from the
 * GameDataManager that FleetManager returns, which tests also write to directly to set renown.
 * FleetManager reaches the fleet manager from an empty save and fresh statics, so every test
 * starts with only the navy's first ship owned. State and Offered read a buy toggle by index: the
 * tests expect StateNum 3 for an owned item and 0 for one not bought, and a hidden toggle counts
 * as not offered. Upgrade purchases apply to the ship on show, which forwardship and backship
 * change through the static ActiveShip.
 */
using UnityEngine;
using Xunit;

// The fleet manager, choosing the ship to command and its escorts, buying ships and upgrades with renown.
public class FleetTests
{
	// A new campaign (navy 0 USN / 1 IJN, difficulty 0 normal: no renown / 1 easy: 25,000), then the level
	// selection's way to the fleet manager. Buy toggles: 0-18 the upgrades in upgradeorder, 19-32 ships 0-13;
	// the other navy's are hidden.
	static GameDataManager FleetManager(int navy, int difficulty)
	{
		Play.Start(0);
		Host.Do("tap NewGame");
		// Options 0 and 3 must be set before OptionsAccept, which stores them and opens the map
		// from which the fleet manager is brought in.
		Host.Do("toggle optionButtons[0] " + difficulty);
		Host.Do("toggle optionButtons[3] " + navy);
		Host.Do("tap OptionsAccept");
		Host.Do("tap BringInFleetManager");
		return Host.Get<GameDataManager>("GameDataManager");
	}

	static int State(int toggle)
	{
		return Host.Get<UIStateToggleBtn>("buyToggles[" + toggle + "]").StateNum;
	}

	static bool Offered(int toggle)
	{
		// Loops tap only toggles this returns true for, so the other navy's hidden items are never
		// bought.
		return !Host.Get<UIStateToggleBtn>("buyToggles[" + toggle + "]").IsHidden();
	}

	[Fact]
	public void AnEscortTakenInTheFleetManagerSailsWithTheShipCommanded()
	{
		// Easy difficulty's 25,000 renown is enough for the Fletcher at toggle 20, which is ship
		// 1.
		FleetManager(0, 1);
		Host.Do("tap buyToggles[20]");
		// The ship on show is enemyshipsonlevel[0]; forwardship moves ActiveShip from 0 to 1 and
		// swaps that model.
		Host.Do("tap forwardship");
		Assert.Equal(1, GameDataManager.ActiveShip);
		Assert.Contains("Fletcher Class", Host.Get<UIButton>("shipDisplay").Text);
		Assert.Equal(1, GameDataManager.enemyshipsonlevel[0].GetComponent<Vessel>().shipID);
		// With the Fletcher on show this tap takes it as an escort; backship then returns command
		// to ship 0, so slot 0 should hold the Gato and slot 1 the Fletcher.
		Host.Do("tap uiinfoButtons[8]");
		Host.Do("tap backship");
		Host.Do("tap LeaveShipyard");
		Host.Do("tap levelButtons[1]");
		Host.Do("tap LoadLevel");
		// A few frames let the level spawn the fleets before playervesselsonlevel is read.
		Host.Do("frames 5");
		Assert.Equal(0, GameDataManager.playervesselsonlevel[0].shipID);
		Assert.Equal(1, GameDataManager.playervesselsonlevel[1].shipID);

		// After the battle the fleet manager opens again, buys and is left for the map.
		Host.Do("tap QuitLevel");
		Host.Do("tap QuitLevelYes");
		Host.Do("tap CleanupLevel");
		Host.Do("tap BringInFleetManager");
		Assert.Equal(3, State(20));
		// Host.Do returns what each tap shows, so joining both outputs lets one check cover the
		// purchase and the exit.
		string shown = Host.Do("tap buyToggles[0]") + Host.Do("tap LeaveShipyard");
		Assert.DoesNotContain("Exception", shown);
		Assert.Contains("Level Selection: Bring In Forward", shown);
	}

	[Fact]
	public void PurchasesSpendRenownFitUpgradesToTheShipOnShowAndEarnTheirAchievements()
	{
		GameDataManager gdm = FleetManager(0, 0);
		Assert.Contains("Gato Class", Host.Get<UIButton>("shipDisplay").Text);
		Assert.Equal("Price\n10,000", Host.Get<UIButton>("shipCostDisplay").Text);
		Assert.Equal(3, State(19));
		Assert.False(Offered(14) || Offered(16) || Offered(17) || Offered(26) || Offered(31));
		gdm.CurrentRenown = 2000000;
		// Worked number: 2,000,000 − 1,925,000 means this upgrade cost 75,000.
		string shown = Host.Do("tap buyToggles[18]");
		Assert.Contains("\"Renown\\n1,925,000\"", shown);
		Assert.Equal(3, State(18));
		// Buying it sets index 25 on all seven USN fit arrays, not only on the ship on show.
		foreach (int[] fit in new[] { gdm.USN0InstalledUpgrades, gdm.USN1InstalledUpgrades, gdm.USN2InstalledUpgrades,
			gdm.USN3InstalledUpgrades, gdm.USN4InstalledUpgrades, gdm.USN5InstalledUpgrades, gdm.USN6InstalledUpgrades })
			Assert.Equal(1, fit[25]);
		Assert.Equal(1, gdm.achievementscompleted[7]);

		// HE bought for the Fletcher leaves the Gato without it.
		Host.Do("tap forwardship");
		Host.Do("tap buyToggles[0]");
		Assert.Equal(1, gdm.USN1InstalledUpgrades[1]);
		Host.Do("tap backship");
		Assert.Equal(0, gdm.USN0InstalledUpgrades[1]);
		// The toggle follows the ship on show: the Gato lacks HE, so it reads 0.
		Assert.Equal(0, State(0));

		// What is owned (the atomic bomb, the Gato the campaign starts with) is not bought again.
		Host.Do("tap buyToggles[18]");
		Host.Do("tap buyToggles[19]");
		// 1,925,000 − 1,920,000 = 5,000, the HE alone; the taps on 18 and 19 charged nothing.
		Assert.Equal(1920000, gdm.CurrentRenown);
		Assert.Equal(3, State(19));

		// Toggles 20 to 25 buy ships 1 to 6, completing the USN ships; that earns achievement 16
		// but not 9.
		for (int i = 20; i < 26; i++)
			Host.Do("tap buyToggles[" + i + "]");
		Assert.Equal(1, gdm.PlayerOwnedShips[6]);
		Assert.Equal(1, gdm.achievementscompleted[16]);
		Assert.Equal(0, gdm.achievementscompleted[9]);
		// Achievement 9 only follows once every offered upgrade is bought; 31 is earned by the IJN
		// in the last test.
		for (int i = 0; i < 18; i++)
			if (Offered(i))
				Host.Do("tap buyToggles[" + i + "]");
		Assert.Equal(1, gdm.achievementscompleted[9]);
		Assert.Equal(0, gdm.achievementscompleted[31]);
	}

	[Fact]
	public void WithoutEnoughRenownNothingIsBought()
	{
		GameDataManager gdm = FleetManager(0, 0);
		// 0 renown cannot pay for ship 1: an error box opens, and renown, ownership and the toggle
		// stay as they were.
		string shown = Host.Do("tap buyToggles[20]");
		Assert.Contains("shipyardError: \"\" -> \"Not enough renown\"", shown);
		Assert.Contains("Dialogue Error Box: Bring In Forward", shown);
		Assert.Equal(0, gdm.CurrentRenown);
		Assert.Equal(0, gdm.PlayerOwnedShips[1]);
		Assert.Equal(0, State(20));
		Assert.Contains("Fleet Manager: Bring In Forward", Host.Do("tap DismissShipyardError"));
	}

	[Fact]
	public void AnUnpurchasedShipCannotBeCommanded()
	{
		FleetManager(0, 0);
		// The Fletcher is on show but not owned, so leaving with it commanded is refused.
		Host.Do("tap forwardship");
		string shown = Host.Do("tap LeaveShipyard");
		Assert.Contains("shipyardError: \"\" -> \"Cannot command unpurchased ship\"", shown);
		Assert.Contains("Dialogue Error Box: Bring In Forward", shown);
	}

	[Fact]
	public void TheImperialNavyBrowsesItsOwnShipsAndEarnsItsOwnAchievements()
	{
		// IJN browsing wraps within ships 7 to 13: backship from 7 goes to 13, and forwardship
		// returns to 7.
		GameDataManager gdm = FleetManager(1, 0);
		gdm.CurrentRenown = 2000000;
		Host.Do("tap backship");
		Assert.Equal(13, GameDataManager.ActiveShip);
		Host.Do("tap forwardship");
		Assert.Equal(7, GameDataManager.ActiveShip);

		// Toggle 31 buys ship 12 and earns achievement 37.
		Host.Do("tap buyToggles[31]");
		Assert.Equal(1, gdm.achievementscompleted[37]);
		Host.Do("tap buyToggles[16]");
		Assert.Equal(0, gdm.achievementscompleted[32]);
		// Upgrade 16 fitted to ship 7 leaves achievement 32 unearned; fitted to ship 13 it earns
		// it.
		Host.Do("tap backship");
		Host.Do("tap buyToggles[16]");
		Assert.Equal(1, gdm.achievementscompleted[32]);
		for (int i = 0; i < 33; i++)
			if (Offered(i))
				Host.Do("tap buyToggles[" + i + "]");
		Assert.Equal(1, gdm.achievementscompleted[31]);
		// Buying everything the IJN is offered earns its achievement 31 but neither USN
		// achievement.
		Assert.Equal(0, gdm.achievementscompleted[9]);
		Assert.Equal(0, gdm.achievementscompleted[16]);
	}
}
