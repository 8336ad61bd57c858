/*
 * Ends a battle, and also drives the gunnery controls, for a partial UI class in a Unity game.
 * EndLevel, reached directly or through the quit dialogue, hides the HUD and calls
 * InitialiseEndOfLevel. That method grades each ship through GetShipStatus, and every call adds
 * signed tonnage to the shared tonnageTally, fills one points slot and credits the player's ships.
 * The total is then taken as a percentage of the level's maximum, which picks the result text, the
 * stars, the saved best score and the achievements. CleanupLevel later tears the scene down, saves
 * and returns to level selection, unless the campaign-won flag set during scoring shows the
 * completion message instead. The remaining methods turn ranges into elevations, keep a six-shot
 * history per vessel, spawn muzzle smoke and handle camera, projectile, resume and volume buttons.
 */
using UnityEngine;

public partial class UIFunctions : MonoBehaviour {

	//convert angle to bearing to target
	private float ConvertAngleToBearing(float degreestotarget, float currentheading) {
	
		// Gives a relative bearing folded into roughly -180 to 180. For example, a target at 350
		// with heading 10 gives 340, and 340 folds to 340 - 360 = -20.
		degreestotarget -= currentheading; //adjust base angle to target by current heading
		
		// Subtracting the heading can leave a value anywhere from -360 to 360, so one wrap is
		// applied first and values above 180 are then folded negative. For example, target 10 with
		// heading 350 gives -340, which is below -180 and wraps to 20.
		if (degreestotarget < -180) {
			degreestotarget = 360 + degreestotarget;
		} else if (degreestotarget > 360) {
			degreestotarget -= 360;
		}
		if (degreestotarget > 180) {
			degreestotarget -= 360;
		} 
		
		return degreestotarget;
	}
	
	/// <summary>
	/// Returns the heading nudged by a random correction whose size shrinks with distance and grows
	/// with ship tier. For example, distance 20 and a random draw of 0.4 give 0.4*5*(10/20) = 1.0,
	/// which becomes 1.5 when ActiveShip is 2 to 4.
	/// </summary>
	private float GetNewHeading(float degreesHeading, float distance, float xoffset, int actionToTake, bool lastShotHit, float firingDistance) {
		
		float base_correction_value = (Random.value * 5) * (10 / distance); //engagement range effect on enemy firing solution adjustment
		if (GameDataManager.ActiveShip > 4) { base_correction_value *= 2; } //directors and advanced computers
		else if (GameDataManager.ActiveShip > 1) { base_correction_value *= 1.5f; }
		
		// The random sign only survives when xoffset is exactly 0, because the next two lines
		// force the correction to share the sign of a nonzero xoffset.
		if (Random.value < 0.5) { base_correction_value *= -1; } //random mod
		
		//adjustment if on-target (can destabilise ship firecontol and delay re-firing for enemy ships)
		if (xoffset < 0 && base_correction_value > 0) { base_correction_value *= -1; }
		else if (xoffset > 0 && base_correction_value < 0) { base_correction_value *= -1; }
		
		// Halving after a hit and doubling for action 3 are applied in sequence, so a hit together
		// with action 3 leaves the size unchanged.
		if (lastShotHit) { base_correction_value /= 2; } //effect of last shot hit on enemy solution adjustment
		
		if (actionToTake == 3) { base_correction_value *= 2; } //effect to make correction if in bad range
		
		degreesHeading += base_correction_value;
		
		return degreesHeading;
	}
	
