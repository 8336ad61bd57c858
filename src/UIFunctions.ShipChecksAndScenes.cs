/*
 * Helpers on the shared UI controller that sort ship indices into groups, turn a ship's XP into a
 * bonus tier and a progress fraction, drive the heading and elevation sliders and the enemy roster
 * panel, choose which player vessel acts next, and load other scenes after a short delay. Nearly
 * all of it reads or writes static state on GameDataManager, such as ActiveShip, activePlayerSlot,
 * CurrentAction and the vessel arrays. SetRotationOrigin, SetElevationOrigin and ResetSliders work
 * on the vessel in the slot that CheckIfPlayersTurn last chose. The classification methods are
 * fixed lookups: HasGuns builds on IsAircraftCarrier, and CheckTorps builds on HasTorpedoes.
 */
using UnityEngine;
using System.Collections;

public partial class UIFunctions : MonoBehaviour {

	/// <summary>
	/// Coroutine that waits the given number of scaled-time seconds and then calls CompleteAction.
	/// It has to be started with StartCoroutine, because calling it directly only creates the
	/// iterator.
	/// </summary>
	IEnumerator AutoNext (float time) {
		yield return new WaitForSeconds(time);
		CompleteAction();
	}

	/// <summary>
	/// Returns the bonus in steps of 0.2 by comparing the XP against multiples of the ship's
	/// tonnage. For example, with tonnage 2000 and 9000 XP, the 4x threshold of 8000 is passed but
	/// the 6x threshold of 12000 is not, so the result is 0.4. Anything below 2x gives 0, and 10x
	/// or more caps the result at 1.
	/// </summary>
	public float GetShipXPBonus(int shipID, int xpamount) {

		float value = 0;
		float tonnage = gamedatamanager.shipdata_tonnage[shipID];

		// A tonnage of exactly 1500 is replaced by 30000, so that ship's thresholds become 60000,
		// 120000 and so on. GetShipXPProgress makes the same substitution, and the two must stay
		// in step.
		if (tonnage == 1500) {
			tonnage = 30000;
		}

		if (xpamount >= (tonnage * 10)) {
			value = 1;
		} else if (xpamount >= (tonnage * 8)) {
			value = 0.8f;
		} else if (xpamount >= (tonnage * 6)) {
			value = 0.6f;
		} else if (xpamount >= (tonnage * 4)) {
			value = 0.4f;
		} else if (xpamount >= (tonnage * 2)) {
			value = 0.2f;
		}

		return value;

	}

	/// <summary>
	/// Returns how far the ship has moved from the lower threshold of the given tier toward the
	/// next one, where tier is a value such as GetShipXPBonus returns. The XP measured is read from
	/// PlayerOwnedShips for the ship.
	/// </summary>
	public float GetShipXPProgress(int shipID, int xpamount, float tier) {
		float progress = 0;
		float tonnage = gamedatamanager.shipdata_tonnage[shipID];

		if (tonnage == 1500) {
			tonnage = 30000;
		}

		// Multiplying by 10 turns the tier into the tonnage multiple of its lower threshold. Tier
		// 0.4 becomes 4, so with tonnage 2000 the range runs from 8000 to 12000.
		tier *= 10;

		// The top tier has no next threshold, so it reports full progress instead of measuring
		// against a range.
		if (tier == 10) {
			progress = 1;
		} else {
			float startxp = tier * tonnage;
			float nextxp = (tier+2) * tonnage;
			// One is subtracted from the stored value before it is measured. With a stored value
			// of 10001 in the 8000 to 12000 range, this gives (10000 - 8000) / 4000 = 0.5. The
			// result is not clamped, so a value below startxp yields a negative fraction.
			progress = (gamedatamanager.PlayerOwnedShips[shipID]-1 - startxp) / (nextxp - startxp);
		}

		return progress;

	}
	
