/*
 * Runs the options and achievements menu. On start it restores saved sound, camera and graphics
 * settings into the controls, starts music, gives each achievement info button a numeric key, and
 * loads the options and per-difficulty achievement flags from comma-separated preference strings.
 * SaveOptions writes the controls back and RestoreDefault resets them. AchieveInit reads the
 * static CurrentGameOptions[0] to pick which flag array marks buttons done and sums their scores,
 * while InfoDelegate shows text for the tapped button's key. Pack and Unpack turn int arrays into
 * delimited strings and back.
 */
using UnityEngine;
using System.Collections;
using System.Text.RegularExpressions;
using System;

public class HelpFunctions : MonoBehaviour
{
	public Camera GUICameraObject;
	public UIPanel helpoptions;
	public UIPanel fullVersionMain;
	public UIButton[] achievementinfoButtons;
	public PackedSprite[] achievementButtons;
	public SpriteText infoDisplay;
	public SpriteText achievementScore;
	public SpriteText achievementDifficulty;
	public UIScrollList achievelist;
	public UISlider VolumeSlider;
	public UISlider MusicSlider;
	public UISlider CameraSlider;
	public UIStateToggleBtn combatMusic;
	public UIStateToggleBtn graphicsQuality;
	public AudioSource music;
	public PackedSprite volumedisplay;
	public PackedSprite musicdisplay;
	/// <summary>
	/// One flag per achievement for difficulty 0, where a nonzero entry counts as completed; the
	/// easy (1) and arcade (2) arrays follow the same rule, and Start may replace all three with
	/// arrays sized by the saved string.
	/// </summary>
	public int[] achievementscompleted = new int[47];
	public int[] achievementscompletedeasy = new int[47];
	public int[] achievementscompletedarcade = new int[47];
	/// <summary>
	/// Static, so the loaded options are shared by every instance and outlive this object; element
	/// 0 selects the difficulty used by AchieveInit.
	/// </summary>
	public static int[] CurrentGameOptions = new int[3];
	/// <summary>
	/// Score per achievement, indexed in the same order as achievementButtons and the completion
	/// arrays.
	/// </summary>
	public int[] achievementvalues = new int[30];
	
	// Use this for initialization
	void Start()
	{
		// SaveOptions writes windState as 1, so saved slider and toggle values are applied only
		// after options have been saved at least once.
		if(PreviewLabs.PlayerPrefs.GetInt("windState") == 1)
		{
	        VolumeSlider.Value = PreviewLabs.PlayerPrefs.GetFloat("currentvolume");
			MusicSlider.Value = PreviewLabs.PlayerPrefs.GetFloat("currentmusicvolume");
	        CameraSlider.Value = PreviewLabs.PlayerPrefs.GetFloat("camerasensitivity");
			// A negative stored value leaves the graphics toggle as it is.
			if(PreviewLabs.PlayerPrefs.GetInt("graphicsdetail") >= 0)
	        graphicsQuality.SetToggleState(PreviewLabs.PlayerPrefs.GetInt("graphicsdetail"));
			// Toggle state 1 means combat music off, matching SaveOptions, which stores false for
			// any state other than 0.
			if(!PreviewLabs.PlayerPrefs.GetBool("combatmusic"))
				combatMusic.SetToggleState(1);
							
		}	 
		
		// Uses the slider value whether restored above or left at its scene default, and starts
		// playback only when it is above zero.
		music.volume = MusicSlider.Value;
		if(MusicSlider.Value > 0)
		music.Play();
		helpoptions.StartTransition("Bring In Forward");
				
		// Each info button carries 2000 plus its index, so the third button holds 2002;
		// InfoDelegate maps these keys to text.
		int k = 2000;
		foreach (UIButton butt in achievementinfoButtons)
		{
		    butt.Data = k;
		    butt.SetValueChangedDelegate(InfoDelegate);
			k++;
		}
		
		// Only saves marked version 2 or higher hold the packed strings; older saves keep the
		// field initializers.
		if(PreviewLabs.PlayerPrefs.GetFloat("GameVersion") >= 2)
		{		
		CurrentGameOptions = Unpack(PreviewLabs.PlayerPrefs.GetString("Options"), ",");
			
		achievementscompleted = Unpack(PreviewLabs.PlayerPrefs.GetString("Achievements"), ",");
			
		achievementscompletedeasy = Unpack(PreviewLabs.PlayerPrefs.GetString("Achievementseasy"), ",");
			
		achievementscompletedarcade = Unpack(PreviewLabs.PlayerPrefs.GetString("Achievementsarcade"), ",");
		
		}
		
		// These four screen heights set the GUI camera's orthographic size to 112; any other
		// height keeps the scene value.
		if(Screen.height == 1024 || Screen.height == 2048 || Screen.height == 768 || Screen.height == 1536)
		GUICameraObject.orthographicSize = 112;
	}
	