	//determine ships destroyed at end of level	
	private void InitialiseEndOfLevel() {

		// Slots 1, 2, 4 and 5 are cleared because they are filled only when escorts or extra
		// enemies exist. Slots 0 and 3 are always rewritten below, so stale text from an earlier
		// level could otherwise remain only in the optional slots.
		statusDisplay[1].Text = string.Empty;
		statusDisplay[2].Text = string.Empty;
		statusDisplay[4].Text = string.Empty;
		statusDisplay[5].Text = string.Empty;
		
		pointsDisplay[1].Text = string.Empty;
		pointsDisplay[2].Text = string.Empty;
		pointsDisplay[4].Text = string.Empty;
		pointsDisplay[5].Text = string.Empty;

		int ship = GameDataManager.enemyvesselsonlevel[0].shipID;
		
		//enemy ship 0 or enemy island
		statusDisplay[3].Text = GetShipStatus(0, gamedatamanager.shipdata_tonnage[ship], 3, ship, false);
		
		//if enemy island, can't be scuttled, can be badly damaged
		if (IsIsland(ship)) { 
			// The island check runs after GetShipStatus, so it only relabels the text; the tonnage
			// already added to the tally is unchanged.
			if (statusDisplay[3].Text == "Sunk" || statusDisplay[3].Text == "Scuttled") {
				statusDisplay[3].Text = "Destroyed";
			}
		}
		
		//enemy ship 1 or enemy aircraft carrier
		int enemyShips = GameDataManager.enemyNumberofShips;
		// Enemies are graded before player ships. GetShipStatus credits positive enemy tonnage to
		// player ships using escort1 and escort2, so the escort globals must already describe this
		// level.
		if (enemyShips > 1) {
			ship = GameDataManager.enemyvesselsonlevel[1].shipID;
			statusDisplay[4].Text = GetShipStatus(1, gamedatamanager.shipdata_tonnage[ship], 4, ship, false);	
		}
		//enemy ship 2
		if (enemyShips > 2) {
			ship = GameDataManager.enemyvesselsonlevel[2].shipID;
			statusDisplay[5].Text = GetShipStatus(2, gamedatamanager.shipdata_tonnage[ship], 5, ship, false);		
		}
			
		//player ship 0
		ship = GameDataManager.playervesselsonlevel[0].shipID;
		statusDisplay[0].Text = GetShipStatus(0, gamedatamanager.shipdata_tonnage[ship], 0, ship, true);
		// A player ship whose status came back as Sunk or Scuttled has its XP reset here, in
		// addition to any change GetShipStatus made to its entry.
		if (statusDisplay[0].Text == "Sunk" || statusDisplay[0].Text == "Scuttled") { //reset any XP for this ship
			ResetShipXP(GameDataManager.playervesselsonlevel[0].shipID);
		}
			
		//player ship 1
		if (GameDataManager.escort1 != -1) {
			ship = GameDataManager.playervesselsonlevel[1].shipID;
			statusDisplay[1].Text = GetShipStatus(1, gamedatamanager.shipdata_tonnage[ship], 1, ship, true);
			if (statusDisplay[1].Text == "Sunk" || statusDisplay[1].Text == "Scuttled") { //reset any XP for this ship
				ResetShipXP(GameDataManager.playervesselsonlevel[1].shipID);
			}
		}
		//player ship 2 
		if (GameDataManager.escort2 != -1) {
			ship = GameDataManager.playervesselsonlevel[2].shipID;
			statusDisplay[2].Text = GetShipStatus(2, gamedatamanager.shipdata_tonnage[ship], 2, ship, true);
			if (statusDisplay[2].Text == "Sunk" || statusDisplay[2].Text == "Scuttled") { //reset any XP for this ship
				ResetShipXP(GameDataManager.playervesselsonlevel[2].shipID);
			}
		}
		
		//calculate achievement display info
		int tally = gamedatamanager.tonnageTally;
		// LevelsCompleted holds the best tally recorded for each level, and change is how far the
		// current tally beats it, or 0 otherwise.
		int prev = gamedatamanager.LevelsCompleted[gamedatamanager.currentLevel];
		int change = 0;
		int levelmax = gamedatamanager.LevelMaxScores[gamedatamanager.currentLevel];
		if (tally > prev) { change = (tally - prev); }
		pointsDisplay[6].Text = string.Format("{0:#,0}", tally);
		pointsDisplay[7].Text = string.Format("{0:#,0}", prev);
		pointsDisplay[8].Text = string.Format("{0:#,0}", change);
		// Example: a tally of 6500 against a level maximum of 10000 gives 65. That is not above
		// 65, so it falls to Tactical Victory because it exceeds 32.
		float scorepercent = ((float)tally / levelmax ) * 100.0f; //overall team captian score, in percentage of total possible score
		// All stars start hidden, so the Defeat and Indecisive branches need no star calls of
		// their own.
		victoryStars[0].Hide(true);
		victoryStars[1].Hide(true);
		victoryStars[2].Hide(true);
		pointsDisplay[9].Text = string.Empty;
		if (GameDataManager.aiDisabled) {
			pointsDisplay[9].Text = "Player 1: ";
		}
		if (scorepercent >= 100f) {
			pointsDisplay[9].Text += "Major Strategic Victory";
			victoryStars[0].Hide(false);
			victoryStars[1].Hide(false);
			victoryStars[2].Hide(false);
		} else if (scorepercent > 65f) {
			pointsDisplay[9].Text += "Strategic Victory";
			victoryStars[0].Hide(true);
			victoryStars[1].Hide(false);
			victoryStars[2].Hide(false);
		} else if (scorepercent > 32) {
			pointsDisplay[9].Text += "Tactical Victory";
			victoryStars[0].Hide(false);
			victoryStars[1].Hide(true);
			victoryStars[2].Hide(true);
		} else if (scorepercent < 0) {
			pointsDisplay[9].Text += "Defeat";
		} else {
			pointsDisplay[9].Text += "Indecisive";
		}
		
		//check for campaign victory
		if (GameDataManager.zoneNumber == 5) {
			// Zones 5 and 50 are the only zones that set warwon. CleanupLevel clears the flag for
			// any other zone and reads it to decide whether to show the completion message.
			if (scorepercent > 32) {
				warwon = true;
			}
		} else if (GameDataManager.zoneNumber == 50) {
			if (scorepercent > 32) {
				warwon = true;
			}
		}
		
		//update save data and renown if new score achieved
		if (change > 0) {
			// Adding change to the stored best makes it equal to the current tally. Renown gains
			// the same amount only outside skirmish mode.
			gamedatamanager.LevelsCompleted[gamedatamanager.currentLevel] += change;
			if (!GameDataManager.skirmish) { gamedatamanager.CurrentRenown += change; }
		}
		
		//check for 'specialist' achievements
		if (gamedatamanager.currentLevel == 45 || gamedatamanager.currentLevel == 90) {
			if (scorepercent > 32) {
				if (GameDataManager.playerNavy == 0) {
					UnlockAchievement(8); //military success
				}
				//unlocks if only one owned ship remains
				if (GameDataManager.ActiveShip == 0 && GameDataManager.playerNavy == 0 && gamedatamanager.USN0InstalledUpgrades[25] != 1) {
					// PlayerOwnedShips entries are counted as owned when nonzero. GetShipStatus
					// stores credited tonnage in them and sets a scuttled player ship back to 1.
					int ownedcount = 0;
					foreach(int state in gamedatamanager.PlayerOwnedShips){
						if (state != 0) { ownedcount++; }
					}
					if (ownedcount == 1) {
						UnlockAchievement(13);
					}
				}
				//ships 9 and 13 not owned
				if (gamedatamanager.PlayerOwnedShips[9] == 0 && gamedatamanager.PlayerOwnedShips[13] == 0 && GameDataManager.playerNavy == 1) {
					UnlockAchievement(34);
				}
			}
		}
		
		//check for 'master commander' and 'admiral of the fleet' achievements
		if (scorepercent >= 100) {
			int zones = 0;
			// The loop starts at index 1, so index 0 never counts. Only levels whose stored best
			// exactly equals their maximum are counted, and exactly 45 such levels unlocks the
			// navy-specific award.
			for (int z = 1; z < gamedatamanager.LevelsCompleted.Length; z++){
				int levelmaxz = gamedatamanager.LevelMaxScores[z];
				int prevz = gamedatamanager.LevelsCompleted[z];
				float levelratio = ((float)prevz / levelmaxz);
				if (levelratio == 1) { zones++; }
			}
			if (zones == 45) {
				if (GameDataManager.playerNavy == 0) {
					UnlockAchievement(15); 
				} else {
					UnlockAchievement(30);
				}
			}
		}
		
		//check for 'lucky shot' achievement
		if (GameDataManager.plungingfire) {
			UnlockAchievement(4);
		}
		//check for 'mag hit' achievement
		if (GameDataManager.maghit == true) {
			UnlockAchievement(5);
		}
		//check for 'thanks for the memories' achievement
		if (StarsPerLevel[gamedatamanager.currentLevel].CurAnimIndex == 3 && GameDataManager.hbombdeployed == true && gamedatamanager.currentLevel > 40) {
			UnlockAchievement(26);
		}
		//check for ship upgrade specialist achievements
		float xpbonus = 1; bool allveterans = true;
		// Navy 0 checks ship indices 0 to 6 and the other navy checks 7 to 13. The first ship
		// whose XP bonus is not exactly 1 stops the scan and withholds the award.
		if (GameDataManager.playerNavy == 0) { 
			for (int i = 0; i < 7; i++) { 
				xpbonus = GetShipXPBonus(i, gamedatamanager.PlayerOwnedShips[i]);
				if (xpbonus != 1) {
					allveterans = false;
					break;
				}
			}
		} else { 
			for (int i = 7; i < 14; i++) { 
				xpbonus = GetShipXPBonus(i, gamedatamanager.PlayerOwnedShips[i]);
				if (xpbonus != 1) {
					allveterans = false;
					break;
				}
			}
		}
		if (allveterans) {
			if (GameDataManager.playerNavy == 0) {
				UnlockAchievement(35); //US Veteran
			} else {
				UnlockAchievement(36); //IJN Veteran
			}
		}
	}
	