	public bool IsMerchant(int shipindex) {
		// Indices 14, 15 and 26 are the merchant set; HasGuns rejects the same three.
		if(shipindex == 14 || shipindex == 15 || shipindex == 26){
			return true;
		} else {
			return false;
		}
	}
	
	
	public bool IsCarrier(int shipindex) {
		// Index 9 appears both here and in HasGuns' no-gun list, while 6 and 13 lose their guns
		// only under an option.
		if(shipindex == 3 || shipindex == 6 || shipindex == 9 || shipindex == 13){
			return true;
		} else {
			return false;
		}
	}

	
	bool IsEscortCarrier(int shipindex) {
		if(shipindex == 3 || shipindex == 9){
			return true;
		} else {
			return false;
		}
	}
	
	
	bool IsAircraftCarrier(int shipindex) {
		if(shipindex == 6 || shipindex == 13){
			return true;
		} else {
			return false;
		}
	}
	
	bool IsSubmarine(int shipindex) {
		if(shipindex == 0){
			return true;
		} else {
			return false;
		}
	}

	bool IsEscort(int shipindex) {
		if(shipindex == 1 || shipindex == 7 || shipindex == 8){
			return true;
		} else {
			return false;
		}
	}

	public bool IsIsland(int shipindex) {
		// The bounds are exclusive, so only indices 16 through 25 count as islands.
		if(shipindex > 15 && shipindex < 26){
			return true;
		} else {
			return false;
		}
	}
	
	bool HasTorpedoes(int shipindex) {
		// CheckTorps returns early for any ship outside this set.
		if(shipindex == 0 || shipindex == 1 || shipindex == 7 || shipindex == 8 || shipindex == 10) {
			return true;
		}else{
			return false;
		}
	}
	
	bool HasGuns(int shipindex) {
		// Indices 9, 14, 15 and 26 never have guns. Aircraft carriers lose their guns only while
		// CurrentGameOptions[1] is 0, the same option that selects the heading mapping in
		// SetRotationOrigin and ResetSliders.
		if(shipindex == 14 || shipindex == 15 || shipindex == 26 || shipindex == 9) {
			return false;
		}else if(GameDataManager.CurrentGameOptions[1] == 0 && IsAircraftCarrier(shipindex)){
			return false;
		}else{
			return true;
		}
	}
	
	/// <summary>
	/// Any index that no case lists, including 21 through 25, keeps the default value of small.
	/// </summary>
	string ShipSize(int shipindex) {
		string classification = "small";
		
		switch(shipindex) {
		case 0:
			classification = "small";
			break;
		case 1:
			classification = "small";
			break;
		case 2:
			classification = "medium";
			break;
		case 3:
			classification = "medium";
			break;
		case 4:
			classification = "medium";
			break;
		case 5:
			classification = "large";
			break;
		case 6:
			classification = "large";
			break;
		case 7:
			classification = "small";
			break;
		case 8:
			classification = "medium";
			break;
		case 9:
			classification = "medium";
			break;
		case 10:
			classification = "medium";
			break;
		case 11:
			classification = "large";
			break;
		case 12:
			classification = "large";
			break;
		case 13:
			classification = "large";
			break;
		case 14:
			classification = "small";
			break;
		case 15:
			classification = "small";
			break;
		case 16:
			classification = "small";
			break;
		case 17:
			classification = "small";
			break;
		case 18:
			classification = "small";
			break;
		case 19:
			classification = "small";
			break;
		case 20:
			classification = "small";
			break;
		case 26:
			classification = "medium";
			break;
		}
		
		return classification;
	}
	
	/// <summary>
	/// One campaign panel is hidden by moving it to z -500, the same offset HudDisplayed uses to
	/// hide the HUD. A playerNavy of 0 shows the USN panel, and any other value shows the IJN
	/// panel.
	/// </summary>
	void SetCampaignNation() {
		if (GameDataManager.playerNavy == 0) {
			ijncampaign.transform.localPosition = new Vector3(0,0,-500);
			usncampaign.transform.localPosition = new Vector3(0,0,0);			
		}else{
			ijncampaign.transform.localPosition = new Vector3(0,0,0);
			usncampaign.transform.localPosition = new Vector3(0,0,-500);
		}
	}
	
