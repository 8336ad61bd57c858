using UnityEngine;

/// <summary>
/// Sets up a mission: holds each level's enemy fleet, drives the level select map and icons, and
/// spawns ships, sky, ocean, wind and land. It also builds the rotating single ship backdrop used
/// behind the menus.
/// </summary>
public class LevelLoadManager : MonoBehaviour
{
	public GameDataManager gamedatamanager;
	public Clock waveclockx;
	public Clock waveclocky;
	public UIFunctions uifunctions;
	public UIButton[] levelButtons;
	public PackedSprite[] reporticons;
	public PackedSprite[] reportflags;
	public PackedSprite enemyactionbar;
	public GameObject[] lands = new GameObject[6];
	public Transform[] landpos = new Transform[12];
	public GameObject GUICamera;
	public GameObject HUDCamera;
	public GameObject MainCamera;
	public SpriteText ActionDisplayBar;
	public UIStateToggleBtn finetunesliders;
	public GameObject[] skyboxes;
	public Color[] ambientcolors;
	public Color[] primarycolors;
	public Color[] oceanmaincolors;
	public Color[] oceanemissioncolors;
	public Color[] oceanfarcolors;
	public Color[] oceanlightcolors;
	public Color[] oceandarkcolors;
	public Color32[] terraincolors;
	public ColorBlend oceanblending;
	public Mesh[] skyboximage;
	public GameObject skyboxobject;
	public Cubemap[] skyboxReflections;
	public Renderer oceanrenderer;
	public Renderer oceansmallrenderer;
	public GameObject oceanhigh;
	public GameObject oceansmall;
	public OceanTiling oceantiles;
	public Transform oceanplane;
	public AnimatedUVs oceanwind;
	/// <summary>
	/// These four tables are indexed by level number, 0 being the skirmish slot. Start replaces
	/// them with 91 entry arrays, so the sizes given here do not limit the level count.
	/// </summary>
	public int[] enemyshipsOnLevel = new int[46];
	public int[] enemy0OnLevel = new int[46];
	public int[] enemy1OnLevel = new int[46];
	public int[] enemy2OnLevel = new int[46];
	public GameObject pacificmap;
	public GameObject radarbutton;
	public SpriteText turndisplay;
	public GameObject cancelprojectilebutton;
	public Material guimaterial;
	public Material hudmaterial;
	public Material wakematerial;
	public Material skyboxmaterial;
	public Material terrainmaterial1;
	public Material terrainmaterial2;
	public Material terrainmaterial3;
	public Material terrainmaterial4;
	public GameObject starshell;
	public Windmeter windmeterobject;
	public int[] usedslots = new int[7];
	public int[] usedrows = new int[11];
	public Material smokeMaterial;
	public SpriteText[] playerreporttext;
	public SpriteText[] enemyreporttext;
	public Transform levelIcons;
	public PackedSprite[] shipsOnLevelIcons;
	public Transform panCam;
	public Vector3 panVelocity;
	public float panSpeed;
	public PackedSprite moon;
	public PackedSprite sun;
	public GameObject rain;
	public Transform usnStatus1;
	public Transform usnStatus2;
	public Transform usnStatus3;
		
	// Use this for initialization
	public void Start ()
	{
		// enemy sighting report data for level
		enemyshipsOnLevel = new int[] {
									0, // level 0 skirmish
									1, // level 1
									1, // level 2
									2, // level 3
									1, // level 4
									2, // level 5
									3, // level 6
									1, // level 7
									1, // level 8
									2, // level 9
									1, // level 10
									2, // level 11
									2, // level 12
									1, // level 13
									2, // level 14
									2, // level 15
									1, // level 16
									3, // level 17
									2, // level 18
									3, // level 19
									1, // level 20
									3, // level 21
									1, // level 22
									3, // level 23
									2, // level 24
									1, // level 25
									2, // level 26
									3, // level 27
									3, // level 28
									2, // level 29
									3, // level 30
									2, // level 31
									3, // level 32
									1, // level 33
									3, // level 34
									2, // level 35
									1, // level 36
									1, // level 37
									3, // level 38
									3, // level 39
									2, // level 40
									3, // level 41
									3, // level 42
									3, // level 43
									3, // level 44
									3, // level 45
									1, // level 46
									1, // level 47
									2, // level 48
									2, // level 49
									1, // level 50
									2, // level 51
									1, // level 52
									2, // level 53
									1, // level 54
									1, // level 55
									2, // level 56
									2, // level 57
									1, // level 58
									3, // level 59
									2, // level 60
									3, // level 61
									1, // level 62
									2, // level 63
									2, // level 64
									1, // level 65
									3, // level 66
									3, // level 67
									3, // level 68
									3, // level 69
									1, // level 70
									2, // level 71
									3, // level 72
									2, // level 73
									1, // level 74
									2, // level 75
									3, // level 76
									2, // level 77
									3, // level 78
									3, // level 79
									2, // level 80
									1, // level 81
									1, // level 82
									3, // level 83
									3, // level 84
									3, // level 85
									2, // level 86
									3, // level 87
									3, // level 88
									3, // level 89
									3  // level 90
								   };
									
		// this has to include the skirmish:
		enemy0OnLevel = new int[] {
								   -1, // skirmish
								   14, // level 1
								   15, // level 2
								   14, // level 3
								   7, // level 4
								   7, // level 5
								   7, // level 6
								   9, // level 7
								   8, // level 8
								   9, // level 9
								   16, // level 10
								   15, // level 11
								   8, // level 12
								   10, // level 13
								   9, // level 14
								   10, // level 15
								   13, // level 16
								   15, // level 17
								   10, // level 18
								   13, // level 19
								   17, // level 20
								   9, // level 21
								   11, // level 22
								   11, // level 23
								   13, // level 24
								   18, // level 25
								   11, // level 26
								   9, // level 27
								   13, // level 28
								   11, // level 29
								   11, // level 30
								   13, // level 31
								   11, // level 32
								   12, // level 33
								   13, // level 34
								   13, // level 35
								   19, // level 36
								   20, // level 37
								   11, // level 38
								   13, // level 39
								   11, // level 40
								   13, // level 41
								   11, // level 42
								   12, // level 43
								   13, // level 44
								   13, // level 45
								   1, // level 46
								   26, // level 47
								   1, // level 48
								   1, // level 49
								   2, // level 50
								   1, // level 51
								   2, // level 52
								   2, // level 53
								   3, // level 54
								   21, // level 55
								   2, // level 56
								   3, // level 57
								   4, // level 58
								   3, // level 59
								   4, // level 60
								   2, // level 61
								   6, // level 62
								   4, // level 63
								   6, // level 64
								   22, // level 65
								   4, // level 66
								   2, // level 67
								   3, // level 68
								   4, // level 69
								   23, // level 70
								   6, // level 71
								   4, // level 72
								   6, // level 73
								   5, // level 74
								   6, // level 75
								   4, // level 76
								   5, // level 77
								   6, // level 78
								   5, // level 79
								   6, // level 80
								   24, // level 81
								   25, // level 82
								   6, // level 83
								   6, // level 84
								   5, // level 85
								   6, // level 86
								   6, // level 87
								   6, // level 88
								   5, // level 89
								   6  // level 90
								  };
									
		// Second enemy ship per level. -1 marks no ship and is only read when enemyshipsOnLevel
		// for that level is 2 or more.
		enemy1OnLevel = new int[] {
								   -1, // skirmish
								   -1, // level 1
								   -1, // level 2
								   14, // level 3
								   -1, // level 4
								   15, // level 5
								   15, // level 6
								   -1, // level 7
								   -1, // level 8
								   7, // level 9
								   -1, // level 10
								   15, // level 11
								   7, // level 12
								   -1, // level 13
								   8, // level 14
								   8, // level 15
								   -1, // level 16
								   15, // level 17
								   10, // level 18
								   7, // level 19
								   -1, // level 20
								   10, // level 21
								   -1, // level 22
								   7, // level 23
								   10, // level 24
								   -1, // level 25
								   8, // level 26
								   10, // level 27
								   9, // level 28
								   10, // level 29
								   10, // level 30
								   13, // level 31
								   10, // level 32
								   -1, // level 33
								   13, // level 34
								   11, // level 35
								   -1, // level 36
								   -1, // level 37
								   10, // level 38
								   11, // level 39
								   11, // level 40
								   13, // level 41
								   11, // level 42
								   8, // level 43
								   13, // level 44
								   12, // level 45
								   -1, // level 46
								   -1, // level 47
								   26, // level 48
								   1, // level 49
								   26, // level 50
								   1, // level 51
								   -1, // level 52
								   1, // level 53
								   -1, // level 54
								   -1, // level 55
								   26, // level 56
								   2, // level 57
								   -1, // level 58
								   1, // level 59
								   2, // level 60
								   2, // level 61
								   -1, // level 62
								   3, // level 63
								   1, // level 64
								   -1, // level 65
								   2, // level 66
								   2, // level 67
								   3, // level 68
								   4, // level 69
								   -1, // level 70
								   2, // level 71
								   4, // level 72
								   3, // level 73
								   -1, // level 74
								   4, // level 75
								   4, // level 76
								   3, // level 77
								   3, // level 78
								   2, // level 79
								   6, // level 80
								   -1, // level 81
								   -1, // level 82
								   4, // level 83
								   6, // level 84
								   4, // level 85
								   5, // level 86
								   6, // level 87
								   5, // level 88
								   5, // level 89
								   6  // level 90
								  };
									
		// Third enemy ship per level. -1 marks no ship and is only read when enemyshipsOnLevel for
		// that level is 3.
		enemy2OnLevel = new int[] {
								   -1, // skirmish
								   -1, // level 1
								   -1, // level 2
								   -1, // level 3
								   -1, // level 4
								   -1, // level 5
								   14, // level 6
								   -1, // level 7
								   -1, // level 8
								   -1, // level 9
								   -1, // level 10
								   -1, // level 11
								   -1, // level 12
								   -1, // level 13
								   -1, // level 14
								   -1, // level 15
								   -1, // level 16
								   15, // level 17
								   -1, // level 18
								   7, // level 19
								   -1, // level 20
								   8, // level 21
								   -1, // level 22
								   7, // level 23
								   -1, // level 24
								   -1, // level 25
								   -1, // level 26
								   10, // level 27
								   7, // level 28
								   -1, // level 29
								   7, // level 30
								   -1, // level 31
								   8, // level 32
								   -1, // level 33
								   8, // level 34
								   -1, // level 35
								   -1, // level 36
								   -1, // level 37
								   10, // level 38
								   8, // level 39
								   -1, // level 40
								   9, // level 41
								   7, // level 42
								   7, // level 43
								   12, // level 44
								   11, // level 45
								   -1, // level 46
								   -1, // level 47
								   -1, // level 48
								   -1, // level 49
								   -1, // level 50
								   -1, // level 51
								   -1, // level 52
								   -1, // level 53
								   -1, // level 54
								   -1, // level 55
								   -1, // level 56
								   -1, // level 57
								   -1, // level 58
								   1, // level 59
								   -1, // level 60
								   1, // level 61
								   -1, // level 62
								   -1, // level 63
								   -1, // level 64
								   -1, // level 65
								   1, // level 66
								   2, // level 67
								   4, // level 68
								   1, // level 69
								   -1, // level 70
								   -1, // level 71
								   2, // level 72
								   -1, // level 73
								   -1, // level 74
								   -1, // level 75
								   4, // level 76
								   -1, // level 77
								   2, // level 78
								   1, // level 79
								   -1, // level 80
								   -1, // level 81
								   -1, // level 82
								   4, // level 83
								   2, // level 84
								   4, // level 85
								   -1, // level 86
								   4, // level 87
								   4, // level 88
								   4, // level 89
								   5 // level 90
								  };
									
		// The button's position in levelButtons becomes its level id, so the array order must
		// match level numbers: element 0 is the skirmish, element n is level n.
		int i = 0;
		foreach (UIButton levelButton in levelButtons)
		{
			// store level index and hook up value changed delegate
			levelButton.Data = i;
			// Every button shares one handler, which reads the id back from Data.
			levelButton.SetValueChangedDelegate(LevelDelegate);
			i++;
			
			// disable level buttons
			levelButton.controlIsEnabled = false;
		}

		// first two levels are available from the start
		LevelButtonOn(0);
		// Levels 0 and 1 are unlocked here. Anything else must be opened later through
		// LevelButtonOn.
		LevelButtonOn(1);
		
		// get max scores per level using shipdata_tonnage
		for (int j = 1; j < 91; j++)
		{
			// Max score is the summed tonnage of every enemy ship on the level. For example level
			// 3 has two ships, both id 14, so its max is shipdata_tonnage[14] * 2. Level 0 is
			// skipped because its enemy is -1 until a skirmish picks one.
			int scoretotal = 0;
			
			// if one ship
			scoretotal += gamedatamanager.shipdata_tonnage[enemy0OnLevel[j]];
			
			// if 2 ships
			if (enemyshipsOnLevel[j] > 1)
			{
				// Only read when the level has at least two ships, so the -1 entries in the second
				// ship table are never used as indexes.
				scoretotal += gamedatamanager.shipdata_tonnage[enemy1OnLevel[j]];
			}
			
			// if 3 ships
			if (enemyshipsOnLevel[j] > 2)
			{
				// Only read for three ship levels. Every other level holds -1 in the third ship
				// table.
				scoretotal += gamedatamanager.shipdata_tonnage[enemy2OnLevel[j]];
			}
			
			// set in game data manager
			gamedatamanager.LevelMaxScores[j] = scoretotal;
		}
	}
	
	// event for upon value change from above with control of involved
	void LevelDelegate(IUIObject control)
	{
		// Assumes the control is one of levelButtons, since Data was set to an int only there.
		UIButton theButton = control as UIButton;
		// Saved as the current level so that LoadLevel and CentreLevel act on the level last
		// tapped.
		int levelID = (int)theButton.Data;
		
		// set values in game manager to load up this level as current level user is interacting with
		gamedatamanager.currentLevel = levelID;
		
		// adjust location of shipsOnLevelIcons
		Vector3 loc = levelButtons[levelID].gameObject.transform.position;
		// Moves the ship icon strip 26 units to the right of the tapped button.
		levelIcons.transform.position = new Vector3(loc.x + 26.0f, loc.y, loc.z);
		
		// set icons shown 
		if (enemyshipsOnLevel[levelID] == 1)
		{
			// A single ship uses the middle icon so that it sits centred. Icons 0 and 2 are
			// hidden.
			shipsOnLevelIcons[0].Hide(true);
			// Shows the middle icon.
			shipsOnLevelIcons[1].Hide(false);
			// Hides the third icon.
			shipsOnLevelIcons[2].Hide(true);
			// Plays the middle icon's animation by ship id, so the animation order must match ship
			// ids.
			shipsOnLevelIcons[1].PlayAnim(enemy0OnLevel[levelID]);
		}
		else if (enemyshipsOnLevel[levelID] == 2)
		{
			// Two ships use icons 0 and 1.
			shipsOnLevelIcons[0].Hide(false);
			// Shows the second icon.
			shipsOnLevelIcons[1].Hide(false);
			// Hides the third icon, since only two ships are present.
			shipsOnLevelIcons[2].Hide(true);
			// Plays the first enemy ship's animation on icon 0.
			shipsOnLevelIcons[0].PlayAnim(enemy0OnLevel[levelID]);
			// Plays the second enemy ship's animation on icon 1.
			shipsOnLevelIcons[1].PlayAnim(enemy1OnLevel[levelID]);
		}
		else
		{
			// Any count other than 1 or 2 shows all three icons, including a count of 0.
			shipsOnLevelIcons[0].Hide(false);
			// Shows the second icon.
			shipsOnLevelIcons[1].Hide(false);
			// Shows the third icon.
			shipsOnLevelIcons[2].Hide(false);
			// Plays the first enemy ship's animation on icon 0.
			shipsOnLevelIcons[0].PlayAnim(enemy0OnLevel[levelID]);
			// Plays the second enemy ship's animation on icon 1.
			shipsOnLevelIcons[1].PlayAnim(enemy1OnLevel[levelID]);
			// Plays the third enemy ship's animation on icon 2.
			shipsOnLevelIcons[2].PlayAnim(enemy2OnLevel[levelID]);
		}
		
		// darken icons for night levels
		if (gamedatamanager.LevelWeather[levelID] > 7)
		{
			// Weather ids above 7 are night. All three icons are drawn at half brightness.
			shipsOnLevelIcons[0].SetColor(new Color(0.5f, 0.5f, 0.5f, 1.0f));
			// Second icon at half brightness.
			shipsOnLevelIcons[1].SetColor(new Color(0.5f, 0.5f, 0.5f, 1.0f));
			// Third icon at half brightness.
			shipsOnLevelIcons[2].SetColor(new Color(0.5f, 0.5f, 0.5f, 1.0f));
		}
		else
		{
			// The white tint is set back explicitly because the same icons are reused when the
			// player picks a day level after a night one.
			shipsOnLevelIcons[0].SetColor(new Color(1.0f, 1.0f, 1.0f, 1.0f));
			// Second icon back to full brightness.
			shipsOnLevelIcons[1].SetColor(new Color(1.0f, 1.0f, 1.0f, 1.0f));
			// Third icon back to full brightness.
			shipsOnLevelIcons[2].SetColor(new Color(1.0f, 1.0f, 1.0f, 1.0f));
		}
	}
	
