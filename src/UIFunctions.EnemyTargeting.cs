using UnityEngine;

public partial class UIFunctions : MonoBehaviour 
{
	//check to see if the player or escort is the highest priority vessel to target
	private Vessel GetTargetPlayerVessel(Vessel ijnVessel)
	{
		//if the player is the only ship, obviously this is our vessel to attack
		if(GameDataManager.playerNumberofShips == 1)
		{
			// A single-ship fleet is always the target, even if it is sinking, submerged or out of
			// range.
			return GameDataManager.playervesselsonlevel[0];
		}
		
		//if we last shot at a particular ship and hit it, let's first see if it's in combat and within gun range
		//use the last shot ID to find the right ship
		//do this first as it is the most 'organic' option, little burn-in behaviors
		if(ijnVessel.lastShotHit)
		if(IsVesselInCombat(GameDataManager.playervesselsonlevel[ijnVessel.lastPlayerSlotAttacked]) && !GameDataManager.playervesselsonlevel[ijnVessel.lastPlayerSlotAttacked].submerged && Vector3.Distance(ijnVessel.transform.position, GameDataManager.playervesselsonlevel[ijnVessel.lastPlayerSlotAttacked].transform.position) < GameDataManager.shipdata_gunparameters[ijnVessel.shipID].z)
		{
			return GameDataManager.playervesselsonlevel[ijnVessel.lastPlayerSlotAttacked];
		}
		
		//let's see if the OpFor ship is a carrier or an island, and if we are not in a night battle
		if(!GameDataManager.isNight)
		if(IsCarrier(ijnVessel.shipID) || IsIsland(ijnVessel.shipID))
		{
			//if our flag ship is a fleet carrier and is in our weapon's range
			if(IsAircraftCarrier(GameDataManager.playervesselsonlevel[0].shipID) && IsVesselInCombat(GameDataManager.playervesselsonlevel[0]))
			{
				// Only the carrier branches record lastPlayerSlotAttacked. The distance-based
				// picks leave the previous slot in place.
				ijnVessel.lastPlayerSlotAttacked = 0;
				return GameDataManager.playervesselsonlevel[0];
			}
			
			//if our first fleet escort ship is a fleet carrier and is in our weapon's range
			if(GameDataManager.escort1 != -1 && (IsAircraftCarrier(GameDataManager.playervesselsonlevel[1].shipID) && IsVesselInCombat(GameDataManager.playervesselsonlevel[1])))
			{
				ijnVessel.lastPlayerSlotAttacked = 1;
				return GameDataManager.playervesselsonlevel[1];
			}
			
			//if our second fleet escort ship is a fleet carrier and is in our weapon's range
			if(GameDataManager.escort2 != -1 && (IsAircraftCarrier(GameDataManager.playervesselsonlevel[2].shipID) && IsVesselInCombat(GameDataManager.playervesselsonlevel[2])))
			{
				ijnVessel.lastPlayerSlotAttacked = 2;
				return GameDataManager.playervesselsonlevel[2];
			}
			
			//if our flag ship is an escort carrier and is in our weapon's range
			if(IsEscortCarrier(GameDataManager.playervesselsonlevel[0].shipID) && IsVesselInCombat(GameDataManager.playervesselsonlevel[0]))
			{
				ijnVessel.lastPlayerSlotAttacked = 0;
				return GameDataManager.playervesselsonlevel[0];
			}
			
			//if our first fleet escort ship is an escort carrier and is in our weapon's range
			if(GameDataManager.escort1 != -1 && (IsEscortCarrier(GameDataManager.playervesselsonlevel[1].shipID) && IsVesselInCombat(GameDataManager.playervesselsonlevel[1])))
			{
				ijnVessel.lastPlayerSlotAttacked = 1;
				return GameDataManager.playervesselsonlevel[1];
			}
			
			//if our second fleet escort ship is an escort carrier and is in our weapon's range
			if(GameDataManager.escort2 != -1 && (IsEscortCarrier(GameDataManager.playervesselsonlevel[2].shipID) && IsVesselInCombat(GameDataManager.playervesselsonlevel[2])))
			{
				ijnVessel.lastPlayerSlotAttacked = 2;
				return GameDataManager.playervesselsonlevel[2];
			}
			
			//otherwise go for the farthest vessel if it's in combat and not submerged
			if(IsVesselInCombat(FarthestEnemyVessel(ijnVessel)) && !FarthestEnemyVessel(ijnVessel).submerged)
			{
				return FarthestEnemyVessel(ijnVessel);
			}
			
			//don't shoot at the submerged, the middle vessel if there are 3 if it IS submerged
			if(GameDataManager.playerNumberofShips == 3 && !MiddleEnemyVessel(ijnVessel).submerged && IsVesselInCombat(MiddleEnemyVessel(ijnVessel)))
			{
				return MiddleEnemyVessel(ijnVessel);
			}
			
			//otherwise go for the closest vessel if it's in combat and not submerged
			if(IsVesselInCombat(ClosestEnemyVessel(ijnVessel)) && !ClosestEnemyVessel(ijnVessel).submerged)
			{
				return ClosestEnemyVessel(ijnVessel);
			}
		}
		
		//if we have guns, look for targets within gun range
		if(HasGuns(ijnVessel.shipID))
		{
			//if our flag ship is a fleet carrier, is within opFor gun range and the battle is not at night, and it's in combat, go for it
			if(IsAircraftCarrier(GameDataManager.playervesselsonlevel[0].shipID) && Vector3.Distance(ijnVessel.transform.position, GameDataManager.playervesselsonlevel[0].transform.position) < GameDataManager.shipdata_gunparameters[ijnVessel.shipID].z && IsVesselInCombat(GameDataManager.playervesselsonlevel[0]) && !GameDataManager.isNight)
			{
				ijnVessel.lastPlayerSlotAttacked = 0;
				return GameDataManager.playervesselsonlevel[0];
			}
			
			//if our first escort ship is a fleet carrier, is within opFor gun range and the battle is not at night, and it's in combat, go for it
			if(GameDataManager.escort1 != -1 && IsAircraftCarrier(GameDataManager.playervesselsonlevel[1].shipID) && Vector3.Distance(ijnVessel.transform.position, GameDataManager.playervesselsonlevel[1].transform.position) < GameDataManager.shipdata_gunparameters[ijnVessel.shipID].z && IsVesselInCombat(GameDataManager.playervesselsonlevel[1]) && !GameDataManager.isNight)
			{
				ijnVessel.lastPlayerSlotAttacked = 1;
				return GameDataManager.playervesselsonlevel[1];
			}
			
			//if our second escort ship is a fleet carrier, is within opFor gun range and the battle is not at night, and it's in combat, go for it
			if(GameDataManager.escort2 != -1 && IsAircraftCarrier(GameDataManager.playervesselsonlevel[2].shipID) && Vector3.Distance(ijnVessel.transform.position, GameDataManager.playervesselsonlevel[2].transform.position) < GameDataManager.shipdata_gunparameters[ijnVessel.shipID].z && IsVesselInCombat(GameDataManager.playervesselsonlevel[2]) && !GameDataManager.isNight)
			{
				ijnVessel.lastPlayerSlotAttacked = 2;
				return GameDataManager.playervesselsonlevel[2];
			}
			
			//if our flag ship is an escort carrier, is within opFor gun range and the battle is not at night, and it's in combat, go for it
			if(IsEscortCarrier(GameDataManager.playervesselsonlevel[0].shipID) && Vector3.Distance(ijnVessel.transform.position, GameDataManager.playervesselsonlevel[0].transform.position) < GameDataManager.shipdata_gunparameters[ijnVessel.shipID].z && IsVesselInCombat(GameDataManager.playervesselsonlevel[0]) && !GameDataManager.isNight)
			{
				ijnVessel.lastPlayerSlotAttacked = 0;
				return GameDataManager.playervesselsonlevel[0];
			}
			
			//if our first escort ship is an escort carrier, is within opFor gun range and the battle is not at night, and it's in combat, go for it
			if(GameDataManager.escort1 != -1 && IsEscortCarrier(GameDataManager.playervesselsonlevel[1].shipID) && Vector3.Distance(ijnVessel.transform.position, GameDataManager.playervesselsonlevel[1].transform.position) < GameDataManager.shipdata_gunparameters[ijnVessel.shipID].z && IsVesselInCombat(GameDataManager.playervesselsonlevel[1]) && !GameDataManager.isNight)
			{
				ijnVessel.lastPlayerSlotAttacked = 1;
				return GameDataManager.playervesselsonlevel[1];
			}
			
			//if our second escort ship is an escort carrier, is within opFor gun range and the battle is not at night, and it's in combat, go for it
			if(GameDataManager.escort2 != -1 && IsEscortCarrier(GameDataManager.playervesselsonlevel[2].shipID) && Vector3.Distance(ijnVessel.transform.position, GameDataManager.playervesselsonlevel[2].transform.position) < GameDataManager.shipdata_gunparameters[ijnVessel.shipID].z && IsVesselInCombat(GameDataManager.playervesselsonlevel[2]) && !GameDataManager.isNight)
			{
				ijnVessel.lastPlayerSlotAttacked = 2;
				return GameDataManager.playervesselsonlevel[2];
			}
			
			//check the closest enemy vessel with conditions
			if(Vector3.Distance(ijnVessel.transform.position, ClosestEnemyVessel(ijnVessel).transform.position) < GameDataManager.shipdata_gunparameters[ijnVessel.shipID].z && IsVesselInCombat(ClosestEnemyVessel(ijnVessel)))
			{
				//if it's not submerged, fire at it
				if(!ClosestEnemyVessel(ijnVessel).submerged)
				{
					return ClosestEnemyVessel(ijnVessel);
				}
				//if it IS submerged and we are in an escort ship, fire at it -- otherwise check farther vessels
				else if(IsEscort(ijnVessel.shipID))
				{
					return ClosestEnemyVessel(ijnVessel);
				}
				//otherwise see if it's close enough to another, which could be equally preferred
			}
			
			//if there are three player vessels deployed, let's also check the middle-range vessel
			if(GameDataManager.playerNumberofShips == 3 && Vector3.Distance(ijnVessel.transform.position, MiddleEnemyVessel(ijnVessel).transform.position) < GameDataManager.shipdata_gunparameters[ijnVessel.shipID].z && IsVesselInCombat(MiddleEnemyVessel(ijnVessel)))
			{
				//if it's not submerged, fire at it
				if(!MiddleEnemyVessel(ijnVessel).submerged)
				{
					return MiddleEnemyVessel(ijnVessel);
				}
				//if it IS submerged and we are in an escort ship, fire at it -- otherwise check farther vessels
				else if(IsEscort(ijnVessel.shipID))
				{
					return MiddleEnemyVessel(ijnVessel);
				}
				//otherwise see if it's close enough to another, which could be equally preferred
			}
			
			//now check the farthest one, if we are in combat, and if this vessel is in range
			if(Vector3.Distance(ijnVessel.transform.position, FarthestEnemyVessel(ijnVessel).transform.position) < GameDataManager.shipdata_gunparameters[ijnVessel.shipID].z && IsVesselInCombat(FarthestEnemyVessel(ijnVessel)))
			{
				//if it's not submerged, fire at it
				if(!FarthestEnemyVessel(ijnVessel).submerged)
				{
					return FarthestEnemyVessel(ijnVessel);
				}
				//if it IS submerged and we are in an escort ship, fire at it
				else if(IsEscort(ijnVessel.shipID))
				{
					return FarthestEnemyVessel(ijnVessel);
				}
			}
		}
		
		//if we are here, we haven't found an acceptable, available target within gun range, so just attack the closest, then middle, then farthest
		if(IsVesselInCombat(ClosestEnemyVessel(ijnVessel)))
		{
			return ClosestEnemyVessel(ijnVessel);
		}
		else if(GameDataManager.playerNumberofShips == 3 && IsVesselInCombat(MiddleEnemyVessel(ijnVessel)))
		{
			return MiddleEnemyVessel(ijnVessel);
		}
		else if(IsVesselInCombat(FarthestEnemyVessel(ijnVessel)))
		{
			return FarthestEnemyVessel(ijnVessel);
		}
		//return the last option -- closest, which will either have less health or remain anyway
		else
		{
			return ClosestEnemyVessel(ijnVessel);
		}
	}
	
