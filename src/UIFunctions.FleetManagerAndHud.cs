using UnityEngine;


public partial class UIFunctions : MonoBehaviour {

    /// <summary>
    /// State 4 toggles back to 3 and state 2 toggles back to 0. Any other state reaches the Data
    /// read.
    /// </summary>
    private void BuyDelegate(IUIObject control)
    {
        UIStateToggleBtn btn = (UIStateToggleBtn)control;
        if (btn.StateNum == 4)
        {
            btn.SetToggleState(3);
            return;
        }

        if (btn.StateNum == 2)
        {
            btn.SetToggleState(0);
            return;
        }

		int item = (int)btn.Data;
		// Data is 100 + ship id for a ship, otherwise the upgrade's equipment slot; an upgrade is fitted to
		// the ship on show, the atomic bomb (25) and Ohka (32) to every ship of the navy. What is owned
		// already is not bought again.
		if (Owned(item) == 0)
		{
			int price = item > 99 ? gamedatamanager.shipdata_price[item - 100] : gamedatamanager.upgradeprices[item];
			if (price > gamedatamanager.CurrentRenown)
			{
				btn.SetToggleState(0);
				shipyardError.Text = "Not enough renown";
				panelManager.BringIn("Dialogue Error Box");
				return;
			}
			gamedatamanager.CurrentRenown -= price;
			int[][] fits = gamedatamanager.InstalledUpgrades();
			if (item > 99)
			{
				gamedatamanager.PlayerOwnedShips[item - 100] = 1;
			}
			else
			{
				for (int i = 0; i < 7; i++)
				{
					if (item == 25 || item == 32 || i == GameDataManager.ActiveShip % 7)
						fits[i][item] = 1;
				}
			}
			renownDisplay.Text = "Renown\n" + string.Format("{0:#,0}", gamedatamanager.CurrentRenown);
			// Purchase achievements: 7 atomic bomb, 32 kamikaze on a carrier, 37 Yamato, 16 every ship, 9 (USN)
			// or 31 (IJN) every ship of the navy and each of its upgrades on one ship at least.
			if (item == 25)
				UnlockAchievement(7);
			if (item == 30 && gamedatamanager.shipdata_designations[GameDataManager.ActiveShip].StartsWith("CV"))
				UnlockAchievement(32);
			if (item == 112)
				UnlockAchievement(37);
			bool all = true;
			for (int i = 0; i < 7; i++)
			{
				if (gamedatamanager.PlayerOwnedShips[i + 7 * GameDataManager.playerNavy] == 0)
					all = false;
			}
			if (all)
				UnlockAchievement(16);
			foreach (int slot in upgradeorder)
			{
				bool fitted = OtherNavy(slot);
				foreach (int[] fit in fits)
				{
					if (fit[slot] != 0)
						fitted = true;
				}
				if (!fitted)
					all = false;
			}
			if (all)
				UnlockAchievement(GameDataManager.playerNavy == 0 ? 9 : 31);
		}
		btn.SetToggleState(3);
    }

	// forwardship and backship step the ship to command through the player's navy, ships 0-6 or 7-13,
	// and show it.
	void BrowseDelegate(IUIObject control)
	{
		int first = GameDataManager.playerNavy * 7;
		GameDataManager.ActiveShip = first + (GameDataManager.ActiveShip - first + ((UIButton)control == forwardship ? 1 : 6)) % 7;
		ShowFleetShip();
	}

	// The level selection's way in to the fleet manager: offers the player's own navy only and shows the
	// ship to command.
	void BringInFleetManager()
	{
		panelManager.BringIn("Fleet Manager");
		for (int i = 0; i < buyToggles.Length; i++)
		{
			buyToggles[i].Hide(OtherNavy((int)buyToggles[i].Data));
			fleetinfoButtons[i].Hide(OtherNavy((int)fleetinfoButtons[i].Data));
		}
		ShowFleetShip();
	}

	// Shows the ship to command with its price; a buy toggle reads Owned (3) for a ship owned or an upgrade
	// fitted to this ship, else Buy (0).
	void ShowFleetShip()
	{
		ClearStartBackgroundRender();
		levelloadmanager.Background3DRender(true);
		SetShipStats(GameDataManager.ActiveShip, 0, 0, 0, 0, 0, 0, false);
		shipCostDisplay.Text = "Price\n" + string.Format("{0:#,0}", gamedatamanager.shipdata_price[GameDataManager.ActiveShip]);
		foreach (UIStateToggleBtn btn in buyToggles)
			btn.SetToggleState(Owned((int)btn.Data) == 0 ? 0 : 3);
	}