	/// <summary>
	/// Builds the whole battle for gamedatamanager.currentLevel. The order matters: player ship 0
	/// is spawned before the enemies, because SpawnShip aims each enemy at playershipsonlevel[0].
	/// Escorts are spawned last.
	/// </summary>
	public void LoadLevel()
	{
		// Clears the war won flag left over from the previous mission.
		uifunctions.warwon = false;
		// Records the zone as the level the player picked.
		GameDataManager.zoneNumber = gamedatamanager.currentLevel;
		// reset popup warning variables for the new level
		GameDataManager.dudMessage = false;
		// Clears the drift popup flag.
		GameDataManager.driftMessage = false;
		// Clears the aircraft popup flag.
		GameDataManager.aircraftMessage = false;
		// Clears the island popup flag. The island levels below turn it on again.
		GameDataManager.islandMessage = false;
		// Stops the camera from following aircraft left over from the last battle.
		ManualCameraZoom.followingAircraft = false;

		// Normally there are three player slots. With AI disabled there are six, and SpawnShip
		// fills slots 3 to 5 with the enemy ships so that one person commands both sides.
		GameDataManager.playerSlots = new bool[]{true,  false, false};
		// AI disabled means one person commands both sides.
		if (GameDataManager.aiDisabled)
		{
			// Slot 3 is marked active up front for the first enemy ship.
			GameDataManager.playerSlots = new bool[]{true, false, false, true, false, false}; // slot 3 player ship is active to command too					
		}
		// Levels 10 and 55 are island levels that show the island help text.
		if (GameDataManager.zoneNumber == 10 || GameDataManager.zoneNumber == 55)
		{
			// Help text shown on these island levels.
			GameDataManager.playermessage = "Tap island to focus camera. Tap island again for info and mission target locations.\nTap Airfields, Bunkers, Fuel Depots, Freighters to focus camera on target.";
			// Turns on the island popup for these levels.
			GameDataManager.islandMessage = true;
		}
		// one ship always present
		GameDataManager.numberOfPlayerShipsOnLevel = 1;
		
		// if escort one available increase number of ships on level
		if (GameDataManager.escort1 > -1) {GameDataManager.numberOfPlayerShipsOnLevel = GameDataManager.numberOfPlayerShipsOnLevel + 1;}
		
		// if escort two available increase number of ships on level
		if (GameDataManager.escort2 > -1) {GameDataManager.numberOfPlayerShipsOnLevel = GameDataManager.numberOfPlayerShipsOnLevel + 1;}
		
		// move second escort into the first slot if the first is empty
		if (GameDataManager.escort1 == -1 && GameDataManager.escort2 != -1)
		{
			// Shift escort 2 into slot 1 so that escorts always fill from the first slot. The
			// counts above are already done, so they do not change.
			GameDataManager.escort1 = GameDataManager.escort2;
			// Marks slot 2 as empty after the shift.
			GameDataManager.escort2 = -1;
			// Stops escort 2's menu sprite, since that slot is now empty.
			uifunctions.escort2Sprite.StopAnim();
		}
		
		// Escorts 3 to 5 only count when AI is disabled.
		if (GameDataManager.aiDisabled)
		{
			// Counts escort 3 if present.
			if (GameDataManager.escort3 > -1) {GameDataManager.numberOfPlayerShipsOnLevel = GameDataManager.numberOfPlayerShipsOnLevel + 1;}
			// Counts escort 4 if present.
			if (GameDataManager.escort4 > -1) {GameDataManager.numberOfPlayerShipsOnLevel = GameDataManager.numberOfPlayerShipsOnLevel + 1;}
			// Counts escort 5 if present.
			if (GameDataManager.escort5 > -1) {GameDataManager.numberOfPlayerShipsOnLevel = GameDataManager.numberOfPlayerShipsOnLevel + 1;}
		}
		
		// Battle starts with the player's own ship selected.
		GameDataManager.activePlayerSlot = 0;
		// Clears the flag that marks the enemy side as finished.
		uifunctions.ijnFinished = false;
		
		// Copies the camera sensitivity setting into the battle camera.
		ManualCameraZoom.sensitivity = GameDataManager.camerasensitivity;
		
		// Drops the menu map texture and then unloads unused assets, to free memory before the
		// battle loads.
		uifunctions.map.SetTexture("_MainTex", null);
		// Frees assets that are no longer referenced.
		Resources.UnloadUnusedAssets();
	
		// load up the combat scene
		GameDataManager.islandsunk = false;
		
		// reset camera for main gameplay
		uifunctions.ResetMainCamera();
		
		// Clears the menu backdrop first if one was rendered.
		if (GameDataManager.startRender) {uifunctions.ClearStartBackgroundRender();}
		
		// fix for camera zoom orthographic mode issue
		uifunctions.bearinglabels[0].SetActive(false);
		
		// fix rect area of main camera 
		MainCamera.camera.rect = new Rect(0.0f,0.0f,1.0f,1.0f);
		// Puts the main camera back to depth 0 after the menu layout changed it.
		MainCamera.camera.depth = 0;
		
		// have all other buttons no longer show for this screen?
		uifunctions.levelSelectionPanel.StartTransition("Dismiss Back");
		
		// Default camera zoom at the start of a battle.
		GameDataManager.lastcamerazoom = 6.0f;
		
		// set right action bar image
		if (GameDataManager.playerNavy == 0) 
		{enemyactionbar.PlayAnim(0);}
		else
		{enemyactionbar.PlayAnim(1);}
		
		// get level information
		int enemyLevel = gamedatamanager.currentLevel;
		// A skirmish always uses level slot 0, whose enemy ship was set by the skirmish setup.
		if (GameDataManager.skirmish)
		{
			// Stores level 0 as the current level.
			gamedatamanager.currentLevel = 0;
			// Reads the skirmish enemy from slot 0.
			enemyLevel = 0;
		}
		
		// reset the random composition arrays
		usedrows = new int[11];
		// Clears the used row and column markers so that GetSlotRow can hand out slots again for
		// this battle.
		usedslots = new int[7];
		// Clears the flag for the weapon deployed last battle.
		GameDataManager.hbombdeployed = false;
		// Clears the flag for last battle's hit.
		GameDataManager.maghit = false;
		// Clears the plunging fire flag.
		GameDataManager.plungingfire = false;
		// Clears the aimed guns flag.
		GameDataManager.usngunsaimed = false;
		
		// Set before any ship spawns. SetVesselCapableActions reads it to decide how to set up a
		// submarine.
		GameDataManager.HUDActive = true;

		// Weather id picks the skybox, colour, reflection and terrain from the arrays. It must
		// stay inside all of them, so 0 to 9 for the skybox textures.
		int levelWeather = gamedatamanager.LevelWeather[enemyLevel];
		if (GameDataManager.skirmish)
		{
			// A skirmish uses its own weather choice instead of the level table.
			levelWeather = SkirmishManager.weather;
		}
		// Saves the weather id for other systems to read.
		GameDataManager.weathertype = levelWeather;
		// Weather ids above 7 are night.
		if (levelWeather > 7) {GameDataManager.isNight = true;}
		else {GameDataManager.isNight = false;}
		
		// reset list of enemy ships present
		gamedatamanager.ijnShipsPresent = new int[] {0, 0, 0};
	
		// setup the player vessel/vessels dynamic
		GameDataManager.playerNumberofShips = 1;
		// Counts escort 1 if present.
		if (GameDataManager.escort1 != -1) {GameDataManager.playerNumberofShips = GameDataManager.playerNumberofShips + 1;}
		// Counts escort 2 if present.
		if (GameDataManager.escort2 != -1) {GameDataManager.playerNumberofShips = GameDataManager.playerNumberofShips + 1;}
		// Escorts 3 to 5 only count when AI is disabled.
		if (GameDataManager.aiDisabled)
		{
			// Counts escort 3 if present.
			if (GameDataManager.escort3 != -1) {GameDataManager.playerNumberofShips = GameDataManager.playerNumberofShips + 1;}
			// Counts escort 4 if present.
			if (GameDataManager.escort4 != -1) {GameDataManager.playerNumberofShips = GameDataManager.playerNumberofShips + 1;}
			// Counts escort 5 if present.
			if (GameDataManager.escort5 != -1) {GameDataManager.playerNumberofShips = GameDataManager.playerNumberofShips + 1;}	
		}
		
		// setup icons, flags, and vessel names
		reporticons[1].Hide(true);
		// Report layout: slots 0 to 2 and 6 to 8 are the player's three ships, slots 3 to 5 and 9
		// to 11 the enemy's three. Slots 0, 3, 6 and 9 are always shown. All the others are hidden
		// here and shown again below when those ships exist.
		reporticons[2].Hide(true);
		// Hides enemy ship 2's report icon.
		reporticons[4].Hide(true);
		// Hides enemy ship 3's report icon.
		reporticons[5].Hide(true);
		// Hides player escort 1's second report icon.
		reporticons[7].Hide(true);
		// Hides player escort 2's second report icon.
		reporticons[8].Hide(true);
		// Hides enemy ship 2's second report icon.
		reporticons[10].Hide(true);
		// Hides enemy ship 3's second report icon.
		reporticons[11].Hide(true);
		// Hides the flag for player escort 1.
		reportflags[1].Hide(true);
		// Hides the flag for player escort 2.
		reportflags[2].Hide(true);
		// Hides the flag for enemy ship 2.
		reportflags[4].Hide(true);
		// Hides the flag for enemy ship 3.
		reportflags[5].Hide(true);
		// Hides escort 1's second flag.
		reportflags[7].Hide(true);
		// Hides escort 2's second flag.
		reportflags[8].Hide(true);
		// Hides enemy ship 2's second flag.
		reportflags[10].Hide(true);
		// Hides enemy ship 3's second flag.
		reportflags[11].Hide(true);
		
		// play first icon animations correspondent to levels first enemy ship
		reporticons[0].PlayAnim(GameDataManager.ActiveShip);
		// Plays the first enemy ship's icon in the first report.
		reporticons[3].PlayAnim(enemy0OnLevel[enemyLevel]);
		// Plays the player ship's icon in the second report.
		reporticons[6].PlayAnim(GameDataManager.ActiveShip);
		// Plays the first enemy ship's icon in the second report.
		reporticons[9].PlayAnim(enemy0OnLevel[enemyLevel]);
		
		// Flag animations are chosen by navy id.
		reportflags[0].PlayAnim(gamedatamanager.shipdata_navy[GameDataManager.ActiveShip]);
		// Flag for the first enemy ship, from its navy.
		reportflags[3].PlayAnim(gamedatamanager.shipdata_navy[enemy0OnLevel[enemyLevel]]);
		// Player flag in the second report.
		reportflags[6].PlayAnim(gamedatamanager.shipdata_navy[GameDataManager.ActiveShip]);
		// Enemy flag in the second report.
		reportflags[9].PlayAnim(gamedatamanager.shipdata_navy[enemy0OnLevel[enemyLevel]]);
		
		// icons and flags and vessel names for player escort ships
		if (GameDataManager.escort1 > -1)
		{
			// Shows escort 1's icon in the first report.
			reporticons[1].Hide(false);
			// Shows escort 1's icon in the second report.
			reporticons[7].Hide(false);
			// Plays escort 1's ship icon.
			reporticons[1].PlayAnim(GameDataManager.escort1);
			// Plays escort 1's ship icon in the second report.
			reporticons[7].PlayAnim(GameDataManager.escort1);
		
			// Shows escort 1's flag.
			reportflags[1].Hide(false);
			// Shows escort 1's second flag.
			reportflags[7].Hide(false);
			// Escorts always carry the player's navy flag.
			reportflags[1].PlayAnim(GameDataManager.playerNavy);
			// Same flag in the second report.
			reportflags[7].PlayAnim(GameDataManager.playerNavy);
		}
		
		// Escort 2 is only set here if both escorts were chosen, because of the shift above.
		if (GameDataManager.escort2 > -1)
		{
			// Shows escort 2's icon in the first report.
			reporticons[2].Hide(false);
			// Shows escort 2's icon in the second report.
			reporticons[8].Hide(false);
			// Plays escort 2's ship icon.
			reporticons[2].PlayAnim(GameDataManager.escort2);
			// Plays escort 2's ship icon in the second report.
			reporticons[8].PlayAnim(GameDataManager.escort2);
		
			// Shows escort 2's flag.
			reportflags[2].Hide(false);
			// Shows escort 2's second flag.
			reportflags[8].Hide(false);
			// Escort flags use the player's navy.
			reportflags[2].PlayAnim(GameDataManager.playerNavy);
			// Same flag in the second report.
			reportflags[8].PlayAnim(GameDataManager.playerNavy);
		}
		
		// set position of player ship status panels based on how many player ships there are
		int numberOfShips = 1;
		// Counts escort 1.
		if (GameDataManager.escort1 != -1) {numberOfShips = numberOfShips + 1;}
		// Counts escort 2.
		if (GameDataManager.escort2 != -1) {numberOfShips = numberOfShips + 1;}
		// The status panels stack 21 units apart with the bottom one at 55. With one ship it is at
		// 55, with two at 76 and 55, with three at 97, 76 and 55.
		if (numberOfShips == 1)
		{
			
			// One ship: the first panel sits at the bottom, y 55.
			usnStatus1.transform.localPosition = new Vector3(usnStatus1.transform.localPosition.x,
															 55.0f,
															 usnStatus1.transform.localPosition.z);
		}
		else if (numberOfShips == 2)
		{
			// Two ships: the first panel moves up to 76.
			usnStatus1.transform.localPosition = new Vector3(usnStatus1.transform.localPosition.x,
															 76.0f,
															 usnStatus1.transform.localPosition.z);
			// The second panel reuses the first panel's x and z so that the panels stay in one
			// column.
			usnStatus2.transform.localPosition = new Vector3(usnStatus1.transform.localPosition.x,
															 55.0f,
															 usnStatus1.transform.localPosition.z);
		}
		else
		{
			// Three ships: the first panel sits at the top, y 97.
			usnStatus1.transform.localPosition = new Vector3(usnStatus1.transform.localPosition.x,
															 97.0f,
															 usnStatus1.transform.localPosition.z);
			// The second panel goes in the middle, y 76.
			usnStatus2.transform.localPosition = new Vector3(usnStatus1.transform.localPosition.x,
															 76.0f,
															 usnStatus1.transform.localPosition.z);
			// The third panel goes at the bottom, y 55.
			usnStatus3.transform.localPosition = new Vector3(usnStatus1.transform.localPosition.x,
															 55.0f,
															 usnStatus1.transform.localPosition.z);
		}
		
		// player and enemy ship names and color labels
		Color playerColor = new Color(0.44f, 0.527f, 0.8f, 1.0f);
		// The player is blue and the enemy red. Playing navy 1 swaps the two.
		Color enemyColor = new Color(0.793f, 0.436f, 0.436f, 1.0f);
		// Navy 1 swaps the label colours.
		if (GameDataManager.playerNavy == 1)
		{
			// change color to opposite
			playerColor = new Color(0.793f, 0.436f, 0.436f, 1.0f);
			// Enemy labels get the blue tint.
			enemyColor = new Color(0.44f, 0.527f, 0.8f, 1.0f);
		}
		// Tints every player report label.
		foreach(SpriteText playerText in playerreporttext)
		{
			// Sets the player colour on one label.
			playerText.SetColor(playerColor);
		}
		// Tints every enemy report label.
		foreach(SpriteText enemyText in enemyreporttext)
		{
			// Sets the enemy colour on one label.
			enemyText.SetColor(enemyColor);
		}
		
		// reset arrays for this level
		GameDataManager.playervesselsonlevel = new Vessel[6];
		// Six entries hold three ships per side, plus the enemy ships mirrored into player slots 3
		// to 5 when AI is disabled.
		GameDataManager.enemyvesselsonlevel = new Vessel[6];
		
		// spawn the vessels using current active vessels and level
		float playerRotation = Random.Range(-180.0f, 180.0f);
		// Must run before SpawnShip, which aims enemies at this ship, and before the reads just
		// below.
		GameObject playerShip0 = SpawnPlayerVessel(0, playerRotation);
		
		// Reads the spawned player ship's id.
		int activeShipID = GameDataManager.playervesselsonlevel[0].shipID;

		// The player's ship in slot 0.
		Vessel activeShip = GameDataManager.playervesselsonlevel[0];
		
		// With the advanced AI option, the player ship gets action 17.
		if (GameDataManager.CurrentGameOptions[1]==1) // advanced AI
		{
			// Enables action 17 for the player ship.
			activeShip.capableactions[17] = true;
		}
		
		// camera freelook mode on by default
		GameDataManager.freeLookMode = 2;
		
		// submarine player ship
		if (activeShip.shipID == 0 && activeShip.playercontrolled == true)
		{
			// On the first campaign levels a submarine player starts farther forward: z plus 10
			// minus 2 times the level. Level 1 gives plus 8 and level 2 plus 6.
			if (enemyLevel < 3 && !GameDataManager.skirmish)
			{
				// Moves the submarine forward along z only.
				activeShip.transform.position = new Vector3(activeShip.transform.position.x,
															activeShip.transform.position.y,
															activeShip.transform.position.z + (10 - ((enemyLevel) * 2)));
			}
			// The submarine player starts submerged.
			activeShip.submerged = true;
			// Radar is equipment slot 21.
			if (activeShip.equipmentlist[21] < 1) // no radar scanner equipped
			{
				// No radar: hides the radar button.
				radarbutton.SetActiveRecursively(false);
				// Records that the player has no radar.
				GameDataManager.hasradar = false;
			}
			else
			{
				// Shows the radar button.
				radarbutton.SetActiveRecursively(true);				
				// Records that the player has radar.
				GameDataManager.hasradar = true;
				// Ship 0 has no radar button even when slot 21 is set.
				if (activeShipID == 0)
				{
					// Hides the radar button again for ship 0.
					radarbutton.SetActiveRecursively(false);
					// Clears the radar flag for ship 0.
					GameDataManager.hasradar = false;
				}
				// Clears the fire control text.
				uifunctions.firecontrol.Text = string.Empty;
			}
		}
		else if (activeShip.equipmentlist[21] != 0)		// has radar
		{
			// Shows the radar button.
			radarbutton.SetActiveRecursively(true);
			// Records that the player has radar.
			GameDataManager.hasradar = true;
		}
		else // no radar
		{
			// No radar: hides the radar button.
			radarbutton.SetActiveRecursively(false);
		}
		
		// relative heading
		float relativeToEnemy = 270.0f;
		// With the advanced AI option the relative heading is 0.
		if (GameDataManager.CurrentGameOptions[1]==1) // advanced AI
		{relativeToEnemy = 0f;}
		
		// reset variables to new level
		GameDataManager.CurrentAction = 0;
		// Resets the enemy sunk count.
		GameDataManager.enemysunk = 0;
		// Resets the player sunk count.
		GameDataManager.playersunk = 0;
		
		// turn display action bar
		ActionDisplayBar.Text = GameDataManager.shipdata_gunsize[GameDataManager.ActiveShip].ToString() + "\" " + gamedatamanager.ActionNames[0];
		
		// initialize button display
		uifunctions.ActionBarButtonDisplay();

		// Picks the sign of the wind's y part: plus or minus, each about half the time.
		float windowneg = -1f;
		// random wind directions
		GameDataManager.windX = -(Random.value + 0.20f)/ 20.0f;
		// About a 50% chance of a positive y wind.
		if (Random.value < 0.50f) {windowneg = 1.0f;}
		// The y wind runs from -0.05 to 0.05.
		GameDataManager.windY = Random.value / 20.0f * windowneg;
		// Any option other than normal replaces the wind with a uniform value from -0.06 to 0.06
		// on each axis.
		if (GameDataManager.CurrentGameOptions[1] != 0)
		{
			// Uniform x wind from -0.06 to 0.06.
			GameDataManager.windX = Random.Range(-0.06f, 0.06f);
			// Uniform y wind from -0.06 to 0.06.
			GameDataManager.windY = Random.Range(-0.06f, 0.06f);
		}
		// There is no vertical wind.
		GameDataManager.windZ = 0.0f;
		
		// Local copy of the x wind, used for the ocean and meter maths below.
		float windx = GameDataManager.windX;
		// The wind's y part acts as the world z axis for the ocean.
		float windz = GameDataManager.windY;
	
		// Scaling by 0.95 keeps the wind strength under the 0.0806 divisor used below.
		windx = windx * 0.95f;
		// Same scaling on the z part.
		windz = windz * 0.95f;
			
		// gui color change if night
		if (levelWeather > 7)
		{
			// Night tints the GUI and HUD dark red.
			guimaterial.color = new Color(.351f,.214f,.214f,1);
			// Same tint on the HUD.
			hudmaterial.color = new Color(.351f,.214f,.214f,1);
			// Night halves the wake strength.
			wakematerial.SetFloat("_MMultiplier", .5f);
		}

		
		// ocean env texture change to level correspondent skybox
		oceanrenderer.material.SetTexture("_EnvTex", skyboxReflections[levelWeather]);
		// Both ocean renderers reflect the skybox for this weather.
		oceansmallrenderer.material.SetTexture("_EnvTex", skyboxReflections[levelWeather]);
		
		// hide all lands before render
		foreach(GameObject land in lands)
		{
			// Hides every land piece first. SetupLand then turns on only the ones it places.
			land.active = false;
		}
		
		// instantiate skybox covering everything at this location only
		GameObject skybox = ObjectPoolManager.CreatePooled(skyboxes[levelWeather], new Vector3(0.0f, 1000.0f, 0.0f), Quaternion.Euler(0, 0, 0));
		// Tagged so the active skybox can be found by tag.
		skybox.tag = "ActiveSkybox";
		
		// ocean texture color blending values
		oceanblending.oceanacute = oceanlightcolors[levelWeather];
		// Dark ocean colour for this weather.
		oceanblending.oceanobtuse = oceandarkcolors[levelWeather];
		
		// activate the respective ocean renderers depending on map type
		oceanhigh.SetActive(true);
		
		// load climactic environment terrain correspondent textures to materials terrain materials and any effects such as rain
		LoadMaterialTexture(levelWeather);
		
		// Clears the drop bomb flag.
		GameDataManager.dropbomb = false;

		// Turns on the main camera.
		MainCamera.active = true;
		// Uses the main camera's audio listener for the battle.
		AudioListener maineAudioListener = MainCamera.GetComponent<AudioListener>();
		// Turns on that listener.
		maineAudioListener.enabled = true;
		
		// setup lands for cinematics/skybox on battlefield and special effects based on map type
		if (levelWeather < 8)
		{
			// Weather 6 has no land. Night (8 and above) has no land either and gets the star
			// shell instead.
			if (levelWeather != 6)
			{
				// Places the land pieces for this weather.
				SetupLand(levelWeather, enemyLevel, skybox);
			}
		}
		else
		{
			// starshell for night levels
			if (activeShip.equipmentlist[4] != 0) {ObjectPoolManager.CreatePooled(starshell, new Vector3(0.0f, 1000.0f, 0.0f), Quaternion.Euler(90, 0, 0));}
		}
		
		// ambient light chanmge
		RenderSettings.ambientLight = ambientcolors[levelWeather];
		
		// background color corresponding to background skybox
		Camera.main.backgroundColor = oceanfarcolors[levelWeather];
		
		// setup the hud area for the player ship(s)
		uifunctions.SetBearingLevelHeight(playerShip0.transform.position.x, playerShip0.transform.position.z);
		// Switches from the menu GUI camera to the battle HUD camera.
		GUICamera.active = false;
		// Turns on the HUD camera.
		HUDCamera.active = true;
		
		// hide extra panels like weather status and hit indicator used in setup
		uifunctions.DismissInfo();
		
		// setup variables to beginning action
		GameDataManager.ActionDone = false; // if user done with orders

		// update arrow to reflect solution changes
		if (GameDataManager.CurrentGameOptions[1] != 0)
		{
			// Only runs for options other than normal.
			uifunctions.SolutionUpdate();
		}
		
		// The engine telegraph starts at ahead full.
		uifunctions.telegraph.SetToggleState("Ahead Full");
		// Hides the launch button.
		uifunctions.launchActionButton.Hide(true);
		// Hides the done button.
		uifunctions.doneActionButton.Hide(true);
		// Hides the move button.
		uifunctions.moveActionButton.Hide(true);
		// Hides the fire button. The branch below shows one of them again.
		uifunctions.fireActionButton.Hide(true);
		
		// if advanced AI
		if (GameDataManager.CurrentGameOptions[1] != 0)
		{
			// Options other than normal hide the previous and next buttons and the fine tune
			// sliders.
			uifunctions.nextprevaction[0].Hide(true);
			// Hides the fine tune sliders.
			uifunctions.finetunesliders.Hide(true);
			
			// Options other than normal start on action 17 with the move button.
			GameDataManager.CurrentAction = 17;
			// Shows action 17's name.
			ActionDisplayBar.Text = gamedatamanager.ActionNames[17];
			// Shows the move button.
			uifunctions.moveActionButton.Hide(false);
		}
		else
		{
			// The normal option starts with the fire button.
			uifunctions.fireActionButton.Hide(false);
		}
	
		// set character shiptype based on level to load
		gamedatamanager.ijnShipIDs = new int[3];
		// setup the spawn of the enemy vessel/vessels at battle start
		float enemyRotation = Random.Range(-180.0f, 180.0f);
		// With the normal option enemies spawn facing heading 0 instead of a random one.
		if (GameDataManager.CurrentGameOptions[1] == 0)
		{enemyRotation = 0.0f;}
		// Enemy 1 fills array index 0 and is tagged IJN0. SpawnShip uses shipNumber minus 1 as its
		// index.
		GameObject shipObject = gamedatamanager.shipdata_shipobjects[enemy0OnLevel[enemyLevel]];
		// Spawns the first enemy ship.
		SpawnShip(1, enemyLevel, "IJN0", shipObject, enemy0OnLevel[enemyLevel], enemyRotation);
		// Records the first enemy ship's id.
		gamedatamanager.ijnShipIDs[0] = enemy0OnLevel[enemyLevel];
		
		// may have two enemy ships on mission
		if(enemyshipsOnLevel[enemyLevel] > 1)
		{
			// second enemy ship spawn
			shipObject = gamedatamanager.shipdata_shipobjects[enemy1OnLevel[enemyLevel]];
			// Spawns the second enemy as ship number 2.
			SpawnShip(2, enemyLevel, "IJN1", shipObject, enemy1OnLevel[enemyLevel], enemyRotation); 
			// Records the second enemy ship's id.
			gamedatamanager.ijnShipIDs[1] = enemy1OnLevel[enemyLevel];
			
			// icon appears on hud and flag for second ship and player
			reporticons[4].Hide(false);
			// Shows the second enemy's icon in the second report.
			reporticons[10].Hide(false);
			// Plays the second enemy's icon.
			reporticons[4].PlayAnim(enemy1OnLevel[enemyLevel]);
			// Plays the same icon in the second report.
			reporticons[10].PlayAnim(enemy1OnLevel[enemyLevel]); // second ship icon hud
			// Shows the second enemy's flag.
			reportflags[4].Hide(false);
			// The second enemy's flag, from its navy.
			reportflags[4].PlayAnim(gamedatamanager.shipdata_navy[enemy1OnLevel[enemyLevel]]);
			// Shows the second enemy's second flag.
			reportflags[10].Hide(false);
			// Same flag in the second report.
			reportflags[10].PlayAnim(gamedatamanager.shipdata_navy[enemy1OnLevel[enemyLevel]]);
		}
		// third ship on level spawn
		if(enemyshipsOnLevel[enemyLevel] > 2)
		{
			// third enemy ship spawn
			shipObject = gamedatamanager.shipdata_shipobjects[enemy2OnLevel[enemyLevel]];
			// Spawns the third enemy as ship number 3.
			SpawnShip(3, enemyLevel, "IJN2", shipObject, enemy2OnLevel[enemyLevel], enemyRotation); 
			// Records the third enemy ship's id.
			gamedatamanager.ijnShipIDs[2] = enemy2OnLevel[enemyLevel];
			
			// icon appears on hud and flag for third ship and player
			reporticons[5].Hide(false);
			// Shows the third enemy's icon in the second report.
			reporticons[11].Hide(false);
			// Plays the third enemy's icon.
			reporticons[5].PlayAnim(enemy2OnLevel[enemyLevel]);
			// Plays the same icon in the second report.
			reporticons[11].PlayAnim(enemy2OnLevel[enemyLevel]); // third ship icon hud
			// Shows the third enemy's flag.
			reportflags[5].Hide(false);
			// The third enemy's flag, from its navy.
			reportflags[5].PlayAnim(gamedatamanager.shipdata_navy[enemy2OnLevel[enemyLevel]]);
			// Shows the third enemy's second flag.
			reportflags[11].Hide(false);
			// Same flag in the second report.
			reportflags[11].PlayAnim(gamedatamanager.shipdata_navy[enemy2OnLevel[enemyLevel]]);
		}
		// Records how many enemy ships this level has.
		GameDataManager.enemyNumberofShips = enemyshipsOnLevel[enemyLevel];
		
		// reset tally and turn counter
		gamedatamanager.ijnTurnNumber = 0;
		// Resets the tonnage tally for the new battle.
		gamedatamanager.tonnageTally = 0;
		
		// player in control
		GameDataManager.PlayersTurn = true;
		// The turn counter starts at 10000 and the turn display shows "<<".
		GameDataManager.turnNumber = 10000;
		// Turn display text at battle start.
		turndisplay.Text = "<<";

		// hide cancel ijn projectile
		cancelprojectilebutton.active = false;
		
		// hide tutorial panel
		uifunctions.tutorialpanel.Hide(true);

		// start tutorial
		if (gamedatamanager.currentLevel == 1 || gamedatamanager.currentLevel == 46) 
		{
			// Levels 1 and 46 are the first levels for each navy and open the tutorial.
			uifunctions.TutorialDisplay();
		}
		
		// start up combat music
		uifunctions.oceansound.Play();
		// Starts the wind sound with the ocean sound.
		uifunctions.windsound.Play();
		
		// Menu music stops unless combat music is turned on.
		if (!GameDataManager.combatmusic)
		{
			// Stops the menu music.
			uifunctions.music.Stop();
		}
		
		// other ship aircraft rosters
		GameDataManager.enemyinair = 0;
		// Clears the count of player aircraft in the air.
		GameDataManager.playerinair = 0;
		
		// select player ship bonus xp
		// xp bonus for the current ship, only player
		if (!uifunctions.IsMerchant(GameDataManager.ActiveShip))
		{
			// Merchant ships get no XP bonus.
			GameDataManager.playershipxpbonus = uifunctions.GetShipXPBonus(GameDataManager.ActiveShip, gamedatamanager.PlayerOwnedShips[GameDataManager.ActiveShip]);
		}
		
		// wind
		float angle = Mathf.Atan2(windz, windx) * Mathf.Rad2Deg;
		// Wind strength. For example x -0.0285 and z 0.038 give 0.0475.
		float windmagnitude = Mathf.Sqrt((windz * windz) + (windx * windx));
		// The wind meter reads the wind angle in degrees.
		Windmeter.winddirection = angle;
		// Turns the ocean so that its waves run along the wind.
		oceanplane.transform.rotation = Quaternion.Euler(0, 90.0f - angle, 0);
		// The wave multiplier grows from 2 with no wind to about 20 at the strongest wind. For
		// 0.0475 it is 2 + (0.0475 / 0.0806) * 18 = 12.6.
		oceanrenderer.material.SetFloat("_MMultiplier", 2.0f + ((windmagnitude/0.0806f) * 18.0f));
		// Same wave multiplier on the small ocean.
		oceansmallrenderer.material.SetFloat("_MMultiplier", 2.0f + ((windmagnitude / 0.0806f) * 18.0f));
		// rotate vessel wake control values
		GameDataManager.smokeAngle = oceanplane.transform.eulerAngles.y;
		// A stronger wind makes the meter bluer. For 0.0475 the red and green parts are about
		// 0.41.
		Windmeter.windcolor = new Color(1.0f - (windmagnitude/0.0807f), 1.0f - (windmagnitude/0.0807f), 1.0f, 1.0f);
		// wind meter reset
		Windmeter.windmeterenabled = true;
		// Restarts the wind meter so it picks up the new wind.
		windmeterobject.Start();
		
		// wave clock control
		waveclockx.xspeed = -25.0f - (windmagnitude * 250.0f);
		// Wave y speed.
		waveclocky.yspeed = 35.0f + (windmagnitude * 250.0f);
		// Wave x length.
		waveclockx.xlength = 1.0f + (windmagnitude * 25.0f);
		// Wave y length.
		waveclocky.ylength = 1.0f + (windmagnitude * 50.0f);
		// Restarts both clocks so the new values take effect.
		waveclockx.Start(); // restart clock
		// Restarts the y clock.
		waveclocky.Start();
		
		// update the HUD
		uifunctions.UpdateHUD();
		
		// wake smoke direction modifier
		smokeMaterial.SetVector("_Wind", new Vector4(GameDataManager.windX * 25, 0, GameDataManager.windY * 25, 0.0f));
		
		// terrain color change for map depending on climate
		SetTerrainColor(levelWeather);
		
		// set lighting corresponding to level type
		if (levelWeather == 8) {moon.Hide(false);}
		else{moon.Hide(true);}
		
		// Only weather 8 shows the moon and only weather 7 shows the sun.
		if (levelWeather == 7) {sun.Hide(false);}
		else{sun.Hide(true);}
		
		// Rain only falls in weather 4 to 6, with a 30% chance.
		rain.SetActive(false);
		// Rain is only possible in weather 4 to 6.
		if (levelWeather > 3 && levelWeather < 7)
		{
			// 30% chance of rain.
			if (Random.value < 0.30f)
			{
				// Turns the rain on.
				rain.SetActive(true);
			}
		}
		
		// escort ships set up
		if (GameDataManager.escort1 > -1) {SpawnPlayerVessel(1, playerRotation);}
		// Escorts spawn after the enemies, so only player ship 0 affects where enemies aim.
		if (GameDataManager.escort2 > -1) {SpawnPlayerVessel(2, playerRotation);}
				
		// pan camera to active player ship
		ManualCameraZoom.target = playerShip0.transform;
		// The camera starts on player ship 0 at a fixed angle and a distance of 6.
		ManualCameraZoom.x = 0.0f;
		// Camera height angle at battle start.
		ManualCameraZoom.y = 14.0f;
		// Camera distance at battle start.
		ManualCameraZoom.distance = 6.0f;
	}
		
		
	// spawn enemy ships and setup data
	void SpawnShip(int shipNumber, int levelID, string tag, GameObject shipObject, int shipID, float rotation)
	{
		// setup position limits
		int tourstart = 0;
		// rowlimit is 3, or 1 at night because 3 / 2 is integer division. It pushes enemies back
		// on open sea levels and moves some ship types forward.
		int rowlimit = 3;
		if (GameDataManager.isNight) 
		{
			// Night brings enemies one row farther in.
			rowlimit = rowlimit / 2; // force enemy closer in row at night
		}
		
		// tourstart is the deepest row a ship type may use. GetSlotRow picks one of the three rows
		// up to and including it. Some types start closer at night.
		switch (shipID) // defines row
		{
		// Ship type 0: row 5.
		case 0:
			// Row 5.
			tourstart = 5; 
			// Done.
			break;
		// Ship type 1: row 5.
		case 1:
			// Row 5.
			tourstart = 5;  
			// Done.
			break;
		// Ship type 2: row 6.
		case 2:
			// Row 6.
			tourstart = 6;
			// Done.
			break;
		// Ship type 3: row 6 at night, row 10 by day.
		case 3:
			// Closer at night.
			if (GameDataManager.isNight) {tourstart = 6;}
			else {tourstart = 10;} 
			// Done.
			break;
		// Ship type 4: row 7.
		case 4:
                // Row 7.
                tourstart = 7; 
			// Done.
			break;
		// Ship type 5: row 9.
		case 5:
			// Row 9.
			tourstart = 9; 
			// Done.
			break;
		// Ship type 6: row 6 at night, row 10 by day.
		case 6:
			// Closer at night.
			if (GameDataManager.isNight) {tourstart = 6;}
			else {tourstart = 10;} 
			// Done.
			break;
		// Ship type 7: row 5.
		case 7:
			// Row 5.
			tourstart = 5; 
			// Done.
			break;
		// Ship type 8: row 5.
		case 8:
			// Row 5.
			tourstart = 5; 
			// Done.
			break;
		// Ship type 9: row 7 at night, row 10 by day.
		case 9:
			// Closer at night.
			if (GameDataManager.isNight) {tourstart = 7;}
			else {tourstart = 10;} 
			// Done.
			break;
		// Ship type 10: row 7.
		case 10:
			// Row 7.
			tourstart = 7; 
			// Done.
			break;
		// Ship type 11: row 8.
		case 11:
			// Row 8.
			tourstart = 8; 
			// Done.
			break;
		// Ship type 12: row 10.
		case 12:
			// Row 10.
			tourstart = 10; 
			// Done.
			break;
		// Ship type 13: row 7 at night, row 10 by day.
		case 13:
			// Closer at night.
			if (GameDataManager.isNight) {tourstart = 7;}
			else {tourstart = 10;} 
			// Done.
			break;
		// Every other ship type uses row 5.
		default:
			// Row 5.
			tourstart = 5; 
			// Done.
			break;
		}
		
		// For example a ship type with row 9 starts at row 7 at night.
		if (GameDataManager.isNight && tourstart > 7) 
		{
			// Two rows closer at night.
			tourstart = tourstart - 2; // force enemy closer in horizontal column at night
		}
		
		// These are the island levels. The same list appears in SetVesselCapableActions, and it
		// must be kept in step by hand.
		if (levelID != 10 && levelID != 20 && levelID != 25 && levelID != 36 && levelID != 37 && 
			levelID != 55 && levelID != 65 && levelID != 70 && levelID != 81 && levelID != 82)
		{
			// Open sea levels move enemies farther out.
			tourstart = tourstart + rowlimit; // push enemy further away on non-island levels
		}
		
		// clamp tourstart to the row range
		if (tourstart > 10) {tourstart = 10;}
		else if (tourstart < 5) {tourstart = 5;}
		
		// get col/x row/y slot based on max
		Vector3 position = GetSlotRow(tourstart, levelID, false);
		// z is 0 when the slot was taken. The code then tries up to 5 more random picks, then up
		// to 5 forced scans.
		if (position.z == 0)
		{
			// Up to 5 more random tries.
			for (int i = 0; i < 5; i++)
			{
				// Another random pick.
				position = GetSlotRow(tourstart, levelID, false);
				// A slot was found.
				if (position.z != 0)
				{
					// Ends the loop.
					i = 5; // quit loop
				}
			}
		}
		
		// force find a slot with lesser weighting
		if (position.z == 0)
		{
			// Up to 5 forced tries.
			for (int i = 0; i < 5; i++)
			{
				// Forced pick that scans for a free row and column.
				position = GetSlotRow(tourstart, levelID, true);
				// A slot was found.
				if (position.z != 0)
				{
					// Ends the loop.
					i = 5; // quit loop
				}
			}
		}
		
		// determines battle location and direction using slot
		float spawnz = position.y * 4;
		// Column to world x.
		float spawnx = position.x * 4;
		
		// Default spawn height for a ship on the water.
		float baseposition = 1000.01f;
		// smooth out spawn position variance
		spawnz = spawnz + Random.Range(-1.0f, 1.0f);
		
		// Island targets sit lower, two units farther out, with a random offset up to 2 and a
		// further shift by the player ship id.
		if (GameDataManager.shipdata_island[shipID]) // island equipment modifications unique to each
		{
			// Lower height for an island.
			baseposition = 1000.003f; // force at 0 to water
			
			// Random offset up to 2 units.
			Vector2 randomOffset = Random.insideUnitCircle * 2.0f;
			// Two units farther out.
			spawnz = spawnz + 2.0f;
			// Random x offset.
			spawnx = spawnx + randomOffset.x;
			// Random z offset.
			spawnz = spawnz + randomOffset.y;
			
			// Shifts the island farther by the player ship id.
			spawnz = spawnz + GameDataManager.ActiveShip;
		}
		
		// ship specific position recalculations
		if (shipID == 17)
		{
			// Ship 17: shifted 6 units left.
			spawnx = spawnx -  6.0f;
		}
		else if (shipID == 18)
		{
			// Ship 18: shifted 2 units right.
			spawnx = spawnx + 2.0f;
			// Ship 18 is pushed out by 8 plus rowlimit times 4.
			spawnz = spawnz + 8.0f + (rowlimit * 4.0f);
		}
		else if (shipID == 19)
		{
			// Ship 19: shifted 2 units right.
			spawnx = spawnx + 2.0f;
			// Ship 19 is pushed out by 4 plus rowlimit times 4.
			spawnz = spawnz + 4.0f + (rowlimit * 4.0f);
		}
		else if (shipID == 20)
		{
			// Ship 20: shifted 6 units right.
			spawnx = spawnx + 6.0f;
			// Ship 20 is pushed out by 4 plus rowlimit times 4.
			spawnz = spawnz + 4.0f + (rowlimit * 4.0f);
		}
		else if (shipID == 21)
		{
			// Ship 21: shifted 16 units left.
			spawnx = spawnx - 16.0f;
		}
		else if (shipID == 22)
		{
			// Ship 22: shifted 5 units right.
			spawnx = spawnx + 5.0f;
		}
		else if (shipID == 23)
		{
			// Ship 23: shifted 13 units right.
			spawnx = spawnx + 13.0f;
			// Ship 23 moves by minus 10 plus rowlimit times 4.
			spawnz = spawnz - 10.0f + (rowlimit * 4.0f);
		}
		else if (shipID == 25)
		{
			// Ship 25: shifted 7 units right.
			spawnx = spawnx + 7.0f; 
		}
		else if (shipID == 15 || shipID == 26)
		{
			// Ships 15 and 26 sit lower in the water.
			baseposition = 999.9896f;
		}

		// instantiate the enemy ship 
		GameObject EnemyShip = ObjectPoolManager.CreatePooled(shipObject, new Vector3(spawnx, baseposition, spawnz), Quaternion.identity);

		// save reference for enemy ship vessel
		GameDataManager.enemyshipsonlevel[shipNumber - 1] = EnemyShip;
		
		// get to vessel mono
		Vessel enemy = EnemyShip.GetComponent<Vessel>();
		// Enemies are AI controlled unless AI is disabled. Then the same person commands them, and
		// they get the same start state as a player ship.
		enemy.playercontrolled = false;
		// AI disabled gives enemies a player's start state.
		if (GameDataManager.aiDisabled)
		{
			// Marks the enemy as player controlled.
			enemy.playercontrolled = true;
			// Starts on action 17.
			enemy.lastActionTaken = 17;
			// Resets its guns.
			enemy.ResetGuns();
			// Same start slider values as a player ship.
			enemy.lastSliderValues = new Vector4(0.5f, 0.0f, 0.5f, 0.5f);
			// Restores AAA from the last battle.
			enemy.currentAAA = enemy.actualAAA; // reset from last time
			// Sets AAA max to the actual value.
			enemy.maxAAA = enemy.actualAAA;
		}
		// Stores the enemy at index shipNumber minus 1.
		GameDataManager.enemyvesselsonlevel[shipNumber - 1] = enemy;
		
		// present ship in array
		gamedatamanager.ijnShipsPresent[shipNumber-1] = 1;
		
		// tag enemy ship vessel for turn base check
		EnemyShip.tag = tag;
		
		// aim the ship towards the player before also rotating
		if (shipID != 0)
		{
			// Ship 0 skips aiming at the player.
			EnemyShip.transform.LookAt(GameDataManager.playershipsonlevel[0].transform);	
		}
		
		// Turns the ship 180 degrees.
		EnemyShip.transform.Rotate(0.0f, 180.0f, 0.0f);
		
		// adjust certain ships to more proper angles
		if (shipID == 17)
		{
			// A Slerp with t equal to 1 returns the target rotation, so these lines replace the
			// heading set above.
			EnemyShip.transform.localRotation = Quaternion.Slerp(base.transform.rotation, Quaternion.Euler(0, 150, 0), 1);
		}
		else if (shipID == 18)
		{
			// Ship 18 faces heading 280.
			EnemyShip.transform.localRotation = Quaternion.Slerp(base.transform.rotation, Quaternion.Euler(0, 280, 0), 1);
		}
		else if (shipID == 19 || shipID == 20)
		{
			// Ships 19 and 20 face heading 200.
			EnemyShip.transform.localRotation = Quaternion.Slerp(base.transform.rotation, Quaternion.Euler(0, 200, 0), 1);
		}
		else if (shipID == 21)
		{
			// Ship 21 faces heading 150.
			EnemyShip.transform.localRotation = Quaternion.Slerp(base.transform.rotation, Quaternion.Euler(0, 150, 0), 1);
		}
		else if (shipID == 25)
		{
			// Ship 25 faces heading 40.
			EnemyShip.transform.localRotation = Quaternion.Slerp(base.transform.rotation, Quaternion.Euler(0, 40, 0), 1);
		}
		else if (shipID < 16 || shipID == 26) // default with a bearing
		{
			// Ships below 16, and ship 26, use the random or zero rotation passed in.
			EnemyShip.transform.localRotation = Quaternion.Slerp(base.transform.rotation, Quaternion.Euler(0, rotation, 0), 1);
		}
		else if (shipID > 15)
		{
			// Other ships above 15 face heading 0.
			EnemyShip.transform.localRotation = Quaternion.Slerp(base.transform.rotation, Quaternion.Euler(0, 0, 0), 1);
		}
		
		// Enemy ship 1 to 3 is also placed in player slot 3 to 5, so the person can select it.
		if (GameDataManager.aiDisabled)
		{
			// Mirrors the enemy vessel into the player slot.
			GameDataManager.playervesselsonlevel[shipNumber+2] = enemy;
			// Mirrors the enemy ship into the player slot.
			GameDataManager.playershipsonlevel[shipNumber+2] = enemy.gameObject;
			// Slot shipNumber plus 2 must exist. playerSlots has six entries only when AI is
			// disabled.
			GameDataManager.playerSlots[shipNumber+2] = true;// slot good to control
		}
		
		// Sets which actions the enemy can take.
		SetVesselCapableActions(enemy);
		
		// renders unused
		pacificmap.SetActiveRecursively(false);
	}
	