	//get ship status for statusDisplay
	private string GetShipStatus(int shipindex, int tonnage, int displayslot, int shipID, bool playernavy) { 
		
		// Returns a status label and, as side effects, adds signed tonnage to tonnageTally, writes
		// points slot displayslot, credits player ships and may unlock achievements. Enemy damage
		// scores positive and player damage scores zero or negative, so the tally is a net result.
		string status = "Undamaged";
		Vessel activeship = GameDataManager.enemyvesselsonlevel[shipindex];
		if (playernavy) {
			activeship = GameDataManager.playervesselsonlevel[shipindex];
		}
		
		// For ordinary ships the damage sum is compared against a fixed threshold of 4. Islands
		// replace both values with sums over their compartments, so the bands become fractions of
		// total compartment capacity.
		float etd = activeship.vesselTotalDamage + activeship.vesselPropulsionDamage + activeship.vesselTotalFlooding; 
		bool sunk = false;
		
		float thresh = 4;
		if (IsIsland(shipID)) { 
			thresh = 0; 
			etd = 0;
			for (int d = 0; d < activeship.otherCompartments.Length; d++) {
				thresh += activeship.otherCompartments[d].compartmentMaximumDamage;
				etd += activeship.otherCompartments[d].compartmentCurrentDamage;
			}
		}
		// Sinking or capsizing is tested before any damage band, so such a vessel counts as fully
		// lost even with zero recorded damage. Grounding while sinking relabels it Scuttled
		// without changing the score.
		if (activeship.isSinking == true || activeship.isCapsizing == true) {
			status = "Sunk";
			if (activeship.grounded == true) {
				status = "Scuttled";
			}
			if (playernavy) {
				tonnage *= -1;
				sunk = true;
			}
		} else if (etd == 0) {
			status = "Undamaged";
			tonnage *= 0;
		} else if (etd < (thresh/4)) {
			status = "Light Damage";
			tonnage /= 4;
			if (playernavy) {
				if (!GameDataManager.aiDisabled) {
					// While the AI is enabled, light and moderate damage to player ships cost
					// nothing. With the AI disabled they subtract the same share that an enemy
					// would have scored.
					tonnage *= 0;
				} else {
					tonnage *= -1;
				}
			}
		} else if (etd < (thresh/2)) {
			status = "Moderate Damage";
			tonnage /= 2;
			if (playernavy) {
				if (!GameDataManager.aiDisabled) {
					tonnage *= 0;
				} else {
					tonnage *= -1;
				}
			}
		} else if (etd < thresh || activeship.disengaging == 10) {
			status = "Heavy Damage";
			// Heavy damage scores three quarters of the tonnage using integer arithmetic. For a
			// player ship with the AI enabled this is then divided by -2. Example: 10000 becomes
			// 7500 for an enemy and -3750 for a player ship.
			tonnage -= (tonnage / 4);
			if (playernavy) {
				if (!GameDataManager.aiDisabled) {
					tonnage /= -2;
				} else {
					tonnage *= -1;
				}
			}
		} else {
			// Reached when damage meets the threshold without the vessel sinking or disengaging at
			// state 10. A player ship here loses its whole tonnage and its PlayerOwnedShips entry
			// is set back to 1.
			status = "Scuttled";
			if (playernavy) {
				tonnage *= -1;
				sunk = true;
				gamedatamanager.PlayerOwnedShips[activeship.shipID] = 1;
			}
		}
		
		gamedatamanager.tonnageTally += tonnage;
		switch (displayslot) {
			case 0:
				pointsDisplay[0].Text = string.Format("{0:#,0}", tonnage);
				break;
			case 1:
				pointsDisplay[1].Text = string.Format("{0:#,0}", tonnage);
				break;
			case 2:
				pointsDisplay[2].Text = string.Format("{0:#,0}", tonnage);
				break;
			case 3:
				pointsDisplay[3].Text = string.Format("{0:#,0}", tonnage);
				break;
			case 4:
				pointsDisplay[4].Text = string.Format("{0:#,0}", tonnage);
				break;
			case 5:
				pointsDisplay[5].Text = string.Format("{0:#,0}", tonnage);
				break;
		}
		// Only a positive result is shared out. Given positive tonnage input, that happens only
		// for enemy ships, because every player branch negates or zeroes the value. Example: 7500
		// with no bomb and 3 player ships gives 2500 to each present ship, or 500 each if the bomb
		// was deployed.
		if (tonnage > 0) {
			int hb = 1;
			if (GameDataManager.hbombdeployed) { hb = 5; }
			tonnage = ( ( (tonnage / hb ) / GameDataManager.playerNumberofShips) );
			gamedatamanager.PlayerOwnedShips[GameDataManager.playervesselsonlevel[0].shipID] += tonnage; 
			if (GameDataManager.escort1 != -1) {gamedatamanager.PlayerOwnedShips[GameDataManager.playervesselsonlevel[1].shipID] += tonnage; }
			if (GameDataManager.escort2 != -1) {gamedatamanager.PlayerOwnedShips[GameDataManager.playervesselsonlevel[2].shipID] += tonnage; }
		}
		// Sunk is set only for player ships in the sinking and fully damaged branches, so these
		// awards depend on the player's own vessel being lost while playing navy 0.
		if (sunk && GameDataManager.playerNavy == 0) { //check for achievement to unlock
			if (activeship.shipID == 0) {
				UnlockAchievement(2);
			} else if (activeship.shipID == 3) {
				UnlockAchievement(1);
				gamedatamanager.achievementscompleted[1] = 1;
			} else if (activeship.shipID == 1) {
				UnlockAchievement(29); //USS Arizona sunk
			}
		}
		//check for 'strategic bomb' achievement
		if (gamedatamanager.currentLevel == 45 && activeship.shipID == 12 && GameDataManager.playerNavy == 0) {
			// The award needs ship 12 destroyed on level 45 as navy 0 without the bomb. The check
			// covers both the sinking flags and a Scuttled label from the damage bands.
			if (activeship.isSinking == true || activeship.isCapsizing == true || status == "Scuttled") {
				if (!GameDataManager.hbombdeployed) {
					UnlockAchievement(11);
				}
			}
		}
		
		return status;
	}
	