	// A fleet manager item (100 + ship id, or an equipment slot): the ship owned, or the upgrade fitted to the
	// ship on show.
	int Owned(int item)
	{
		return item > 99 ? gamedatamanager.PlayerOwnedShips[item - 100] : gamedatamanager.InstalledUpgrades()[GameDataManager.ActiveShip % 7][item];
	}

	// Whether a fleet manager item (100 + ship id, or an equipment slot) is the other navy's: US only are
	// 19 VT fuse and 25 atomic bomb, Japan only 30 kamikaze, 31 IJN anti-aircraft and 32 Ohka.
	bool OtherNavy(int item)
	{
		if (item > 99)
			return gamedatamanager.shipdata_navy[item - 100] != GameDataManager.playerNavy;
		return GameDataManager.playerNavy == 0 ? item > 29 : item == 19 || item == 25;
	}

    /// <summary>
    /// Per-physics-step HUD state machine. turnNumber -5 means every player ship is sunk and is
    /// handled once, then set to -6. -6 stops the sunk check from firing again.
    /// </summary>
    private void FixedUpdate()
    {
		if (!GameDataManager.HUDActive)
		{
			return;
		}

        if (CompleteActionButton.transform.localPosition.y > -200f && HUD.transform.localPosition.y > 42f)
        {
				HUD.StartTransition("Dismiss Back");
        }

        if (GameDataManager.playermessage != string.Empty)
        {
            USNactionTextlocal.Text = GameDataManager.playermessage;
            GameDataManager.playermessage = string.Empty;
        }

        if (GameDataManager.playersunk == GameDataManager.playerNumberofShips && GameDataManager.turnNumber != -6)
        {
            GameDataManager.turnNumber = -5;
        }

        if (GameDataManager.turnNumber == -5)
        {
            completeActionText.Text = "DONE";
            GameDataManager.PlayersTurn = false;
            GameDataManager.turnNumber = -6;
            return;
        }

        // Finishing action 17 re-enables action choice right away, with no cooldown or complete
        // button.
        if (GameDataManager.ActionDone && GameDataManager.CurrentAction == 17)
        {
            GameDataManager.ActionDone = false;
            GameDataManager.updateactions = true;
            this.UpdateHUD();
            HUD.StartTransition("Bring In Forward");
            finetunesliders.SetToggleState(0);
            CheckTorps(GameDataManager.playervesselsonlevel[GameDataManager.activePlayerSlot]);
            rosterbutton.Hide(false);
            RudderSlider.Value = 0.5f;
            nextprevaction[0].Hide(false);
            GameDataManager.freeLookMode = 2;
            return;
        } 
        else if (GameDataManager.ActionDone)
        {
                followIJNButton.Hide(false);
                GameDataManager.freeLookMode = 2;
                if (BombRelease.transform.position.y > -90f)
                {
                    BombRelease.StartTransition("Dismiss Forward");
                }
                GameDataManager.dropbomb = false;
        }

        // globalcooldown counts down in seconds of game time. The first frame at or below zero
        // snaps it to exactly 0 once (cooldownonce), which the exact == 0f test below depends on.
        if (GameDataManager.globalcooldown > 0f)
        {
            GameDataManager.globalcooldown -= Time.deltaTime;
            followIJNButton.Hide(true);
        }
        else if (GameDataManager.globalcooldown < 1f && GameDataManager.cooldownonce)
        {
            GameDataManager.globalcooldown = 0f;
            GameDataManager.cooldownonce = false;
            GameDataManager.freeLookMode = 2;
        }

        // Outside the player's turn, completion waits for the cooldown to finish. During the
        // player's turn it does not wait.
        if (GameDataManager.ActionDone && !GameDataManager.PlayersTurn && GameDataManager.globalcooldown == 0f)
        {
            GameDataManager.ActionDone = false;
            GameDataManager.freeLookMode = 2;
            cancelprojectilebutton.active = false;
            dismisscompletebutton = true;
            this.BringInCompleteButton();
        }
        else if (GameDataManager.ActionDone && GameDataManager.PlayersTurn)
        {
            cancelprojectilebutton.active = false;
            GameDataManager.ActionDone = false;
            GameDataManager.freeLookMode = 2;
            dismisscompletebutton = true;
            this.BringInCompleteButton();
            // turnNumber -1 makes this the fleet's last action: ActionDone is set again and
            // PlayersTurn is turned off.
            if (GameDataManager.turnNumber == -1)
            {
                completeActionText.Text = "DONE";
                GameDataManager.ActionDone = true;
                GameDataManager.PlayersTurn = false;
            }
        }
    }