	/// <summary>
	/// Picks a free row and column for a spawn. It returns (column minus 3, row, 1) and marks both
	/// as used, so no two ships share a row or a column. It returns z 0 when the pick is taken.
	/// </summary>
	public Vector3 GetSlotRow(int maxrow, int levelID, bool forcefind)
	{
		// get row number weighted by tourstart
		int rownum = Random.Range(maxrow-2, maxrow+1);
		
		// force a possible free row
		if (forcefind == true)
		{
			// The forced scan checks rows maxrow minus 3 to maxrow plus 2 and takes the first free
			// one.
			for (int j = maxrow-3; j < maxrow+3; j++)
			{
				// A free row was found.
				if (usedrows[j] == 0)
				{
					// Uses that row.
					rownum = j;
					// Ends the loop.
					j = 1000; // quit loop
				}
			}
		}
		
		// x and y hold the lowest and highest column for the row.
		Vector3 rownumcolmin = new Vector2(0.0f, 0.0f);
		
		// get col range based on row number
		switch (rownum)
		{
		// Rows 3 to 5 use columns 2 to 4.
		case 3:
			// Lowest column 2.
			rownumcolmin.x = 2.0f;
			// Highest column 4.
			rownumcolmin.y = 4.0f;
			// Done.
			break;
		// Row 4: columns 2 to 4.
		case 4:
			// Lowest column 2.
			rownumcolmin.x = 2.0f;
			// Highest column 4.
			rownumcolmin.y = 4.0f;
			// Done.
			break;
		// Row 5: columns 2 to 4.
		case 5:
			// Lowest column 2.
			rownumcolmin.x = 2.0f;
			// Highest column 4.
			rownumcolmin.y = 4.0f;
			// Done.
			break;
		// Rows 6 to 8 use columns 1 to 5.
		case 6:
			// Lowest column 1.
			rownumcolmin.x = 1.0f;
			// Highest column 5.
			rownumcolmin.y = 5.0f;
			// Done.
			break;
		// Row 7: columns 1 to 5.
		case 7:
			// Lowest column 1.
			rownumcolmin.x = 1.0f;
			// Highest column 5.
			rownumcolmin.y = 5.0f;
			// Done.
			break;
		// Row 8: columns 1 to 5.
		case 8:
			// Lowest column 1.
			rownumcolmin.x = 1.0f;
			// Highest column 5.
			rownumcolmin.y = 5.0f;
			// Done.
			break;
		// Rows 9 and 10 use columns 0 to 6.
		case 9:
			// Lowest column 0.
			rownumcolmin.x = 0.0f;
			// Highest column 6.
			rownumcolmin.y = 6.0f;
			// Done.
			break;
		// Row 10: columns 0 to 6.
		case 10:
			// Lowest column 0.
			rownumcolmin.x = 0.0f;
			// Highest column 6.
			rownumcolmin.y = 6.0f;
			// Done.
			break;
		// Any other row uses columns 2 to 4.
		default:
			// Lowest column 2.
			rownumcolmin.x = 2.0f;
			// Highest column 4.
			rownumcolmin.y = 4.0f;
			// Done.
			break;
		}
		
		// get col number
		int colnum = Random.Range((int)rownumcolmin.x, (int)rownumcolmin.y + 1);
		// The forced scan takes the first free column in the range.
		if (forcefind == true)
		{
			// Scans the row's columns in order.
			for (int j = (int)rownumcolmin.x; j < (int)rownumcolmin.y+1; j++)
			{
				// A free column was found.
				if (usedslots[j] == 0)
				{
					// Uses that column.
					colnum = j;
					// Ends the loop.
					j = 1000; // quit loop
				}
			}
		}
		
		// Both the row and the column must be free.
		if (usedslots[colnum] == 0 && usedrows[rownum] == 0)
		{
			// Marks the column used.
			usedslots[colnum] = 1;
			// Marks the row used.
			usedrows[rownum] = 1;
			// Subtracting 3 centres the columns: 0 to 6 become -3 to 3.
			return new Vector3(colnum - 3, rownum, 1.0f);
		}
		else
		{
			// z 0 means no slot was found.
			return new Vector3(0.0f, 0.0f, 0.0f);
		}
	}
	