	/// <summary>
	/// Maps between the active vessel's heading and the 0..1 HeadingSlider. With option 1 set, the
	/// slider spans 360 degrees centred on 0.5; otherwise it spans 90 degrees starting at heading
	/// 225.
	/// </summary>
	void SetRotationOrigin() {
		if (GameDataManager.CurrentGameOptions[1] == 1) {
			// In fine-tune mode, the current slider position is saved as rotationorigin and the
			// slider is recentred at 0.5, so later movement acts as an offset. A slider value of
			// 0.75 gives an origin of 360 * 0.25 = 90.
			if (finetunesliders.StateNum == 1) {
				rotationorigin = (360f) * (-0.5f + HeadingSlider.Value);
				HeadingSlider.Value = 0.5f;
			} else {
				HeadingSlider.Value = (GameDataManager.playervesselsonlevel[GameDataManager.activePlayerSlot].CurrentHeading / 360) + 0.5f;
			}
		} else {
			if (finetunesliders.StateNum == 1) {
				// Slider 0.5 gives 90 * 0.5 + 220 = 265 here.
				rotationorigin = (90f) * HeadingSlider.Value + 220f;
				HeadingSlider.Value = 0.5f;
			} else {
				// A heading of 270 gives (270 - 225) / 90 = 0.5.
				HeadingSlider.Value = (GameDataManager.playervesselsonlevel[GameDataManager.activePlayerSlot].CurrentHeading - 225) / 90f;
			}
		}
		
		if (finetunesliders.StateNum == 1) {
			bearingFineTuneDisplay.SetActive(true);
		} else {
			bearingFineTuneDisplay.SetActive(false);
		}
		
		// Runs the elevation step last, so both sliders switch mode together and the HUD refreshes
		// once at the end.
		SetElevationOrigin();
	}

	/// <summary>
	/// Uses the same origin scheme for elevation over 0 to 45 degrees. In fine-tune mode, a slider
	/// value of 0.4 stores an origin of 18 and recentres the slider; otherwise an elevation of 18
	/// sets the slider to 0.4.
	/// </summary>
	void SetElevationOrigin() {
		if (finetunesliders.StateNum == 1) {
			elevationorigin = 45f * ElevationSlider.Value;
			ElevationSlider.Value = 0.5f;
			elevationFineTuneDisplay.SetActive(true);
		} else {
			ElevationSlider.Value = GameDataManager.playervesselsonlevel[GameDataManager.activePlayerSlot].CurrentElevation /45f;
			elevationFineTuneDisplay.SetActive(false);
		}
		UpdateHUD();
	}

	void HudDisplayed(bool displayed) {
		if (displayed) {
			HUDholder.transform.localPosition = (Vector3.zero);
		} else {
			HUDholder.transform.localPosition = new Vector3(0,0,-500);
		}
	}
	
	bool IsAircraftAction(int currentAction) {
		// Tests the global CurrentAction against actions 12, 13, 14, 21 and 22.
		if (GameDataManager.CurrentAction == 12 || GameDataManager.CurrentAction == 13 || GameDataManager.CurrentAction == 14 || GameDataManager.CurrentAction == 21 || GameDataManager.CurrentAction == 22) {
			return true;
		}else{
			return false;
		}
	}
	
