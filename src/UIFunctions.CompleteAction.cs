/*
 * Runs when an action finishes. It clears the action UI and either ends the level or sets up a
 * level end. Otherwise it picks at most one enemy vessel that may still act this round and starts
 * that vessel's response coroutine. If no enemy is picked, control returns to the player: the HUD
 * comes back, the camera is re-aimed and the enemy action counters are zeroed. Each vessel's
 * takenaction counter is raised here and reset later, so repeated calls step through enemy slots 0
 * to 2. A negative turnNumber is the level-end signal, and GetShipName turns a ship ID into a type
 * label followed by " : ".
 */
using UnityEngine;

public partial class UIFunctions : MonoBehaviour {

	public void CompleteAction() {

		rosterbutton.Hide(true);

		if(CompleteActionButton.transform.localPosition.y > -220) 
			CompleteActionButton.StartTransition("Dismiss Back");
			
			// The position check above governs only the transition line, so this zoom restore runs
			// regardless. It applies when CurrentAction is 14 and the camera distance is beyond
			// 16.
			if(GameDataManager.CurrentAction == 14 && ManualCameraZoom.distance>16)
			{
				ManualCameraZoom.distance = GameDataManager.lastcamerazoom;
			}
			
		for(int q = 0; q < bearinglabels.Length; q++) bearinglabels[q].SetActive(false);
		
		// The follow camera is released and the saved zoom restored only once neither side has
		// aircraft airborne.
		if(ManualCameraZoom.followingAircraft && GameDataManager.playerinair==0 && GameDataManager.enemyinair==0)
		{
			ManualCameraZoom.followingAircraft=false;
			ManualCameraZoom.distance = GameDataManager.lastcamerazoom;
		}

		USNactionTextlocal.Text = "";
		dismisscompletebutton = false;
		enemyactionText.Text = "";
		
		// Any negative turn number ends the level here; the -5 and -6 written below lead to this
		// branch on a later call.
		if(GameDataManager.turnNumber < 0)
		{
			EndLevel();
			return;
		}
		
		// The player's turn is ending with the active ship sinking and every player ship counted
		// as sunk. Setting -5 and returning makes the next call end the level.
		if(GameDataManager.playervesselsonlevel[GameDataManager.activePlayerSlot].isSinking && GameDataManager.PlayersTurn && GameDataManager.playersunk==GameDataManager.playerNumberofShips)
		{ 
			GameDataManager.turnNumber = -5;
			return;
		}
				Vessel vessel = GameDataManager.playervesselsonlevel[GameDataManager.activePlayerSlot];
		GameDataManager.CurrentAction = GameDataManager.playervesselsonlevel[GameDataManager.activePlayerSlot].lastActionTaken;
		GameDataManager.freeLookMode = 1;
		
		// Slots are tried in order 0, 1, 2. The first that is afloat, not capsizing, has
		// disengaging under 4 and takenaction under 2 is picked, and later slots are skipped
		// because whichandifenemy is no longer -1. Example: slot 0 at takenaction 2 and slot 1 at
		// 0 picks slot 1, which moves to 1 when AI is enabled.
		int enemies = GameDataManager.enemyNumberofShips;
		int whichandifenemy = -1;	
		Vessel eVessel = GameDataManager.enemyvesselsonlevel[0];
		if(!eVessel.isSinking && !eVessel.isCapsizing && eVessel.disengaging<4 && eVessel.takenaction<2)
		{
			whichandifenemy = 0;
			if(!GameDataManager.aiDisabled)eVessel.takenaction++;
			// An island in slot 0 gets an extra increment even when AI is disabled, so with AI
			// enabled it goes from 0 to 2 in one pick.
			if(IsIsland(eVessel.shipID))eVessel.takenaction++;
		}		
		
		if(enemies>1)
		{
		eVessel = GameDataManager.enemyvesselsonlevel[1];
		if(!eVessel.isSinking && !eVessel.isCapsizing && eVessel.disengaging<4  && eVessel.takenaction<2 && whichandifenemy == -1)
		{
			whichandifenemy = 1;
			if(!GameDataManager.aiDisabled) eVessel.takenaction++;
				
		}		
		}

		if(enemies>2) {
		eVessel = GameDataManager.enemyvesselsonlevel[2];
		if(!eVessel.isSinking && !eVessel.isCapsizing && eVessel.disengaging<4 && eVessel.takenaction<2 && whichandifenemy == -1)
		{
			whichandifenemy = 2;
			if(!GameDataManager.aiDisabled) eVessel.takenaction++;
		}		
		}

		// When CheckIfPlayersTurn returns true, the pick is dropped. When AI is disabled, counters
		// are reset, the check is repeated, and no enemy acts.
		if(CheckIfPlayersTurn())  whichandifenemy = -1;
		else {
			if(GameDataManager.aiDisabled) {
			ResetTakenAction();
			CheckIfPlayersTurn();
			whichandifenemy = -1;
			}
		}
		

		if(whichandifenemy != -1)
		{
			eVessel = GameDataManager.enemyvesselsonlevel[whichandifenemy];
			
			if(GameDataManager.followIJN)
			{
				ManualCameraZoom.target = eVessel.transform;
				if(IsIsland(eVessel.shipID)) ManualCameraZoom.target = eVessel.pivotpoint;
				
				// Auto-rotation happens only on the enemy's first action of the round. panCam is
				// placed on the enemy and aimed at the active player vessel, and its yaw becomes
				// the orbit angle.
				if(GameDataManager.followIJNAutoRotate) {
					if(eVessel.takenaction==1) {
					panCam.transform.position = eVessel.transform.position;
					panCam.transform.LookAt(vessel.transform.position);
					ManualCameraZoom.x = panCam.transform.eulerAngles.y;
					}
				}
			}
			
			enemyactionText.Text = gamedatamanager.shipdata_names[eVessel.shipID] + " : ";
			
			// Option 1 runs the full EnemyResponse, and any other value runs SimpleEnemyResponse.
			// Under option 0 the counter gets one more increment, so a simple-mode enemy with AI
			// enabled reaches 2 after a single pick.
			if(GameDataManager.CurrentGameOptions[1]==1) StartCoroutine(EnemyResponse(GameDataManager.enemyshipsonlevel[whichandifenemy],1f,whichandifenemy,eVessel.tag));
			else StartCoroutine(SimpleEnemyResponse(GameDataManager.enemyshipsonlevel[whichandifenemy],1f, whichandifenemy,eVessel.tag));
			
			if(GameDataManager.CurrentGameOptions[1]==0) eVessel.takenaction++;
			
			// enemyactionbaron remembers whether the enemy action bar is shown, so its bring-in
			// and dismiss transitions each play once per showing.
			if(!enemyactionbaron)
			{
			EnemyActionDisplay.StartTransition("Bring In Forward");
			enemyactionbaron = true;
			}
			
		if(AllEnemyDone()){ ijnFinished = true; }
		}
		else {
			
			if(enemyactionbaron)
			{
			EnemyActionDisplay.StartTransition("Dismiss Back");
			enemyactionbaron = false;
			}	
			
			// A positive turn number resumes the player's turn. Otherwise the else branch shows
			// DONE and sets -6, so the next call ends the level.
			if(GameDataManager.turnNumber>0)
			{
				if(GameDataManager.playervesselsonlevel[GameDataManager.activePlayerSlot].takenaction>=2) { ijnFinished = true; CheckIfPlayersTurn(); }
			if(GameDataManager.CurrentGameOptions[1]!=0){
			// Outside option 0, action 17 is enabled once, made current and flagged for an action
			// list refresh.
			if(!vessel.capableactions[17]) 
			{vessel.capableactions[17] = true;
			GameDataManager.CurrentAction=17;
			GameDataManager.updateactions = true;
			nextprevaction[0].Hide(true);
			}
			}
			
		UpdateHUD();
		HUD.StartTransition("Bring In Forward");
		finetunesliders.SetToggleState(0);
		CheckTorps(GameDataManager.playervesselsonlevel[GameDataManager.activePlayerSlot]);
		rosterbutton.Hide(false);
		GameDataManager.PlayersTurn = true;
		GameDataManager.freeLookMode = 2;
		
		if(GameDataManager.followIJN)
		{
			ManualCameraZoom.target = GameDataManager.playershipsonlevel[GameDataManager.activePlayerSlot].transform;
			if(GameDataManager.followIJNAutoRotate) {
				// LookAt is applied to each target in turn, farthest slot first and slot 0 last.
				// The yaw is kept only when the pitch is within 5 degrees of level, so the last
				// level target wins. Example: enemy 0 at pitch 10 and enemy 1 at pitch 2 gives
				// enemy 1's yaw.
				panCam.transform.position = GameDataManager.playershipsonlevel[GameDataManager.activePlayerSlot].transform.position;
					if(!GameDataManager.aiDisabled || GameDataManager.activePlayerSlot < 3) {
						if(GameDataManager.enemyNumberofShips >= 3) {
						panCam.transform.LookAt(GameDataManager.enemyshipsonlevel[2].transform.position);
						if(panCam.transform.rotation.eulerAngles.x>355 || panCam.transform.rotation.eulerAngles.x < 5) ManualCameraZoom.x = panCam.transform.eulerAngles.y;
						}
						if(GameDataManager.enemyNumberofShips >= 2) {
						panCam.transform.LookAt(GameDataManager.enemyshipsonlevel[1].transform.position);								
						if(panCam.transform.rotation.eulerAngles.x>355 || panCam.transform.rotation.eulerAngles.x < 5) ManualCameraZoom.x = panCam.transform.eulerAngles.y;
						}
					panCam.transform.LookAt(GameDataManager.enemyshipsonlevel[0].transform.position);
					if(panCam.transform.rotation.eulerAngles.x>355 || panCam.transform.rotation.eulerAngles.x < 5) ManualCameraZoom.x = panCam.transform.eulerAngles.y;
					}
					else{
						if(GameDataManager.escort2 != -1)
						{
						panCam.transform.LookAt(GameDataManager.playershipsonlevel[2].transform.position);
						if(panCam.transform.rotation.eulerAngles.x>355 || panCam.transform.rotation.eulerAngles.x < 5) ManualCameraZoom.x = panCam.transform.eulerAngles.y;
						}
						if(GameDataManager.escort1 != -1)
						{
						panCam.transform.LookAt(GameDataManager.playershipsonlevel[1].transform.position);
						if(panCam.transform.rotation.eulerAngles.x>355 || panCam.transform.rotation.eulerAngles.x < 5) ManualCameraZoom.x = panCam.transform.eulerAngles.y;
						}
					panCam.transform.LookAt(GameDataManager.playershipsonlevel[0].transform.position);
					if(panCam.transform.rotation.eulerAngles.x>355 || panCam.transform.rotation.eulerAngles.x < 5) ManualCameraZoom.x = panCam.transform.eulerAngles.y;						
					}	
					
			}
		}
		
		// Enemy counters are zeroed for the next round only with AI enabled; the AI-disabled path
		// resets them through ResetTakenAction above.
		if(!GameDataManager.aiDisabled){
		eVessel = GameDataManager.enemyvesselsonlevel[0];
		eVessel.takenaction=0;
		if(enemies > 1){
		eVessel = GameDataManager.enemyvesselsonlevel[1];
		eVessel.takenaction=0;
		}
		if(enemies > 2){
		eVessel = GameDataManager.enemyvesselsonlevel[2];
		eVessel.takenaction=0;	
		}
		}

			}
			else
			{	
			completeActionText.Text = "DONE";
			BringInCompleteButton(); 
			GameDataManager.PlayersTurn = false;
			
			GameDataManager.turnNumber = -6;
			GameDataManager.freeLookMode = 2;
			}
		}
		
		
	}
	