	/// <summary>
	/// Lets the player pick the level.
	/// </summary>
	public void LevelButtonOn(int levelnumber)
	{
		// Enables the level's button.
		levelButtons[levelnumber].controlIsEnabled = true;
	}
	
	/// <summary>
	/// Disables the level and sets its star sprite to animation 4.
	/// </summary>
	public void LevelButtonOff(int levelnumber)
	{
		// Disables the level's button.
		levelButtons[levelnumber].controlIsEnabled = false;
		// Sets the level's stars to animation 4.
		uifunctions.StarsPerLevel[levelnumber].PlayAnim(4);
	}
	
	/// <summary>
	/// Scrolls the map to centre a level, wrapping within the navy's range: levels 1 to 45 for navy
	/// 0 and 46 to 90 for navy 1. Going below the lowest jumps to the highest, and past the highest
	/// jumps to the lowest.
	/// </summary>
	public void CentreLevel(int level)
	{
		// Lowest level for navy 0.
		int minlevel = 1;
		// Highest level for navy 0.
		int maxlevel = 45;
		// setup gui camera view from map level selection popup
		if (GameDataManager.playerNavy == 1)
		{
			// Navy 1 starts at level 46.
			minlevel = 46;
			// Navy 1 ends at level 90.
			maxlevel = 90;
		}
		
		if (level < minlevel) 
		{
			// Wraps to the highest level.
			level = maxlevel;
			// Stores the wrapped level.
			gamedatamanager.currentLevel = maxlevel;
		}
		else if(level > maxlevel)
		{
			// Wraps to the lowest level.
			level = minlevel;
			// Stores the wrapped level.
			gamedatamanager.currentLevel = minlevel;
		}
		else
		{
			// Stores the level as is.
			gamedatamanager.currentLevel = level;
		}
		// The level button's position on the map.
		Vector3 levelbuttonposition = levelButtons[level].transform.position;
		// The map's current position.
		Vector3 oldposition = pacificmap.transform.position;
		
		// Shifts the map by the button's offset so the button lands near the centre.
		float xpos = oldposition.x - levelbuttonposition.x;
		// Same for y.
		float ypos = oldposition.y - levelbuttonposition.y;
		
		// Moves the map, 20 units higher.
		pacificmap.transform.position = new Vector3(xpos, ypos + 20.0f, oldposition.z);
		// Clamps the map's left edge so it cannot scroll past -359.3193 in local x.
		if (pacificmap.transform.localPosition.x < -359.3193f)
		{
			// Holds x at the limit.
			pacificmap.transform.localPosition = new Vector3(-359.3193f, 
															 pacificmap.transform.localPosition.y,
															 pacificmap.transform.localPosition.z);
		}
	}
	