	/// <summary>
	/// Toggles the roster panel. A z above -3 means it is shown (it is placed at -2), so it is
	/// pushed to -500. Otherwise, every button and icon is refreshed before the panel is moved in.
	/// Player slots 0 to 2 map to uiinfoButtons 2 to 4 and reporticons 6 to 8, and enemy slots 0 to
	/// 2 map to buttons 5 to 7 and icons 9 to 11.
	/// </summary>
	void EnemyRoster() {
		USNactionTextlocal.Text = string.Empty;

		var mygray = new Color32(153,153,153,255);
		var mywhite = new Color32(255,255,255,255);
		var mygreen = new Color32(220,220,130,255);

		if (enemyroster.transform.localPosition.z > -3) {
			enemyroster.transform.localPosition = new Vector3(-69.07391f,42.35901f,-500);
		} else {
			// A vessel whose y position is above 2000 gets a disabled button and a gray icon.
			if (GameDataManager.playervesselsonlevel[0].transform.position.y > 2000) {
				//disable
				uiinfoButtons[2].controlIsEnabled = false;
				levelloadmanager.reporticons[6].SetColor(mygray);
			}else{
				uiinfoButtons[2].controlIsEnabled = true;
				levelloadmanager.reporticons[6].SetColor(mywhite);
			}
	
			// Escort slots are checked only when an escort is assigned; GetEscort sets escort1 and
			// escort2 to -1 when they are empty.
			if(GameDataManager.escort1 > -1) {
				if (GameDataManager.playervesselsonlevel[1].transform.position.y > 2000) {
					//disable
					uiinfoButtons[3].controlIsEnabled = false;
					levelloadmanager.reporticons[7].SetColor(mygray);
				}else{
					uiinfoButtons[3].controlIsEnabled = true;
					levelloadmanager.reporticons[7].SetColor(mywhite);
				}
			}
			
			if (GameDataManager.escort2 > -1) {
				if (GameDataManager.playervesselsonlevel[2].transform.position.y > 2000) {
					//disable
					uiinfoButtons[4].controlIsEnabled = false;
					levelloadmanager.reporticons[8].SetColor(mygray);
				}else{
					uiinfoButtons[4].controlIsEnabled = true;
					levelloadmanager.reporticons[8].SetColor(mywhite);
				}
			}
	
			if (GameDataManager.enemyvesselsonlevel[0].transform.position.y > 2000) {
				//disable
				uiinfoButtons[5].controlIsEnabled = false;
				levelloadmanager.reporticons[9].SetColor(mygray);
			}else{
				uiinfoButtons[5].controlIsEnabled = true;
				levelloadmanager.reporticons[9].SetColor(mywhite);
			}
	
			// The second and third enemy buttons are unhidden only when the level has that many
			// enemy ships.
			if (levelloadmanager.enemyshipsOnLevel[gamedatamanager.currentLevel] > 1) {
				uiinfoButtons[6].Hide(false);
				if (GameDataManager.enemyvesselsonlevel[1].transform.position.y > 2000) {
					//disable
					uiinfoButtons[6].controlIsEnabled = false;
					levelloadmanager.reporticons[10].SetColor(mygray);
				}else{
					uiinfoButtons[6].controlIsEnabled = true;
					levelloadmanager.reporticons[10].SetColor(mywhite);
				}
			}
			
			if (levelloadmanager.enemyshipsOnLevel[gamedatamanager.currentLevel] > 2) {
				uiinfoButtons[7].Hide(false);
				if (GameDataManager.enemyvesselsonlevel[2].transform.position.y > 2000) {
					//disable
					uiinfoButtons[7].controlIsEnabled = false;
					levelloadmanager.reporticons[11].SetColor(mygray);
				}else{
					uiinfoButtons[7].controlIsEnabled = true;
					levelloadmanager.reporticons[11].SetColor(mywhite);
				}
			}
			// This runs after the gray and white pass, so the acting slot's icon always ends up
			// green, even if it was just grayed.
			if (GameDataManager.PlayersTurn) {
				switch (GameDataManager.activePlayerSlot) {
				case 0:
					levelloadmanager.reporticons[6].SetColor(mygreen);
					break;
				case 1:
					levelloadmanager.reporticons[7].SetColor(mygreen);
					break;
				case 2:
					levelloadmanager.reporticons[8].SetColor(mygreen);
					break;
				case 3:
					levelloadmanager.reporticons[9].SetColor(mygreen);
					break;
				case 4:
					levelloadmanager.reporticons[10].SetColor(mygreen);
					break;
				case 5:
					levelloadmanager.reporticons[11].SetColor(mygreen);
					break;
				}
			}
			
			enemyroster.transform.localPosition = new Vector3(-69.07391f,42.35901f,-2);
		}
	}
	
	int GetActiveEnemyShips() {
		// Starts from the level's enemy count and subtracts one for each ship that is sinking,
		// capsizing or has disengaging set to 10. Ship 1 is checked only when there are at least
		// two enemies, and ship 2 only when there are exactly three. A sunk island subtracts one
		// more, so three ships with one sinking and islandsunk set gives 1.
		int totalenemyships = levelloadmanager.enemyshipsOnLevel[gamedatamanager.currentLevel];
		int activeEnemyShips = totalenemyships;
		
		if (GameDataManager.enemyvesselsonlevel[0].isSinking || GameDataManager.enemyvesselsonlevel[0].isCapsizing || GameDataManager.enemyvesselsonlevel[0].disengaging == 10) {
			activeEnemyShips--;
		}
		if (totalenemyships >= 2) {
			if (GameDataManager.enemyvesselsonlevel[1].isSinking || GameDataManager.enemyvesselsonlevel[1].isCapsizing || GameDataManager.enemyvesselsonlevel[1].disengaging == 10) {
				activeEnemyShips--;
			}
		}
		if (totalenemyships == 3) {
			if (GameDataManager.enemyvesselsonlevel[2].isSinking || GameDataManager.enemyvesselsonlevel[2].isCapsizing || GameDataManager.enemyvesselsonlevel[2].disengaging == 10) {
				activeEnemyShips--;
			}
		}
		if (GameDataManager.islandsunk) {
			activeEnemyShips--;
		}
		return activeEnemyShips;
	}
	