	//quit level in game
	private void QuitLevel() {
		// Shows the quit confirmation. The dialogue box moves to its shown position, the HUD is
		// hidden and startRender is set while the player decides. QuitLevelNo reverses each of
		// these steps.
		DismissInfo();
		tutorialpanel.Hide(true);
		bearinglabels[0].SetActive(false);
		bearinglabels[1].SetActive(false);
		bearinglabels[2].SetActive(false);
		bearinglabels[3].SetActive(false);
		bearinglabels[4].SetActive(false);
		bearinglabels[5].SetActive(false);
		bearinglabels[6].SetActive(false);
		bearinglabels[7].SetActive(false);
		bearinglabels[8].SetActive(false);
		bearinglabels[9].SetActive(false); //info view does not render action bar
		dialogueBox.transform.position = new Vector3(-500,1,0);
		GameDataManager.startRender = true;
		HUDholder.SetActive(false);
	}

	//quit level in game yes
	private void QuitLevelYes() {
		// Moves the dialogue box to a parked position, then runs the same end-of-level path as a
		// finished battle.
		dialogueBox.transform.position = new Vector3(-500,-250,0);
		EndLevel();
	}

	//quit level in game no
	private void QuitLevelNo() {
		// Restores the HUD state that QuitLevel removed, refreshes it with UpdateHUD, and parks
		// the dialogue box.
		GameDataManager.startRender = false;
		HUDholder.SetActive(true);
		UpdateHUD();
		dialogueBox.transform.position = new Vector3(-480,-250,0);
	}