	// setup land skybox render for 3D image
	void SetupLand(int environment, int levelID, GameObject skybox)
	{

		// Sunny, sunny2, sunny3, cloudy1, cloudy2, overcast, foggy, sunset
		// main includes sunny 1, 2 and 3
		
		int startskyland = 0;
		// Land pieces 0 to 4 are for sunny weather and 5 to 6 for overcast through sunset. The
		// upper bound of Random.Range is excluded. The extra atoll piece is 7 for sunny and 8 for
		// the others.
		int endskylandwithtart = 5;
		// Index of the extra atoll piece.
		int combelandposition = 7;

		// Weather above 3 uses the second set.
		if (environment > 3) // overcast through sunset
		{
			// First land piece for weather above 3.
			startskyland = 5;
			// Last land piece, excluded.
			endskylandwithtart = 7;
			// Extra atoll piece for weather above 3.
			combelandposition = 8;
		}
		
		// Counts positions, so the first three can be treated differently.
		int positionnumber = 0;
		// for each destined position
		foreach(Transform position in landpos)
		{
			// Each position gets land with a 10% chance.
			if (Random.value < 0.1f)
			{
				// setup ship position/rotation		
				float rotation = 0.0f;
				// x offset for the land.
				float xmod = 0.0f;
				// z offset for the land.
				float zmod = 0.0f;
				// Positions at z ±740 lie on the far edges. They slide along x and face 0 or 180.
				// Others slide along z and face 90 or 270.
				if (position.localPosition.z == 740.0f || position.localPosition.z == -740.0f)
				{
					// Half the time it faces the other way.
					if (Random.value < 0.5f) {rotation = rotation + 180.0f;}
					// Slides up to 100 units along x.
					xmod = xmod + Random.Range(-100.0f, 101.0f);
				}
				else
				{
					// Side positions face 90.
					rotation = 90.0f;
					// Half the time it faces the other way.
					if (Random.value < 0.5f) {rotation = rotation + 180.0f;}
					// Slides up to 100 units along z.
					zmod = zmod + Random.Range(-100.0f, 101.0f);
				}
				
				// get random one of top
				int landnumber = Random.Range(startskyland, endskylandwithtart);
				
				// For navy 0 on levels above 39, the first three positions also place the atoll
				// piece 122 units over. They then use land pieces in order from the start of the
				// set.
				if (levelID > 39 && positionnumber < 3 && GameDataManager.playerNavy == 0)
				{
					// Halves the x slide.
					xmod = xmod/2.0f;
					// Places the atoll piece 122 units over.
					lands[combelandposition].transform.localPosition = new Vector3(position.localPosition.x + xmod + 122.0f, -1.6f, position.localPosition.z + zmod + 2.0f);
					// Shows the atoll piece.
					lands[combelandposition].active = true;
					// Uses the next land piece in order.
					landnumber = startskyland; // back to land
					// Faces heading 180.
					rotation = 180.0f;
					// Moves on to the next land piece.
					startskyland = startskyland + 1;
				}
				
				// A piece picked twice is moved, not copied, so there can be fewer pieces than
				// hits.
				lands[landnumber].transform.localPosition = new Vector3(position.localPosition.x + xmod, -1.6f, position.localPosition.z + zmod - 5.0f);
				// A Slerp with t equal to 1 returns the target rotation.
				lands[landnumber].transform.localRotation = Quaternion.Slerp(base.transform.rotation, Quaternion.Euler(0, rotation, 0), 1);
				// Shows the land piece.
				lands[landnumber].active = true;
			}
			// Counts every position, including ones that got no land.
			positionnumber = positionnumber + 1;
		}
		
		// hide the unused atoll land
		if (environment > 3)
		{
			// Hides the sunny atoll for the other weathers.
			lands[7].active = false;
		}
		else
		{
			// Hides the other atoll for sunny weather.
			lands[8].active = false;
		}
	}
	