	//check whether a vessel can be targeted or has done something to disqualify it as a target
	private bool IsVesselInCombat(Vessel activeVessel)
	{
		//if it is sinking or capsizing, or turned away, or broken off, it doesn't qualify
		if(!activeVessel.isSinking && !activeVessel.isCapsizing && activeVessel.disengaging != 10 && activeVessel.detected)
		{
			return true;
		}
		return false;
	}
	
	//check which player ship is closest to the AI ship
	private Vessel ClosestEnemyVessel(Vessel ijnVessel)
	{
		//if the player only has one ship, just return that ship
		if(GameDataManager.playerNumberofShips == 1)
		{
			return GameDataManager.playervesselsonlevel[0];
		}
		
		// Ties go to the higher slot because the comparison is <=, so two escorts at equal range
		// make slot 2 the pick. Distances are read from playershipsonlevel but the result comes
		// from playervesselsonlevel, so both arrays must keep the same slot order.
		float closestDistance = 0;
		int closestPlayerSlot = 0;
		
		// The flag ship in slot 0 is the starting candidate. Escorts only compete when their
		// escort index is not -1.
		closestDistance = Vector3.Distance(ijnVessel.transform.position, GameDataManager.playershipsonlevel[0].transform.position);
		if(GameDataManager.escort1 != -1)
		if(Vector3.Distance(ijnVessel.transform.position, GameDataManager.playershipsonlevel[1].transform.position) <= closestDistance)
		{
			closestDistance = Vector3.Distance(ijnVessel.transform.position, GameDataManager.playershipsonlevel[1].transform.position);
			closestPlayerSlot = 1;
		}
		if(GameDataManager.escort2 != -1)
		if(Vector3.Distance(ijnVessel.transform.position, GameDataManager.playershipsonlevel[2].transform.position) <= closestDistance)
		{
			closestDistance = Vector3.Distance(ijnVessel.transform.position, GameDataManager.playershipsonlevel[2].transform.position);
			closestPlayerSlot = 2;
		}
		
		return GameDataManager.playervesselsonlevel[closestPlayerSlot];
	}
	