	/// <summary>
	/// When following is on, through followIJN or the follow argument, the current zoom is saved to
	/// lastcamerazoom and ManualCameraZoom is aimed at the target. The distance argument also
	/// becomes the minimum aircraft distance, and the yaw is matched to the target's heading only
	/// when auto-rotate or follow is set.
	/// </summary>
	public void AircraftCamera(Transform target, bool follow, float distance, float y, bool checkmessage) {
		if (GameDataManager.followIJN || follow) {
			GameDataManager.lastcamerazoom = ManualCameraZoom.distance;
			ManualCameraZoom.distance = distance;
			ManualCameraZoom.minAircraftDistance = distance;
			ManualCameraZoom.y = y;
			ManualCameraZoom.target = target;
			ManualCameraZoom.followingAircraft = true;

			if (GameDataManager.followIJNAutoRotate || follow) {
				ManualCameraZoom.x = target.eulerAngles.y;
			}
		}

		// LateUpdate is called directly so the new camera settings are applied now rather than at
		// the engine's next LateUpdate.
		GameDataManager.manualcamerazoom.LateUpdate();

		// The tip is shown at most once, because aircraftMessage stays set. It also needs
		// bearinglabels[8] to lie within 2 units of the active player ship.
		if (checkmessage && Vector3.Distance(bearinglabels[8].transform.position, GameDataManager.playershipsonlevel[GameDataManager.activePlayerSlot].transform.position) < 2 && !GameDataManager.aircraftMessage) {
			GameDataManager.playermessage = "TIP: Tap enemy target and line up\naircraft attack icon directly against that target\n before launching";
			GameDataManager.aircraftMessage = true;
		}
	}
	
	public void ResetMainCamera() {
		// Restores depth 0, a full-screen viewport and a 30 degree field of view.
		MainCamera.camera.depth = 0f;
		MainCamera.camera.rect = new Rect(0.0f, 0.0f, 1.0f, 1f);
		MainCamera.camera.fieldOfView = 30;
	}
	
	void BackToMain () {
		DismissScreen();
		// When startRender is set, the background render is left running; BackToMainRender sets
		// that flag.
		if(!GameDataManager.startRender){
			levelloadmanager.Background3DRender(false);
		}
		
	}
	
	void BackToMainRender() {
		GameDataManager.startRender = true;
		levelloadmanager.Background3DRender(false);
		pacificmap.SetActive(false);
		ResetMainCamera();
	}
	
	public void WaveSoundOff() {
		oceansound.Stop();
		windsound.Stop();
	}
	
	void BringInHelp() {
		StartCoroutine(LoadHelp());
	}
	
	void BringInFull() {
		StartCoroutine(LoadFull());
	}

	IEnumerator LoadHelp() {
		// Each loader waits 0.2 seconds and then loads a scene by build index: help 1, skirmish 2,
		// full 3.
		yield return new WaitForSeconds(0.2f);
		Application.LoadLevel(1);
	}
	
	IEnumerator LoadFull() {
		yield return new WaitForSeconds(0.2f);
		Application.LoadLevel(3);
	}
	
	void Skirmish() {
		StartCoroutine(LoadSkirmish());
	}
	
	IEnumerator LoadSkirmish() {
		yield return new WaitForSeconds(0.2f);
		Application.LoadLevel(2);
	}

	void DismissHelp() {
		levelloadmanager.Background3DRender(false);
	}

	// Slides the level selection screen out, as LoadLevel does, when leaving it for the main menu
	// or the end-of-level screen.
	void DismissScreen() {
		levelSelectionPanel.StartTransition("Dismiss Back");
	}
	