	/// <summary>
	/// Writes every control to preferences, sets windState so Start restores them next time, then
	/// flushes to storage.
	/// </summary>
	void SaveOptions()
	{
		
        PreviewLabs.PlayerPrefs.SetFloat("currentvolume", VolumeSlider.Value);
		PreviewLabs.PlayerPrefs.SetFloat("currentmusicvolume", MusicSlider.Value);
		PreviewLabs.PlayerPrefs.SetFloat("camerasensitivity", CameraSlider.Value);
		PreviewLabs.PlayerPrefs.SetInt("graphicsdetail", graphicsQuality.StateNum);
		PreviewLabs.PlayerPrefs.SetInt("windState", 1);
		// Stored inverted from the toggle: state 0 saves true, any other state saves false.
		bool playcombatmusic = true;
		if(combatMusic.StateNum != 0)
			playcombatmusic = false;
		PreviewLabs.PlayerPrefs.SetBool("combatmusic", playcombatmusic);
        PreviewLabs.PlayerPrefs.Flush();
	}

	void DismissMain()
	{
		
		helpoptions.StartTransition("Dismiss Back");
	}
	
	void ReturnToMain()
	{
		DismissMain();
		StartCoroutine(LoadMain());
	}
	
	/// <summary>
	/// The 0.2 second wait lets the dismiss transition play before scene 0 replaces the current
	/// one.
	/// </summary>
	IEnumerator LoadMain()
	{
		yield return new WaitForSeconds(0.2f);	
		Application.LoadLevel(0);		
	}
	
	/// <summary>
	/// Picks one of four display frames by slider value: above 0.74 plays 0, above 0.49 plays 1,
	/// above 0.24 plays 2, otherwise 3; for example 0.6 plays frame 1 and exactly 0.74 also plays
	/// 1.
	/// </summary>
	void VolumeUpdate()
	{
		float volume = VolumeSlider.Value;
		if (volume > 0.74)
		{
			volumedisplay.StopAnim();
			volumedisplay.PlayAnim(0);
		}
		else if (volume > 0.49)
		{
			volumedisplay.StopAnim();
			volumedisplay.PlayAnim(1);	
		}
		else if (volume > 0.24)
		{
			volumedisplay.StopAnim();
			volumedisplay.PlayAnim(2);										
		}
		else
		{
			volumedisplay.StopAnim();
			volumedisplay.PlayAnim(3);							
		}
	}
	
	/// <summary>
	/// Same four-step display as VolumeUpdate, then applies the value to the music source.
	/// </summary>
	void MusicUpdate()
	{
		float volume = MusicSlider.Value;
		if (volume > 0.74)
		{
			musicdisplay.StopAnim();
			musicdisplay.PlayAnim(0);
		}
		else if (volume > 0.49)
		{
			musicdisplay.StopAnim();
			musicdisplay.PlayAnim(1);	
		}
		else if (volume > 0.24)
		{
			musicdisplay.StopAnim();
			musicdisplay.PlayAnim(2);										
		}
		else
		{
			musicdisplay.StopAnim();
			musicdisplay.PlayAnim(3);							
		}
		
		music.volume = MusicSlider.Value;
		// Starts playback when raised from silence and stops it when dragged to exactly zero.
		if(!music.isPlaying && music.volume > 0)
			music.Play();	
		else if(music.isPlaying && music.volume == 0)
			music.Stop();
	}
	