	// setup vessel capable actions based on ship type and equipment
	void SetVesselCapableActions(Vessel spawnedvessel)
	{
		// Resets all 23 action flags to the base set, then turns flags on or off by ship type,
		// control and night. Later steps override earlier ones.
		spawnedvessel.capableactions = new bool[]{true,
												  false,
												  false,
												  false,
												  false,
												  false,
												  false,
												  false,
												  false,
												  false,
												  false,
												  false,
												  false,
												  false,
												  false,
												  true,
												  true,
												  false,
												  true,
												  false,
												  true,
												  false,
												  false
												  };
		
		// Player ships swap base equipment for their installed upgrades, except in a skirmish. Ids
		// 7 to 13 reuse the upgrade tables of ids 0 to 6.
		switch (spawnedvessel.shipID)
		{
		// Ship 0: the submarine.
		case 0:
			// Base equipment for ship 0.
			spawnedvessel.equipmentlist = gamedatamanager.baseequipment0;
			// modify equipment to what's in 
			if (spawnedvessel.playercontrolled && !GameDataManager.skirmish)
			{
				// Installed upgrades for ship 0.
				spawnedvessel.equipmentlist = gamedatamanager.USN0InstalledUpgrades;
				
			}
			// Action 0 is off.
			spawnedvessel.capableactions[0] = false;
			// Action 1 is off.
			spawnedvessel.capableactions[1] = false;
			// Action 5 is on.
			spawnedvessel.capableactions[5] = true;
			// Action 16 is off.
			spawnedvessel.capableactions[16] = false;
			// Action 19 is on.
			spawnedvessel.capableactions[19] = true;
			// rotate floater for vessel 0
			Quaternion rotation = Quaternion.Euler(0, -90, 0);
			// Player ships (tags USN0 to USN2) turn to -90. Others turn to 90.
			if (spawnedvessel.tag != "USN0" && spawnedvessel.tag != "USN1" && spawnedvessel.tag != "USN2")
			{
				// Non-player ships turn to 90.
				rotation = Quaternion.Euler(0, 90, 0);
			}
			// Applies the turn.
			spawnedvessel.gameObject.transform.rotation = Quaternion.Slerp(base.transform.rotation, rotation, 1);
			// A battle submarine is set to submerged and undetected, with a small wake. The
			// backdrop render exits here and skips every later step.
			if (spawnedvessel.shipID == 0 && GameDataManager.HUDActive)
			{
				// In a battle, not the backdrop.
				if (!GameDataManager.startRender)
				{
					// Sets the battle submarine's height.
					spawnedvessel.transform.position = new Vector3(spawnedvessel.transform.position.x, 999.8f, spawnedvessel.transform.position.z);
					// Sleep timer set to -1.
					spawnedvessel.sleepTimer = -1.0f;
					// Starts submerged.
					spawnedvessel.submerged = true;
					// Action 0 is off.
					spawnedvessel.capableactions[0] = false;
					// Action 1 is off.
					spawnedvessel.capableactions[1] = false;
					// Action 14 is off.
					spawnedvessel.capableactions[14] = false;
					// Starts undetected.
					spawnedvessel.detected = false;
					// Stops the bow wave.
					spawnedvessel.bowwave.Stop();
					// Small wake.
					spawnedvessel.wakesprite.SetSize(0.2f, 1);
					// Moves the wake sprite.
					spawnedvessel.wakesprite.transform.localPosition = new Vector3(0.2f, 0, 0);
				}
				else
				{
					// Backdrop wake size.
					spawnedvessel.wakesprite.SetSize(0.4f, 5.4f);
					// Backdrop wake position.
					spawnedvessel.wakesprite.transform.localPosition = new Vector3(0.6668594f, 0, 0);
					// Skips everything below.
					return;
				}
			}
			// Done.
			break;
		// Ship 1.
		case 1:
			// Base equipment for ship 1.
			spawnedvessel.equipmentlist = gamedatamanager.baseequipment1;
			// modify equipment to what's in
			if (spawnedvessel.playercontrolled && !GameDataManager.skirmish)
			{
				// Installed upgrades for ship 1.
				spawnedvessel.equipmentlist = gamedatamanager.USN1InstalledUpgrades;
				
			}
			// Action 5 is on.
			spawnedvessel.capableactions[5] = true;
			// Done.
			break;
		// Ship 2.
		case 2:
			// Base equipment for ship 2.
			spawnedvessel.equipmentlist = gamedatamanager.baseequipment2;
			// modify equipment to what's in
			if (spawnedvessel.playercontrolled && !GameDataManager.skirmish)
			{
				// Installed upgrades for ship 2.
				spawnedvessel.equipmentlist = gamedatamanager.USN2InstalledUpgrades;
			}
			// Done.
			break;
		// Ship 3.
		case 3:
			// Base equipment for ship 3.
			spawnedvessel.equipmentlist = gamedatamanager.baseequipment3;
			// modify equipment to what's in
			if (spawnedvessel.playercontrolled && !GameDataManager.skirmish)
			{
				// Installed upgrades for ship 3.
				spawnedvessel.equipmentlist = gamedatamanager.USN3InstalledUpgrades;
			}
			// Actions 12 and 13 are on. They are turned off again for carriers at night.
			spawnedvessel.capableactions[12] = true;
			// Action 13 is on.
			spawnedvessel.capableactions[13] = true;
			// Done.
			break;
		// Ship 4.
		case 4:
			// Base equipment for ship 4.
			spawnedvessel.equipmentlist = gamedatamanager.baseequipment4;
			// modify equipment to what's in
			if (spawnedvessel.playercontrolled && !GameDataManager.skirmish)
			{
				// Installed upgrades for ship 4.
				spawnedvessel.equipmentlist = gamedatamanager.USN4InstalledUpgrades;
			}
			// Done.
			break;
		// Ship 5.
		case 5:
			// Base equipment for ship 5.
			spawnedvessel.equipmentlist = gamedatamanager.baseequipment5;
			// modify equipment to what's in
			if (spawnedvessel.playercontrolled && !GameDataManager.skirmish)
			{
				// Installed upgrades for ship 5.
				spawnedvessel.equipmentlist = gamedatamanager.USN5InstalledUpgrades;
			}
			// Done.
			break;
		// Ship 6.
		case 6:
			// Base equipment for ship 6.
			spawnedvessel.equipmentlist = gamedatamanager.baseequipment6;
			// modify equipment to what's in
			if (spawnedvessel.playercontrolled && !GameDataManager.skirmish)
			{
				// Installed upgrades for ship 6.
				spawnedvessel.equipmentlist = gamedatamanager.USN6InstalledUpgrades;
			}
			// Action 12 is on.
			spawnedvessel.capableactions[12] = true;
			// Action 13 is on.
			spawnedvessel.capableactions[13] = true;
			// Done.
			break;
		// Ship 7.
		case 7:
			// Base equipment for ship 7.
			spawnedvessel.equipmentlist = gamedatamanager.baseequipment7;
			// modify equipment to what's in
			if (spawnedvessel.playercontrolled && !GameDataManager.skirmish)
			{
				// Ship 7 uses ship 0's upgrades.
				spawnedvessel.equipmentlist = gamedatamanager.USN0InstalledUpgrades;
				
			}
			// Action 5 is on.
			spawnedvessel.capableactions[5] = true;
			// With the advanced AI option, action 11 is also on.
			if (GameDataManager.CurrentGameOptions[1]==1) // advanced AI
			{
				// Action 11 is on.
				spawnedvessel.capableactions[11] = true;
			}
			// Done.
			break;
		// Ship 8.
		case 8:
			// Base equipment for ship 8.
			spawnedvessel.equipmentlist = gamedatamanager.baseequipment8;
			// modify equipment to what's in
			if (spawnedvessel.playercontrolled && !GameDataManager.skirmish)
			{
				// Ship 8 uses ship 1's upgrades.
				spawnedvessel.equipmentlist = gamedatamanager.USN1InstalledUpgrades;
				
			}
			// Action 5 is on.
			spawnedvessel.capableactions[5] = true;
			// With the advanced AI option, action 11 is also on.
			if (GameDataManager.CurrentGameOptions[1]==1) // advanced AI
			{
				// Action 11 is on.
				spawnedvessel.capableactions[11] = true;
			}
			// Done.
			break;
		// Ship 9.
		case 9:
			// Base equipment for ship 9.
			spawnedvessel.equipmentlist = gamedatamanager.baseequipment9;
			// modify equipment to what's in
			if (spawnedvessel.playercontrolled && !GameDataManager.skirmish)
			{
				// Ship 9 uses ship 2's upgrades.
				spawnedvessel.equipmentlist = gamedatamanager.USN2InstalledUpgrades;
				// Equipment slot 30 turns on action 21, for the player only.
				if (spawnedvessel.equipmentlist[30] == 1)
				{
					// Action 21 is on.
					spawnedvessel.capableactions[21] = true;
				}
			}
			// Action 12 is on.
			spawnedvessel.capableactions[12] = true;
			// Action 13 is on.
			spawnedvessel.capableactions[13] = true;
			// Done.
			break;
		// Ship 10.
		case 10:
			// Base equipment for ship 10.
			spawnedvessel.equipmentlist = gamedatamanager.baseequipment10;
			// modify equipment to what's in
			if (spawnedvessel.playercontrolled && !GameDataManager.skirmish)
			{
				// Ship 10 uses ship 3's upgrades.
				spawnedvessel.equipmentlist = gamedatamanager.USN3InstalledUpgrades;
				
			}
			// Action 5 is on.
			spawnedvessel.capableactions[5] = true;
			// Done.
			break;
		// Ship 11.
		case 11:
			// Base equipment for ship 11.
			spawnedvessel.equipmentlist = gamedatamanager.baseequipment11;
			// modify equipment to what's in
			if (spawnedvessel.playercontrolled && !GameDataManager.skirmish)
			{
				// Ship 11 uses ship 4's upgrades.
				spawnedvessel.equipmentlist = gamedatamanager.USN4InstalledUpgrades;
				
			}
			// Done.
			break;
		// Ship 12.
		case 12:
			// Base equipment for ship 12.
			spawnedvessel.equipmentlist = gamedatamanager.baseequipment12;
			// modify equipment to what's in
			if (spawnedvessel.playercontrolled && !GameDataManager.skirmish)
			{
				// Ship 12 uses ship 5's upgrades.
				spawnedvessel.equipmentlist = gamedatamanager.USN5InstalledUpgrades;
				
			}
			// Done.
			break;
		// Ship 13.
		case 13:
			// Base equipment for ship 13.
			spawnedvessel.equipmentlist = gamedatamanager.baseequipment13;
			// modify equipment to what's in
			if (spawnedvessel.playercontrolled && !GameDataManager.skirmish)
			{
				// Ship 13 uses ship 6's upgrades.
				spawnedvessel.equipmentlist = gamedatamanager.USN6InstalledUpgrades;
				
			}
			// Equipment slot 30 turns on action 21, whether or not the player controls the ship.
			if (spawnedvessel.equipmentlist[30] == 1)
			{
				// Action 21 is on.
				spawnedvessel.capableactions[21] = true;
			}
			// Action 12 is on.
			spawnedvessel.capableactions[12] = true;
			// Action 13 is on.
			spawnedvessel.capableactions[13] = true;
			// Done.
			break;
		// Ships 14, 15 and 26 share one equipment list and cannot take action 0.
		case 14:
			// Shared equipment list.
			spawnedvessel.equipmentlist = gamedatamanager.baseequipment00;
			// Action 0 is off.
			spawnedvessel.capableactions[0] = false;
			// Done.
			break;
		// Ship 15.
		case 15:
			// Shared equipment list.
			spawnedvessel.equipmentlist = gamedatamanager.baseequipment00;
			// Action 0 is off.
			spawnedvessel.capableactions[0] = false;
			// Done.
			break;
		// Ship 26.
		case 26:
			// Shared equipment list.
			spawnedvessel.equipmentlist = gamedatamanager.baseequipment00;
			// Action 0 is off.
			spawnedvessel.capableactions[0] = false;
			// Done.
			break;
		// Other ids keep the base flags and whatever equipment list they already had.
		default:
			// Done.
			break;
		}
		
		// Actions 1 to 4 follow equipment slots 1 to 4. Installed upgrades are used normally, and
		// base equipment when AI is disabled. This only ever turns flags on.
		if (spawnedvessel.playercontrolled) // player uses known equipment loadouts
		{
			// Actions 1 to 4.
			for (int i = 1; i < 5; i++)
			{
				// Equipment table by ship id.
				switch (spawnedvessel.shipID)
				{
				// Ship 0.
				case 0:
					// AI on: installed upgrades.
					if (!GameDataManager.aiDisabled)
					{
						// any equipment indicated active is ready
						if (gamedatamanager.USN0InstalledUpgrades[i] != 0) {spawnedvessel.capableactions[i] = true;}
					}
					else
					{
						// AI disabled: base equipment.
						if (gamedatamanager.baseequipment0[i] != 0) {spawnedvessel.capableactions[i] = true;}
					}
					// Done.
					break;
					
				// Ship 1.
				case 1:
					// AI on: installed upgrades.
					if (!GameDataManager.aiDisabled)
					{
						// Installed upgrades for ship 1.
						if (gamedatamanager.USN1InstalledUpgrades[i] != 0) {spawnedvessel.capableactions[i] = true;}
					}
					else
					{
						// Base equipment for ship 1.
						if(gamedatamanager.baseequipment1[i] != 0) {spawnedvessel.capableactions[i] = true;}
					}
					// Done.
					break;
					
				// Ship 2.
				case 2:
					// AI on: installed upgrades.
					if (!GameDataManager.aiDisabled)
					{
						// Installed upgrades for ship 2.
						if (gamedatamanager.USN2InstalledUpgrades[i] != 0) {spawnedvessel.capableactions[i] = true;}
					}
					else
					{
						// Base equipment for ship 2.
						if(gamedatamanager.baseequipment2[i] != 0) {spawnedvessel.capableactions[i] = true;}
					}
					// Done.
					break;
					
				// Ship 3.
				case 3:
					// AI on: installed upgrades.
					if (!GameDataManager.aiDisabled)
					{
						// Installed upgrades for ship 3.
						if (gamedatamanager.USN3InstalledUpgrades[i] != 0) {spawnedvessel.capableactions[i] = true;}
					}
					else
					{
						// Base equipment for ship 3.
						if(gamedatamanager.baseequipment3[i] != 0) {spawnedvessel.capableactions[i] = true;}
					}
					// Done.
					break;
					
				// Ship 4.
				case 4:
					// AI on: installed upgrades.
					if (!GameDataManager.aiDisabled)
					{
						// Installed upgrades for ship 4.
						if (gamedatamanager.USN4InstalledUpgrades[i] != 0) {spawnedvessel.capableactions[i] = true;}
					}
					else
					{
						// Base equipment for ship 4.
						if(gamedatamanager.baseequipment4[i] != 0) {spawnedvessel.capableactions[i] = true;}
					}
					// Done.
					break;
					
				// Ship 5.
				case 5:
					// AI on: installed upgrades.
					if (!GameDataManager.aiDisabled)
					{
						// Installed upgrades for ship 5.
						if (gamedatamanager.USN5InstalledUpgrades[i] != 0) {spawnedvessel.capableactions[i] = true;}
					}
					else
					{
						// Base equipment for ship 5.
						if(gamedatamanager.baseequipment5[i] != 0) {spawnedvessel.capableactions[i] = true;}
					}
					// Done.
					break;
					
				// Ship 6.
				case 6:
					// AI on: installed upgrades.
					if (!GameDataManager.aiDisabled)
					{
						// Installed upgrades for ship 6.
						if (gamedatamanager.USN6InstalledUpgrades[i] != 0) {spawnedvessel.capableactions[i] = true;}
					}
					else
					{
						// Base equipment for ship 6.
						if(gamedatamanager.baseequipment6[i] != 0) {spawnedvessel.capableactions[i] = true;}
					}
					// Done.
					break;
					
				// Ship 7.
				case 7:
					// AI on: ship 0's upgrades.
					if (!GameDataManager.aiDisabled)
					{
						// Ship 0's upgrades.
						if (gamedatamanager.USN0InstalledUpgrades[i] != 0) {spawnedvessel.capableactions[i] = true;}
					}
					else
					{
						// Base equipment for ship 7.
						if(gamedatamanager.baseequipment7[i] != 0) {spawnedvessel.capableactions[i] = true;}
					}
					// Done.
					break;
					
				// Ship 8.
				case 8:
					// AI on: ship 1's upgrades.
					if (!GameDataManager.aiDisabled)
					{
						// Ship 1's upgrades.
						if (gamedatamanager.USN1InstalledUpgrades[i] != 0) {spawnedvessel.capableactions[i] = true;}
					}
					else
					{
						// Base equipment for ship 8.
						if(gamedatamanager.baseequipment8[i] != 0) {spawnedvessel.capableactions[i] = true;}
					}
					// Done.
					break;
					
				// Ship 9.
				case 9:
					// AI on: ship 2's upgrades.
					if (!GameDataManager.aiDisabled)
					{
						// Ship 2's upgrades.
						if (gamedatamanager.USN2InstalledUpgrades[i] != 0) {spawnedvessel.capableactions[i] = true;}
					}
					else
					{
						// Base equipment for ship 9.
						if(gamedatamanager.baseequipment9[i] != 0) {spawnedvessel.capableactions[i] = true;}
					}
					// Done.
					break;
					
				// Ship 10.
				case 10:
					// AI on: ship 3's upgrades.
					if (!GameDataManager.aiDisabled)
					{
						// Ship 3's upgrades.
						if (gamedatamanager.USN3InstalledUpgrades[i] != 0) {spawnedvessel.capableactions[i] = true;}
					}
					else
					{
						// Base equipment for ship 10.
						if(gamedatamanager.baseequipment10[i] != 0) {spawnedvessel.capableactions[i] = true;}
					}
					// Done.
					break;
					
				// Ship 11.
				case 11:
					// AI on: ship 4's upgrades.
					if (!GameDataManager.aiDisabled)
					{
						// Ship 4's upgrades.
						if (gamedatamanager.USN4InstalledUpgrades[i] != 0) {spawnedvessel.capableactions[i] = true;}
					}
					else
					{
						// Base equipment for ship 11.
						if(gamedatamanager.baseequipment11[i] != 0) {spawnedvessel.capableactions[i] = true;}
					}
					// Done.
					break;
					
				// Ship 12.
				case 12:
					// AI on: ship 5's upgrades.
					if (!GameDataManager.aiDisabled)
					{
						// Ship 5's upgrades.
						if (gamedatamanager.USN5InstalledUpgrades[i] != 0) {spawnedvessel.capableactions[i] = true;}
					}
					else
					{
						// Base equipment for ship 12.
						if(gamedatamanager.baseequipment12[i] != 0) {spawnedvessel.capableactions[i] = true;}
					}
					// Done.
					break;
					
				// Ship 13.
				case 13:
					// AI on: ship 6's upgrades.
					if (!GameDataManager.aiDisabled)
					{
						// Ship 6's upgrades.
						if (gamedatamanager.USN6InstalledUpgrades[i] != 0) {spawnedvessel.capableactions[i] = true;}
					}
					else
					{
						// Base equipment for ship 13.
						if(gamedatamanager.baseequipment13[i] != 0) {spawnedvessel.capableactions[i] = true;}
					}
					// Done.
					break;
				}
			}
			// Action 4 is always off for player ships.
			spawnedvessel.capableactions[4] = false;
			// Clears the radar flag for player ship 0 only. LoadLevel sets it again after spawning
			// that ship, so that order must stay; escorts and mirrored enemies spawn later.
			if (spawnedvessel.tag == "USN0") {GameDataManager.hasradar = false;}

			// Player submarine.
			if (spawnedvessel.shipID == 0)
			{
				// Action 0 is off.
				spawnedvessel.capableactions[0] = false;
				// Action 1 is off.
				spawnedvessel.capableactions[1] = false;
				// radar equipment: none for the submarine, when it is the player's ship 0.
				if (spawnedvessel.tag == "USN0")
				{
					radarbutton.SetActiveRecursively(false);
					GameDataManager.hasradar = false;
				}
				
				// On island levels 10, 20, 25, 36 and 37, a submarine player who owns fewer than
				// two ships gets action 13.
				if (gamedatamanager.currentLevel == 10 ||
					gamedatamanager.currentLevel == 20 ||
					gamedatamanager.currentLevel == 25 ||
					gamedatamanager.currentLevel == 36 ||
					gamedatamanager.currentLevel == 37)
				{
					// count owned ships
					int allships = 0;
					// Counts the ships the player owns.
					foreach(int shipowned in gamedatamanager.PlayerOwnedShips)
					{
						// One owned ship.
						if (shipowned > 0) {allships = allships + 1;}
					}
					// Fewer than two owned ships.
					if (allships < 2)
					{
						// Action 13 is on.
						spawnedvessel.capableactions[13] = true;
					}
				}
			}
			else if (spawnedvessel.shipID == 9)
			{
				// Player ship 9 cannot take action 0.
				spawnedvessel.capableactions[0] = false;
			}
			
			// The advanced AI option swaps actions 15 and 16 for action 17.
			if (GameDataManager.CurrentGameOptions[1] == 1) // advanced AI
			{
				// Action 17 is on.
				spawnedvessel.capableactions[17] = true; 
				// Action 15 is off.
				spawnedvessel.capableactions[15] = false;
				// Action 16 is off.
				spawnedvessel.capableactions[16] = false;
			}

		}
		
		// fighter activation for HUD circle
		if (spawnedvessel.shipID == 3 || spawnedvessel.shipID ==6)
		{
			// Ships 3 and 6 under player control show airwing 2 with fighters (slot 18 set to 1)
			// and airwing 1 without.
			if (spawnedvessel.playercontrolled)
			{
				// Fighters installed.
				if (spawnedvessel.equipmentlist[18] == 1)//fighters
				{
					// Hides airwing 1.
					spawnedvessel.airwing1.SetActive(false);
					// Shows airwing 2.
					spawnedvessel.airwing2.SetActive(true);
				}
				else
				{
					// Hides airwing 2.
					spawnedvessel.airwing2.SetActive(false);
					// Shows airwing 1.
					spawnedvessel.airwing1.SetActive(true);
				}
			}
		}
		
		// island missions restrict some player actions
		if (spawnedvessel.playercontrolled)
		{
			// Same island level list as in SpawnShip.
			if (gamedatamanager.currentLevel == 10 ||
				gamedatamanager.currentLevel == 20 ||
				gamedatamanager.currentLevel == 25 ||
				gamedatamanager.currentLevel == 36 ||
				gamedatamanager.currentLevel == 37 ||
				gamedatamanager.currentLevel == 55 ||
				gamedatamanager.currentLevel == 65 ||
				gamedatamanager.currentLevel == 70 ||
				gamedatamanager.currentLevel == 81 ||
				gamedatamanager.currentLevel == 82
				)
			{
				// Action 12 is off.
				spawnedvessel.capableactions[12] = false;
				// Action 21 is off.
				spawnedvessel.capableactions[21] = false; 
				// Action 22 is off.
				spawnedvessel.capableactions[22] = false; 
			}
		}
		
		// Non-island ships: equipment slot 25 gives navy 0 action 14, and slot 32 gives navy 1
		// action 22. These run after the island level limits, so a navy 1 ship with slot 32 gets
		// action 22 back.
		if (!uifunctions.IsIsland(spawnedvessel.shipID))
		{
			// Navy 0 with slot 25.
			if (spawnedvessel.equipmentlist[25] != 0 && spawnedvessel.whichNavy == 0)
			{
				// Action 14 is on.
				spawnedvessel.capableactions[14] = true;
			}
			// Navy 1 with slot 32.
			if (spawnedvessel.equipmentlist[32] != 0 && spawnedvessel.whichNavy == 1)
			{
				// Action 22 is on.
				spawnedvessel.capableactions[22] = true;
			}
		}
		
		// aircraft unable to fly at night
		if (GameDataManager.isNight && uifunctions.IsCarrier(spawnedvessel.shipID))
		{
			// Runs last, so no earlier step can turn carrier air actions back on at night.
			spawnedvessel.capableactions[12] = false;
			// Action 13 is off.
			spawnedvessel.capableactions[13] = false;
			// Action 21 is off.
			spawnedvessel.capableactions[21] = false;
			// Action 2 is off.
			spawnedvessel.capableactions[2] = false;
			// Hides airwing 1.
			spawnedvessel.airwing1.SetActive(false);
			// Hides airwing 2.
			spawnedvessel.airwing2.SetActive(false);
		}
	}
	