	//cleanup level at end of combat
	public void CleanupLevel() {
		//prevent war won being true between campaigns
		if (warwon == true && GameDataManager.zoneNumber != 5 && GameDataManager.zoneNumber != 50) {
			// warwon survives between levels, so it is cleared unless the current zone is one of
			// the two campaign-ending zones.
			warwon = false;
		}

		// A won campaign outside skirmish shows the completion text and the buy button, then
		// returns before any of the scene teardown, saving or music handling below runs.
		if (warwon == true && !GameDataManager.skirmish) { 
			endLevelScreen.transform.position = new Vector3(-480,-250,0); 
			shipyardError.Text = "- - - CONGRATULATIONS - - -\n";
			if (GameDataManager.playerNavy == 0) {
				shipyardError.Text += "US Early War Zones Complete\n\n";
			} else {
				shipyardError.Text += "Imperial Japan Early War Zones Complete\n\n";
			}
			shipyardError.Text += 
			"To continue the fight, get the FULL VERSION featuring;\n\n"+
			"45 zone US and 45 zone Imperial Japan Campaigns\n"+
			"17 playable ships and 8 playable aircraft\n"+
			"Command up to 3 ships in combat\n"+
			"Carrier Operations with Dive Bombers and Torpedo Bombers\n"+
			"Special weapons: Atomic Bomb, Kamikaze and Ohka\n"+
			"44 Achievements to unlock\n"+
			"Shore bombardment missions\n";
			panelManager.BringIn("Dialogue Error Box"); 
			//Web Version Ad 
			buyButton.SetActive(true); 
			return;
		}
		if (!GameDataManager.skirmish) {
			buyButton.SetActive(false);
		}
		// Past this point the order is: switch panels and cameras, reset HUD controls, release
		// level assets, destroy pooled ships, save, and finally destroy the pool object itself.
		levelSelectionPanel.StartTransition("Bring In Forward");
		shipPanel.StartTransition("Bring In Forward");
		if (!GameDataManager.skirmish) {
			// Outside skirmish, the ship that led this level becomes the active ship for level
			// selection.
			GameDataManager.ActiveShip = GameDataManager.playervesselsonlevel[0].shipID;
		}
		endLevelScreen.transform.position = new Vector3(-480,-250,0);
		GUICamera.active = true;
		HUDCamera.active = false;
		MainCamera.active = false;
		
		MainCamera.GetComponent<AudioListener>().enabled = false;
		
		HUDholder.SetActive(true);
		enemyroster.transform.localPosition = new Vector3(-69.07391f,42.35901f,-500f);
		guimaterial.color = new Color(0.5f,0.5f,0.5f,1);
		hudmaterial.color = new Color(0.5f,0.5f,0.5f,1);
		wakematerial.SetFloat("_MMultiplier", 1);
		foreach (GameObject labels in bearinglabels) { labels.active = false; }
		if (shotHistoryButton.StateNum == 1) { shotHistoryButton.ToggleState(); }
		if (finetunesliders.StateNum == 1) { finetunesliders.ToggleState(); SetRotationOrigin(); }
		pacificmap.SetActiveRecursively(true);
		ElevationSlider.Value = 0;
		HeadingSlider.Value = 0.5f;
		ElevationSliderAircraft.Value = 0.5f;
		HeadingSliderAircraft.Value = 0.5f;
		RudderSlider.Value = 0.5f;
		firecontrol.Text = "";
		SolutionUpdate();
		completeActionText.Text = "Next";
		GameDataManager.globalcooldown = 0;
		GameDataManager.cooldownonce = false;
		
		//cleanup skybox
		ObjectPoolManager.DestroyPooled(GameObject.FindWithTag("ActiveSkybox"));
		//destroy texture references
		skyboxmaterial.SetTexture("_MainTex", null);
		// Clearing these texture slots drops the materials' references, so the
		// Resources.UnloadUnusedAssets call that follows can release those textures.
		island1.SetTexture("_MainTex", null);
		island2.SetTexture("_MainTex", null);
		island3.SetTexture("_MainTex", null);
		island4.SetTexture("_MainTex", null);
		wakeshallows.SetTexture("_MainTex", null);
		midwayshallows.SetTexture("_MainTex", null);
		islandAtlas.SetTexture("_MainTex", null);
		Resources.UnloadUnusedAssets();

		//cleanup ships not yet killed by LODs
		ObjectPoolManager.DestroyPooled(GameDataManager.playershipsonlevel[0]);
		// Escorts are destroyed only when their slot is not -1, which matches the checks used
		// during scoring. Every enemy up to enemyNumberofShips is released.
		if (GameDataManager.escort1 > -1) {ObjectPoolManager.DestroyPooled(GameDataManager.playershipsonlevel[1]);}
		if (GameDataManager.escort2 > -1) {ObjectPoolManager.DestroyPooled(GameDataManager.playershipsonlevel[2]);}
		for (int i = 0; i < GameDataManager.enemyNumberofShips; i++) {
			ObjectPoolManager.DestroyPooled(GameDataManager.enemyshipsonlevel[i]);
		}
		
		CompleteActionButton.StartTransition("Dismiss Back");
		BombRelease.StartTransition("Dismiss Back");
		HUD.StartTransition("Bring In Forward");
		finetunesliders.SetToggleState(0);
		ShowHistory(true);
		rosterbutton.Hide(false);
		GameDataManager.freeLookMode = 2;
		GameDataManager.globalcooldown = 0;
		GameDataManager.cooldownonce = false;
		
		EnemyActionDisplay.StartTransition("Dismiss Back");
		enemyactionbaron = false;
		dismisscompletebutton = false;
		bringinHUD = false;
		followIJNButton.Hide(false);

		USNactionTextlocal.Text = "";
		USNactionText = "";
		USNactionTextlocal.Text = "";

		if (finetunesliders.StateNum == 1) { finetunesliders.ToggleState(); }
		if (finetunesliders.StateNum == 1) { finetunesliders.ToggleState(); }
		LevelSelectInit();
		GameDataManager.HUDActive = false;
		GameDataManager.saveonexit = true;
		// saveonexit is set before SaveGameData runs, and music restarts only when its volume is
		// above zero and it is not already playing.
		gamedatamanager.SaveGameData();
		oceansound.Stop();
		windsound.Stop();
		tutorialpanel.Hide(true);
		if (GameDataManager.currentmusicvolume > 0) {
			if (!music.isPlaying) {
				music.Play();
			}
		}
		// The pool object is destroyed last because every DestroyPooled call above still goes
		// through it.
		ObjectPoolManager pool = FindObjectOfType(typeof(ObjectPoolManager)) as ObjectPoolManager;
		Destroy (pool.gameObject);
		GameDataManager.startRender = false;
		
	}

