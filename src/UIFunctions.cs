/*
 * Sets up and drives the front-end menus of a naval battle game through inspector-assigned panels,
 * buttons, sliders, materials and cameras. Start resets campaign statics, loads shared textures
 * into materials, fits the HUD and camera layout to the screen's aspect ratio, and wires button
 * value-changed delegates. A new game runs from NewGame to the options panel, whose toggle states
 * SetOption* describe and OptionsAccept copies into GameDataManager before calling
 * LevelSelectInit. LevelSelectInit rebuilds star ratings, unlocked level buttons and achievements
 * from saved scores. LeaveShipyard checks the chosen ship before it too returns to level select.
 */
using UnityEngine;

public partial class UIFunctions : MonoBehaviour 
{
	public GameDataManager gamedatamanager;
	public LevelLoadManager levelloadmanager;
	public UIPanelManager panelManager;
	public int levelID;
	public PackedSprite[] StarsPerLevel;
	/// <summary>
	/// Start gives these four buttons the Data values 3000 to 3003 in array order before wiring
	/// them to InfoDelegate.
	/// </summary>
	public UIButton[] uiinfoButtons = new UIButton[4];
	public UIButton[] fleetinfoButtons;
	/// <summary>
	/// Paired index for index with fleetinfoButtons, so fleetinfoButtons must hold at least as many
	/// entries as this array.
	/// </summary>
	public UIStateToggleBtn[] buyToggles;
	public int[] actionorder = new int[] {0, 1, 2, 3, 4, 5, 6, 7, 8, 9, 10, 11, 12, 13, 14, 21, 22, 15, 16, 17, 18, 19, 20};
	/// <summary>
	/// Read by Start in this order to tag the first upgradeorder.Length (19) fleet buttons with an
	/// upgrade value each.
	/// </summary>
	public int[] upgradeorder = new int[] {1, 4, 2, 12, 10, 9, 16, 18, 20, 22, 23, 24, 14, 19, 31, 21, 30, 32, 25};
	public UIPanel shipPanel;
	public UIPanel messagePanel;
	public UIPanel levelSelectionPanel;
	public GameObject infoPanelObject;
	public UIButton infoDisplay;
	public UIButton shipDisplay;
	public UIButton shipCostDisplay;
	public UIButton achievementDisplay;
	public UIButton renownDisplay;
	public UIPanel HUD;
	public UIPanel CompleteActionButton;
	public UIPanel EnemyActionDisplay;
	public UIPanel BombRelease;
	public UIButton fireActionButton;
	public UIButton moveActionButton;
	public UIButton launchActionButton;
	public UIButton doneActionButton;
	public UIButton completeActionText;
	public UIButton bombbutton;
	public UIButton rosterbutton;
	public SpriteText turndisplay;
	public SpriteText messageDisplay;
	public SpriteText ElevationDisplay;
	public SpriteText HeadingDisplay;
	public SpriteText enemyactionText;
	public SpriteText islandDisplay;
	public Transform dialogueBox;
	public Transform endLevelScreen;
	public UISlider[] shipStatBars = new UISlider[7];
	/// <summary>
	/// Only four slots are allocated here, but OptionsAccept and SetOptionShells read index 5, so
	/// the serialized array must hold at least six toggles.
	/// </summary>
	public UIStateToggleBtn[] optionButtons = new UIStateToggleBtn[4];
	public UIStateToggleBtn finetunesliders;
	public UIStateToggleBtn finetunesliders2;
	public UIStateToggleBtn finetunesliders3;
	public UIStateToggleBtn firecontrol;
	public UIStateToggleBtn telegraph;
	public UIButton[] nextprevaction;
	public UISlider ElevationSlider;
	public UISlider HeadingSlider;
	public UISlider RudderSlider;
	public UISlider VolumeSlider;
	public UISlider MusicSlider;
	public UISlider CameraSlider;
	public UISlider ElevationSliderAircraft;
	public UISlider HeadingSliderAircraft;
	