	//check which player ship is farthest from the AI ship
	private Vessel FarthestEnemyVessel(Vessel ijnVessel)
	{
		//if the player only has one ship, just return that ship
		if(GameDataManager.playerNumberofShips == 1)
		{
			return GameDataManager.playervesselsonlevel[0];
		}
		
		// This mirrors ClosestEnemyVessel with >=, so ties also go to the higher slot.
		float farthestDistance = 0;
		int farthestPlayerSlot = 0;
		
		farthestDistance = Vector3.Distance(ijnVessel.transform.position, GameDataManager.playershipsonlevel[0].transform.position);
		
		if(GameDataManager.escort1 != -1)
		if(Vector3.Distance(ijnVessel.transform.position, GameDataManager.playershipsonlevel[1].transform.position) >= farthestDistance)
		{
			farthestDistance = Vector3.Distance(ijnVessel.transform.position, GameDataManager.playershipsonlevel[1].transform.position);
			farthestPlayerSlot = 1;
		}
		if(GameDataManager.escort2 != -1)
		if(Vector3.Distance(ijnVessel.transform.position, GameDataManager.playershipsonlevel[2].transform.position) >= farthestDistance)
		{
			farthestDistance = Vector3.Distance(ijnVessel.transform.position, GameDataManager.playershipsonlevel[2].transform.position);
			farthestPlayerSlot = 2;
		}
		
		return GameDataManager.playervesselsonlevel[farthestPlayerSlot];
	}
	