	/// <summary>
	/// Builds its result from typename alone, so ID 5 returns "Battleship : ". An ID outside 0 to
	/// 20 leaves typename empty and returns " : ".
	/// </summary>
	string GetShipName(int ShipID) {
		string typename = string.Empty;
		
		switch(ShipID)
		{
			case 0: typename = "Submarine";
			string classname = "Gato";
			string ssname = "SS";
			break;
			case 1: typename = "Destroyer";
			classname = "Fletcher";
			ssname = "DD";
			break;
			case 2: typename = "Light Cruiser";
			classname = "Cleveland";
			ssname = "CL";
			break;
			case 3: typename = "Escort Carrier";
			classname = "Casablanca";
			ssname = "CVE";
			break;
			case 4: typename = "Heavy Cruiser";
			classname = "Baltimore";
			ssname = "CA";
			break;
			case 5: typename = "Battleship";
			classname = "Iowa";
			ssname = "BB";
			break;
			case 6: typename = "Aircraft Carrier";
			classname = "Essex";
			ssname = "CV";
			break;
			
			
			case 7: typename = "Destroyer";
			classname = "Akizuki";
			ssname = "DD";
			break;
			
			case 8: typename = "Light Cruiser";
			classname = "Agano";
			ssname = "CL";
			break;		
			
			case 9: typename = "Escort Carrier";
			classname = "Taiyo";
			ssname = "CVE";
			break;
			
			case 10: typename = "Heavy Cruiser";
			classname = "Takao";
			ssname = "CA";
			break;		
			
			case 11: typename = "Battleship";
			classname = "Kongo";
			ssname = "BB";
			break;
			
			case 12: typename = "Battleship";
			classname = "Yamato";
			ssname = "BB";
			break;	
			
			case 13: typename = "Aircraft Carrier";
			classname = "Shokaku";
			ssname = "CV";
			break;
			
			
			case 14: typename = "Merchant";
			classname = "Transport";
			ssname = string.Empty;
			break;
			
			case 15: typename = "Merchant";
			classname = "Oiler";
			ssname = string.Empty;
			break;		
			
			case 16: typename = "Airfield";
			classname = string.Empty;
			ssname = string.Empty;
			break;
			
			case 17: typename = "Airfield";
			classname = string.Empty;
			ssname = string.Empty;
			break;
			
			case 18: typename = "Shore";
			classname = string.Empty;
			ssname = string.Empty;
			break;
			
			case 19: typename = "Airfield";
			classname = string.Empty;
			ssname = string.Empty;
			break;			
			
			case 20: typename = "Shore";
			classname = string.Empty;
			ssname = string.Empty;
			break;
			
			
		}
		
		
		
		return typename + " : ";
	}
}