	public float rotationorigin;
	public float elevationorigin;
	public GameObject Projectile;
	public GameObject Torpedo;
	public GameObject AircraftBomber;
	public GameObject AircraftTorpedo;
	public GameObject AircraftNuclear;
	public GameObject AircraftBomber2;
	public GameObject AircraftTorpedo2;
	public static string USNactionText;
	public SpriteText USNactionTextlocal;
	
	public int[] gunfiringpattern = new int [10];
	public GameObject ijnProjectile;
	public GameObject ijnTorpedo;
	public GameObject ijnDepthCharge;
	public GameObject ijnAircraftBomb;
	public GameObject ijnAircraftTorpedo;
	public GameObject ijnAircraftKamikaze;
	public GameObject ijnAircraftKamikazelow;
	public GameObject gunsmokes;
	public GameObject gunsmokem;
	public GameObject gunsmokel;
	private Vector3 moveVec;
	private Vector3 currentPosition;
	private GameObject IJN;
	
	public GameObject GUICamera;
	public GameObject HUDCamera;
	public GameObject MainCamera;
	public SpriteText[] statusDisplay;
	public SpriteText[] pointsDisplay;
	private bool rotateShip;
	private Quaternion weaponRotation;
	
	public UIStateToggleBtn shotHistoryButton;
	public UIStateToggleBtn followIJNButton;
	public SpriteText[] historyReadout;
	public GameObject[] bearinglabels;
	public GameObject pacificmap;
	public GameObject radarbutton;
	/// <summary>
	/// Set true by OptionsAccept once a new game's data has been created.
	/// </summary>
	public bool gameloaded;
	
	public bool enemyactionbaron;
	public GameObject cancelprojectilebutton;
	public PackedSprite flag;
	/// <summary>
	/// Start clears this and bringinHUD so each scene load begins with both flags off.
	/// </summary>
	public bool dismisscompletebutton;
	
	public bool bringinHUD;
	public GameObject HUDholder;
	public Material guimaterial;
	public Material hudmaterial;
	public Material wakematerial;
	public Material skyboxmaterial;
	public GameObject guiback;
	public GameObject hudback;
	public GameObject disengagebutton;
	public GameObject quityes;
	
	public Camera GUICameraObject;
	public Camera HUDCameraObject;
	public PackedSprite photos;
	public PackedSprite shippanelicons;
	public PackedSprite volumedisplay;
	public PackedSprite musicdisplay;
	public UIButton forwardship;
	public UIButton backship;
	public GameObject sonarping;
	public GameObject damagereport;
	
	public UIButton tutorialpanel;
	public int tutorialcurrentpage;
	
	public AudioSource music;
	public AudioSource oceansound;
	public AudioSource windsound;
	
	public UIStateToggleBtn combatmusicbutton;
	public UIStateToggleBtn graphicsdetailbutton;
	
	public GameObject usncampaign;
	public GameObject ijncampaign;
	public GameObject enemyroster;
	
	public Material usnAtlas;
	public Material ijnAtlas;
	public Material map;
	public Material islandAtlas;
	public Material particles;
	public Material particlesAdditive;
	public Material nuke;
	public Material nukeAdditive;
	public Material island1;
	public Material island2;
	public Material island3;
	public Material island4;
	public Material wakeshallows;
	public Material midwayshallows;
	
	public Material animExplo3;
	public Material animBlast;
	
	public SpriteText shipname;
	public SpriteText shipguns;
	public SpriteText shiparmor;
	public SpriteText shiptonspeed;
	public SpriteText renownDisplay2;
	public SpriteText upgradeCostDisplay;
	public SpriteText startOptionsDesc;
	public SpriteText startOptionsHelp;
	public SpriteText shipyardError;
	
	public SpriteText upgradeName;
	public SpriteText upgradeDescription;
	public SpriteText upgradeCost;
	public SpriteText upgradeBuyText;
	public SpriteText buyShipConfirm;
	public SpriteText buyUpgradeConfirm;
	public SpriteText ActionDisplayBar;
	public PackedSprite shipiconsmap;
	public PackedSprite shipiconsfleet;
	public PackedSprite specialicon;
	
	public PackedSprite upgradeMainIcon;
	public PackedSprite[] upgradeIcons;
	