	//check which player ship is in the middle distance from the AI ship
	private Vessel MiddleEnemyVessel(Vessel ijnVessel)
	{
		//calculate three distances
		float distA = Vector3.Distance(ijnVessel.transform.position, GameDataManager.playershipsonlevel[0].transform.position);
		// All three slots are read without checking the escort indices, so callers only use this
		// when playerNumberofShips is 3.
		float distB = Vector3.Distance(ijnVessel.transform.position, GameDataManager.playershipsonlevel[1].transform.position);
		float distC = Vector3.Distance(ijnVessel.transform.position, GameDataManager.playershipsonlevel[2].transform.position);
		
		//first figure out which distance is smallest -- that one indicates the closest vessel
		//A is the closest, B is the middle
		if(distA <= distB && distB <= distC)
		{
			// With equal distances the branches are tried in this order and the first match wins.
			// For example, if all three are equal, slot 1 is returned.
			return GameDataManager.playervesselsonlevel[1];
		}
		//C is the closest, B is the middle
		if(distC <= distB && distB <= distA)
		{
			return GameDataManager.playervesselsonlevel[1];
		}
		//A is the closest, C is the middle
		if(distA <= distC && distC <= distB)
		{
			return GameDataManager.playervesselsonlevel[2];
		}
		//B is the closest, C is the middle
		if(distB <= distC && distC <= distA)
		{
			return GameDataManager.playervesselsonlevel[2];
		}
		//B is the closest, A is the middle
		if(distB <= distA && distA <= distC)
		{
			return GameDataManager.playervesselsonlevel[0];
		}
		//C is the closest, A is the middle
		if(distC <= distA && distA <= distB)
		{
			return GameDataManager.playervesselsonlevel[0];
		}
		//return the flag ship if something goes wrong -- should never happen
		return GameDataManager.playervesselsonlevel[0];
	}
	