	public void ClearStartBackgroundRender() {
		// Acts only while startRender is set and clears the flag at the end, so a repeated call
		// does nothing. It returns the skybox and the enemy ships to the pool, drops the skybox
		// texture, then turns off the main camera and its AudioListener.
		if(GameDataManager.startRender){
			ObjectPoolManager.DestroyPooled(GameObject.FindWithTag("ActiveSkybox"));
			skyboxmaterial.SetTexture("_MainTex", null);
			Resources.UnloadUnusedAssets();
			for(int i = 0; i < GameDataManager.enemyNumberofShips; i++){
				ObjectPoolManager.DestroyPooled(GameDataManager.enemyshipsonlevel[i]);
			}
			
			MainCamera.active = false;
			AudioListener camAudio = MainCamera.GetComponent<AudioListener>();
			camAudio.enabled = false;
			GameDataManager.startRender = false;
		}
	}
	
	void ShowHistory(bool display) {
		if(display){
			foreach(SpriteText text in historyReadout) {
				text.Hide(false);
			}
		}else{
			foreach(SpriteText text in historyReadout) {
				text.Hide(true);
			}
		}
	}
	
	/// <summary>
	/// Advances the active vessel's torpedo reload. Ships without torpedoes, and calls made while
	/// CurrentAction is 17, are skipped.
	/// </summary>
	void CheckTorps(Vessel activeVessel){

		if(!HasTorpedoes(activeVessel.shipID) || GameDataManager.CurrentAction == 17){
			return;
		}

		// For ships 0 and 1, the counter rises on each call while torpsfired equals equipmentlist
		// entry 6 or 7. On the third count it resets to 0, one torpedo is handed back and action 5
		// is enabled again.
		if(activeVessel.shipID == 0){
			if(activeVessel.equipmentlist[6] == activeVessel.torpsfired){
				activeVessel.torpedoReload++;
			}
			
			if(activeVessel.torpedoReload == 3){
				activeVessel.torpedoReload = 0;
				activeVessel.torpsfired--;
				GameDataManager.playermessage = "Torpedo Reloaded";
				activeVessel.capableactions[5] = true;
			}			
		}else if(activeVessel.shipID == 1){
			if(activeVessel.equipmentlist[7] == activeVessel.torpsfired){
				activeVessel.torpedoReload++;
			}
			
			if(activeVessel.torpedoReload == 3){
				activeVessel.torpedoReload = 0;
				activeVessel.torpsfired--;
				GameDataManager.playermessage = "Torpedo Reloaded";
				activeVessel.capableactions[5] = true;
			}	
		}else{
			// For the other torpedo ships, the reload test sits inside the equality check, so the
			// counter only completes on a call where torpsfired still equals equipmentlist[27].
			if(activeVessel.equipmentlist[27] == activeVessel.torpsfired){
				activeVessel.torpedoReload++;
				if(activeVessel.torpedoReload == 3 && activeVessel.shipID != 11){
					activeVessel.torpedoReload = 0;
					activeVessel.torpsfired--;
					GameDataManager.playermessage = "Torpedo Reloaded";
					activeVessel.capableactions[5] = true;
				}
			}
		}		
	}
	
	/// <summary>
	/// Puts ActiveShip into escort slot 1, or into slot 2 for any other number. Picking the ship
	/// already in that slot clears it to -1. Otherwise, the ship is assigned only if its
	/// PlayerOwnedShips entry is above zero, and the other slot is cleared if it held the same
	/// ship, so this call never leaves one ship in both slots.
	/// </summary>
	void GetEscort(int number) {
		if (number == 1) {
			if (GameDataManager.escort1 == GameDataManager.ActiveShip) {
				GameDataManager.escort1 = -1;
				escort1Sprite.StopAnim();
			} else if (gamedatamanager.PlayerOwnedShips[GameDataManager.ActiveShip] > 0) {
				GameDataManager.escort1 = GameDataManager.ActiveShip;
				escort1Sprite.PlayAnim(GameDataManager.escort1);
				if (GameDataManager.escort2 == GameDataManager.escort1) {
					GameDataManager.escort2 = -1;
					escort2Sprite.StopAnim();
				}
			}
		} else {
			if (GameDataManager.escort2 == GameDataManager.ActiveShip) {
				GameDataManager.escort2 = -1;
				escort2Sprite.StopAnim();
			} else if (gamedatamanager.PlayerOwnedShips[GameDataManager.ActiveShip] > 0) {
				GameDataManager.escort2 = GameDataManager.ActiveShip;
				escort2Sprite.PlayAnim(GameDataManager.escort2);
				if (GameDataManager.escort1 == GameDataManager.escort2) {
					GameDataManager.escort1 = -1;
					escort1Sprite.StopAnim();
				}
			}
		}
	}

