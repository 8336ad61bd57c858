/*
 * Tests scene 1, started with Play.Start(1): the option sliders and toggles with their icons,
 * saving and reading them back after Play.Restart, restoring defaults, the achievement screen
 * built from a prepared save, and the link buttons. Saved values are read back from the save file,
 * not from statics left by the first start.
 */
using UnityEngine;
using Xunit;

// The help, options and achievements scene.
public class HelpSceneTests
{
	[Fact]
	public void OptionsAreSavedAndShownAfterARestart()
	{
		Play.Start(1);
		Host.Do("slide VolumeSlider 0.3");
		Assert.Equal(2, Host.Get<PackedSprite>("volumedisplay").CurAnimIndex);
		Host.Do("slide MusicSlider 0");
		// Music at 0 shows frame 3 and stops the music.
		Assert.Equal(3, Host.Get<PackedSprite>("musicdisplay").CurAnimIndex);
		Assert.False(Host.Get<AudioSource>("music").isPlaying);
		Host.Do("slide CameraSlider 0.8");
		Host.Do("toggle combatMusic 1");
		Host.Do("tap SaveOptions");

		Play.Restart(1);
		Assert.Equal(0.3f, Host.Get<UISlider>("VolumeSlider").Value);
		Assert.Equal(0f, Host.Get<UISlider>("MusicSlider").Value);
		Assert.Equal(0.8f, Host.Get<UISlider>("CameraSlider").Value);
		Assert.Equal(1, Host.Get<UIStateToggleBtn>("combatMusic").StateNum);
		// Saving also writes windState as 1.
		Assert.Equal(1, PreviewLabs.PlayerPrefs.GetInt("windState"));
	}

	[Fact]
	public void VolumeIconFollowsTheThresholds()
	{
		Play.Start(1);
		// Each boundary value keeps the lower frame: 0.75 gives 0, 0.5 gives 1 and 0.25 gives 2,
		// while 0.24, just under the last boundary, gives 3.
		foreach (var step in new[] { (0.75f, 0), (0.5f, 1), (0.25f, 2), (0.24f, 3) })
		{
			// The invariant culture writes a dot as the decimal point whatever the machine's
			// locale.
			Host.Do("slide VolumeSlider " + step.Item1.ToString(System.Globalization.CultureInfo.InvariantCulture));
			Assert.Equal(step.Item2, Host.Get<PackedSprite>("volumedisplay").CurAnimIndex);
		}
	}

	[Fact]
	public void RestoreDefaultResetsTheControls()
	{
		Play.Start(1);
		Host.Do("slide VolumeSlider 0.1");
		Host.Do("slide MusicSlider 0");
		Host.Do("toggle combatMusic 1");
		// Defaults are volume 1, music 0.75, camera 0.5 and combat music on (state 0), with music
		// playing again.
		Host.Do("tap RestoreDefault");
		Assert.Equal(1f, Host.Get<UISlider>("VolumeSlider").Value);
		Assert.Equal(0.75f, Host.Get<UISlider>("MusicSlider").Value);
		Assert.Equal(0.5f, Host.Get<UISlider>("CameraSlider").Value);
		Assert.Equal(0, Host.Get<UIStateToggleBtn>("combatMusic").StateNum);
		Assert.True(GameDataManager.combatmusic);
		Assert.True(Host.Get<AudioSource>("music").isPlaying);
	}

	[Fact]
	public void AchievementsShowTheScoreForTheSavedDifficulty()
	{
		Play.NewSave();
		PreviewLabs.PlayerPrefs.SetFloat("GameVersion", 2);
		// The first saved option is 1, easy, so the screen must read the Achievementseasy list and
		// not the all-earned normal list.
		PreviewLabs.PlayerPrefs.SetString("Options", "1,0,0");
		int[] easy = new int[47];
		easy[1] = 1;
		// Replacing every 0 in "0,0,..." gives all 47 achievements earned on normal; on easy only
		// achievement 1 is earned.
		PreviewLabs.PlayerPrefs.SetString("Achievements", string.Join(",", new int[47]).Replace('0', '1'));
		PreviewLabs.PlayerPrefs.SetString("Achievementseasy", string.Join(",", easy));
		PreviewLabs.PlayerPrefs.SetString("Achievementsarcade", string.Join(",", new int[47]));
		PreviewLabs.PlayerPrefs.Flush();
		Host.Start(1);
		string shown = Host.Do("tap AchieveInit");
		HelpFunctions help = Host.Get<HelpFunctions>("HelpFunctions");
		int total = 0;
		foreach (int v in help.achievementvalues) total += v;
		// The score is achievement 1's value over the sum of all values, formatted with thousands
		// separators.
		Assert.Contains("achievementScore: \"\" -> \"" + help.achievementvalues[1] + " / " + total.ToString("#,0") + "\"", shown);
		Assert.Contains("Difficulty: EASY", shown);
		// Earned achievements show frame 1 and unearned ones frame 0.
		Assert.Equal(1, Host.Get<PackedSprite>("achievementButtons[1]").CurAnimIndex);
		Assert.Equal(0, Host.Get<PackedSprite>("achievementButtons[0]").CurAnimIndex);

		Host.Do("tap achievementinfoButtons[0]");
		Assert.StartsWith("Sink 10,000t", Host.Get<SpriteText>("infoDisplay").Text);
		Host.Do("tap ReturnToMain");
		Host.Do("wait 0.3");
		Assert.Equal(0, Application.loadedLevel);
	}

	[Fact]
	public void FacebookAndStoreLinksOpenTheirAddresses()
	{
		Play.Start(1);
		Assert.Contains("OpenURL: https://", Host.Do("tap OpenFacebook"));
		Assert.Contains("OpenURL: https://", Host.Do("tap OpenAppStore"));
	}
}