	/// <summary>
	/// Hides the main panel, then walks achievementButtons in order, using the loop index into the
	/// completion array chosen by CurrentGameOptions[0] and into achievementvalues.
	/// </summary>
	void AchieveInit()
	{
		DismissMain();
		int i = 0;
		int total = 0;
		int totalpossible = 0;
		
		foreach (PackedSprite spr in achievementButtons)
		{
			spr.StopAnim();
			// A difficulty other than 0, 1 or 2 plays no frame and adds nothing to total, though
			// totalpossible still grows.
			if(CurrentGameOptions[0] == 0)
			{
				if(achievementscompleted[i] != 0)
				{
					spr.PlayAnim(1);
					total += achievementvalues[i];
				}
				else
					spr.PlayAnim(0);
			}
			else if(CurrentGameOptions[0] == 1)
			{
				if(achievementscompletedeasy[i] != 0)
				{
					spr.PlayAnim(1);
					total += achievementvalues[i];
				}
				else
					spr.PlayAnim(0);
			}
			else if(CurrentGameOptions[0] == 2)
			{
				if(achievementscompletedarcade[i] != 0)
				{
					spr.PlayAnim(1);
					total += achievementvalues[i];
				}
				else
					spr.PlayAnim(0);
			}
			
			// The maximum counts each button's value whether completed or not.
			totalpossible += achievementvalues[i];
			i++;
		}
		
		// The format adds group separators, so 12500 of 40000 shows as 12,500 / 40,000 in a
		// culture that groups with commas.
		achievementScore.Text = String.Format("{0:#,0}", total) + " / " + String.Format("{0:#,0}", totalpossible);
		// Returns the list to the top each time it is opened.
		achievelist.ScrollPosition = 0;
		
		switch(CurrentGameOptions[0])
		{
			case 0:
			achievementDifficulty.Text = "Difficulty: NORMAL";
			break;
			case 1:
			achievementDifficulty.Text = "Difficulty: EASY";
			break;
			case 2:
			achievementDifficulty.Text = "Difficulty: ARCADE";
			break;
		}
		
	}
	