	/// <summary>
	/// Builds the menu backdrop: one ship on open water with a random sky and wind, orbited by the
	/// camera. It writes into level slot 0, so it overwrites the skirmish enemy there.
	/// </summary>
	public void Background3DRender(bool panelship)
	{
		// Uses level slot 0.
		int levelID = 0;
		
		// cancel camera focus on aircraft
		ManualCameraZoom.followingAircraft = false;
		
		// ship and level setup
		enemyshipsOnLevel[0] = 1; // always one ship
		// Random.Range on ints excludes the top value, so this gives ids 0 to 15. About 1 in 17
		// draws are replaced by ship 26.
		enemy0OnLevel[0] = Random.Range(0, 16);
		// About a 5.9% chance of ship 26.
		if (Random.value < 0.0588f) {enemy0OnLevel[0] = 26;} // chance of patrol boat
		// skybox change
		int landtype = Random.Range(0, 8);
		// Random ship heading.
		float rotation = Random.Range(-180.0f, 180.0f);
		
		// The ship panel shows the player's own ship in weather 4.
		if (panelship) {enemy0OnLevel[0] = GameDataManager.ActiveShip; landtype = 4;}
		
		// setup the vessels on level
		gamedatamanager.ijnShipsPresent = new int[] {0, 0, 0};
		// Resets the player vessel list.
		GameDataManager.playervesselsonlevel = new Vessel[6];
		// Resets the enemy vessel list.
		GameDataManager.enemyvesselsonlevel = new Vessel[6];
		
		// random wind directions
		GameDataManager.windX = Random.Range(-0.06f, 0.06f);
		// y wind.
		GameDataManager.windY = Random.Range(-0.06f, 0.06f);
		// No vertical wind.
		GameDataManager.windZ = 0.0f;
		
		// Local copy of the x wind.
		float windx = GameDataManager.windX;
		// Local copy of the z wind.
		float windz = GameDataManager.windY;
		
		// Same 0.95 scaling as in a battle.
		windx = windx * 0.95f;
		// Same scaling on z.
		windz = windz * 0.95f;
		
		// hide all land before loading one
		foreach(GameObject land in lands)
		{
			// Hides every land piece first.
			land.active = false;
		}

		// instantiate skybox covering everything at this location only
		GameDataManager.isNight = false;
		// Spawns the skybox for this weather.
		GameObject skybox = ObjectPoolManager.CreatePooled(skyboxes[landtype], new Vector3(0.0f, 1000.0f, 0.0f), Quaternion.Euler(0, 0, 0));
		// Tagged as the active skybox.
		skybox.tag = "ActiveSkybox";
		
		// ocean texture color blending values
		oceanblending.oceanacute = oceanlightcolors[landtype];
		// Dark ocean colour for this weather.
		oceanblending.oceanobtuse = oceandarkcolors[landtype];			
		
		// activate the respective ocean renderers depending on map type
		oceanhigh.SetActive(true);
		
		// load climactic environment terrain correspondent textures to materials terrain materials and any effects such as rain
		LoadMaterialTexture(landtype);
		
		// Turns on the main camera.
		MainCamera.active = true;
		// Background colour for this weather.
		Camera.main.backgroundColor = oceanfarcolors[landtype];
		
		// lands
		if (landtype != 6)
		{
			// Places land using level 0.
			SetupLand(landtype, levelID, skybox);
		}
		
		// Moon only in weather 8.
		if (landtype == 8) {moon.Hide(false);}
		else{moon.Hide(true);}
		
		// Sun only in weather 7.
		if (landtype == 7) {sun.Hide(false);}
		else{sun.Hide(true);}
		
		// No rain in the backdrop.
		rain.SetActive(false);
		
		// ambient light chanmge
		RenderSettings.ambientLight = ambientcolors[landtype];
		
		// background color corresponding to background skybox
		Camera.main.backgroundColor = oceanfarcolors[landtype];
		
		// ship height and camera distance per ship type
		float shipHeight = 1000.01f;
		// Default camera distance.
		float distance = 5.0f;
		// Height and distance by ship id.
		switch (enemy0OnLevel[levelID])
		{
			// Ship 0.
			case 0:
				// Height for ship 0.
				shipHeight = 1000.01f;
				// Camera distance 2.
				distance = 2.0f;
				// Done.
				break;
			// Ship 1.
			case 1:
				// Height for ship 1.
				shipHeight = 1000.007f;
				// Camera distance 3.
				distance = 3.0f;
				// Done.
				break;
			// Ship 2.
			case 2:
				// Height for ship 2.
				shipHeight = 999.9975f;
				// Camera distance 4.
				distance = 4.0f;
				// Done.
				break;
			// Ship 3.
			case 3:
				// Height for ship 3.
				shipHeight = 1000.00f;
				// Camera distance 4.5.
				distance = 4.5f;
				// Done.
				break;
			// Ship 4.
			case 4:
				// Height for ship 4.
				shipHeight = 1000.008f;
				// Camera distance 5.
				distance = 5.0f;
				// Done.
				break;
			// Ship 5.
			case 5:
				// Height for ship 5.
				shipHeight = 1000.013f;
				// Camera distance 6.
				distance = 6.0f;
				// Done.
				break;
			// Ship 6.
			case 6:
				// Height for ship 6.
				shipHeight = 1000.031f;
				// Camera distance 6.
				distance = 6.0f;
				// Done.
				break;
			// Ship 7.
			case 7:
				// Height for ship 7.
				shipHeight = 1000.004f;
				// Camera distance 3.
				distance = 3.0f;
				// Done.
				break;
			// Ship 8.
			case 8:
				// Height for ship 8.
				shipHeight = 1000.007f;
				// Camera distance 3.5.
				distance = 3.5f;
				// Done.
				break;
			// Ship 9.
			case 9:
				// Height for ship 9.
				shipHeight = 1000.00f;
				// Camera distance 4.5.
				distance = 4.5f;
				// Done.
				break;
			// Ship 10.
			case 10:
				// Height for ship 10.
				shipHeight = 1000.003f;
				// Camera distance 4.
				distance = 4.0f;
				// Done.
				break;
			// Ship 11.
			case 11:
				// Height for ship 11.
				shipHeight = 1000.006f;
				// Camera distance 5.
				distance = 5.0f;
				// Done.
				break;
			// Ship 12.
			case 12:
				// Height for ship 12.
				shipHeight = 999.9942f;
				// Camera distance 6.
				distance = 6.0f;
				// Done.
				break;
			// Ship 13.
			case 13:
				// Height for ship 13.
				shipHeight = 1000.025f;
				// Camera distance 6.
				distance = 6.0f;
				// Done.
				break;
			// Ship 14.
			case 14:
				// Height for ship 14.
				shipHeight = 1000.007f;
				// Camera distance 3.
				distance = 3.0f;
				// Done.
				break;
			// Ship 15.
			case 15:
				// Height for ship 15.
				shipHeight = 999.9895f;
				// Camera distance 4.
				distance = 4.0f;
				// Done.
				break;
			// Ship 26.
			case 26:
				// Height for ship 26.
				shipHeight = 999.9895f;
				// Camera distance 4.
				distance = 4.0f;
				// Done.
				break;
		}
		// The backdrop ship's prefab.
		GameObject shipObject = gamedatamanager.shipdata_shipobjects[enemy0OnLevel[levelID]];
		// Spawns the ship at x 1 and z 2.
		GameObject enemyShip = ObjectPoolManager.CreatePooled(shipObject, new Vector3(1.0f, shipHeight, 2.0f), Quaternion.identity);
		// A Slerp with t equal to 1 returns the target rotation.
		enemyShip.transform.localRotation = Quaternion.Slerp(base.transform.rotation, Quaternion.Euler(0, rotation, 0), 1);
		
		// save reference for enemy ship vessel
		GameDataManager.enemyshipsonlevel[0] = enemyShip;
		
		// carrier fighter startup
		if (enemy0OnLevel[levelID] == 3)
		{
			// Ship 3 shows the fighter airwing if fighters are installed.
			Vessel enemy = enemyShip.GetComponent<Vessel>();
			// Fighters installed on ship 3.
			if (gamedatamanager.USN3InstalledUpgrades[18] != 0)
			{
				// Hides airwing 1.
				enemy.airwing1.SetActive(false);
				// Shows airwing 2.
				enemy.airwing2.SetActive(true);
			}
			else
			{
				// Shows airwing 1.
				enemy.airwing1.SetActive(true);
				// Hides airwing 2.
				enemy.airwing2.SetActive(false);
			}
		}
		else if (enemy0OnLevel[levelID] == 6)
		{
			// Ship 6 follows the same fighter rule.
			Vessel enemy = enemyShip.GetComponent<Vessel>();
			// Fighters installed on ship 6.
			if (gamedatamanager.USN6InstalledUpgrades[18] != 0)
			{
				// Hides airwing 1.
				enemy.airwing1.SetActive(false);
				// Shows airwing 2.
				enemy.airwing2.SetActive(true);
			}
			else
			{
				// Shows airwing 1.
				enemy.airwing1.SetActive(true);
				// Hides airwing 2.
				enemy.airwing2.SetActive(false);
			}
		}
		
		// no player ships in the background render
		GameDataManager.enemyNumberofShips = enemyshipsOnLevel[levelID];
		// No player ships in the backdrop.
		GameDataManager.playerNumberofShips = 0;

		// start sounds if not there
		if (!uifunctions.oceansound.isPlaying) {uifunctions.oceansound.Play(); uifunctions.windsound.Play();}
		
		// wind
		float angle = Mathf.Atan2(windz, windx) * Mathf.Rad2Deg;
		// Wind strength.
		float windmagnitude = Mathf.Sqrt((windz * windz) + (windx * windx));
		// Here the ocean follows the ship's heading, not the wind angle as in a battle.
		oceanplane.transform.rotation = Quaternion.Euler(0, rotation - 90.0f, 0);
		// Same wave multiplier formula as in a battle.
		oceanrenderer.material.SetFloat("_MMultiplier", 2.0f + ((windmagnitude/0.0806f) * 18.0f));
		// Same multiplier on the small ocean.
		oceansmallrenderer.material.SetFloat("_MMultiplier", 2.0f + ((windmagnitude / 0.0806f) * 18.0f));
		// wave clock control
		waveclockx.xspeed = -25.0f - (windmagnitude * 250.0f);
		// Wave y speed.
		waveclocky.yspeed = 35.0f + (windmagnitude * 250.0f);
		// Wave x length.
		waveclockx.xlength = 1.0f + (windmagnitude * 25.0f);
		// Wave y length.
		waveclocky.ylength = 1.0f + (windmagnitude * 50.0f);
		// Restarts the x clock.
		waveclockx.Start(); // restart clock
		// Restarts the y clock.
		waveclocky.Start();
	
		// trigger imidiate background render
		GameDataManager.startRender = true;
		
		// setup the camera panner
		SetupPanCamera();
		
		// ocean texture environment texture change to level correspondent skybox
		oceanrenderer.material.SetTexture("_EnvTex", skyboxReflections[landtype]);
		// Same on the small ocean.
		oceansmallrenderer.material.SetTexture("_EnvTex", skyboxReflections[landtype]);
		
		// pan camera
		ManualCameraZoom.y = Random.Range(2.0f, 45.0f);
		// Camera distance for this ship.
		ManualCameraZoom.distance = distance;
		// The camera orbits the pan target.
		ManualCameraZoom.target = panCam;
	}
	
	// Update is called once per frame
	void Update ()
	{
		// While the backdrop is shown, the camera orbits at 2 units per second.
		if (GameDataManager.startRender)
		{
			// Advances the orbit angle.
			ManualCameraZoom.x = ManualCameraZoom.x + 2.0f * Time.deltaTime;
		}
	}
	
	// panning camera setup on the background ship
	void SetupPanCamera()
	{
		// set camera position randomly out of range provided
		Vector2 randomOffset = Random.insideUnitCircle * 1.00f;
		// The pan target is placed on the ship. randomOffset is computed but does not affect the
		// position.
		panCam.transform.position = GameDataManager.enemyshipsonlevel[0].transform.position;
		
		// set velocity
		panVelocity = new Vector3(0.5f, 0.10f, 0.50f);
		
		// speed control
		panSpeed = 0.20f * Time.deltaTime;
	}
	