	public PackedSprite[] victoryStars;
	public UIButton shipBuyButton;
	public GameObject rankDisplay;
	
	public int upgradeIndex;
	
	public GameObject[] actionButtons;
	
	public GameObject bearingFineTuneDisplay;
	public GameObject elevationFineTuneDisplay;
	public PackedSprite fineTuneBackground;
	public GameObject[] sliderDisplays;
	
	public Transform panCam;
	public PackedSprite escort1Sprite;
	public PackedSprite escort2Sprite;
    public bool ijnFinished;
    public Renderer oceanRenderer;
	public Renderer oceansmallRenderer;

	public bool warwon;

	public Transform rightButtons;
	public Transform radarObject;
	public Transform damageReport;
	public Transform quitMessage;
	public Transform actionReport;

	public UIStateToggleBtn autoNext;
	public GameObject buyButton;

	private void Start()
	{
		// These statics outlive the scene, so they are reset each time Start runs: campaign mode,
		// AI on, every escort slot at -1. LeaveShipyard has already used ActiveShip as an array
		// index before comparing it with the escorts, so a -1 slot can never match.
		GameDataManager.skirmish = false;
		GameDataManager.aiDisabled = false;
		GameDataManager.escort1 = -1;
		GameDataManager.escort2 = -1;
		GameDataManager.escort3 = -1;
		GameDataManager.escort4 = -1;
		GameDataManager.escort5 = -1;
		
		// Only the two landscape orientations are allowed when the device auto-rotates.
		Screen.autorotateToLandscapeLeft = true;
		Screen.autorotateToLandscapeRight = true;
		Screen.autorotateToPortrait = false;
		Screen.autorotateToPortraitUpsideDown = false;
		Screen.orientation = ScreenOrientation.AutoRotation;

		// Resources.Load returns null for a missing asset, and the "as Texture" cast gives null
		// for an asset of another type, so a wrong name leaves the material without a texture and
		// throws nothing. Both particle materials share one atlas, and so do both nuke materials.
		usnAtlas.mainTexture = Resources.Load("T_USN_Atlas") as Texture;
		ijnAtlas.mainTexture = Resources.Load("T_ijn_atlas") as Texture;
		particles.mainTexture = Resources.Load("AtlasedParticles") as Texture;
		particlesAdditive.mainTexture = Resources.Load("AtlasedParticles") as Texture;
		nuke.mainTexture = Resources.Load("AtlasedNuke") as Texture;
		nukeAdditive.mainTexture = Resources.Load("AtlasedNuke") as Texture;
		animExplo3.mainTexture = Resources.Load("animExplo3") as Texture;
		animBlast.mainTexture = Resources.Load("animBlast") as Texture;

		// With graphicsdetail just set to 0, the test below takes the else branch and loads the
		// full ocean and oceansmall materials.
		GameDataManager.graphicsdetail = 0;
		if(GameDataManager.graphicsdetail > 0)
		{
			oceanRenderer.material = Resources.Load("ocean_low") as Material;
			oceansmallRenderer.material = Resources.Load("oceansmall_low") as Material;
		}
		else
		{
			oceanRenderer.material = Resources.Load("ocean") as Material;
			oceansmallRenderer.material = Resources.Load("oceansmall") as Material;
		}
		// The ratio is always long side over short side, whatever the orientation. For example 768
		// by 1024 gives 0.75, which is inverted to 1.333.
		float aRatio = (float)Screen.height / (float)Screen.width;



		if(aRatio < 1)
		{
			aRatio = (float)Screen.width / (float)Screen.height;
		}
		// The tests run in order and only one branch applies. Below 1.4 (1.333) takes the first
		// branch, 1.75 to 1.8 exclusive (1.775) the second, above 1.61 (1.667, and also 1.75
		// exactly or 1.8 and up) the third, and above 1.59 (1.6) the fourth. A ratio from 1.4 to
		// 1.59 keeps the scene layout unchanged.
		if(aRatio<1.4f)//1.333
		{
			GUICameraObject.orthographicSize = 112;
			HUDCameraObject.orthographicSize = 112;

			// These shifts are added to the current positions rather than set outright, so they
			// rely on Start running once on the scene's original layout.
			HUDCamera.transform.position = new Vector3(HUDCamera.transform.position.x, HUDCamera.transform.position.y + 12.1017f, HUDCamera.transform.position.z);
			hudback.transform.position = new Vector3(hudback.transform.position.x, hudback.transform.position.y + 24.544f, hudback.transform.position.z);
			cancelprojectilebutton.transform.position = new Vector3(cancelprojectilebutton.transform.position.x, cancelprojectilebutton.transform.position.y + 24.544f, cancelprojectilebutton.transform.position.z);
		}
		else
		if(aRatio > 1.75f && aRatio < 1.8f)//1.77
		{
			// For wide screens the HUD camera moves to a fixed local x, and the right-hand
			// buttons, radar and damage report move to fixed positions. The quit and action report
			// panels are nudged right from where they stand.
			HUDCameraObject.transform.localPosition = new Vector3(-24, HUDCameraObject.transform.localPosition.y, HUDCameraObject.transform.localPosition.z);
			rightButtons.transform.localPosition = new Vector3(146.2966f, rightButtons.transform.localPosition.y, rightButtons.transform.localPosition.z);
			damageReport.transform.localPosition = new Vector3(68f, damageReport.transform.localPosition.y, damageReport.transform.localPosition.z);
			radarObject.transform.localPosition = new Vector3(-83.541f, -233.7403f, radarObject.transform.localPosition.z);
			quitMessage.transform.localPosition = new Vector3(quitMessage.transform.localPosition.x+28.1f, quitMessage.transform.localPosition.y, quitMessage.transform.localPosition.z);
			actionReport.transform.localPosition = new Vector3(actionReport.transform.localPosition.x+28.1f, actionReport.transform.localPosition.y, actionReport.transform.localPosition.z);
		}
		else
		if(aRatio > 1.61f)//1.66
		{
			HUDCameraObject.transform.localPosition = new Vector3(-35, HUDCameraObject.transform.localPosition.y, HUDCameraObject.transform.localPosition.z);
			rightButtons.transform.localPosition = new Vector3(124, rightButtons.transform.localPosition.y, rightButtons.transform.localPosition.z);
			damageReport.transform.localPosition = new Vector3(44f, damageReport.transform.localPosition.y, damageReport.transform.localPosition.z);
			quitMessage.transform.localPosition = new Vector3(quitMessage.transform.localPosition.x+17.02988f, quitMessage.transform.localPosition.y, quitMessage.transform.localPosition.z);
			actionReport.transform.localPosition = new Vector3(actionReport.transform.localPosition.x+17.02988f, actionReport.transform.localPosition.y, actionReport.transform.localPosition.z);
		}
		else
		if(aRatio > 1.59f)//1.6
		{
			HUDCameraObject.transform.localPosition = new Vector3(-41.8f, HUDCameraObject.transform.localPosition.y, HUDCameraObject.transform.localPosition.z);
			rightButtons.transform.localPosition = new Vector3(110.7f, rightButtons.transform.localPosition.y, rightButtons.transform.localPosition.z);
			damageReport.transform.localPosition = new Vector3(31f, damageReport.transform.localPosition.y, damageReport.transform.localPosition.z);
			quitMessage.transform.localPosition = new Vector3(quitMessage.transform.localPosition.x+10.6f, quitMessage.transform.localPosition.y, quitMessage.transform.localPosition.z);
			actionReport.transform.localPosition = new Vector3(actionReport.transform.localPosition.x+10.6f, actionReport.transform.localPosition.y, actionReport.transform.localPosition.z);
		}

		// Stored volume is restored only when the windState preference equals 1. Ocean sound then
		// plays at 10% and wind at 5% of it; otherwise both sources keep their inspector volume.
		if(PreviewLabs.PlayerPrefs.GetInt("windState") == 1)
		{
			GameDataManager.currentvolume = PreviewLabs.PlayerPrefs.GetFloat("currentvolume");
			oceansound.volume = 0.1f * GameDataManager.currentvolume;
			windsound.volume = 0.05f * GameDataManager.currentvolume;
		}

		// These materials are shared assets, so the mid-grey tint applies to every renderer using
		// them.
		guimaterial.color = new Color(0.5f, 0.5f, 0.5f, 1.0f);
		hudmaterial.color = new Color(0.5f, 0.5f, 0.5f, 1.0f);
		wakematerial.SetFloat("_MMultiplier", 1);
		
		foreach(GameObject label in bearinglabels)
		{
			
			label.SetActive(false);	
		}
		dismisscompletebutton = false;
		bringinHUD = false;
		
		tutorialcurrentpage = 0;
		
		ActionBarButtonDisplay();
		// The "#,0" format groups thousands, so 25000 renders as "25,000" with the current
		// culture's separator.
		renownDisplay.Text = "Renown\n" + string.Format("{0:#,0}", gamedatamanager.CurrentRenown);
		
		int dataTracker = 0;
		dataTracker = 3000;
		foreach(UIButton current in uiinfoButtons)
		{
			current.Data = dataTracker;
			current.SetValueChangedDelegate(InfoDelegate);
			dataTracker++;
		}
		// Fleet manager: the upgrades in upgradeorder carry their equipment slot, then ships 0 to 13 carry
		// 100 + ship id, the same on the info button and the buy toggle.
		for(int i = 0; i < buyToggles.Length; i++)
		{
			// For upgrade slots this gives upgradeorder[i]; past them it counts up from 100. For
			// example i = 19 gives 100 + 19 - 19 = 100, and i = 20 gives 101.
			buyToggles[i].Data = fleetinfoButtons[i].Data = i < upgradeorder.Length ? upgradeorder[i] : 100 + i - upgradeorder.Length;
			fleetinfoButtons[i].SetValueChangedDelegate(InfoDelegate);
			buyToggles[i].SetValueChangedDelegate(BuyDelegate);
		}
		forwardship.SetValueChangedDelegate(BrowseDelegate);
		backship.SetValueChangedDelegate(BrowseDelegate);
		// State 1 of the navigation toggle is Full Navigation, so a new game defaults to it.
		optionButtons[1].SetToggleState(1);
		startOptionsHelp.Text = string.Empty;
		
		pacificmap.SetActive(false);
		levelloadmanager.Background3DRender(false);
		
		FollowIJN();
	}
	