	//end level in game, victory or defeat
	private void EndLevel() {
		// Positions the end-level screen and parks the dialogue box, then calls DismissScreen
		// before InitialiseEndOfLevel so the results are written into a screen that is already in
		// place.
		HUDholder.SetActive(false);
		endLevelScreen.position = new Vector3(-500,1,0);
		dialogueBox.transform.position = new Vector3(-480,-250,0);
		guimaterial.color = new Color(0.5f,0.5f,0.5f,1);
		hudmaterial.color = new Color(0.5f,0.5f,0.5f,1);
		
		MainCamera.GetComponent<AudioListener>().enabled = false;
		
		GUICamera.active = true;
		DismissScreen();
		InitialiseEndOfLevel();
		GameDataManager.startRender = true;
		bearinglabels[0].active = false;
		bearinglabels[8].active = false; //info view does not render action bar
	}

	//force with which projectile leaves barrel -v
	private float GetFireForce(int weaponCalibre) {
		
		//force values tuned to provide appropriate effect
		float firevelocity = 40;
		// Maps a calibre to a launch velocity. Calibres 4 and 5 share 36.2, and any calibre not
		// listed keeps the default of 40.
		switch (weaponCalibre) {
		case 4:
			firevelocity = 36.2f;
			break;
		case 5:
			firevelocity = 36.2f;
			break;
		case 6:
			firevelocity = 45.25f;
			break;
		case 8:
			firevelocity = 50.34f;
			break;
		case 12:
			firevelocity = 55.0f;
			break;
		case 14:
			firevelocity = 58.9f;
			break;
		case 16:
			firevelocity = 61.6f;
			break;
		case 18:
			firevelocity = 65.0f;
			break;
		}
		
		return firevelocity;
	}
	
	//fire control button
	private void FireControl() {
		// State 1 switches to look mode 10 and shows a placeholder reading. FireControlUpdate
		// later toggles the button back, writes the real value and restores mode 2.
		if (firecontrol.StateNum == 1) {
			GameDataManager.freeLookMode = 10;
			firecontrol.Text = "? ? ";
		} else {
			GameDataManager.freeLookMode = 2;
		}
	}
	
	//update fire control
	public void FireControlUpdate(float distance, float calibre) {
		firecontrol.ToggleState();
		// gunptype packs three gun constants for the active player ship. The formula below inverts
		// distance = z + x*(y - elevation)^2, a parabola whose maximum range z is reached at
		// elevation y, so x must be negative for the root to be real.
		Vector3 gunptype = GameDataManager.shipdata_gunparameters[GameDataManager.playervesselsonlevel[GameDataManager.activePlayerSlot].shipID];
		float elevation = 50;
		float rangespread = 0.025f; //crew turret efficiency
		rangespread *= (1-GameDataManager.playershipxpbonus);
		// The range error is up to 2.5% either way, reduced by the crew XP bonus. Example: a bonus
		// of 0.2 gives up to plus or minus 2%, so a range of 100 becomes anything from 98 to 102.
		distance += Random.Range((-distance * rangespread), (distance * rangespread));
		if (distance < gunptype.z) {
				elevation = (Mathf.Sqrt((distance - gunptype.z)/gunptype.x) - gunptype.y ) * -1;
		}
		string space = string.Empty;
		// Values below 9.95 get two leading spaces so that one-digit readings align with two-digit
		// ones. At 9.95 the 0.0 format already rounds up to 10.0.
		if (elevation < 9.95) {
			space = "  ";
		}
		// A distance at or beyond max range keeps the default of 50, which displays as >45.
		// Elevations under 3 are shown as 0.0.
		if (elevation < 3) {
			firecontrol.Text = "  0.0";
		} else if (elevation < 45) {
			firecontrol.Text = space + string.Format("{0:0.0}",elevation);
		} else {
			firecontrol.Text = ">45";
		}
		firecontrol.Text += "%";
		
		GameDataManager.freeLookMode = 2;
		
	}