    private void FreelookOn()
    {
    }

    /// <summary>
    /// Hides the ship panel and, on the player's turn, the enemy action bar, then points the manual
    /// camera at the map.
    /// </summary>
    public void Freelook()
	{

		shipPanel.StartTransition("Dismiss Forward");
        if (GameDataManager.PlayersTurn)
        {
            if (this.enemyactionbaron)
            {
                this.EnemyActionDisplay.StartTransition("Dismiss Back");
                this.enemyactionbaron = false;
            }
        }

		GameDataManager.freeLookMode = 2;
		ManualCameraZoom.target = pacificmap.transform;

    }

    /// <summary>
    /// Sets the action bar text and shows the one button that matches CurrentAction. Ranges
    /// checked: below 5 are guns, prefixed with the gun size; 5 shows the remaining torpedo count;
    /// 18 shows disengaging + 1; 15 to 19 are moves; 20 is done.
    /// </summary>
    public void ActionBarButtonDisplay()
    {

        if (!GameDataManager.HUDActive)
        {
            return;
        }
        int action = GameDataManager.CurrentAction;
        int shipID = GameDataManager.playervesselsonlevel[GameDataManager.activePlayerSlot].shipID;

        this.fireActionButton.Hide(true);
        this.moveActionButton.Hide(true);
        this.launchActionButton.Hide(true);
        this.doneActionButton.Hide(true);

        if (action < 5)
        {
            ActionDisplayBar.Text = GameDataManager.shipdata_gunsize[shipID] + "\" " + gamedatamanager.ActionNames[action];
            this.fireActionButton.Hide(false);
            return;
        }
        this.ActionDisplayBar.Text = gamedatamanager.ActionNames[action];
        if (action == 5)
        {
            Vessel vessel = GameDataManager.playervesselsonlevel[GameDataManager.activePlayerSlot];
            // The torpedo count is the vessel's torpedo equipment slot minus torpsfired. The slot
            // depends on ActiveShip: 6 for ship 0, 7 for ship 1, 27 otherwise. For example, 8 in
            // slot 6 with 3 fired shows 5.
            if (GameDataManager.ActiveShip == 0 && action == 5)
            {
                this.ActionDisplayBar.Text = ActionDisplayBar.Text + "  " + (vessel.equipmentlist[6] - vessel.torpsfired).ToString();
            }
            else if (GameDataManager.ActiveShip == 1 && action == 5)
            {
                this.ActionDisplayBar.Text = ActionDisplayBar.Text + "  " + (vessel.equipmentlist[7] - vessel.torpsfired).ToString();
            }
            else
            {
                this.ActionDisplayBar.Text = ActionDisplayBar.Text + "  " + (vessel.equipmentlist[27] - vessel.torpsfired).ToString();
            }
            this.fireActionButton.Hide(false);
            return;
        }

        if (action == 18)
        {
            Vessel vessel = GameDataManager.playervesselsonlevel[GameDataManager.activePlayerSlot];
            this.ActionDisplayBar.Text = ActionDisplayBar.Text + "  " + (vessel.disengaging + 1).ToString();
            this.moveActionButton.Hide(false);
            return;
        }

        // Action 11 shows the fire button and then falls through, so it can also show the launch
        // or move button.
        if (action == 11)
        {
            this.fireActionButton.Hide(false);
        }
        if (IsAircraftAction(action))
        {
            this.launchActionButton.Hide(false);
            return;
        }
        if (action > 14 && action < 20)
        {
            this.moveActionButton.Hide(false);
            return;
        }
        if (action == 20)
        {
            this.doneActionButton.Hide(false);
        }
    }

    private void NextAction()
    {

        this.GetAction(1);
    }

    private void PrevAction()
    {
        this.GetAction(0);
    }

