using UnityEngine;
using System.Collections;

// Scene 2: sets up a battle at level slot 0 from the scene's toggles and starts it.
public class SkirmishManager : MonoBehaviour
{
	public static int weather;
	public GameDataManager gamedatamanager;
	public LevelLoadManager levelloadmanager;
	public UIStateToggleBtn twoPlayer;
	// The weather id, the player's navy (0 US, 1 Japan) and the ships: a ship toggle's state is the ship's
	// place among its navy's seven, state 7 "None" (escorts, second and third enemy).
	public UIStateToggleBtn weatherType;
	public UIStateToggleBtn navy;
	public UIStateToggleBtn ship;
	public UIStateToggleBtn escort1;
	public UIStateToggleBtn escort2;
	public UIStateToggleBtn enemy1;
	public UIStateToggleBtn enemy2;
	public UIStateToggleBtn enemy3;

	// ids 0-6 are the US ships, 7-13 the Japanese; -1 is no ship
	int ShipID(UIStateToggleBtn toggle, int whichNavy)
	{
		return toggle.StateNum > 6 ? -1 : whichNavy * 7 + toggle.StateNum;
	}

	// The start button (UIFunctions.Start has cleared the skirmish flag by then).
	void StartSkirmish()
	{
		GameDataManager.skirmish = true;
		GameDataManager.aiDisabled = twoPlayer.StateNum == 1;
		weather = weatherType.StateNum;
		// the player's fleet is one navy, the enemy the other
		GameDataManager.playerNavy = navy.StateNum;
		GameDataManager.ActiveShip = ShipID(ship, navy.StateNum);
		GameDataManager.escort1 = ShipID(escort1, navy.StateNum);
		GameDataManager.escort2 = ShipID(escort2, navy.StateNum);
		// the chosen enemies fill the enemy slots from the first
		int[] ships = new int[] {-1, -1, -1};
		int enemies = 0;
		foreach (UIStateToggleBtn toggle in new UIStateToggleBtn[] {enemy1, enemy2, enemy3})
		{
			if (toggle.StateNum < 7)
			{
				ships[enemies] = ShipID(toggle, 1 - navy.StateNum);
				enemies++;
			}
		}
		// the enemies, which are player slots 3-5 when the AI is off
		GameDataManager.escort3 = ships[0];
		GameDataManager.escort4 = ships[1];
		GameDataManager.escort5 = ships[2];
		levelloadmanager.enemyshipsOnLevel[0] = enemies;
		levelloadmanager.enemy0OnLevel[0] = ships[0];
		levelloadmanager.enemy1OnLevel[0] = ships[1];
		levelloadmanager.enemy2OnLevel[0] = ships[2];
		gamedatamanager.LevelMaxScores[0] = 0;
		for (int i = 0; i < enemies; i++)
		{
			gamedatamanager.LevelMaxScores[0] += gamedatamanager.shipdata_tonnage[ships[i]];
		}
		levelloadmanager.LoadLevel();
	}
}