	private void NewGame()
	{
		// An existing save asks for confirmation through the dialogue box first; otherwise the
		// options panel opens directly.
		if(GameDataManager.SaveGameExists == 1)
		{
			messageDisplay.Text = "Save Game Exists\nDelete current game progress?";
			panelManager.BringIn("Dialogue Box");
		}
		else
		{
			panelManager.BringIn("Options Panel");
		}
	}
	
	private void OptionsAccept()
	{
		// Indexes 0, 1, 3 and 5 are read here (difficulty, navigation, navy, shells), matching the
		// states that SetOptionText, SetOptionNav, SetOptionFleet and SetOptionShells describe.
		GameDataManager.CurrentGameOptions[0] = optionButtons[0].StateNum;
		GameDataManager.CurrentGameOptions[1] = optionButtons[1].StateNum;
		GameDataManager.playerNavy = optionButtons[3].StateNum;
		GameDataManager.multipleshells = optionButtons[5].StateNum;
		// Every option static is written before this call, and SetShipUpgrades then receives the
		// chosen navy directly. SaveGameExists is set so that the next NewGame asks before
		// overwriting.
		gamedatamanager.NewGameData();
		GameDataManager.SaveGameExists = 1;
		gameloaded = true;
		
		SetCampaignNation();
		gamedatamanager.SetShipUpgrades(GameDataManager.playerNavy);
		WaveSoundOff();
		ClearStartBackgroundRender();
		escort1Sprite.StopAnim();
		escort2Sprite.StopAnim();
		shipiconsmap.StopAnim();
		LevelSelectInit();
		// The first three ships-on-level icons are hidden before the player has picked ships for a
		// level.
		levelloadmanager.shipsOnLevelIcons[0].Hide(true);
		levelloadmanager.shipsOnLevelIcons[1].Hide(true);
		levelloadmanager.shipsOnLevelIcons[2].Hide(true);
	}

