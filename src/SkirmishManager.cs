using UnityEngine;
using System.Collections;

// Scene 2: sets up a battle at level slot 0 and starts it. What the scene's controls leave open (the weather,
// the navies and the ships of each side) is picked at random, as Background3DRender picks its ship and sky.
public class SkirmishManager : MonoBehaviour
{
	public static int weather;
	public GameDataManager gamedatamanager;
	public LevelLoadManager levelloadmanager;
	public UIStateToggleBtn twoPlayer;

	// The start button (UIFunctions.Start has cleared the skirmish flag by then).
	void StartSkirmish()
	{
		GameDataManager.skirmish = true;
		GameDataManager.aiDisabled = twoPlayer.StateNum == 1;
		weather = Random.Range(0, 10);
		// ids 0-6 are the US ships, 7-13 the Japanese; the player's fleet is one navy, the enemy the other
		GameDataManager.playerNavy = Random.Range(0, 2);
		int[] ships = new int[6];
		for (int i = 0; i < 6; i++)
		{
			ships[i] = (i < 3 ? GameDataManager.playerNavy : 1 - GameDataManager.playerNavy) * 7 + Random.Range(0, 7);
		}
		int escorts = Random.Range(0, 3);
		int enemies = Random.Range(1, 4);
		GameDataManager.ActiveShip = ships[0];
		GameDataManager.escort1 = escorts > 0 ? ships[1] : -1;
		GameDataManager.escort2 = escorts > 1 ? ships[2] : -1;
		// the enemies, which are player slots 3-5 when the AI is off
		GameDataManager.escort3 = ships[3];
		GameDataManager.escort4 = enemies > 1 ? ships[4] : -1;
		GameDataManager.escort5 = enemies > 2 ? ships[5] : -1;
		levelloadmanager.enemyshipsOnLevel[0] = enemies;
		levelloadmanager.enemy0OnLevel[0] = ships[3];
		levelloadmanager.enemy1OnLevel[0] = ships[4];
		levelloadmanager.enemy2OnLevel[0] = ships[5];
		gamedatamanager.LevelMaxScores[0] = 0;
		for (int i = 3; i < 3 + enemies; i++)
		{
			gamedatamanager.LevelMaxScores[0] += gamedatamanager.shipdata_tonnage[ships[i]];
		}
		levelloadmanager.LoadLevel();
	}
}