	// sets skybox and island textures dependent on map type
	void LoadMaterialTexture(int environmenttype)
	{
		// Weather ids 0 to 9 each pick a sky texture, with ids 0 and 1 sharing one. Low quality
		// loads the "_low" version. Any other id leaves the material's texture as it was.
		if (!GameDataManager.forceLowQuality)
		{
			// Full quality textures.
			switch(environmenttype)
			{
			// Weather 0.
			case 0:
				// Sunny sky.
				skyboxmaterial.mainTexture = Resources.Load("Skybox_Sunny1") as Texture;
				// Done.
				break;
			// Weather 1 shares the sunny sky.
			case 1:
				// Sunny sky.
				skyboxmaterial.mainTexture = Resources.Load("Skybox_Sunny1") as Texture;
				// Done.
				break;
			// Weather 2.
			case 2:
				// Second sunny sky.
				skyboxmaterial.mainTexture = Resources.Load("Skybox_Sunny2") as Texture;
				// Done.
				break;
			// Weather 3.
			case 3:
				// Third sunny sky.
				skyboxmaterial.mainTexture = Resources.Load("Skybox_Sunny3") as Texture;
				// Done.
				break;
			// Weather 4.
			case 4:
				// First overcast sky.
				skyboxmaterial.mainTexture = Resources.Load("Skybox_Overcast1") as Texture;
				// Done.
				break;
			// Weather 5.
			case 5:
				// Second overcast sky.
				skyboxmaterial.mainTexture = Resources.Load("Skybox_Overcast2") as Texture;
				// Done.
				break;
			// Weather 6.
			case 6:
				// Eerie sky.
				skyboxmaterial.mainTexture = Resources.Load("Skybox_Eerie") as Texture;
				// Done.
				break;
			// Weather 7.
			case 7:
				// Sunset sky.
				skyboxmaterial.mainTexture = Resources.Load("Skybox_Sunset") as Texture;
				// Done.
				break;
			// Weather 8.
			case 8:
				// Moonlight sky.
				skyboxmaterial.mainTexture = Resources.Load("Skybox_Moonlight") as Texture;
				// Done.
				break;
			// Weather 9.
			case 9:
				// Starry sky.
				skyboxmaterial.mainTexture = Resources.Load("Skybox_Starry") as Texture;
				// Done.
				break;
			}
		}
		else
		{
			// Low quality textures.
			switch(environmenttype)
			{
			// Weather 0.
			case 0:
				// Low sunny sky.
				skyboxmaterial.mainTexture = Resources.Load("Skybox_Sunny1_low") as Texture;
				// Done.
				break;
			// Weather 1.
			case 1:
				// Low sunny sky.
				skyboxmaterial.mainTexture = Resources.Load("Skybox_Sunny1_low") as Texture;
				// Done.
				break;
			// Weather 2.
			case 2:
				// Low second sunny sky.
				skyboxmaterial.mainTexture = Resources.Load("Skybox_Sunny2_low") as Texture;
				// Done.
				break;
			// Weather 3.
			case 3:
				// Low third sunny sky.
				skyboxmaterial.mainTexture = Resources.Load("Skybox_Sunny3_low") as Texture;
				// Done.
				break;
			// Weather 4.
			case 4:
				// Low first overcast sky.
				skyboxmaterial.mainTexture = Resources.Load("Skybox_Overcast1_low") as Texture;
				// Done.
				break;
			// Weather 5.
			case 5:
				// Low second overcast sky.
				skyboxmaterial.mainTexture = Resources.Load("Skybox_Overcast2_low") as Texture;
				// Done.
				break;
			// Weather 6.
			case 6:
				// Low eerie sky.
				skyboxmaterial.mainTexture = Resources.Load("Skybox_Eerie_low") as Texture;
				// Done.
				break;
			// Weather 7.
			case 7:
				// Low sunset sky.
				skyboxmaterial.mainTexture = Resources.Load("Skybox_Sunset_low") as Texture;
				// Done.
				break;
			// Weather 8.
			case 8:
				// Low moonlight sky.
				skyboxmaterial.mainTexture = Resources.Load("Skybox_Moonlight_low") as Texture;
				// Done.
				break;
			// Weather 9.
			case 9:
				// Low starry sky.
				skyboxmaterial.mainTexture = Resources.Load("Skybox_Starry_low") as Texture;
				// Done.
				break;
			}
		}
		
		// level specific maps
		if (gamedatamanager.currentLevel == 10 || gamedatamanager.currentLevel == 20)
		{
			// The island levels are grouped by island material. Each group also loads the shared
			// island atlas.
			if (GameDataManager.forceLowQuality)
			{
				// Low quality island 1 texture.
				uifunctions.island1.mainTexture = Resources.Load("T_Tarawa_low") as Texture;
				// Low quality shared atlas.
				uifunctions.islandAtlas.mainTexture = Resources.Load("T_Island_Atlas_low") as Texture;
			}
			else
			{
				// Full quality island 1 texture.
				uifunctions.island1.mainTexture = Resources.Load("T_Tarawa") as Texture;
				// Full quality shared atlas.
				uifunctions.islandAtlas.mainTexture = Resources.Load("T_Island_Atlas") as Texture;
			}
		}
		else if (gamedatamanager.currentLevel == 25 || gamedatamanager.currentLevel == 36 || gamedatamanager.currentLevel == 37)
		{
			// Low quality for island 2.
			if (GameDataManager.forceLowQuality)
			{
				// Low quality island 2 texture.
				uifunctions.island2.mainTexture = Resources.Load("T_IwoJima_low") as Texture;
				// Low quality shared atlas.
				uifunctions.islandAtlas.mainTexture = Resources.Load("T_Island_Atlas_low") as Texture;
			}
			else
			{
				// Full quality island 2 texture.
				uifunctions.island2.mainTexture = Resources.Load("T_IwoJima") as Texture;
				// Full quality shared atlas.
				uifunctions.islandAtlas.mainTexture = Resources.Load("T_Island_Atlas") as Texture;
			}
		}
		else if (gamedatamanager.currentLevel == 55 || gamedatamanager.currentLevel == 65)
		{
			// Low quality for island 3, which also has shallows.
			if (GameDataManager.forceLowQuality)
			{
				// Low quality island 3 texture.
				uifunctions.island3.mainTexture = Resources.Load("T_WakeIsland_low") as Texture;
				// Low quality shared atlas.
				uifunctions.islandAtlas.mainTexture = Resources.Load("T_Island_Atlas_low") as Texture;
				// Low quality shallows.
				uifunctions.wakeshallows.mainTexture = Resources.Load("WakeIslandAtoll_low") as Texture;
			}
			else
			{
				// Full quality island 3 texture.
				uifunctions.island3.mainTexture = Resources.Load("T_WakeIsland") as Texture;
				// Full quality shared atlas.
				uifunctions.islandAtlas.mainTexture = Resources.Load("T_Island_Atlas") as Texture;
				// Full quality shallows.
				uifunctions.wakeshallows.mainTexture = Resources.Load("WakeIslandAtoll") as Texture;
			}
		}
		else if (gamedatamanager.currentLevel == 70 || gamedatamanager.currentLevel == 81 || gamedatamanager.currentLevel == 82)
		{
			// Low quality for island 4, which also has shallows.
			if (GameDataManager.forceLowQuality)
			{
				// Low quality island 4 texture.
				uifunctions.island4.mainTexture = Resources.Load("T_Midway_low") as Texture;
				// Low quality shared atlas.
				uifunctions.islandAtlas.mainTexture = Resources.Load("T_Island_Atlas_low") as Texture;
				// Low quality shallows.
				uifunctions.midwayshallows.mainTexture = Resources.Load("Midway_Shallows_low") as Texture;
			}
			else
			{
				// Full quality island 4 texture.
				uifunctions.island4.mainTexture = Resources.Load("T_Midway") as Texture;
				// Full quality shared atlas.
				uifunctions.islandAtlas.mainTexture = Resources.Load("T_Island_Atlas") as Texture;
				// Full quality shallows.
				uifunctions.midwayshallows.mainTexture = Resources.Load("Midway_Shallows") as Texture;
			}
		}
	}
	
	// set the color of terrain of map depending on climate
	void SetTerrainColor(int environmenttype)
	{
		// All four terrain materials share the climate colour, indexed by weather id.
		terrainmaterial1.SetColor("_Primary", terraincolors[environmenttype]);
		// Second terrain material.
		terrainmaterial2.SetColor("_Primary", terraincolors[environmenttype]);
		// Third terrain material.
		terrainmaterial3.SetColor("_Primary", terraincolors[environmenttype]);
		// Fourth terrain material.
		terrainmaterial4.SetColor("_Primary", terraincolors[environmenttype]);
	}
		
	// get a constant for a ships y position to prevent sunken ship syndrom
	float GetShipY(int shipID)
	{
		// Water height for ship ids 0 to 13. Any other id uses 1000.01.
		float y = 1000.01f;
		// Height by ship id.
		switch (shipID)
		{
			// Ship 0.
			case 0: y = 1000.01f;
			// Done.
			break;
			// Ship 1.
			case 1: y = 1000.007f;
			// Done.
			break;
			// Ship 2.
			case 2: y = 999.9975f;
			// Done.
			break;
			// Ship 3.
			case 3: y = 1000.00f;
			// Done.
			break;
			// Ship 4.
			case 4: y = 1000.008f;
			// Done.
			break;
			// Ship 5.
			case 5: y = 1000.013f;
			// Done.
			break;
			// Ship 6.
			case 6: y = 1000.031f;
			// Done.
			break;
			// Ship 7.
			case 7: y = 1000.004f;
			// Done.
			break;
			// Ship 8.
			case 8: y = 1000.007f;
			// Done.
			break;
			// Ship 9.
			case 9: y = 1000.00f;
			// Done.
			break;
			// Ship 10.
			case 10: y = 1000.003f;
			// Done.
			break;
			// Ship 11.
			case 11: y = 1000.006f;
			// Done.
			break;
			// Ship 12.
			case 12: y = 999.9942f;
			// Done.
			break;
			// Ship 13.
			case 13: y = 1000.025f;
			// Done.
			break;
		}
		// The height for this ship.
		return y;
	}
	
	// spawn player ship at battle start
	GameObject SpawnPlayerVessel(int vesselNumber, float playerRotation)
	{
		// generate random positions
		Vector2 randomOffset = Random.insideUnitCircle * 1.0f;
	
		// Escorts sit 4 units to each side, or 6 with the advanced AI option. Escort 1 goes left
		// and escort 2 right.
		float sidemod = 0.0f;
		// Vessel 0 is the player's active ship.
		int shipID = GameDataManager.ActiveShip;
		// Vessel 1 is escort 1.
		if (vesselNumber == 1)
		{
			// Escort 1's ship id.
			shipID = GameDataManager.escort1;
			// Four units left.
			sidemod = -4.0f;
		}
		else if (vesselNumber == 2)
		{
			// Escort 2's ship id.
			shipID = GameDataManager.escort2;
			// Four units right.
			sidemod = 4.0f;
		}
		
		// ship height constant, the escort's own for an escort
		float shipHeight = GetShipY(shipID);
		// distance between
		if (GameDataManager.CurrentGameOptions[1]==1)
		{sidemod = sidemod * 1.5f;}
		
		// instantiate the active player vessel
		Vector3 spawnposition = new Vector3(randomOffset.x + sidemod, shipHeight, randomOffset.y);
		// Spawns the player ship.
		GameObject playerShip = ObjectPoolManager.CreatePooled(gamedatamanager.shipdata_shipobjects[shipID], spawnposition, Quaternion.identity);
		// Moves the ship forward by DistanceModifier times 4. For example ship 0 by day moves 12
		// units, and at night 4 units.
		playerShip.transform.position = new Vector3(playerShip.transform.position.x, 
													playerShip.transform.position.y,
													playerShip.transform.position.z +  DistanceModifier(shipID) * 4.0f);
		// A Slerp with t equal to 1 returns the target rotation. The normal option then forces
		// heading 0.
		playerShip.transform.localRotation = Quaternion.Slerp(playerShip.transform.rotation, Quaternion.Euler(0, playerRotation, 0), 1);
		// The normal option faces heading 0.
		if (GameDataManager.CurrentGameOptions[1]==0) // normal
		{playerShip.transform.localRotation = Quaternion.Slerp(playerShip.transform.rotation, Quaternion.Euler(0, 0, 0), 1);}

		// save reference for first player vessel
		Vessel playerVessel = playerShip.GetComponent<Vessel>();
		// The vessel number picks the tag and the slot. Tags USN0 to USN2 are the player tags
		// checked in SetVesselCapableActions.
		switch (vesselNumber)
		{
		// Vessel 0.
		case 0:
			// Tag for vessel 0.
			playerShip.tag = "USN0";
			// Stores the vessel in slot 0.
			GameDataManager.playervesselsonlevel[0] = playerVessel;
			// Stores the ship in slot 0.
			GameDataManager.playershipsonlevel[0] = playerShip;
			
			GameDataManager.playerSlots[0] = true; // slot good to control with player
			// Done.
			break;
		// Vessel 1.
		case 1:
			// Tag for vessel 1.
			playerShip.tag = "USN1";
			// Stores the vessel in slot 1.
			GameDataManager.playervesselsonlevel[1] = playerVessel;
			// Stores the ship in slot 1.
			GameDataManager.playershipsonlevel[1] = playerShip;
			
			GameDataManager.playerSlots[1] = true; // slot good to control
			// Done.
			break;
		// Vessel 2.
		case 2:
			// Tag for vessel 2.
			playerShip.tag = "USN2";
			// Stores the vessel in slot 2.
			GameDataManager.playervesselsonlevel[2] = playerVessel;
			// Stores the ship in slot 2.
			GameDataManager.playershipsonlevel[2] = playerShip;
			
			GameDataManager.playerSlots[2] = true; // slot good to control
			// Done.
			break;
		// Vessel 3.
		case 3:
			// Tag for vessel 3.
			playerShip.tag = "USN3";
			// Stores the vessel in slot 3.
			GameDataManager.playervesselsonlevel[3] = playerVessel;
			// Stores the ship in slot 3.
			GameDataManager.playershipsonlevel[3] = playerShip;
			
			GameDataManager.playerSlots[3] = true; // slot good to control
			// Done.
			break;
		// Vessel 4.
		case 4:
			// Tag for vessel 4.
			playerShip.tag = "USN4";
			// Stores the vessel in slot 4.
			GameDataManager.playervesselsonlevel[4] = playerVessel;
			// Stores the ship in slot 4.
			GameDataManager.playershipsonlevel[4] = playerShip;
			
			GameDataManager.playerSlots[4] = true; // slot good to control
			// Done.
			break;
		// Vessel 5.
		case 5:
			// Tag for vessel 5.
			playerShip.tag = "USN5";
			// Stores the vessel in slot 5.
			GameDataManager.playervesselsonlevel[5] = playerVessel;
			// Stores the ship in slot 5.
			GameDataManager.playershipsonlevel[5] = playerShip;
			
			GameDataManager.playerSlots[5] = true; // slot good to control
			// Done.
			break;
		}

		// player ship
		playerVessel.playercontrolled = true;
		// Control must be set before SetVesselCapableActions, which gives player ships their
		// upgrades.
		playerVessel.ResetGuns();
		// set capable actions
		SetVesselCapableActions(playerVessel);
		
		playerVessel.lastSliderValues = new Vector4(0.5f, 0.0f, 0.5f, 0.5f); // startup 0 vector
		// Restores AAA from the last battle.
		playerVessel.currentAAA = playerVessel.actualAAA; // reset from last time
		// Sets AAA max to the actual value.
		playerVessel.maxAAA = playerVessel.actualAAA;
		// Returns the spawned ship.
		return playerShip;
	}
	
	// spawn distance modifiers to accomodate ship placement to avoid collision
	int DistanceModifier(int shipID)
	{
		// Slots of 4 units forward per ship id. Night halves it with integer division, so 3
		// becomes 1. If the level's first enemy is an island, the offset is 0.
		int mod = 1;
		// Offset by ship id.
		switch (shipID)
		{
		// Ship 0.
		case 0:
			// Three slots.
			mod = 3;
			// Done.
			break;
		// Ship 1.
		case 1:
			// Three slots.
			mod = 3;
			// Done.
			break;
		// Ship 2.
		case 2:
			// Three slots.
			mod = 3;
			// Done.
			break;
		// Ship 3.
		case 3:
			// No slots.
			mod = 0;
			// Done.
			break;
		// Ship 4.
		case 4:
			// Two slots.
			mod = 2;
			// Done.
			break;
		// Ship 5.
		case 5:
			// One slot.
			mod = 1;
			// Done.
			break;
		// Ship 6.
		case 6:
			// No slots.
			mod = 0;
			// Done.
			break;
		// Ship 7.
		case 7:
			// Three slots.
			mod = 3;
			// Done.
			break;
		// Ship 8.
		case 8:
			// Three slots.
			mod = 3;
			// Done.
			break;
		// Ship 9.
		case 9:
			// No slots.
			mod = 0;
			// Done.
			break;
		// Ship 10.
		case 10:
			// Two slots.
			mod = 2;
			// Done.
			break;
		// Ship 11.
		case 11:
			// One slot.
			mod = 1;
			// Done.
			break;
		// Ship 12.
		case 12:
			// One slot.
			mod = 1;
			// Done.
			break;
		// Ship 13.
		case 13:
			// No slots.
			mod = 0;
			// Done.
			break;
		}
		// Night halves the offset.
		if (GameDataManager.isNight) {mod = mod / 2;}
		// Reads currentLevel, so LoadLevel must set it to 0 for a skirmish before spawning.
		if (GameDataManager.shipdata_island[enemy0OnLevel[gamedatamanager.currentLevel]])
		{
			// No offset next to an island.
			mod = 0;
		}
		// The offset in slots.
		return mod;
	}
}