	//get the distance to the closest target
	private float GetClosestEnemyDistance(Vessel ijnVessel)
	{
		//start with the distance to the player's flag ship
		float closestDistance = 0;
		// Unlike ClosestEnemyVessel, this uses a strict < comparison, so a tie keeps the lower
		// slot. Only the distance is returned, so the slot is never read.
		int closestPlayerSlot = 0;
		
		closestDistance = Vector3.Distance(ijnVessel.transform.position, GameDataManager.playershipsonlevel[0].transform.position);
		//if there is just one ship, search no further
		if(GameDataManager.playerNumberofShips == 1)
		{
			return closestDistance;
		}
		if(GameDataManager.escort1 != -1)
		if(Vector3.Distance(ijnVessel.transform.position, GameDataManager.playershipsonlevel[1].transform.position) < closestDistance)
		{
			closestDistance = Vector3.Distance(ijnVessel.transform.position, GameDataManager.playershipsonlevel[1].transform.position);
			closestPlayerSlot = 1;
		}
		if(GameDataManager.escort2 != -1)
		if(Vector3.Distance(ijnVessel.transform.position, GameDataManager.playershipsonlevel[2].transform.position) < closestDistance)
		{
			closestDistance = Vector3.Distance(ijnVessel.transform.position, GameDataManager.playershipsonlevel[2].transform.position);
			closestPlayerSlot = 2;
		}
		
		//return the distance now
		return closestDistance;
	}
	