	//update shotHistory on Vessel for fire control history
	private void ShotHistoryUpdate(Vessel activeVessel, float elevation) {
		// History uses slots 1 to 6, with slot 0 left blank. When a 7th shot arrives, slots 2 to 6
		// shift down into 1 to 5, the count is clamped at 6 and the newest shot goes into slot 6.
		activeVessel.shotsfired++;
		activeVessel.totalshotsfired++;
		if (activeVessel.shotsfired > 6) { //only track top 6 shots
			//within shotHistory, to get x to equal x+1 etc for int 0-6
			activeVessel.shotsfired = 6;
			activeVessel.shotHistory[0] = new Vector4(0,0,0,0);
			activeVessel.shotHistory[1] = new Vector4(activeVessel.shotHistory[2].x, activeVessel.shotHistory[2].y, activeVessel.shotHistory[2].z, activeVessel.shotHistory[2].w);
			activeVessel.shotHistory[2] = new Vector4(activeVessel.shotHistory[3].x, activeVessel.shotHistory[3].y, activeVessel.shotHistory[3].z, activeVessel.shotHistory[3].w);
			activeVessel.shotHistory[3] = new Vector4(activeVessel.shotHistory[4].x, activeVessel.shotHistory[4].y, activeVessel.shotHistory[4].z, activeVessel.shotHistory[4].w);
			activeVessel.shotHistory[4] = new Vector4(activeVessel.shotHistory[5].x, activeVessel.shotHistory[5].y, activeVessel.shotHistory[5].z, activeVessel.shotHistory[5].w);
			activeVessel.shotHistory[5] = new Vector4(activeVessel.shotHistory[6].x, activeVessel.shotHistory[6].y, activeVessel.shotHistory[6].z, activeVessel.shotHistory[6].w);
			activeVessel.shotHistory[activeVessel.shotsfired] = new Vector4(elevation, 0, 0, 0);
		}
		// New entries carry only the elevation, with y, z and w set to 0. FireControlHistory draws
		// only entries whose y is positive.
		activeVessel.shotHistory[activeVessel.shotsfired] = new Vector4(elevation, 0, 0, 0);
	}

	//change in view between M,F,A of FC history
	private void FireControlHistory() {
		// Label 8 follows whether the current action is an aircraft action. When the history
		// button is off and label 8 is inactive, every bearing label is hidden before label 0 is
		// restored.
		ShowHistory(false);
		
		if (IsAircraftAction(GameDataManager.CurrentAction)) {
			bearinglabels[8].SetActive(true);
		} else {
			bearinglabels[8].SetActive(false);
		}
		 
		if (shotHistoryButton.StateNum == 0 && !bearinglabels[8].activeSelf ) {
			foreach (GameObject labels in bearinglabels) {
				labels.active = false; 
			}
		}
		
		GameObject ship = GameDataManager.playershipsonlevel[GameDataManager.activePlayerSlot];
		Quaternion sidetarget = Quaternion.Euler(ship.transform.eulerAngles.x, ship.transform.eulerAngles.y - 90.0f, ship.transform.eulerAngles.z);
		if (GameDataManager.ActiveShip == 0) {
			sidetarget = Quaternion.Euler(ship.transform.eulerAngles.x, ship.transform.eulerAngles.y, ship.transform.eulerAngles.z);
		}
		
		if (shotHistoryButton.StateNum == 0) {
			SetBearingLevelHeight(ship.transform.position.x, ship.transform.position.z);
			bearinglabels[0].active = true;
		}
		if (shotHistoryButton.StateNum == 1) {
			ShowHistory(true);
			bearinglabels[0].active = true;
			foreach (SpriteText fcHisoryLabel in historyReadout) {
				fcHisoryLabel.Text = string.Empty;
			}
			Vessel activeVessel = ship.GetComponent<Vessel>();
			// Walks slots 6 down to 1 and writes readout row histIndex - 1. An entry with a
			// positive y places a label at the ship's position offset by z and w. Any other entry
			// leaves only a newline, so the remaining rows keep their places.
			for (int histIndex = 6; histIndex > 0; histIndex--) {
				string spaces = string.Empty;
				if (activeVessel.shotHistory[histIndex].y > 0) {
					bearinglabels[histIndex].active = true; 
					bearinglabels[histIndex].transform.position = new Vector3(ship.transform.position.x + activeVessel.shotHistory[histIndex].z, 1000, ship.transform.position.z + activeVessel.shotHistory[histIndex].w);
					if (activeVessel.shotHistory[histIndex].x < 9.95) {
						spaces += "  ";
					}
					if (activeVessel.shotsfired == histIndex) {
						spaces += string.Format("{0:0.0}", activeVessel.shotHistory[histIndex].x) + "%\n";
					} else {
						spaces += string.Format("{0:0.0}", activeVessel.shotHistory[histIndex].x) + "%\n";
					}
				historyReadout[histIndex - 1].Text = spaces;
				} else {
				historyReadout[histIndex - 1].Text += "\n";
				}
			}
		}
		SolutionUpdate();
	}
	