	/// <summary>
	/// Reads the key Start stored on the button and writes the matching title and description to
	/// infoDisplay; a key with no case leaves the previous text showing.
	/// </summary>
	void InfoDelegate(IUIObject control)
	{
		UIButton butt = (UIButton)control;
		int k = (int)butt.Data;
		
		switch (k)
		{
			case 2000:
			infoDisplay.Text = "Sink 10,000t\n\n"
			+"Sink or damage 10,000t of enemy\n"
			+"shipping in a single game.";
			break;
			case 2001:
			infoDisplay.Text = "Combustible, Vulnerable, Expendable\n\n"
			+"Lose a CVE Escort Carrier to enemy action.";
			break;
			case 2002:
			infoDisplay.Text = "Eternal Patrol\n\n"
			+"Lose a submarine to enemy action.";
			break;
			case 2003:
			infoDisplay.Text = "Sink 50,000t\n\n"
			+"Sink or damage 50,000t of enemy\n"
			+"shipping in a single game.";
			break;
			case 2004:
			infoDisplay.Text = "Plunging Fire\n\n"
			+"Strike an enemy vessel's armored deck with\n"
			+"a shell at an incoming angle greater than\n"
			+"50 degrees.";
			break;
			case 2005:
			infoDisplay.Text = "Magazine Explosion\n\n"
			+"Detonate the magazine of an enemy\n"
			+"battleship.";
			break;
			case 2006:
			infoDisplay.Text = "Sink 100,000t\n\n"
			+"Sink or damage 100,000t of enemy\n"
			+"shipping in a single game.";
			break;
			case 2007:
			infoDisplay.Text = "Manhattan Project\n\n"
			+"Purchase the Atomic Bomb.";
			break;
			case 2008:
			infoDisplay.Text = "V-P Day\n\n"
			+"Victory in the Pacific Day.\n"
			+"Win the war with any victory in zone 45.";
			break;
			case 2009:
			infoDisplay.Text = "Military-Industrial Complex\n\n"
			+"Purchase every upgrade and every ship.";
			break;
			case 2010:
			infoDisplay.Text = "Sink 500,000t\n\n"
			+"Sink or damage 500,000t of enemy\n"
			+"shipping in a single game.";
			break;
			case 2011:
			infoDisplay.Text = "Final Yamato\n\n"
			+"Sink the Yamato in zone 45.\n"
			+"[without using atomic bomb]";
			break;
			case 2012:
			infoDisplay.Text = "Sink 1,000,000t\n\n"
			+"Sink or damage 1,000,000t of enemy\n"
			+"shipping in a single game.";
			break;
			case 2013:
			infoDisplay.Text = "Unrestricted Submarine Warfare\n\n"
			+"Win the war without purchasing additional\n"
			+"ships or the atomic bomb.";
			break;
			case 2014:
			infoDisplay.Text = "Sink 1,500,000t\n\n"
			+"Sink or damage 1,500,000t of enemy\n"
			+"shipping in a single game.";
			break;
			case 2015:
			infoDisplay.Text = "\"...the American people in their righteous\n"
			+"might will win through to absolute victory.\"\n"
			+"- Franklin Delano Roosevelt.\n\n"
			+"Win major strategic victories (###)\n"
			+"in every zone.";
			break;
			case 2016:
			infoDisplay.Text = "Rebuild the Fleet\n\n"
			+"Acquire every available vessel.";
			break;
			case 2017:
			infoDisplay.Text = "Battle of the Coral Sea\n"
			+"4-8 May 1942\n\n"
			+"Win ### in zone 27.";
			break;
			case 2018:
			infoDisplay.Text = "Operation Ten Go\n"
			+"7 April 1945\n\n"
			+"Win ### in zone 43.";
			break;
			case 2019:
			infoDisplay.Text = "Battle of Midway\n"
			+"4-7 June 1942\n\n"
			+"Win ### in zones 24 and 41.";
			break;
			case 2020:
			infoDisplay.Text = "Battle of the Phillipine Sea\n"
			+"19-20 June 1944\n\n"
			+"Win ### in zones 11 and 31.";
			break;
			case 2021:
			infoDisplay.Text = "Battle of Leyte Gulf: Palawan Passage\n"
			+"23 October 1944\n\n"
			+"Win ### in zone 18.";
			break;
			case 2022:
			infoDisplay.Text = "Battle of Leyte Gulf: Sibuyan Sea\n"
			+"24 October 1944\n\n"
			+"Win ### in zone 33.";
			break;
			case 2023:
			infoDisplay.Text = "Battle of Leyte Gulf: Suriago Strait\n"
			+"25 October 1944\n\n"
			+"Win ### in zones 23 and 29.";
			break;
			case 2024:
			infoDisplay.Text = "Battle of Leyte Gulf: Cape Engano\n"
			+"25-26 October 1944\n\n"
			+"Win ### in zone 28.";
			break;
			case 2025:
			infoDisplay.Text = "Shinano\n"
			+"29 November 1944\n\n"
			+"Win ### in zone 19.";
			break;
			case 2026:
			infoDisplay.Text = "Operation Crossroads\n"
			+"July 1946\n\n"
			+"Win ### in any zone 41+ while using\n"
			+"the atomic bomb.";
			break;
			case 2027:
			infoDisplay.Text = "Iwo Jima\n"
			+"19 February - 26 March 1945\n\n"
			+"Win ### in zones 36 and 37.";
			break;
			case 2028:
			infoDisplay.Text = "Guadalcanal\n"
			+"7 August 1942 - 9 February 1943\n\n"
			+"Win ### in zones 3, 17, 23 and 30.";
			break;
			case 2029:
			infoDisplay.Text = "Tin Can\n\n"
			+"Lose a Destroyer to enemy action.";
			break;
			case 2030:
			infoDisplay.Text = "Imperial Absolute Victory\n\n"
			+"Win major strategic victories (###)\n"
			+"in every zone.";
			break;
			case 2031:
			infoDisplay.Text = "Combined Fleet\n\n"
			+"Purchase every upgrade and every ship.";
			break;
			case 2032:
			infoDisplay.Text = "Divine Wind\n\n"
			+"Equip an Aircraft Carrier with Kamikaze\n"
			+"aircraft.";
			break;
			case 2034:
			infoDisplay.Text = "Surface Warfare\n\n"
			+"Win the war without using the\n"
			+"Escort Carrier and Aircraft Carrier.";
			break;
			case 2035:
			infoDisplay.Text = "Unit Citation\n\n"
			+"Simultaneously achieve 5 star rankings\n"
			+"for all allied ships.";
			break;
			case 2036:
			infoDisplay.Text = "5 Stars\n\n"
			+"Simultaneously achieve 5 star rankings\n"
			+"for all imperial ships.";
			break;
			case 2037:
			infoDisplay.Text = "Big Guns\n\n"
			+"Purchase the Yamato Class Battleship.";
			break;
			case 2038:
			infoDisplay.Text = "Battle of the Coral Sea\n"
			+"4-8 May 1942\n\n"
			+"Win ### in zone 30.";
			break;
			case 2039:
			infoDisplay.Text = "Leyte Gulf: Battle off Samar\n"
			+"25 October 1944\n\n"
			+"Win ### in zones 3 and 11.";
			break;
			case 2040:
			infoDisplay.Text = "Battle of Midway\n"
			+"4-7 June 1942\n\n"
			+"Win ### in zone 19.";
			break;
			case 2041:
			infoDisplay.Text = "Battle of Sunda Strait\n"
			+"28 February-1 March 1942\n\n"
			+"Win ### in zone 21.";
			break;
			case 2042:
			infoDisplay.Text = "Battle of the Santa Cruz Islands\n"
			+"25-27 October 1942\n\n"
			+"Win ### in zone 26.";
			break;
			case 2043:
			infoDisplay.Text = "Battle of Leyte Gulf: Sibuyan Sea\n"
			+"24 October 1944\n\n"
			+"Win ### in zone 28.";
			break;
			case 2046:
			infoDisplay.Text = "Guadalcanal\n"
			+"7 August 1942 - 9 February 1943\n\n"
			+"Win ### in zones 6, and 16.";
			break;
		}
		
	}
	
