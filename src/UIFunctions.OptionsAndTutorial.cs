/*
 * Runs the options menu, the tutorial panel and a few in-battle helpers for the UI. Slider and
 * toggle callbacks write into static GameDataManager fields. SaveOptions then stores some of that
 * state through the PreviewLabs PlayerPrefs alias and flushes it. UpdateOptions reads the stored
 * values back onto the toggles, but only once a GameVersion above zero has been stored. The
 * tutorial methods share tutorialcurrentpage: TutorialRestart resets it to 0, and TutorialDisplay
 * shows text for pages 0 to 4 and hides the panel from page 5 on. Other methods count torpedo
 * launches, record achievements per difficulty, scuttle player ships and switch the bomb button
 * into release mode.
 */
using UnityEngine;
using PlayerPrefs = PreviewLabs.PlayerPrefs;

public partial class UIFunctions : MonoBehaviour
{
	// Functions
	public void MusicUpdate () // Music control slider function
	{
		float musicslider;
		musicslider = MusicSlider.Value;
		GameDataManager.currentmusicvolume = musicslider;
		// The comparisons are strict, so the slider value falls into one of four frames; for
		// example, 0.6 and exactly 0.74 both play frame 1. StopAnim runs before each PlayAnim so
		// that the new frame replaces the one already playing.
		if (musicslider > 0.74) // LOUD
		{
			musicdisplay.StopAnim();
			musicdisplay.PlayAnim(0);
		}
		else if (musicslider > 0.49) // MID
		{
			musicdisplay.StopAnim();
			musicdisplay.PlayAnim(1);
		}
		else if (musicslider > 0.24) // LOW
		{
			musicdisplay.StopAnim();
			musicdisplay.PlayAnim(2);
		}
		else // MUTE
		{
			musicdisplay.StopAnim();
			musicdisplay.PlayAnim(3);
		}
		music.volume = MusicSlider.Value;
		// Playback starts only from a stopped state with a volume above zero, and stops only at
		// exactly zero. A value such as 0.1 therefore shows the MUTE frame while the music keeps
		// playing.
		if (!(music.isPlaying) && music.volume > 0.0f)
		{
			music.Play();
		}
		else if (music.isPlaying && music.volume == 0.0f)
		{
			music.Stop();
		}
	}
	public void CameraSensUpdate () // Camera sensitivity slider function
	{
		GameDataManager.camerasensitivity = CameraSlider.Value;
	}
	public void SaveOptions () // Exit from options menu saves all PlayerPrefs
	{
		PlayerPrefs.SetFloat("currentmusicvolume",GameDataManager.currentmusicvolume);
		// Sensitivity is read again from the slider, so the saved value matches the slider even if
		// CameraSensUpdate never ran. It is also copied into the static
		// ManualCameraZoom.sensitivity.
		GameDataManager.camerasensitivity = CameraSlider.Value;
		PlayerPrefs.SetFloat("camerasensitivity",GameDataManager.camerasensitivity);
		ManualCameraZoom.sensitivity = GameDataManager.camerasensitivity;
		GameDataManager.graphicsdetail = graphicsdetailbutton.StateNum;
		// The wind setting comes from the option button at index 4.
		GameDataManager.windState = optionButtons[4].StateNum;
		PlayerPrefs.SetInt("graphicsdetail",GameDataManager.graphicsdetail);
		PlayerPrefs.SetBool("combatmusic",GameDataManager.combatmusic);
		// Flush commits the values set above to storage.
		PlayerPrefs.Flush();
	}
	public void UpdateOptions () // Start-up option variables update options menu
	{
		// The saved values are applied only when the stored GameVersion is above zero; otherwise
		// GameDataManager and the toggles are left as they are.
		if (PlayerPrefs.GetFloat("GameVersion") > 0.0f)
		{
			// Music volume here comes from the slider's current value, not from the stored
			// "currentmusicvolume" key.
			GameDataManager.currentmusicvolume = MusicSlider.Value;
			if (!(PlayerPrefs.GetBool("combatmusic")))
			{
				GameDataManager.combatmusic = false;
			}
			else
			{
				GameDataManager.combatmusic = true;
			}
			// A stored graphics detail of 1 or 2 is kept, and any other value, such as 5, becomes
			// 0.
			if (PlayerPrefs.GetInt("graphicsdetail") == 1)
			{
				GameDataManager.graphicsdetail = 1;
			}
			else if (PlayerPrefs.GetInt("graphicsdetail") == 2)
			{
				GameDataManager.graphicsdetail = 2;
			}
			else
			{
				GameDataManager.graphicsdetail = 0;
			}
			// Only a stored 1 turns wind on; any other value becomes 0.
			if (PlayerPrefs.GetInt("windState") == 1)
			{
				GameDataManager.windState = 1;
			}
			else
			{
				GameDataManager.windState = 0;
			}
			// The toggle states are inverted: state 0 means combat music is on and state 1 means
			// it is off, which matches CombatMusic.
			if (GameDataManager.combatmusic)
			{
				combatmusicbutton.SetToggleState(0);
			}
			else
			{
				combatmusicbutton.SetToggleState(1);
			}
			graphicsdetailbutton.SetToggleState(GameDataManager.graphicsdetail);
			optionButtons[4].SetToggleState(GameDataManager.windState);
		}
	}
	public void TutorialDisplay ()
	{
		HUDholder.SetActive(true);
		GameDataManager.startRender = false;
		// Each page index from 0 to 4 selects a fixed text, and the "n/5" counter is padded with
		// spaces within that text.
		if (tutorialcurrentpage == 0)
		{
			// With option 1 set to 0, the text describes one action per turn; with any other
			// value, it describes the two-action advanced rules.
			if (GameDataManager.CurrentGameOptions[1] == 0) // Normal combat rules
			{
				tutorialpanel.Text = "Tap a ship to focus on it, tap again for info or drag/pinch to move camera.\n" +
					"Tap Action button (bottom right) to select action; sliders will appear if needed.\n" +
					"Use fine tune button (bottom left) for better slider control\n" +
					"One action may be performed each turn, either movement or attack.\n" +
					"                                                                                                                 1/5";
			}
			else // Advanced combat rules
			{
				tutorialpanel.Text = "Tap a ship to focus on it, tap again for info or drag/pinch to move camera.\n" +
					"Adjust rudder slider and speed (bottom right) then tap MOVE.\n" +
					"Tap Action button (bottom right) to select action; sliders will appear if needed.\n" +
					"Use fine tune button (bottom left) for better slider control\n" +
					"Two actions allowed each turn, movement followed by attack.                     1/5";
			}
		}
		else if (tutorialcurrentpage == 1)
		{
			tutorialpanel.Text = "TORPEDOES: select \"Torpedo\" action, aim with slider then tap \"Launch\".\n" +
				"Torpedoes randomly drift left or right and are best used at close range.\n" +
				"Use Improved Torpedoes (US only) and Torpedo Data Computer upgrades to\n" + "greatly decrease dud torpedoes and increase accuracy respectively.\n" +
				"Aiming line turns white if torpedoes cannot face target.                             2/5";
		}
		else if (tutorialcurrentpage == 2)
		{
			tutorialpanel.Text = "GUNNERY: select \"Common/HE/AP Shell\" action, examine wind meter for\n" +
				"direction and strength.  Set attack direction with red slider and gun\n" +
				"elevation with green slider (correct for wind).  Tap \"FIRE\" to fire guns.\n" +
				"RADAR upgrade and aiming line/shot history can assist with aiming.\n" +
				"Aiming line turns white if guns cannot face target.                                     3/5";
		}
		else if (tutorialcurrentpage == 3)
		{
			tutorialpanel.Text = "AIRCRAFT: select \"Torpedo or Bomber Airstrike\" action.\n" +
				"Tap enemy target ship. Note green aircraft direction indicator.\n" +
				"Use sliders to adjust position and direction, then tap \"Launch\".\n" +
				"Dive bombers must dive before releasing bomb.\n" +
				"Drop bomb/torpedo at close range but before plane pulls up.                    4/5";
		}
		else if (tutorialcurrentpage == 4)
		{
			tutorialpanel.Text = "Use camera control (right lower) to set auto follow & rotate/follow/fixed.\n" +
				"Use ship roster (right middle) to select ships (yellow = current turn).\n" +
				"Vist the SHIPYARD for new ships and upgrades.\n" +
				"Visit Help/Options at start for more information.\n                                                                                                                5/5";
		}
		// Pages below 5 move the panel to a fixed position and show it, while 5 or more hides it
		// and ends the tutorial.
		if (tutorialcurrentpage < 5)
		{
			tutorialpanel.transform.position = new Vector3(-517.6f, -44.32f, -10.0f);
			tutorialpanel.Hide(false);
		}
		else
		{
			tutorialpanel.Hide(true);
		}
	}
	public void TutorialRestart ()
	{
		dialogueBox.transform.position = new Vector3(-480.0f,-250.0f,0.0f);
		tutorialcurrentpage = 0;
		TutorialDisplay();
	}
	public void CombatMusic ()
	{
		// State 0 means on, so any other state turns combat music off.
		if (combatmusicbutton.StateNum == 0)
		{
			GameDataManager.combatmusic = true;
		}
		else
		{
			GameDataManager.combatmusic = false;
		}
	}
    /// <summary>
    /// Each launch raises torpsfired, and reaching capacity disables capableactions[5]. Submarines
    /// compare the count with equipmentlist[6], and other torpedo ships with equipmentlist[7] or
    /// [27]. For example, with equipmentlist[7] at 4, the fourth launch disables the action.
    /// updateactions is set on every call, even for ships of neither kind.
    /// </summary>
    public void TorpedoAmmo(Vessel activeVessel) {
        GameDataManager.updateactions = true;
        if (IsSubmarine(activeVessel.shipID)) {
            activeVessel.torpsfired++;
            if (activeVessel.torpsfired == activeVessel.equipmentlist[6]) {
                activeVessel.capableactions[5] = false;
            }
        }
        else if (HasTorpedoes(activeVessel.shipID)) {
            activeVessel.torpsfired++;
            if (activeVessel.torpsfired == activeVessel.equipmentlist[7] || activeVessel.torpsfired == activeVessel.equipmentlist[27]) {
                activeVessel.capableactions[5] = false;
            }
        }
    }
    public void UnlockAchievement(int achievementnumber) {
        // Do not earn achievements while playing skirmish mode.
        if (GameDataManager.skirmish) {
            return;
        }
        // Some achievements will not be earned if playing United States.
        if (GameDataManager.playerNavy == 1) {
            if (achievementnumber == 1 || achievementnumber == 2 || achievementnumber == 29 || achievementnumber == 7 || achievementnumber == 8 || achievementnumber == 16 || 
                achievementnumber == 11 || achievementnumber == 9 || achievementnumber == 13 || achievementnumber == 15) {
                return;
            }
            // The bounds are strict, so ids 18 through 28 are skipped, 17 is still awarded, and 29
            // was already handled by the list above.
            if (achievementnumber > 17 && achievementnumber < 29) {
                return;
            }
        }
        // Award achievement.
        if (GameDataManager.CurrentGameOptions[0] == 0) {
            gamedatamanager.achievementscompleted[achievementnumber] = 1;
        }
        else if (GameDataManager.CurrentGameOptions[0] == 1) {
            gamedatamanager.achievementscompletedeasy[achievementnumber] = 1;
        }
        else if (GameDataManager.CurrentGameOptions[0] == 2) {
            gamedatamanager.achievementscompletedarcade[achievementnumber] = 1;
        }
    }
    public void ScuttleShip() {
        // Unless aiDisabled is set, the ship at index 0 gets damage 100. Escorts at index 1 and 2
        // also get 100 when escort1 or escort2 is not -1. EndLevel is called in every case.
        if (!GameDataManager.aiDisabled) {
            var vessel = GameDataManager.playervesselsonlevel[0];
            vessel.vesselTotalDamage = 100;
            if (GameDataManager.escort1 != -1) {
                GameDataManager.playervesselsonlevel[1].vesselTotalDamage = 100;
            }
            if (GameDataManager.escort2 != -1) {
                GameDataManager.playervesselsonlevel[2].vesselTotalDamage = 100;
            }
        }
        EndLevel();
    }
	public void SetBearingLevelHeight(float x, float z)
	{
		// The height starts at 1000.004 and rises to 1000.15 when shipdata_island is true for this
		// level's enemy0 entry. Labels 0 and 8 are both placed at the same point.
		float Bearingheight = 1000.004f;
		if (GameDataManager.shipdata_island
			[levelloadmanager.enemy0OnLevel[gamedatamanager.currentLevel]])
		{
			Bearingheight = 1000.15f;
		}
		bearinglabels[0].transform.position = new Vector3(x,Bearingheight,z);
		bearinglabels[8].transform.position = new Vector3(x,Bearingheight,z);
	}
	private void DropBomb()
	{
		// The message is cleared, dropbomb is set and the release panel is dismissed on every
		// call.
		GameDataManager.playermessage = "";
		USNactionTextlocal.Text = GameDataManager.playermessage;
		GameDataManager.dropbomb = true;
		BombRelease.StartTransition("Dismiss Back");
		if (GameDataManager.CurrentAction == 13)
		{
			// When action 13 is active and the button reads Dive, the button is renamed Release
			// Bomb and the panel is brought in again after being dismissed. On the next call the
			// label no longer matches, so the panel stays dismissed.
			if (bombbutton.Text == "Dive")
			{
				bombbutton.Text = "Release Bomb";
				BombRelease.StartTransition("Bring In Forward");
			}
		}
	}
}