	//get the Torpedo Bomber's intended heading angle to attack the enemy player vessels
	private float GetTorpedoBomberAngle(Vessel playerVessel)
	{
		// The result is a yaw in degrees in the same frame as the target's eulerAngles.y. It is
		// not normalized and may go past 360.
		float angle = 0f;
		
		//if only 1 player vessel is deployed, we will just gun for that one ship
		if(GameDataManager.playerNumberofShips == 1)
		{
			// The bomber comes in within 45 degrees of the target's heading, and half the time
			// from the opposite end. For example, a heading of 90 with an offset of 20 gives 110
			// or 290.
			angle = Random.Range(-45f, 45f);
			angle += playerVessel.transform.rotation.eulerAngles.y;
			if(Random.value < 0.5f)
			{
				angle += 180f;
			}
			return angle;
		}
		//if only 2 player vessels are deployed
		if(GameDataManager.playerNumberofShips == 2)
		{
			//calculate the one player vessel that is deployed, that we are not aiming for
			Vector3 ourTarget = playerVessel.transform.position;
			// If no slot's position differs from the target's, this stays Vector3.zero and the
			// bearing is measured from the world origin.
			Vector3 otherTarget = Vector3.zero;
			//if our target is the player's flag, ignore it, if we aren't there, set it
			if(GameDataManager.playervesselsonlevel[0].transform.position != ourTarget)
			{
				otherTarget = GameDataManager.playervesselsonlevel[0].transform.position;
			}
			//otherwise if our target isn't the first escort, and is depoyed, ignore it, set it
			else if(GameDataManager.escort1 != -1 && GameDataManager.playervesselsonlevel[1].transform.position != ourTarget)
			{
				otherTarget = GameDataManager.playervesselsonlevel[1].transform.position;
			}
			//otherwise if our target isn't the second escort, it MUST be the third, so we set it
			else if(GameDataManager.playervesselsonlevel[2].transform.position != ourTarget)
			{
				otherTarget = GameDataManager.playervesselsonlevel[2].transform.position;
			}
			
			//calculate the angle
			float otherAngle = Mathf.Atan2(ourTarget.x - otherTarget.x, ourTarget.z - otherTarget.z) * Mathf.Rad2Deg+90;
			
			//now convert it using the bearings and angling (0 is north, etc...) of the current ship
			otherAngle = ConvertAngleToBearing(otherAngle, playerVessel.transform.eulerAngles.y);
			
			angle = Random.Range(-45f, 45f);
			angle += playerVessel.transform.rotation.eulerAngles.y;
			//set the angle to pass by the other target by a lot
			if(otherAngle > 0f)
			{
				angle += 180f;
			}
		}
		else//assume 3 vessels, the highest number capable
		{
			//calculate the one player vessel that is deployed, that we are not aiming for
			Vector3 ourTarget = playerVessel.transform.position;
			Vector3 firstOtherTarget = Vector3.zero;
			Vector3 secondOtherTarget = Vector3.zero;
			//if our target is the player's flag, ignore it, 
			if(Vector3.Distance(ourTarget, GameDataManager.playervesselsonlevel[0].transform.position) < 0.01f)
			{
				firstOtherTarget = GameDataManager.playervesselsonlevel[1].transform.position;
				secondOtherTarget = GameDataManager.playervesselsonlevel[2].transform.position;
			}
			//otherwise if our target isn't the first escort and is depoyed, ignore it
			else if(Vector3.Distance(ourTarget, GameDataManager.playervesselsonlevel[1].transform.position) < 0.01f)
			{
				firstOtherTarget = GameDataManager.playervesselsonlevel[0].transform.position;
				secondOtherTarget = GameDataManager.playervesselsonlevel[2].transform.position;
			}
			//otherwise if our target isn't the second escort, it MUST be the third
			else
			{
				firstOtherTarget = GameDataManager.playervesselsonlevel[0].transform.position;
				secondOtherTarget = GameDataManager.playervesselsonlevel[1].transform.position;
			}
			
			//find the midpoint of the two ships we don't target
			Vector3 otherTargetsMidpoint = Vector3.Lerp(firstOtherTarget, secondOtherTarget, 0.5f);
			
			//find the angle of the ship we are targeting to the midpoint of the other two ships we do not target
			//and set the angle to that vector
			panCam.position = ourTarget;
			panCam.LookAt(otherTargetsMidpoint);
			return panCam.eulerAngles.y;
		}
		
		return angle;
	}
	