	private void SetOptionText()
	{
		// Toggle states outside 0 to 2 leave the previous description in place.
		switch(optionButtons[0].StateNum)
		{
			case 0:
				startOptionsDesc.Text = "Start renown: 0\nRADAR: estimate";
				break;
			case 1:
				startOptionsDesc.Text = "Start renown: 25,000\nRADAR: enhanced";
				break;
			case 2:
				startOptionsDesc.Text = "Start renown: 50,000\nRADAR: exact\nEnemy cannot disengage\nNo dud torpedoes\n-25% damage to player ships";
				break;
		}
	}

	private void SetOptionFleet()
	{
		switch(optionButtons[3].StateNum)
		{
		case 0:
			startOptionsHelp.Text = "United States Pacific Fleet\nHas submarine, strong aircraft, atomic bomb but dud torpedoes.";
			break;
		case 1:
			startOptionsHelp.Text = "Imperial Japanese Navy (Hard)\nExcellent torpedoes, suicide aircraft and Yamato Class Battleship.";
			break;
		}
	}
	
	private void SetOptionNav()
	{
		switch(optionButtons[1].StateNum)
		{
		case 0:
			startOptionsHelp.Text = "Basic Navigation\nSimple ship movement towards or farther from each other.\n- - - CANNOT STEER OR ADJUST SPEED OF SHIPS - - -";
			break;
		case 1:
			startOptionsHelp.Text = "Full Navigation\n360 degree movement of ships, speed control and need to line up\nguns/torpedoes for maximal effect.";
			break;
		}
	}
	