	/// <summary>
	/// Gives the turn to the first ready vessel, trying slots 0, 1 and 2, then 3 to 5 only when
	/// aiDisabled. A vessel is ready when its takenaction is below 2, it is not sinking and its
	/// disengaging is not 10; slots 1 to 5 also need their playerSlots flag. The chosen vessel sets
	/// ActiveShip, activePlayerSlot and playerNavy, and ResetSliders loads its controls.
	/// </summary>
	public bool CheckIfPlayersTurn(){
		// When all enemies are sunk, turnNumber is set to -5 and no turn is given, unless
		// aiDisabled is set.
		if(GameDataManager.enemyNumberofShips == GameDataManager.enemysunk && !GameDataManager.aiDisabled){
			GameDataManager.turnNumber = -5;
			return false;
		}

		// ijnFinished carries over between calls. With aiDisabled, a call that finds no ready
		// vessel resets taken actions and sets the flag, and the next call resets them again
		// before searching.
		if(ijnFinished){
			ResetTakenAction();
			ijnFinished = false;
		}

		if(GameDataManager.playervesselsonlevel[0].takenaction < 2 && !GameDataManager.playervesselsonlevel[0].isSinking && GameDataManager.playervesselsonlevel[0].disengaging != 10){
			GameDataManager.ActiveShip = GameDataManager.playervesselsonlevel[0].shipID;
			GameDataManager.activePlayerSlot = 0;
			GameDataManager.PlayersTurn = true;
			
			ResetSliders(GameDataManager.playervesselsonlevel[0]);
			GameDataManager.playerNavy = GameDataManager.playervesselsonlevel[0].whichNavy;
			return true;
		}else if (GameDataManager.playerSlots[1] && GameDataManager.playervesselsonlevel[1].takenaction < 2 && !GameDataManager.playervesselsonlevel[1].isSinking && GameDataManager.playervesselsonlevel[1].disengaging != 10){
			GameDataManager.ActiveShip = GameDataManager.playervesselsonlevel[1].shipID;
			GameDataManager.activePlayerSlot = 1;
			GameDataManager.PlayersTurn = true;

			ResetSliders(GameDataManager.playervesselsonlevel[1]);
			GameDataManager.playerNavy = GameDataManager.playervesselsonlevel[1].whichNavy;
			return true;
		}else if (GameDataManager.playerSlots[2] && GameDataManager.playervesselsonlevel[2].takenaction < 2 && !GameDataManager.playervesselsonlevel[2].isSinking && GameDataManager.playervesselsonlevel[2].disengaging != 10){
			GameDataManager.ActiveShip = GameDataManager.playervesselsonlevel[2].shipID;
			GameDataManager.activePlayerSlot = 2;
			GameDataManager.PlayersTurn = true;

			ResetSliders(GameDataManager.playervesselsonlevel[2]);
			GameDataManager.playerNavy = GameDataManager.playervesselsonlevel[2].whichNavy;
			return true;
		}else if (GameDataManager.aiDisabled){
			if(GameDataManager.playerSlots[3] && GameDataManager.playervesselsonlevel[3].takenaction < 2 && !GameDataManager.playervesselsonlevel[3].isSinking && GameDataManager.playervesselsonlevel[3].disengaging != 10){
				GameDataManager.ActiveShip = GameDataManager.playervesselsonlevel[3].shipID;
				GameDataManager.activePlayerSlot = 3;
				GameDataManager.PlayersTurn = true;

				ResetSliders(GameDataManager.playervesselsonlevel[3]);
				GameDataManager.playerNavy = GameDataManager.playervesselsonlevel[3].whichNavy;
				return true;
			}else if(GameDataManager.playerSlots[4] && GameDataManager.playervesselsonlevel[4].takenaction < 2 && !GameDataManager.playervesselsonlevel[4].isSinking && GameDataManager.playervesselsonlevel[4].disengaging != 10){
				GameDataManager.ActiveShip = GameDataManager.playervesselsonlevel[4].shipID;
				GameDataManager.activePlayerSlot = 4;
				GameDataManager.PlayersTurn = true;
				
				ResetSliders(GameDataManager.playervesselsonlevel[4]);
				GameDataManager.playerNavy = GameDataManager.playervesselsonlevel[4].whichNavy;
				return true;
			}else if(GameDataManager.playerSlots[5] && GameDataManager.playervesselsonlevel[5].takenaction < 2 && !GameDataManager.playervesselsonlevel[5].isSinking && GameDataManager.playervesselsonlevel[5].disengaging != 10){
				GameDataManager.ActiveShip = GameDataManager.playervesselsonlevel[5].shipID;
				GameDataManager.activePlayerSlot = 5;
				GameDataManager.PlayersTurn = true;

				ResetSliders(GameDataManager.playervesselsonlevel[5]);
				GameDataManager.playerNavy = GameDataManager.playervesselsonlevel[5].whichNavy;
				return true;
			}
		}


		if(GameDataManager.aiDisabled){
			ResetTakenAction();
			ijnFinished = true;
		}

		return false;
	}
	
