// The host that plays Unity's part: scene 0 (main menu, campaign map, fleet manager and battles) as its scene file would hold it.
using System.Collections.Generic;
using UnityEngine;

public static partial class Scenes
{
	static void MainScene()
	{
		// LevelLoadManager's component comes before UIFunctions' so that its Start runs first.
		GameDataManager gdm = Script<GameDataManager>("GameDataManager");
		LevelLoadManager llm = Script<LevelLoadManager>("LevelLoadManager");
		UIFunctions ui = Script<UIFunctions>("UIFunctions");
		ui.tag = "UIFunctionsObject";

		GameObject main = Obj("MainCamera");
		main.tag = "MainCamera";
		main.AddComponent<Camera>().depth = 0;
		main.AddComponent<AudioListener>();
		main.AddComponent<ManualCameraZoom>();
		Obj("HUDCamera").AddComponent<Camera>().depth = 1;
		Obj("HUDCamera").SetActive(false);
		Obj("GUICamera").AddComponent<Camera>().depth = 2;

		Obj("windmeterobject").AddComponent<Renderer>();
		Obj("oceanplane").transform.position = new Vector3(0, 1000, 0);
		Obj("oceanhigh", Obj("oceanplane").transform);
		Obj("oceansmall", Obj("oceanplane").transform);
		Obj("directionfinder", Obj("oceanplane").transform).transform.localPosition = Vector3.zero;

		// The land pieces and the places they may go: z = +-740 on the far edges, x = +-740 at the sides.
		Transform landscape = Obj("landscape").transform;
		landscape.position = new Vector3(0, 1000, 0);
		for (int i = 0; i < 12; i++)
		{
			int along = (i % 3 - 1) * 400, edge = i % 6 < 3 ? 740 : -740;
			Obj("landpos[" + i + "]", landscape).transform.localPosition = i < 6 ? new Vector3(along, 0, edge) : new Vector3(edge, 0, along);
		}
		for (int i = 0; i < 9; i++)
		{
			GameObject land = Obj("lands[" + i + "]", landscape);
			land.transform.localScale = new Vector3(80, 4, 80);
			land.AddComponent<BoxCollider>().isTrigger = true;
			land.AddComponent<LandCollision>();
			land.SetActive(false);
		}

		UIPanelManager panels = Obj("panelManager").AddComponent<UIPanelManager>();
		foreach (string name in new[] { "Dialogue Box", "Options Panel", "Level Selection", "Dialogue Error Box", "Fleet Manager" })
			Obj(name, panels.transform).AddComponent<UIPanel>();
		// The dialogue box's yes (on to the options of a new campaign) and no.
		UIBtnChangePanel yes = Obj("DialogueYes", Obj("Dialogue Box").transform).AddComponent<UIBtnChangePanel>();
		yes.panelManager = panels;
		yes.panel = "Options Panel";
		UIBtnChangePanel no = Obj("DialogueNo", Obj("Dialogue Box").transform).AddComponent<UIBtnChangePanel>();
		no.panelManager = panels;
		no.changeType = UIBtnChangePanel.ChangeType.Dismiss;
		Obj("ObjectPoolManager").AddComponent<ObjectPoolManager>();
		// The battle HUD: its panels and buttons under HUDholder (which EndLevel hides) on the HUD camera (off outside a
		// battle), the range readout on the radar button, each panel's buttons on their panel (an array's controls all
		// of them), the quit dialogue's and end screen's on theirs, the roster's camera buttons on the roster.
		foreach (KeyValuePair<string, string> kv in Table("HUDholder=HUDCamera HUD=HUDholder CompleteActionButton=HUDholder EnemyActionDisplay=HUDholder "
			+ "BombRelease=HUDholder rosterbutton=HUDholder followIJNButton=HUDholder radarbutton=HUDholder cancelprojectilebutton=HUDholder "
			+ "QuitLevel=HUDholder firecontrol=radarbutton completeActionText=CompleteActionButton bombbutton=BombRelease fireActionButton=HUD "
			+ "moveActionButton=HUD launchActionButton=HUD doneActionButton=HUD nextprevaction=HUD ElevationSlider=HUD "
			+ "HeadingSlider=HUD ElevationSliderAircraft=HUD HeadingSliderAircraft=HUD RudderSlider=HUD telegraph=HUD finetunesliders=HUD "
			+ "shotHistoryButton=HUD FineElevationUp=HUD FineElevationDown=HUD FineHeadingUp=HUD FineHeadingDown=HUD DismissInfo=shipPanel "
			+ "optionButtons=Options_Panel OptionsAccept=Options_Panel levelButtons=Level_Selection LoadLevel=Level_Selection "
			+ "BringInFleetManager=Level_Selection BackToMainRender=Level_Selection buyToggles=Fleet_Manager fleetinfoButtons=Fleet_Manager "
			+ "forwardship=Fleet_Manager backship=Fleet_Manager LeaveShipyard=Fleet_Manager DismissShipyardError=Dialogue_Error_Box "
			+ "buyButton=Dialogue_Error_Box QuitLevelYes=dialogueBox QuitLevelNo=dialogueBox ScuttleShip=dialogueBox "
			+ "CleanupLevel=endLevelScreen uiinfoButtons[2]=enemyroster uiinfoButtons[3]=enemyroster uiinfoButtons[4]=enemyroster "
			+ "uiinfoButtons[5]=enemyroster uiinfoButtons[6]=enemyroster uiinfoButtons[7]=enemyroster uiinfoButtons[8]=Fleet_Manager "
			+ "uiinfoButtons[9]=Fleet_Manager", s => s.Replace('_', ' ')))
			Under(kv.Key, kv.Value);

		Prefabs.Build(gdm, llm, ui);
		Wire(llm);
		Wire(ui);
		Obj("radarsweep", ui.radarObject).AddComponent<Radar>().speed = 90;
		Obj("LookAtMouse", main.transform).transform.localPosition = new Vector3(0, 0, 5);
		Obj("LookAtMouse").AddComponent<LookAtMouse>().plane = Vector3.up;
		Buttons(llm, "LoadLevel");
		Buttons(ui, "NewGame OptionsAccept SetOptionText SetOptionNav SetOptionFleet SetOptionShells ContinueGame BringInFleetManager LeaveShipyard "
			+ "DismissShipyardError BackToMain BackToMainRender BringInHelp BringInFull Skirmish DismissHelp QuitApp OpenAppStore "
			+ "VolumeUpdate MusicUpdate CameraSensUpdate CombatMusic SaveOptions UpdateOptions NextAction PrevAction DoAction DropBomb "
			+ "CancelProjectile CompleteAction EnemyRoster FollowIJN Freelook FreelookOn FireControl FireControlHistory FineElevationUp "
			+ "FineElevationDown FineHeadingUp FineHeadingDown SetRotationOrigin SolutionUpdate QuitLevel QuitLevelYes QuitLevelNo "
			+ "ScuttleShip TutorialRestart DismissTutorial CleanupLevel ManualGetShipStats DismissInfo SwapNavies");
		Inspector();
		// The web version's ad on the zone-5/50 message opens the store, as the main menu's OpenAppStore does.
		UIButton store = ui.buyButton.AddComponent<UIButton>();
		store.scriptWithMethodToInvoke = ui;
		store.methodToInvoke = "OpenAppStore";
		foreach (UIStateToggleBtn buy in ui.buyToggles)
			buy.states = new[] { "Buy", "Buy", "Buy", "Owned", "Owned" };

		// Off-screen places the code itself moves these to and from.
		ui.dialogueBox.position = ui.endLevelScreen.position = new Vector3(-480, -250, 0);
		ui.enemyroster.transform.localPosition = new Vector3(-69.07391f, 42.35901f, -500);
	}
}