	private void SetOptionShells()
	{
		switch(optionButtons[5].StateNum)
		{
		case 0:
			startOptionsHelp.Text = "Shell Drift\nOne shell strikes target location, others drift slightly.\nIncreasing ship rank decreases drift amount.";
			break;
		case 1:
			startOptionsHelp.Text = "Auto-Converge\nAll shells land on/very near to target location.";
			break;
		}
	}

	void MigrateAchievements()
	{
		int[] arcade = new int[30];
		int[] casual = new int[30];
		int[] easy = new int[30];
		
		// Each preference string is split on commas by GameDataManager.Unpack, and the arrays it
		// returns replace the 30-element ones. The values are copied index for index, so every
		// target array must be at least as long as its unpacked source.
		casual = GameDataManager.Unpack(PreviewLabs.PlayerPrefs.GetString("Achievements"), ",");
		arcade = GameDataManager.Unpack(PreviewLabs.PlayerPrefs.GetString("Achievementsarcade"), ",");
		easy = GameDataManager.Unpack(PreviewLabs.PlayerPrefs.GetString("Achievementseasy"), ",");
		
		int counter = 0;
		foreach(int value in casual)
		{
			gamedatamanager.achievementscompleted[counter] = value;
			counter++;
		}
		counter = 0;
		foreach(int value in arcade)
		{
			gamedatamanager.achievementscompletedarcade[counter] = value;
			counter++;
		}
		counter = 0;
		foreach(int value in easy)
		{
			gamedatamanager.achievementscompletedeasy[counter] = value;
			counter++;
		}
	}