    /// <summary>
    /// Steps through actionorder from the slot holding CurrentAction to the next or previous action
    /// the active vessel can take (capableactions), wrapping at either end. direction 1 moves
    /// forward, any other value moves back. A vessel with disengaging != 0 is locked, so nothing
    /// changes.
    /// </summary>
    private void GetAction(int direction)
    {
        Vessel vessel = GameDataManager.playervesselsonlevel[GameDataManager.activePlayerSlot];
        if(vessel.disengaging != 0)
        {
            return;
        }
        // orderIndex ends up as the index of CurrentAction in actionorder. If CurrentAction is not in the
        // array, orderIndex equals actionorder.Length and the forward step then starts past it.
        int orderIndex = 0;
        int[] actionOrder = this.actionorder;
        for (int i = 0; i < actionOrder.Length; i++)
        {
            if (actionOrder[i] == GameDataManager.CurrentAction)
            {
                break;
            }
            orderIndex++;
        }

        if (direction == 1)
        {
            orderIndex++;
            // The forward scan reads actionorder by index up to 22, so actionorder needs at least
            // 23 entries. The scan stops at 23 when no capable action is found.
            while (orderIndex < 23)
            {
                if (vessel.capableactions[this.actionorder[orderIndex]])
                {
                    break;
                }
                orderIndex++;
            }
            // Wrap-around. The values set here are indexes into actionorder, not action ids, and
            // each later rule overrides the one before it: submerged, then ActiveShip 9, then
            // merchant ships.
            if (orderIndex == 23)
            {
                orderIndex = 0;
                if (vessel.submerged)
                {
                    if (vessel.capableactions[5])
                    {
                        orderIndex = 5;
                    }
                    else
                    {
                        // With CurrentGameOptions[1] == 1 a submerged vessel that cannot fire
                        // action 5 wraps to index 20 instead of 19.
                        orderIndex = 19;
                        if (GameDataManager.CurrentGameOptions[1] == 1)
                        {
                            orderIndex = 20;
                        }
                    }
                }

                if (GameDataManager.ActiveShip == 9)
                {
                    if (vessel.capableactions[12])
                    {
                        orderIndex = 12;
                    } 
                    else if (vessel.capableactions[13])
                    {
                        orderIndex = 13;
                            } 
                        else if (vessel.capableactions[22])
                        {
                        orderIndex = 16;
                            }
                        else
                        {
                        orderIndex = 21;
                    }
                }

                if (this.IsMerchant(GameDataManager.ActiveShip))
                {
                    orderIndex = 21;
                }
            }
            GameDataManager.CurrentAction = this.actionorder[orderIndex];
            // Both directions record lastActionTaken, which UpdateHUD reads for every action
            // except 17 and 18.
            vessel.lastActionTaken = GameDataManager.CurrentAction;
            this.ActionBarButtonDisplay();
        }
        else
        {
            orderIndex--;
            while (orderIndex > -1)
            {
                if (vessel.capableactions[this.actionorder[orderIndex]])
                {
                    break;
                }
                orderIndex--;
            }
            // Backward wrap goes to the last slot, index 22, even when that action is not capable.
            if (orderIndex == -1)
            {
                orderIndex = 22;
            }

            GameDataManager.CurrentAction = this.actionorder[orderIndex];
            vessel.lastActionTaken = GameDataManager.CurrentAction;
            this.ActionBarButtonDisplay();
        }
        this.UpdateHUD();
    }