	/// <summary>
	/// Counts enemies that are done: takenaction above 1, sinking, capsizing, or y above 1500. Ship
	/// 1 is checked only with at least two enemies, and ship 2 only with three or more. Returns
	/// true when the count equals enemyNumberofShips.
	/// </summary>
	bool AllEnemyDone() {
		int numberdone=0;
		
		if (GameDataManager.enemyvesselsonlevel[0].takenaction > 1 || GameDataManager.enemyvesselsonlevel[0].isSinking || GameDataManager.enemyvesselsonlevel[0].isCapsizing || GameDataManager.enemyvesselsonlevel[0].transform.position.y > 1500) {
			numberdone++;
		}
		if (GameDataManager.enemyNumberofShips > 2) {
			if (GameDataManager.enemyvesselsonlevel[2].takenaction > 1 || GameDataManager.enemyvesselsonlevel[2].isSinking || GameDataManager.enemyvesselsonlevel[2].isCapsizing || GameDataManager.enemyvesselsonlevel[2].transform.position.y > 1500) {
				numberdone++;
			}
		}
		if (GameDataManager.enemyNumberofShips > 1) {
			if (GameDataManager.enemyvesselsonlevel[1].takenaction > 1 || GameDataManager.enemyvesselsonlevel[1].isSinking || GameDataManager.enemyvesselsonlevel[1].isCapsizing || GameDataManager.enemyvesselsonlevel[1].transform.position.y > 1500) {
				numberdone++;
			}
		}
		
		if (numberdone == GameDataManager.enemyNumberofShips ){
			return true;
		} else { 
			return false;
		}
	}
	
	/// <summary>
	/// Loads a vessel's stored heading, elevation and telegraph into the controls, using the same
	/// mappings as SetRotationOrigin and SetElevationOrigin. The aircraft heading and elevation are
	/// copied without scaling.
	/// </summary>
	void ResetSliders(Vessel activeVessel){
		if (GameDataManager.CurrentGameOptions[1] == 1) {
			HeadingSlider.Value = activeVessel.CurrentHeading / 360 + 0.5f;
			
			// Under option 1, the last action is restored and action 17 is enabled only before the
			// vessel has acted; otherwise the last action is always restored.
			if (activeVessel.takenaction < 1) {
				GameDataManager.CurrentAction = activeVessel.lastActionTaken;
				activeVessel.capableactions[17] = true;
			}
		} else {
			HeadingSlider.Value = (activeVessel.CurrentHeading - 225) / 90f;
			GameDataManager.CurrentAction = activeVessel.lastActionTaken;
		}
		ElevationSlider.Value = activeVessel.CurrentElevation /45f;
		
		HeadingSliderAircraft.Value = activeVessel.CurrentAircraftHeading;
		ElevationSliderAircraft.Value = activeVessel.CurrentAircraftElevation;
		
		telegraph.SetToggleState(activeVessel.Telegraphvalue);
	}
}