	private void LevelSelectInit()
	{
		// Clears any shipyard error left from LeaveShipyard before the map is shown.
		shipyardError.Text = string.Empty;
		
		DismissInfo();
		
		pacificmap.SetActiveRecursively(true); // activerecursively to enable all objects containing the map 
		
		panelManager.BringIn("Level Selection");
		
		renownDisplay.Text = "Renown\n" + string.Format("{0:#,0}", gamedatamanager.CurrentRenown);
		
		StarsPerLevel[0].PlayAnim(0);
		StarsPerLevel[46].PlayAnim(0);
		
		int starCount = 0;
		// Each of the 91 level buttons is first switched off, then switched back on only if the
		// level has earned at least a third of its maximum score. Later steps then unlock the next
		// level and the fixed start levels.
		for(int i =0; i<91; i++)
		{
			levelloadmanager.LevelButtonOff(i);
			int totalCount = gamedatamanager.LevelMaxScores[i];
			int countSoFar = gamedatamanager.LevelsCompleted[i];
			
			// Scores of these ten levels still rate their own stars but are left out of the total
			// that drives the score achievements.
			if(i != 10 && i != 20 && i != 25  && i != 36 && i != 37  && i != 55 && i != 65 && i != 70 && i != 81 && i != 82)
			{
				starCount = starCount + countSoFar;
			}
			float ratio = 0;
			// For example 210 of 300 gives 0.7, which shows animation 2. A maximum of 0 with
			// nothing completed gives NaN, which fails every comparison and falls through to the
			// last two branches.
			ratio = (float)countSoFar/(float)totalCount;
			
			if(ratio == 1)
			{
				StarsPerLevel[i].PlayAnim(3);
				levelloadmanager.LevelButtonOn(i);
				// highestlevel is not cleared before the loop, and each level at or above a third
				// overwrites it. The loop ends with it on the last such index, while earlier
				// iterations compare against the value reached so far or left from before.
				GameDataManager.highestlevel = i;
			}
			else
			if(ratio>= 0.66f)
			{
				StarsPerLevel[i].PlayAnim(2);
				levelloadmanager.LevelButtonOn(i);
				GameDataManager.highestlevel = i;
			}
			else
			if(ratio>= 0.33f)
			{
				StarsPerLevel[i].PlayAnim(1);
				levelloadmanager.LevelButtonOn(i);
				GameDataManager.highestlevel = i;
			}
			else
			if(GameDataManager.highestlevel < i-1)
			{
				StarsPerLevel[i].PlayAnim(4);
			}
			else
			{
				StarsPerLevel[i].PlayAnim(0);
			}
		}
		
		// The level after the highest rated one is unlocked, capped at index 90, the last of the
		// 91 levels.
		int nextLevel = GameDataManager.highestlevel+1;
		if(nextLevel > 90)
		{
			nextLevel = 90;
		}
		levelloadmanager.LevelButtonOn(nextLevel);
		levelloadmanager.CentreLevel(gamedatamanager.currentLevel);
		// Levels 0, 1 and 46 are always playable, whatever their scores.
		levelloadmanager.LevelButtonOn(0);
		levelloadmanager.LevelButtonOn(1);
		levelloadmanager.LevelButtonOn(46);
		
		
		// Animation 4 is the only index above 3, so this keeps the always-open levels 1 and 46
		// from showing it.
		if(StarsPerLevel[1].CurAnimIndex>3)
		{
			StarsPerLevel[1].PlayAnim(0);
		}
		if(StarsPerLevel[46].CurAnimIndex>3)
		{
			StarsPerLevel[46].PlayAnim(0);
		}
		
		// The thresholds are separate ifs, not else-ifs, so one total can unlock several
		// achievements. For example 120,000 exceeds 99,999, 49,999 and 9,999 and unlocks 6, 3 and
		// 0.
		if(starCount>1499999)
		{
			UnlockAchievement(14);
		}
		if(starCount>999999)
		{
			UnlockAchievement(12);
		}
		if(starCount>499999)
		{
			UnlockAchievement(10);
		}
		if(starCount>99999)
		{
			UnlockAchievement(6);
		}
		if(starCount>49999)
		{
			UnlockAchievement(3);
		}
		if(starCount>9999)
		{
			UnlockAchievement(0);
		}
		
		// Navy 0 has one set of level achievements and any other value the other. In both,
		// animation 3 (a full score) is the condition, either on the current level or on pairs of
		// levels.
		if(GameDataManager.playerNavy==0)
		{
			switch(gamedatamanager.currentLevel)
			{
				case 18:
					if(StarsPerLevel[gamedatamanager.currentLevel].CurAnimIndex==3)
					{
						UnlockAchievement(21);
					}
					break;
				case 19:
					if(StarsPerLevel[gamedatamanager.currentLevel].CurAnimIndex==3)
					{
						UnlockAchievement(25);
					}
					break;
				case 27:
					if(StarsPerLevel[gamedatamanager.currentLevel].CurAnimIndex==3)
					{
						UnlockAchievement(17);
					}
					break;
				case 43:
					if(StarsPerLevel[gamedatamanager.currentLevel].CurAnimIndex==3)
					{
						UnlockAchievement(18);
					}
					break;
				case 33:
					if(StarsPerLevel[gamedatamanager.currentLevel].CurAnimIndex==3)
					{
						UnlockAchievement(22);
					}
					break;
				case 28:
					if(StarsPerLevel[gamedatamanager.currentLevel].CurAnimIndex==3)
					{
						UnlockAchievement(24);
					}
					break;
				default:
					break;
			}
			if(StarsPerLevel[41].CurAnimIndex==3 && StarsPerLevel[24].CurAnimIndex==3)
			{
				UnlockAchievement(19);
			}
			if(StarsPerLevel[29].CurAnimIndex==3 && StarsPerLevel[23].CurAnimIndex==3)
			{
				UnlockAchievement(23);
			}
			if(StarsPerLevel[31].CurAnimIndex==3 && StarsPerLevel[11].CurAnimIndex==3)
			{
				UnlockAchievement(20);
			}
			if(StarsPerLevel[37].CurAnimIndex==3 && StarsPerLevel[36].CurAnimIndex==3)
			{
				UnlockAchievement(27);
			}
			if(StarsPerLevel[30].CurAnimIndex==3 && StarsPerLevel[3].CurAnimIndex==3 && StarsPerLevel[17].CurAnimIndex==3 && StarsPerLevel[23].CurAnimIndex==3)
			{
				UnlockAchievement(28);
			}
		}
		else
		{
			switch(gamedatamanager.currentLevel)
			{
				case 64:
					if(StarsPerLevel[gamedatamanager.currentLevel].CurAnimIndex==3)
					{
						UnlockAchievement(40);
					}
					break;
				case 66:
					if(StarsPerLevel[gamedatamanager.currentLevel].CurAnimIndex==3)
					{
						UnlockAchievement(41);
					}
					break;
				case 71:
					if(StarsPerLevel[gamedatamanager.currentLevel].CurAnimIndex==3)
					{
						UnlockAchievement(42);
					}
					break;
				case 73:
					if(StarsPerLevel[gamedatamanager.currentLevel].CurAnimIndex==3)
					{
						UnlockAchievement(43);
					}
					break;
				default:
					break;
			}
			
			if(StarsPerLevel[59].CurAnimIndex==3 && StarsPerLevel[51].CurAnimIndex==3)
			{
				UnlockAchievement(39);
			}
			if(StarsPerLevel[61].CurAnimIndex==3 && StarsPerLevel[51].CurAnimIndex==3)
			{
				UnlockAchievement(46);
			}
			if(StarsPerLevel[75].CurAnimIndex==3)
			{
				UnlockAchievement(38);
			}
		}
		// Start has just set skirmish to false, so this runs in campaign play and shows the active
		// ship's icon on the map.
		if(!GameDataManager.skirmish)
		{
			shipiconsmap.PlayAnim(GameDataManager.ActiveShip);
		}
		
		map.mainTexture = Resources.Load("map") as Texture;
	}

	private void LeaveShipyard()
	{
		// Ownership is checked first, so ActiveShip is known to be a valid index before the escort
		// comparisons.
		if(gamedatamanager.PlayerOwnedShips[GameDataManager.ActiveShip]==0)
		{
			shipyardError.Text = "Cannot command unpurchased ship";
			panelManager.BringIn("Dialogue Error Box");
		}
		else
		if(GameDataManager.ActiveShip==GameDataManager.escort1 || GameDataManager.ActiveShip==GameDataManager.escort2)
		{
			shipyardError.Text = "Cannot command multiples of the same ship";
			panelManager.BringIn("Dialogue Error Box");
		}
		else
		{
			WaveSoundOff();
		
			ClearStartBackgroundRender();
			// The object pool's whole game object is destroyed before the level map is rebuilt.
			ObjectPoolManager poolManager = (ObjectPoolManager)FindObjectOfType(typeof(ObjectPoolManager));
			Destroy (poolManager.gameObject);
			LevelSelectInit();
		}
	}
}