	/// <summary>
	/// Joins the values with the delimiter between them and none at the end, so {1, 0, 2} with ","
	/// gives "1,0,2"; an empty array gives an empty string.
	/// </summary>
	public string Pack(int[] arraytopack, string delimiter) 
	{
		string packed = string.Empty;
		
		for (int i = 0; i < arraytopack.Length; i++) 
		{
			if (i < (arraytopack.Length-1))
			{
				packed += arraytopack[i] + delimiter;
			}
			else 
			{
				packed += arraytopack[i];
			}
		}
		
		return packed;
	}
	
	/// <summary>
	/// Regex.Split reads the delimiter as a regular expression pattern, and Convert.ToInt32 throws
	/// FormatException for any piece that is not an integer. The result has one entry per piece, so
	/// "1,0,2" gives {1, 0, 2}, reversing Pack.
	/// </summary>
	public static int[] Unpack(string str, string delimiter) 
	{
        string[] unpacked = Regex.Split(str, delimiter);
		int[] values = new int[unpacked.Length];
		
		
		for (int i = 0; i < unpacked.Length; i++) {				
		values[i] = System.Convert.ToInt32(unpacked[i]); 
		}
        return values;
	}	
	
	void OpenFacebook()
	{
		Application.OpenURL("https://social.example/pages/Pacific-Fleet");
	}
	
	/// <summary>
	/// Opens the game's store page through the platform's URL handler.
	/// </summary>
	void OpenAppStore()
	{
		Application.OpenURL("https://play.google.com/store/apps/details?id=com.torreren.pacificfleet&hl=en");
	}
	
	/// <summary>
	/// Resets the shared GameDataManager values to defaults, mirrors them into the sliders and sets
	/// the combat music toggle to state 0, which SaveOptions treats as on.
	/// </summary>
	void RestoreDefault()
	{
        GameDataManager.currentvolume = 1f;
		GameDataManager.currentmusicvolume = 0.75f;
        GameDataManager.camerasensitivity = 0.5f;
        GameDataManager.combatmusic = true;
		
        VolumeSlider.Value = GameDataManager.currentvolume;
		MusicSlider.Value = GameDataManager.currentmusicvolume;
        CameraSlider.Value = GameDataManager.camerasensitivity;
		combatMusic.SetToggleState(0);
		// Playback restarts here even if a zero music slider had stopped it.
		music.Play();
		music.volume = GameDataManager.currentmusicvolume;
		
		PreviewLabs.PlayerPrefs.Flush();
	}
	
	void DismissFullMain()
	{
		
		fullVersionMain.StartTransition("Dismiss Back");
	}
}
