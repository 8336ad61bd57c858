/*
 * Tests scene 0 from the start screen to a loaded battle: the backdrop ship and camera pan, the
 * options panel that starts a campaign, the prompt over an existing save, Continue, the level map,
 * option saving, scene switches, and the HUD and small components of a battle. Most tests begin
 * with Play.Start for an empty save and fresh statics. Others write a save with Save and then call
 * Host.Start, so the game reads the save as a prior session. NewCampaign and LoadLevel issue taps
 * in the order the UI needs: options toggles before OptionsAccept, and a level button before
 * LoadLevel.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// The main scene from the start screen to a loaded level.
public class FrontEndTests
{
	// Each test is a new launch of the game: a battle another test left leaves the HUD flag set.
	public FrontEndTests()
	{
		GameDataManager.HUDActive = false;
	}

	/// <summary>
	/// Looked up on every use instead of being cached, so after a start or restart it reads the
	/// current scene's instance.
	/// </summary>
	static GameDataManager Gdm { get { return Host.Get<GameDataManager>("GameDataManager"); } }

	// A new campaign through the options panel: navy 0 USN / 1 IJN, navigation 0 basic / 1 full.
	static void NewCampaign(int navy, int navigation)
	{
		Host.Do("tap NewGame");
		// Difficulty is left untouched, so campaigns started here begin with no renown.
		Host.Do("toggle optionButtons[1] " + navigation);
		Host.Do("toggle optionButtons[3] " + navy);
		Host.Do("tap OptionsAccept");
	}

	static string LoadLevel(int level)
	{
		Host.Do("tap levelButtons[" + level + "]");
		// Returns the LoadLevel tap's output for tests that check what it shows.
		return Host.Do("tap LoadLevel");
	}

	// A campaign save as the game writes it (precondition: what many turns would take to reach).
	static void Save(string levelsCompleted, string owned, int activeShip, int escort1, int escort2)
	{
		// NewSave points the game at a fresh empty folder without resetting statics, unlike
		// Play.Start, so the prefs written below are the only save.
		Play.NewSave();
		// Version 2 marks a current save; ContinueWithoutAGoodSave shows a 1.02 save is refused.
		PreviewLabs.PlayerPrefs.SetFloat("GameVersion", 2);
		PreviewLabs.PlayerPrefs.SetInt("SaveGameExists", 1);
		PreviewLabs.PlayerPrefs.SetString("Options", "0,0,0");
		PreviewLabs.PlayerPrefs.SetInt("CurrentRenown", 12345);
		PreviewLabs.PlayerPrefs.SetInt("currentLevel", 1);
		// A comma-separated score per level, starting at slot 0;
		// MapShowsStarsLockedLevelsAndEnemyIcons builds its star thresholds from this.
		PreviewLabs.PlayerPrefs.SetString("LevelsCompleted", levelsCompleted);
		PreviewLabs.PlayerPrefs.SetString("PlayerOwnedShips", owned);
		PreviewLabs.PlayerPrefs.SetInt("ActiveShip", activeShip);
		// -1 stands for no escort in that slot, as in the saves of
		// ExistingSaveIsOnlyReplacedAfterAsking.
		PreviewLabs.PlayerPrefs.SetInt("escort1", escort1);
		PreviewLabs.PlayerPrefs.SetInt("escort2", escort2);
		// Flush writes the prefs to the file that the following Host.Start reads.
		PreviewLabs.PlayerPrefs.Flush();
	}

	[Fact]
	public void StartShowsABackdropShipAndPansTheCamera()
	{
		// A fixed seed makes the random backdrop ship the same on every run.
		Random.seed = 1;
		Play.Start(0);
		Assert.True(GameDataManager.startRender);
		Vessel ship = GameDataManager.enemyshipsonlevel[0].GetComponent<Vessel>();
		Assert.True(ship.gameObject.activeSelf);
		Assert.True(ship.shipID < 16 || ship.shipID == 26);
		Assert.Equal(1, Host.Get<LevelLoadManager>("LevelLoadManager").enemyshipsOnLevel[0]);
		Assert.True(Gdm.LevelMaxScores[1] > 0);
		Assert.Equal("Renown\n0", Host.Get<UIButton>("renownDisplay").Text);
		float x = ManualCameraZoom.x;
		Vector3 camera = Host.Find("MainCamera").transform.position;
		Host.Do("wait 1");
		// The camera's x moves 2 per second of waiting, checked to 2 decimals.
		Assert.Equal(x + 2f, ManualCameraZoom.x, 2);
		Assert.NotEqual(camera, Host.Find("MainCamera").transform.position);
	}

	[Fact]
	public void NewCampaignStoresTheOptionsAndOpensTheMap()
	{
		Play.Start(0);
		Assert.Contains("Options Panel: Bring In Forward", Host.Do("tap NewGame"));
		// Each option tap returns the label it switches to: options 0, 1, 3 and 5 each move to
		// their other state.
		Assert.Contains("Start renown: 25,000", Host.Do("tap optionButtons[0]"));
		Assert.Contains("Basic Navigation", Host.Do("tap optionButtons[1]"));
		Assert.Contains("Imperial Japanese Navy", Host.Do("tap optionButtons[3]"));
		Assert.Contains("Auto-Converge", Host.Do("tap optionButtons[5]"));
		string shown = Host.Do("tap OptionsAccept");
		Assert.Contains("Level Selection: Bring In Forward", shown);
		Assert.Contains("\"Renown\\n0\" -> \"Renown\\n25,000\"", shown);
		// The tap on option 1 switched navigation to basic, stored as 0, while difficulty is
		// stored as 1.
		Assert.Equal(new[] { 1, 0 }, GameDataManager.CurrentGameOptions.Take(2));
		Assert.Equal(1, GameDataManager.playerNavy);
		// Auto-Converge, option 5, sets multipleshells to 1.
		Assert.Equal(1, GameDataManager.multipleshells);
		// An IJN campaign starts commanding and owning ship 7.
		Assert.Equal(7, GameDataManager.ActiveShip);
		Assert.Equal(1, Gdm.PlayerOwnedShips[7]);
	}

	// A save from an earlier session: New Game asks first; no keeps it, yes leads to the options, and the
	// new campaign then stays the one Continue shows and Quit saves.
	[Fact]
	public void ExistingSaveIsOnlyReplacedAfterAsking()
	{
		Save("0", "1", 0, -1, -1);
		// Host.Start rather than Play.Start, which would replace the save just written with an
		// empty folder.
		Host.Start(0);
		string shown = Host.Do("tap NewGame");
		Assert.Contains("Dialogue Box: Bring In Forward", shown);
		Assert.Contains("Save Game Exists\\nDelete current game progress?", shown);
		Assert.Contains("Dialogue Box: Dismiss Back", Host.Do("tap DialogueNo"));
		// show reports the panel's position; "out" means No left the options panel closed.
		Assert.Equal("out", Host.Do("show \"Options Panel\"").Trim().Split(" = ")[1]);

		Host.Do("tap NewGame");
		Assert.Contains("Options Panel: Bring In Forward", Host.Do("tap DialogueYes"));
		// Easy gives 25,000 renown, so that figure rather than the saved 12,345 shows which
		// campaign Continue and Quit use.
		Host.Do("tap optionButtons[0]");
		Host.Do("tap OptionsAccept");
		Host.Do("tap BackToMain");
		Host.Do("tap ContinueGame");
		Assert.Equal("Renown\n25,000", Host.Get<UIButton>("renownDisplay").Text);
		Host.Do("tap QuitApp");
		Assert.True(Engine.quit);
		// Restart reads the prefs back from the file, so 25,000 here proves Quit wrote the new
		// campaign.
		Play.Restart(0);
		Assert.Equal(25000, PreviewLabs.PlayerPrefs.GetInt("CurrentRenown"));
	}

	[Fact]
	public void ContinueAfterARestartLoadsTheSavedCampaign()
	{
		Play.Start(0);
		NewCampaign(1, 0);
		Host.Do("tap QuitApp");

		Play.Restart(0);
		GameDataManager.playerNavy = GameDataManager.ActiveShip = 0; // as a new process has them
		string shown = Host.Do("tap ContinueGame");
		Assert.Contains("Level Selection: Bring In Forward", shown);
		Assert.Equal(1, GameDataManager.playerNavy);
		Assert.Equal(7, GameDataManager.ActiveShip);
		// An IJN campaign resumes at level 46 with that level's button enabled.
		Assert.Equal(46, Gdm.currentLevel);
		Assert.True(Host.Get<UIButton>("levelButtons[46]").controlIsEnabled);
	}

	[Fact]
	public void ContinueWithoutAGoodSave()
	{
		Play.Start(0);
		// With no save at all, Continue falls back to the options panel for a new campaign.
		Assert.Contains("Options Panel: Bring In Forward", Host.Do("tap ContinueGame"));

		Save("0", "1", 0, -1, -1);
		// Only the version is overwritten in the same folder, so everything else in the save is
		// valid and the version alone causes the refusal.
		PreviewLabs.PlayerPrefs.SetFloat("GameVersion", 1.02f);
		PreviewLabs.PlayerPrefs.Flush();
		Host.Start(0);
		string shown = Host.Do("tap ContinueGame");
		Assert.Contains("Version 2.0+ requires a New Game.", shown);
		Assert.DoesNotContain("Level Selection", shown);
	}

	[Fact]
	public void MapShowsStarsLockedLevelsAndEnemyIcons()
	{
		Play.Start(0);
		int[] max = Gdm.LevelMaxScores;
		// Worked example with a maximum of 900 for level 2: 900 * 2 / 3 + 1 = 601, just over two
		// thirds, which gives 2 stars; level 1 at its maximum gives 3 and level 3 at half gives 1.
		// Level 4 has no score, shows frame 0 and stays playable, while level 5 shows frame 4 and
		// is disabled.
		Save("0," + max[1] + "," + (max[2] * 2 / 3 + 1) + "," + (max[3] / 2), "1", 0, -1, -1);
		Host.Start(0);
		Host.Do("tap ContinueGame");
		int[] stars = Enumerable.Range(1, 5).Select(i => Host.Get<PackedSprite>("StarsPerLevel[" + i + "]").CurAnimIndex).ToArray();
		Assert.Equal(new[] { 3, 2, 1, 0, 4 }, stars);
		Assert.True(Host.Get<UIButton>("levelButtons[4]").controlIsEnabled);
		Assert.False(Host.Get<UIButton>("levelButtons[5]").controlIsEnabled);
		Assert.Contains("is disabled", Host.Do("tap levelButtons[5]"));
		// A tap on a disabled level leaves currentLevel at the saved 1.
		Assert.Equal(1, Gdm.currentLevel);

		Host.Do("tap levelButtons[3]");
		LevelLoadManager llm = Host.Get<LevelLoadManager>("LevelLoadManager");
		PackedSprite[] icons = llm.shipsOnLevelIcons;
		Assert.Equal(3, Gdm.currentLevel);
		Assert.Equal(2, llm.enemyshipsOnLevel[3]);
		// Level 3 has two enemies, so the first two icons show their ships' frames and the third
		// is hidden.
		Assert.Equal(new[] { false, false, true }, icons.Select(i => i.IsHidden()));
		Assert.Equal(new[] { llm.enemy0OnLevel[3], llm.enemy1OnLevel[3] }, icons.Take(2).Select(i => i.CurAnimIndex));
	}

	[Fact]
	public void OptionsSetTheGameAndAreSavedAndRestored()
	{
		Play.Start(0);
		Host.Do("slide VolumeSlider 0.3");
		Assert.Equal(0.3f, GameDataManager.currentvolume);
		Assert.Equal(2, Host.Get<PackedSprite>("volumedisplay").CurAnimIndex);
		// The ocean sound plays at one tenth of the master volume: 0.3 gives 0.03.
		Assert.Equal(0.03f, Host.Get<AudioSource>("oceansound").volume, 4);
		Host.Do("slide MusicSlider 0");
		// Music at 0 stops playing, and raising the slider starts it again.
		Assert.False(Host.Get<AudioSource>("music").isPlaying);
		Host.Do("slide MusicSlider 0.6");
		Assert.True(Host.Get<AudioSource>("music").isPlaying);
		Host.Do("slide CameraSlider 0.8");
		Assert.Equal(0.8f, GameDataManager.camerasensitivity);
		Host.Do("tap CombatMusic");
		Assert.False(GameDataManager.combatmusic);
		Host.Do("toggle graphicsdetailbutton 2");
		// SaveOptions both applies camera sensitivity to ManualCameraZoom and writes the prefs.
		Host.Do("tap SaveOptions");
		Assert.Equal(0.8f, ManualCameraZoom.sensitivity);
		Assert.Equal(0.6f, PreviewLabs.PlayerPrefs.GetFloat("currentmusicvolume"));
		Assert.Equal(2, PreviewLabs.PlayerPrefs.GetInt("graphicsdetail"));
		Assert.False(PreviewLabs.PlayerPrefs.GetBool("combatmusic"));

		// UpdateOptions sets the toggles from the saved options once a campaign has been saved.
		NewCampaign(0, 0);
		Host.Do("tap QuitApp");
		Play.Restart(0);
		Host.Do("tap UpdateOptions");
		// Combat music saved as off shows as toggle state 1.
		Assert.Equal(1, Host.Get<UIStateToggleBtn>("combatmusicbutton").StateNum);
		Assert.Equal(2, Host.Get<UIStateToggleBtn>("graphicsdetailbutton").StateNum);
		Assert.False(GameDataManager.combatmusic);
	}

	[Fact]
	public void ScenesSwitchAndTheAppQuits()
	{
		Play.Start(0);
		Assert.Contains("OpenURL: https://play.google.com/", Host.Do("tap OpenAppStore"));
		// The scene only switches after a delay: loadedLevel is still 0 until 0.3 s have passed.
		Host.Do("tap BringInHelp");
		Assert.Equal(0, Application.loadedLevel);
		Host.Do("wait 0.3");
		Assert.Equal(1, Application.loadedLevel);
		Host.Do("tap ReturnToMain");
		Host.Do("wait 0.3");
		Assert.Equal(0, Application.loadedLevel);
		Assert.True(GameDataManager.startRender);
		// QuitApp outputs Quit and sets Engine.quit instead of ending the test process.
		Assert.Equal("Quit", Host.Do("tap QuitApp").Trim());
		Assert.True(Engine.quit);
	}

	[Fact]
	public void LoadLevelSpawnsBothFleetsWithTheLevelsWeatherAndHUD()
	{
		Random.seed = 4;
		// Owns ships 0 to 2 and commands ship 2 with escorts 1 and 0; the score on level 1 lets
		// level 2 be chosen.
		Save("0,999999", "1,1,1", 2, 1, 0);
		Host.Start(0);
		Host.Do("tap ContinueGame");
		LoadLevel(2);
		// The commanded ship fills slot 0 and the escorts slots 1 and 2, and the tags USN0 to USN2
		// follow those slots.
		Assert.Equal(new[] { 2, 1, 0 }, GameDataManager.playervesselsonlevel.Take(3).Select(v => v.shipID));
		Assert.Equal(new[] { "USN0", "USN1", "USN2" }, GameDataManager.playershipsonlevel.Take(3).Select(s => s.tag));
		LevelLoadManager llm = Host.Get<LevelLoadManager>("LevelLoadManager");
		Assert.Equal(llm.enemyshipsOnLevel[2], GameDataManager.enemyNumberofShips);
		Assert.Equal(llm.enemy0OnLevel[2], GameDataManager.enemyvesselsonlevel[0].shipID);
		Assert.Equal("IJN0", GameDataManager.enemyshipsonlevel[0].tag);

		int weather = Gdm.LevelWeather[2];
		// Indexed by the level's weather type; indexes 0 and 1 share Sunny1.
		string[] skies = { "Sunny1", "Sunny1", "Sunny2", "Sunny3", "Overcast1", "Overcast2", "Eerie", "Sunset", "Moonlight", "Starry" };
		Assert.Equal("Skybox_" + skies[weather] + "(Clone)", GameObject.FindWithTag("ActiveSkybox").name);
		int[] lands = Enumerable.Range(0, 9).Where(i => Host.Find("lands[" + i + "]").activeSelf).ToArray();
		Assert.NotEmpty(lands);
		// Weather above 3 allows only lands 5, 6 and 8, otherwise 0 to 4 and 7; e.g. weather 4,
		// Overcast1, takes the first set.
		Assert.All(lands, i => Assert.Contains(i, weather > 3 ? new[] { 5, 6, 8 } : new[] { 0, 1, 2, 3, 4, 7 }));
		// Wind x always lies between -0.06 and -0.01, and y within 0.05 either way.
		Assert.InRange(GameDataManager.windX, -0.06f, -0.01f);
		Assert.InRange(Mathf.Abs(GameDataManager.windY), 0f, 0.05f);
		Assert.True(Windmeter.windmeterenabled);

		// The action bar starts on the commanded ship's common shell for its gun size.
		Assert.Equal(GameDataManager.shipdata_gunsize[2] + "\" Common Shell", Host.Get<SpriteText>("ActionDisplayBar").Text);
		Assert.False(Host.Get<UIButton>("fireActionButton").IsHidden());
		Assert.Equal("in", Host.Do("show HUD").Trim().Split(" = ")[1]);
		Assert.True(Host.Get<UIButton>("tutorialpanel").IsHidden() || Host.Get<UIButton>("tutorialpanel").Text == "");
	}

	[Fact]
	public void TutorialPagesThroughAndRestarts()
	{
		Play.Start(0);
		// IJN with full navigation at level 46 opens a five-page tutorial on the rudder slider.
		NewCampaign(1, 1);
		LoadLevel(46);
		UIButton tutorial = Host.Get<UIButton>("tutorialpanel");
		Assert.Contains("Adjust rudder slider", tutorial.Text);
		Host.Do("tap DismissTutorial");
		Assert.StartsWith("TORPEDOES", tutorial.Text);
		Host.Do("tap TutorialRestart");
		// Restart returns to page 1 of 5; each dismiss then advances one page, and the one after
		// page 5 hides the panel.
		Assert.EndsWith("1/5", tutorial.Text);
		for (int page = 2; page <= 5; page++)
		{
			Host.Do("tap DismissTutorial");
			Assert.EndsWith(page + "/5", tutorial.Text);
		}
		Assert.Contains("tutorialpanel: hidden", Host.Do("tap DismissTutorial"));
	}

	[Fact]
	public void SmallComponentsRunInABattle()
	{
		Random.seed = 2;
		Play.Start(0);
		Host.Do("slide VolumeSlider 0.4");
		NewCampaign(1, 0);
		LoadLevel(46);
		GameObject ship = GameDataManager.playershipsonlevel[0];
		// The ship's sound takes the master volume set before the campaign began.
		Assert.Equal(0.4f, ship.GetComponent<AudioSource>().volume);

		Host.Do("slide ElevationSlider 0.6");
		Host.Do("tap DoAction");
		GameObject flash = Host.Find("muzzleflash(Clone)");
		PackedSprite sprite = flash.GetComponent<Gunfire>().sprite;
		Assert.True(sprite.animating);
		// The muzzle flash animates at width 0.2, faces the camera on the next frame, and is
		// inactive after 0.5 s.
		Assert.Equal(0.2f, sprite.width);
		Host.Do("frames 1");
		Assert.True(Vector3.Distance(Camera.main.transform.forward, -flash.transform.forward) < 0.001f);
		Host.Do("wait 0.5");
		Assert.False(flash.activeSelf);
		Host.Do("wait 2");
		Assert.NotEqual(new Vector3(0, 1000, 0), Host.Find("oceanplane").transform.position);

		Transform look = Host.Find("LookAtMouse").transform;
		// The mouse is placed low and to the right; after 3 s LookAtMouse must point within 10
		// degrees of where the mouse ray meets the horizontal plane through it.
		Input.mousePosition = new Vector3(Screen.width * 0.9f, Screen.height * 0.2f, 0);
		Host.Do("wait 3");
		Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
		float hit;
		new Plane(Vector3.up, look.position).Raycast(ray, out hit);
		Assert.True(Vector3.Angle(look.forward, ray.GetPoint(hit) - look.position) < 10);

		Transform sweep = Host.Find("radarsweep").transform;
		float angle = sweep.eulerAngles.z;
		Host.Do("wait 1");
		// The sweep turns 90 degrees per second, wrapping at 360.
		Assert.Equal((angle + 90) % 360, sweep.eulerAngles.z, 1);

		// A ship heeled over (as a sinking one is) keeps its wake flat on the water.
		ship.transform.rotation = Quaternion.Euler(0, 30, 15);
		Host.Do("frames 1");
		Vector3 wake = ship.GetComponent<Vessel>().wakesprite.transform.eulerAngles;
		// Only the yaw of 30 is kept; the heel of 15 is dropped.
		Assert.Equal(new[] { 0f, 30f, 0f }, new[] { wake.x, wake.y, wake.z }.Select(a => (float)System.Math.Round(a, 2)));

		// A torpedo takes the camera out, the enemy's turn brings it back: the ocean tile keeps within its reach.
		foreach (string c in new[] { "tap CompleteAction", "wait 15", "tap CompleteAction", "tap NextAction", "tap DoAction", "wait 15", "tap CompleteAction", "wait 15" })
			Host.Do(c);
		Vector3 tile = Host.Find("oceanplane").transform.position - Camera.main.transform.position;
		// 36 is measured in the horizontal plane only, ignoring height.
		Assert.True(new Vector2(tile.x, tile.z).magnitude < 36, "the ocean tile is " + tile + " from the camera");
	}
}