    /// <summary>
    /// Rebuilds the HUD for the active vessel. It picks the action to show, may repair
    /// CurrentAction and the capableactions flags, and shows or hides the sliders, telegraph and
    /// labels to match.
    /// </summary>
    public void UpdateHUD()
    {

        int shownAction = GameDataManager.CurrentAction;
        // Actions 17 and 18 are shown as they are. For every other action the HUD follows the
        // vessel's lastActionTaken.
        if (shownAction != 17 && shownAction != 18)
        {
            shownAction = GameDataManager.playervesselsonlevel[GameDataManager.activePlayerSlot].lastActionTaken;
        }

        // Whenever the vessel can take action 17, that action is forced and CurrentAction is
        // overwritten with it.
        if(GameDataManager.playervesselsonlevel[GameDataManager.activePlayerSlot].capableactions[17])
        {
            shownAction = 17;
            GameDataManager.CurrentAction = 17;
        }


        if (GameDataManager.playervesselsonlevel[GameDataManager.activePlayerSlot].equipmentlist[21] != 0 && !GameDataManager.playervesselsonlevel[GameDataManager.activePlayerSlot].submerged)
        {
            radarbutton.SetActiveRecursively(true);
            GameDataManager.hasradar = true;
        }
        else
        {
            radarbutton.SetActiveRecursively(false);
            GameDataManager.hasradar = false;
        }

        GameObject activeShip = GameDataManager.playershipsonlevel[GameDataManager.activePlayerSlot];
        SetBearingLevelHeight(activeShip.transform.position.x, activeShip.transform.position.z);



        shotHistoryButton.Hide(true);
        ShowHistory(false);
            ActionDisplayBar.Hide(false);



            finetunesliders.Hide(false);
            ElevationSliderAircraft.Hide(true);
            HeadingSliderAircraft.Hide(true);
            fineTuneBackground.Hide(true);
            foreach (GameObject go in bearinglabels)
            {
                go.active = false;
            }

        // Capability is only rechecked when updateactions is set, when ActiveShip is 0 or when the
        // ship is a merchant. The flag is cleared below, so a recheck runs once per request.
        if (GameDataManager.updateactions || GameDataManager.ActiveShip == 0 || this.IsMerchant(GameDataManager.ActiveShip))
        {
            Vessel vessel = activeShip.GetComponent<Vessel>();

            if (!vessel.capableactions[shownAction])
            {
                // When neither the chosen action nor lastActionTaken is capable, a fallback is
                // picked in order: action 0 by default, then submerged, shipID 9 or merchant
                // overrides. shipID 2 with playerNavy 1 replaces all of these with 19.
                if (!vessel.capableactions[vessel.lastActionTaken])
                {
                    GameDataManager.CurrentAction = 0;
                    shownAction = 0;
                    if (vessel.submerged)
                    {
                        if (vessel.capableactions[5])
                        {
                            shownAction = 5;
                            GameDataManager.CurrentAction = 5;
                        }
                        else if (GameDataManager.CurrentGameOptions[1] == 0)
                        {
                            {
                                shownAction = 15;
                                GameDataManager.CurrentAction = 15;
                            }
                        }
                        else
                        {
                            shownAction = 20;
                            GameDataManager.CurrentAction = 20;
                        }
                    }
                    else if (vessel.shipID == 9)
                    {
                        // Ship 9 and merchant ships lose action 0 for good here, so later wraps
                        // cannot land on it.
                        vessel.capableactions[0] = false;
                        if (vessel.capableactions[12])
                        {
                            shownAction = 12;
                            GameDataManager.CurrentAction = 12;
                        }
                        else if (vessel.capableactions[13])
                        {
                            shownAction = 13;
                            GameDataManager.CurrentAction = 13;
                        }
                        else if (vessel.capableactions[22])
                        {
                            shownAction = 22;
                            GameDataManager.CurrentAction = 22;
                        }
                        else
                        {
                            shownAction = 20;
                            GameDataManager.CurrentAction = 20;
                        }
                    }
                    else if (IsMerchant(vessel.shipID))
                    {
                        vessel.capableactions[0] = false;
                        shownAction = 20;
                        GameDataManager.CurrentAction = 20;
                    }
                    if (vessel.shipID == 2 && GameDataManager.playerNavy == 1)
                    {
                        shownAction = 19;
                        GameDataManager.CurrentAction = 19;
                    }
                }
                else
                {
                    GameDataManager.CurrentAction = vessel.lastActionTaken;
                    shownAction = vessel.lastActionTaken;
                }
            }
            GameDataManager.updateactions = false;
            // ActiveShip 0 has actions 0 and 1 switched off while submerged and switched back on
            // when surfaced. Action 1 comes back only with USN0InstalledUpgrades[1] set, and
            // action 0 never does for shipID 9. Radar follows the same surface rule as the check
            // above.
            if (GameDataManager.ActiveShip == 0 && vessel.submerged)
            {
                vessel.capableactions[0] = false;
                vessel.capableactions[1] = false;
                if (vessel.equipmentlist[21] != 0)
                {
                    radarbutton.SetActiveRecursively(false);
                    GameDataManager.hasradar = false;
                }
            }
            else if (GameDataManager.ActiveShip == 0 && !vessel.submerged)
            {
                vessel.capableactions[0] = true;
                if (vessel.shipID == 9)
                {
                    vessel.capableactions[0] = false;
                }
                if (gamedatamanager.USN0InstalledUpgrades[1] != 0)
                {
                    vessel.capableactions[1] = true;
                }
                if (vessel.equipmentlist[21] != 0)
                {
                    radarbutton.SetActiveRecursively(true);
                    GameDataManager.hasradar = true;
                }
            }
        }

        // Actions below 5 and aircraft actions use both aiming sliders. The fine-tune state
        // (StateNum 1) only decides whether the numeric fine-tune displays appear. Aircraft
        // actions then swap in their own sliders and hide the fine-tune toggle.
        if (shownAction < 5 || IsAircraftAction(shownAction))
        {
            if (finetunesliders.StateNum == 1)
            {
                ElevationSlider.Hide(false);
                HeadingSlider.Hide(false);
                bearingFineTuneDisplay.SetActive(true);
                elevationFineTuneDisplay.SetActive(true);
                bearinglabels[0].SetActive(true);
            }
            else
            {
                ElevationSlider.Hide(false);
                HeadingSlider.Hide(false);
                bearingFineTuneDisplay.SetActive(false);
                elevationFineTuneDisplay.SetActive(false);
                bearinglabels[0].SetActive(true);
            }
            finetunesliders.Hide(false);
            telegraph.Hide(true);
            RudderSlider.Hide(true);
            if (IsAircraftAction(shownAction))
            {
                ElevationSlider.Hide(true);
                HeadingSlider.Hide(true);
                ElevationSliderAircraft.Hide(false);
                HeadingSliderAircraft.Hide(false);
                finetunesliders.Hide(true);
                fineTuneBackground.Hide(false);
            }
        }
        else if (shownAction < 15 || shownAction == 11)
        {
            if (finetunesliders.StateNum == 1)
            {
                ElevationSlider.Hide(true);
                HeadingSlider.Hide(false);
                RudderSlider.Hide(true);
                bearingFineTuneDisplay.SetActive(true);
                elevationFineTuneDisplay.SetActive(false);
            }
            else
            {
                ElevationSlider.Hide(true);
                HeadingSlider.Hide(false);
                RudderSlider.Hide(true);
                bearingFineTuneDisplay.SetActive(false);
                elevationFineTuneDisplay.SetActive(false);
            }
            finetunesliders.Hide(false);
            telegraph.Hide(true);
            ElevationDisplay.Text = string.Empty;
            if (GameDataManager.CurrentAction == 5 || GameDataManager.CurrentAction == 11)
            {
                bearinglabels[0].SetActive(true);
            }
        }
        else if (shownAction == 17)
        {
            shotHistoryButton.Hide(true);
            ShowHistory(false);
            ElevationSlider.Hide(true);
            HeadingSlider.Hide(true);
            bearingFineTuneDisplay.SetActive(false);
            elevationFineTuneDisplay.SetActive(false);
            RudderSlider.Hide(false);
            finetunesliders.Hide(true);
            telegraph.Hide(false);
            ActionDisplayBar.Hide(true);
            bearinglabels[0].SetActive(false);
        }
        else
        {
            ElevationSlider.Hide(true);
            HeadingSlider.Hide(true);
            RudderSlider.Hide(true);
            bearingFineTuneDisplay.SetActive(false);
            elevationFineTuneDisplay.SetActive(false);
            telegraph.Hide(true);
            finetunesliders.Hide(true);
            ElevationDisplay.Text = string.Empty;
            HeadingDisplay.Text = string.Empty;
            bearinglabels[0].SetActive(false);
        }

        if(IsAircraftAction(GameDataManager.CurrentAction))
        {
            bearinglabels[8].SetActive(true);
        }

        // SolutionUpdate runs before the heading and elevation texts are cleared for movement and
        // done actions 15, 16, 18, 19 and 20, so those texts stay blank after it.
        this.SolutionUpdate();
        if (shownAction == 15 || shownAction == 16 || shownAction == 18 || shownAction == 19 || shownAction == 20)
        {
            ElevationDisplay.Text = string.Empty;
            HeadingDisplay.Text = string.Empty;
        }


        if(ActionDisplayBar.Text == "None")
        {
            bearinglabels[7].SetActive(false);
            bearinglabels[9].SetActive(false);
            shotHistoryButton.Hide(true);
        }

        // Shot history is offered only for CurrentAction below 4, which is narrower than the below
        // 5 range of gun actions used above.
        if (GameDataManager.CurrentAction < 4)
        {
            shotHistoryButton.Hide(false);
            this.FireControlHistory();
        }
        this.ActionBarButtonDisplay();
    }
}