	//Gunburst Random Spray
	private void Gunbursts(Vessel activeVessel) {
		// Gun size chooses the smoke prefab and its sideways offset: 0.1 up to size 5, 0.25 above
		// 5 and 0.5 above 12.
		GameObject gunSmokeToUse = gunsmokes;
		float gunsize = 0;
		float burstangle = 0.1f;
		gunsize = GameDataManager.shipdata_gunsize[activeVessel.shipID];
		if (gunsize > 12) { //HE/MP Shells (15+)
			gunSmokeToUse = gunsmokel;
			burstangle = burstangle * 5;
		} else if (gunsize > 5) { //HE/MP Shells
			gunSmokeToUse = gunsmokem;
			burstangle = burstangle * 2.5f;
		}
		// A vessel with this exact name uses only its first four barrels and a 1.5 times larger
		// offset. Every other vessel smokes from each barrel.
		if (activeVessel.name != "shokaku(Clone)") {
			foreach (Transform barrel in activeVessel.gunBarrels) {
				GameObject gunsmoke = ObjectPoolManager.CreatePooled(gunSmokeToUse, barrel.transform.position, barrel.transform.rotation);
				gunsmoke.transform.Translate(Vector3.right * burstangle);
				// Slerp with a t of 1 returns its second rotation, so each puff keeps its barrel's
				// pitch and yaw and gets a random roll from 0 to 360 degrees.
				gunsmoke.transform.rotation = Quaternion.Slerp(base.transform.rotation, Quaternion.Euler(gunsmoke.transform.eulerAngles.x, gunsmoke.transform.eulerAngles.y, (Random.value * 360)), 1);
				
			}
		} else {
			for (int b = 0; b < 4; b++) {
				GameObject gunsmoke = ObjectPoolManager.CreatePooled(gunSmokeToUse, activeVessel.gunBarrels[b].transform.position, activeVessel.gunBarrels[b].transform.rotation);
				gunsmoke.transform.Translate(Vector3.right * burstangle * 1.5f);
				gunsmoke.transform.rotation = Quaternion.Slerp(base.transform.rotation, Quaternion.Euler(gunsmoke.transform.eulerAngles.x, gunsmoke.transform.eulerAngles.y, (Random.value * 360)), 1);
				
			}
		}
	}
	
	//follow IJN camera onscreen button state control
	private void FollowIJN() {
		// States 0 and 1 both follow, with or without auto-rotation, and snap an aircraft camera
		// to its minimum zoom. State 2 stops following and returns an aircraft camera to the
		// active player ship at the last saved zoom.
		switch (followIJNButton.StateNum) {
			case 0: //auto-rotation (with manual control)
				GameDataManager.followIJN = true;
				GameDataManager.followIJNAutoRotate = true;
				if (ManualCameraZoom.followingAircraft == true) { ManualCameraZoom.distance = ManualCameraZoom.minAircraftDistance; }
				break;
			case 1: //follow (with manual control)
				GameDataManager.followIJN = true;
				GameDataManager.followIJNAutoRotate = false;
				if (ManualCameraZoom.followingAircraft == true) { ManualCameraZoom.distance = ManualCameraZoom.minAircraftDistance; }
				break;
			case 2: //disable
				GameDataManager.followIJN = false;
				GameDataManager.followIJNAutoRotate = false;
				if (ManualCameraZoom.followingAircraft == true) {
					ManualCameraZoom.target = GameDataManager.playershipsonlevel[GameDataManager.activePlayerSlot].transform;
					ManualCameraZoom.distance = GameDataManager.lastcamerazoom;
					ManualCameraZoom.followingAircraft = false;
				}
				break;
		}
	}
	
	//abort torpedo or projectile from onscreen button
	private void CancelProjectile() {
		// Type 0 is treated as a shell and anything else as an aircraft. Only an object belonging
		// to the player's navy has its timer zeroed.
		if (GameDataManager.currentProjectileType == 0) {
			Projectile currentproj = GameDataManager.currentProjectile.GetComponent<Projectile>();
			if (currentproj.whichNavy == GameDataManager.playerNavy) { currentproj.timerProjectile = 0; }
		} else {
			Aircraft currentair = GameDataManager.currentProjectile.GetComponent<Aircraft>();
			if (currentair.whichNavy == GameDataManager.playerNavy) { currentair.timerLong = 0; }
		}
	}
	
	//start single player
	private void ContinueGame() {
		
		// A stored version above 0 and below 1.04 blocks continuing, while a stored 0 skips this
		// block.
		if (PreviewLabs.PlayerPrefs.GetFloat("GameVersion") < 1.04f && PreviewLabs.PlayerPrefs.GetFloat("GameVersion") > 0) {
			messageDisplay.Text = "Version 2.0+ requires a New Game.";
			panelManager.BringIn("Dialogue Box");
			return;			
		}
		
		// Data loads once per session, guarded by gameloaded. With no save present the game starts
		// fresh instead.
		if (!gameloaded) {
			gamedatamanager.LoadData();
			gameloaded = true;
		}
		
		if (GameDataManager.SaveGameExists != 1) {
			NewGame();
			return;
		}
		
		WaveSoundOff();
		ClearStartBackgroundRender();
		LevelSelectInit();
		SetCampaignNation();

	}
	
	//volume level update and volume level view
	public void VolumeUpdate() {
		// Slider values map to icon frames from 0, the loudest, to 3. For example, 0.6 plays frame
		// 1. Ocean and wind sounds are then set to 10% and 5% of the new volume.
		float volvalue = VolumeSlider.Value;
		GameDataManager.currentvolume = volvalue;
		if (volvalue > 0.74) {
			volumedisplay.StopAnim();
			volumedisplay.PlayAnim(0);
		} else if (volvalue > 0.49) {
			volumedisplay.StopAnim();
			volumedisplay.PlayAnim(1);
		} else if (volvalue > 0.24) {
			volumedisplay.StopAnim();
			volumedisplay.PlayAnim(2);
		} else {
			volumedisplay.StopAnim();
			volumedisplay.PlayAnim(3);
		}
		oceansound.volume = 0.1f * GameDataManager.currentvolume;
		windsound.volume = 0.05f * GameDataManager.currentvolume;
		
	}
}