	//swap the enemy and player sides
	private void SwapNavies()
	{
		//save the current setting
		GameDataManager.playerNavy++;
		if(GameDataManager.playerNavy > 1)
		{
			GameDataManager.playerNavy = 0;
		}
		
		//move the ships around
		GameObject[] tempPlayershipsonlevel = GameDataManager.playershipsonlevel;
		Vessel[] tempPlayervesselsonlevel = GameDataManager.playervesselsonlevel;
		GameObject[] tempEnemyshipsonlevel = GameDataManager.enemyshipsonlevel;
		Vessel[] tempEnemyvesselsonlevel = GameDataManager.enemyvesselsonlevel;
		
		int tempplayerships = GameDataManager.playerNumberofShips;
		int tempOpforships = GameDataManager.enemyNumberofShips;
		int tempPlayerSunk = GameDataManager.playersunk;
		int tempEnemySunk = GameDataManager.enemysunk;
		
		//swap the player and enemy contents
		GameDataManager.playershipsonlevel = tempEnemyshipsonlevel;
		GameDataManager.playervesselsonlevel = tempEnemyvesselsonlevel;
		GameDataManager.enemyshipsonlevel = tempPlayershipsonlevel;
		GameDataManager.enemyvesselsonlevel = tempPlayervesselsonlevel;
		
		//swap the ship numbers
		GameDataManager.playerNumberofShips = tempOpforships;
		GameDataManager.enemyNumberofShips = tempplayerships;
		
		//swap the ship sunk numbers
		GameDataManager.playersunk = tempEnemySunk;
		GameDataManager.enemysunk = tempPlayerSunk;
		
		// After the swap, control resets to the new side's slot 0 with action 17, and
		// updateactions makes the action list rebuild before SolutionUpdate runs.
		GameDataManager.CurrentAction = 17;
		GameDataManager.ActiveShip = GameDataManager.playervesselsonlevel[0].shipID;
		GameDataManager.activePlayerSlot = 0;
		GameDataManager.updateactions = true;
		SolutionUpdate();
	}
	
	//null the taken action for the player on the next round
	private void ResetTakenAction()
	{
		//no second shots for the player
		if(GameDataManager.playervesselsonlevel[0].takenaction >= 2)
		{
			GameDataManager.playervesselsonlevel[0].takenaction = 0;
		}
		// Slots 1 and 2 are checked through playerSlots here, while other methods use escort1 and
		// escort2.
		if(GameDataManager.playerSlots[1])
		if(GameDataManager.playervesselsonlevel[1].takenaction >= 2)
		{
			GameDataManager.playervesselsonlevel[1].takenaction = 0;
		}
		if(GameDataManager.playerSlots[2])
		if(GameDataManager.playervesselsonlevel[2].takenaction >= 2)
		{
			GameDataManager.playervesselsonlevel[2].takenaction = 0;
		}
		
		//if the AI is not player controlled, the AI needs no second orders either
		if(!GameDataManager.aiDisabled)
		{
			return;
		}
		
		//no second shots for the AI -- don't do this if AI Disabled
		if(GameDataManager.playerSlots[3])
		if(GameDataManager.playervesselsonlevel[3].takenaction >= 2)
		{
			GameDataManager.playervesselsonlevel[3].takenaction = 0;
		}
		if(GameDataManager.playerSlots[4])
		if(GameDataManager.playervesselsonlevel[4].takenaction >= 2)
		{
			GameDataManager.playervesselsonlevel[4].takenaction = 0;
		}
		if(GameDataManager.playerSlots[5])
		if(GameDataManager.playervesselsonlevel[5].takenaction >= 2)
		{
			GameDataManager.playervesselsonlevel[5].takenaction = 0;
		}
	}
	
	//deactivate an action for the entire fleet
	private void DeactivateAction(Vessel activeVessel, int actionNumber)
	{
		//see if the active vessel is on the player's side
		if(activeVessel.whichNavy == GameDataManager.playervesselsonlevel[0].whichNavy)
		{
			GameDataManager.playervesselsonlevel[0].capableactions[actionNumber] = false;
			GameDataManager.updateactions = true;
			//yeah, this might be slow for frequent update
			if(GameDataManager.escort1 != -1)
			{
				GameDataManager.playervesselsonlevel[1].capableactions[actionNumber] = false;
			}
			if(GameDataManager.escort2 != -1)
			{
				GameDataManager.playervesselsonlevel[2].capableactions[actionNumber] = false;
			}
		}
		else//if the active vessel is not on the player's side but the enemy's side
		{
			// On the other side, slot 3 is always cleared, and slots 4 and 5 depend on escort4 and
			// escort5.
			GameDataManager.playervesselsonlevel[3].capableactions[actionNumber] = false;
			GameDataManager.updateactions = true;
			//yeah, this might be slow for frequent update
			if(GameDataManager.escort4 != -1)
			{
				GameDataManager.playervesselsonlevel[4].capableactions[actionNumber] = false;
			}
			if(GameDataManager.escort5 != -1)
			{
				GameDataManager.playervesselsonlevel[5].capableactions[actionNumber] = false;
			}
		}
	}
	
	//reset the player's ships to level 1, so they cannot use fleet command ships in missions
	public void ResetShipXP(int shipID)
	{
		// Skirmish battles never touch the owned-ship levels.
		if(GameDataManager.skirmish)
			return;
		
		switch(shipID)
		{
		// Any other ID is ignored.
		case 0:
			gamedatamanager.PlayerOwnedShips[0] = 1;
			break;
		case 1:
			gamedatamanager.PlayerOwnedShips[1] = 1;
			break;
		case 2:
			gamedatamanager.PlayerOwnedShips[2] = 1;
			break;
		case 3:
			gamedatamanager.PlayerOwnedShips[3] = 1;
			break;
		case 4:
			gamedatamanager.PlayerOwnedShips[4] = 1;
			break;
		case 5:
			gamedatamanager.PlayerOwnedShips[5] = 1;
			break;
		case 6:
			gamedatamanager.PlayerOwnedShips[6] = 1;
			break;
		case 7:
			gamedatamanager.PlayerOwnedShips[7] = 1;
			break;
		case 8:
			gamedatamanager.PlayerOwnedShips[8] = 1;
			break;
		case 9:
			gamedatamanager.PlayerOwnedShips[9] = 1;
			break;
		case 10:
			gamedatamanager.PlayerOwnedShips[10] = 1;
			break;
		case 11:
			gamedatamanager.PlayerOwnedShips[11] = 1;
			break;
		case 12:
			gamedatamanager.PlayerOwnedShips[12] = 1;
			break;
		case 13:
			gamedatamanager.PlayerOwnedShips[13] = 1;
			break;
		}
	}
	
	private void DismissShipyardError()
	{
		// When warwon is set it is cleared before CleanupLevel, so a second dismissal goes to the
		// Fleet Manager instead.
		if(!warwon)
		{
			//first make it load the Fleet Manager
			panelManager.BringIn("Fleet Manager");
		}
		else
		{
			warwon = false;
			CleanupLevel();
		}
	}
	
	private void QuitApp()
	{
		// Game data is saved only once a game has been loaded, so quitting from an unloaded state
		// writes nothing.
		if(gameloaded)
			gamedatamanager.SaveGameData();

		//quit the application
		Application.Quit();

	}

	private void OpenAppStore()
	{
		// This opens the store page in the platform's browser or store app. Nothing is saved
		// first.
		Application.OpenURL("https://play.google.com/store/apps/details?id=com.torreren.pacificfleet&hl=en");
	}

}
