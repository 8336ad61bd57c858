/*
 * Runs one enemy ship's turn as a coroutine: after a delay it picks an integer action code, then
 * either steers or moves the ship, or fires a weapon, and appends a label to enemyactionText. The
 * code starts at guns (3) and is overwritten by a chain of later rules: ship type, range against
 * gun range, armour, a submerged target, damage and disengaging, and islands, so later checks take
 * priority over earlier ones. Codes below 3 end the coroutine in the movement block, and codes 3
 * to 8 spawn projectiles, aircraft or depth charges. State carries across turns through Vessel
 * fields (lastShotSolution, shotHistory, navdata, disengaging, takenaction) and GameDataManager
 * statics.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public partial class UIFunctions : MonoBehaviour {

	IEnumerator EnemyResponse(GameObject ijnVessel, float time, int shipindex, string tag)
	{
		// The decision runs only after this pause, so everything below reads positions as they are
		// once the wait ends.
		yield return new WaitForSeconds(time);
		// shipindex selects the acting enemy from enemyvesselsonlevel, and its target player ship
		// comes from GetTargetPlayerVessel.
		Vessel activeVessel = GameDataManager.enemyvesselsonlevel[shipindex];
		Vessel playerVessel = GetTargetPlayerVessel(activeVessel);
		int usnShipID = playerVessel.shipID;
		Vector3 ijnLocation = ijnVessel.transform.position;
		Vector3 usnLocation = playerVessel.transform.position;
		// These stay at the origin for slots beyond enemyNumberofShips; the avoidance code further
		// down measures distances to them.
		Vector3 ijn0Location = new Vector3(0f, 0f, 0f);
		Vector3 ijn1Location = new Vector3(0f, 0f, 0f);
		Vector3 ijn2Location = new Vector3(0f, 0f, 0f);
		int numberOfOpponents = GameDataManager.enemyNumberofShips;
		// Slot 0 is read without a count check, while slots 1 and 2 are read only when the ship
		// count reaches 2 or 3.
		ijn0Location = GameDataManager.enemyshipsonlevel[0].transform.position;
		if (numberOfOpponents >= 2)
		{
			ijn1Location = GameDataManager.enemyshipsonlevel[1].transform.position;
		}
		if (numberOfOpponents >= 3)
		{
			ijn2Location = GameDataManager.enemyshipsonlevel[2].transform.position;
		}
		
		int shipID = activeVessel.shipID;
		float currentCalibre = GameDataManager.shipdata_gunsize[shipID];
		// The calibre is truncated to int for GetFireForce; fireForce later sets the shell
		// impulse, the convergence and the estimated maximum range.
		float fireForce = GetFireForce((int)currentCalibre);
		activeVessel.turnNumber++;
		Vector3 gunparameters = new Vector3(0f, 0f, 0f);
		// Islands keep gunparameters at zero and measure bearings from their pivot point instead
		// of their transform position.
		if (!IsIsland(shipID))
		{
			gunparameters = GameDataManager.shipdata_gunparameters[shipID];
		}
		else
		{
			ijnLocation = activeVessel.pivotpoint.position;
		}
		// The code below also uses -1 (no action), -2 (disengaging move), -3 (fully disengaged), 7
		// (search) and 8 (depth charges).
		int actionToTake = 3; //1 = Move Back, 2 = Move Forward, 3 = Guns, 4 = Torpedo, 5 = Aircraft, 6 = Bomb
		float projectileDamageModifier = 1f;
		float projectileArmorPiercing = 1f;
		// Distance is measured from the GameObject's position even for islands, whose ijnLocation
		// was moved to the pivot.
		float distance = Vector3.Distance(ijnVessel.transform.position, usnLocation);
		// In daylight a carrier launches bombers (6) and drops to torpedo bombers (5) with chance
		// 0.4, or 0.2 for an aircraft carrier, unless the target is a submarine.
		if (IsCarrier(shipID) && !GameDataManager.isNight)
			{
				actionToTake = 6;
				float chancefortorpedobomber = 0.4f;
				if (IsAircraftCarrier(shipID)) chancefortorpedobomber = 0.2f;
				if (UnityEngine.Random.value < chancefortorpedobomber && !IsSubmarine(playerVessel.shipID))
				{
					actionToTake--;
				}
			}
		else if (GameDataManager.shipdata_gunparameters[shipID].z == 0f && !IsIsland(shipID))
		{
			// A non-island with a zero gun range has no guns: it defaults to doing nothing and
			// moves forward with chance 0.5 plus its total damage, so it always does once damage
			// reaches 0.5, or when the target is surfaced within 7 units.
			actionToTake = -1;
			if (UnityEngine.Random.value < 0.5f + activeVessel.vesselTotalDamage) actionToTake = 2;
			if (distance < 7f && !playerVessel.submerged) actionToTake = 2;
		}
		else if (IsAircraftCarrier(shipID))
		{
				// Against player ship IDs 5 or 6 an aircraft carrier uses the same idle-or-forward
				// roll; against any other target it keeps code 3.
				if (usnShipID == 6 || usnShipID == 5)
				{
					actionToTake = -1;
					if (UnityEngine.Random.value < 0.5f + activeVessel.vesselTotalDamage) actionToTake = 2;
				}
		}
		else if (distance > gunparameters.z)
		{			
			// A target beyond gun range (gunparameters.z) makes the ship move instead of shooting.
			actionToTake = 1;
		}
		else if (!IsIsland(shipID))
		{
			// Belt armour is halved beyond 75% of gun range; with range 20 and distance 16 the
			// ratio 0.8 halves it.
			float usnArmor = gamedatamanager.shipdata_beltarmor[usnShipID];
			if ((distance / gunparameters.z) > 0.75f) usnArmor /=2f;
			// A gun that cannot beat the armour makes a torpedo-armed ship that last took action 1
			// keep moving instead.
			if (currentCalibre <= usnArmor && HasTorpedoes(shipID) && activeVessel.takenaction == 1)
					{
						actionToTake = 1;
					}
			else if (usnArmor == 0f)
					{
						// Against an unarmoured target, armour piercing is 8 and damage is two
						// thirds of the gun multiplier; a multiplier of 1.5 gives 1.0.
						projectileArmorPiercing = 8f;
						projectileDamageModifier *= (2f * GameDataManager.shipdata_gunmultiplier[shipID])/3;
					}
			else if (usnArmor >= currentCalibre)
					{
						// Armour at least equal to the calibre gives a small negative damage
						// modifier (-0.1 × multiplier / 3) and halves armour piercing.
						projectileDamageModifier = -0.1f * (GameDataManager.shipdata_gunmultiplier[shipID])/3;
						projectileArmorPiercing = 0.5f;
					} 
			else 
					{
						// A penetrating hit scales damage by a third of the multiplier and doubles
						// armour piercing.
						projectileDamageModifier = (1f * GameDataManager.shipdata_gunmultiplier[shipID])/3;
						projectileArmorPiercing = 2f;
					}	
		}
		// A burning carrier moves forward instead of launching aircraft.
		if (activeVessel.vesselIsBurning && IsCarrier(shipID))
		{
			actionToTake = 2;
		}
		// A burning ship that did not take action 1 last time has a 30% chance to put the fire
		// out, and it then sets smokeDown.
		if (activeVessel.vesselIsBurning && activeVessel.takenaction != 1 && UnityEngine.Random.value < 0.3f)
		{
			activeVessel.smokeDown = true;
			activeVessel.vesselIsBurning = false;
		}
		bool kamikaze = false;
		// Only aircraft carriers can roll the 10% kamikaze chance, and it only matters for code 6.
		if (UnityEngine.Random.value < 0.1 && IsAircraftCarrier(activeVessel.shipID)) kamikaze = true;
		float lastx = activeVessel.lastShotXY.x;
		float lasty = activeVessel.lastShotXY.y;
		float xoffset = lastx - usnLocation.x;
		// yoffset compares the last shot's y coordinate with the target's z, so a positive value
		// means the last shot landed on the far side of the target along z.
		float yoffset = lasty - usnLocation.z;
		// Before any shot has been fired, the stored solution heading is seeded with the ship's
		// current yaw.
		if (activeVessel.shotsfired == 0)
		{
			activeVessel.lastShotSolution.x = activeVessel.transform.eulerAngles.y;
		}
		// A non-carrier gunship whose last shot missed on the positive side at an elevation at or
		// above gunparameters.y moves instead of firing again.
		if (!IsCarrier(shipID) && HasGuns(shipID) && yoffset > 0f && activeVessel.lastShotSolution.y >= gunparameters.y 
		    && !activeVessel.lastShotHit)
		{
			actionToTake = 1;
		}
		// lastShotSolution.z holds a heading saved by the movement block on the previous turn; it
		// is used once and cleared here.
		float degreesHeading = activeVessel.lastShotSolution.x;
		if (activeVessel.lastShotSolution.z != 0f)
		{
			degreesHeading = activeVessel.lastShotSolution.z;
			activeVessel.lastShotSolution.z = 0f;
		}
		// Inside 14 units, medium or large torpedo ships switch to torpedoes until five have been
		// fired.
		if (distance < 14f)
		{
			if (ShipSize(shipID) == "medium" || ShipSize(shipID) == "large")
			{
				if (HasTorpedoes(shipID) && activeVessel.torpsfired < 5)
				{
					actionToTake = 4;
				}
			}}
		else if (distance < 12f && HasTorpedoes(shipID) && !IsSubmarine(usnShipID) && activeVessel.torpsfired < 5)
		{
			actionToTake = 4;	
		}
		// This is the detection radius for a submerged target: 5 units, or 9 for escorts.
		float mindistance = 5f;
		if (IsEscort(shipID)) mindistance += 4f;
		// For a submerged target, non-islands idle 60% of the time; otherwise a fresh roll moves
		// them back 25% of the time (only beyond 8 units) and forward otherwise.
		if (playerVessel.submerged) 
		{
			if (!IsIsland(shipID))
			{
				if (UnityEngine.Random.value < 0.6f)
				{
					actionToTake = -1;
				}
				else if (UnityEngine.Random.value < 0.25f && distance > 8f)
				{
					actionToTake = 1;	
				}
				else actionToTake = 2;
				
			}
			// Coming inside the radius marks the submarine detected; at night guns fire only
			// inside a radius 2 units smaller, and gunless ships move forward.
			if (distance < mindistance)
			{
				playerVessel.detected = true;
				if (GameDataManager.isNight) mindistance -=2f;
				if (HasGuns(shipID))
				{
					if (distance < mindistance)
					{
						actionToTake = 3;
					}
				}	
				else
				{
					actionToTake = 2;
				}
			}
			// An escort within 16 units of an undetected submarine moves forward 20% of the time
			// and otherwise moves back.
			if (IsEscort(shipID) && distance < 16f && !playerVessel.detected)
			{
				if (UnityEngine.Random.value < 0.2f)
				{
					actionToTake = 2;
				}
				else actionToTake = 1;
			}
			if (playerVessel.detected)
			{
				if (!HasGuns(shipID) && distance < mindistance)
				{
					actionToTake = 2;
				}
				else if (distance < mindistance)
				{
					// A detected submarine inside the radius is fired on if the ship's speed is
					// above 1.5; otherwise it is a coin flip between moving forward and firing.
					if (activeVessel.shipSpeed.y > 1.5f)
					{
						actionToTake = 3;
					}
					else if (UnityEngine.Random.value < 0.5f) 
					{
						actionToTake = 2;
					}
					else actionToTake = 3;
				}
				else if (IsEscort(shipID)) actionToTake = 1;
				// An escort within 6 units takes the absolute bearing to the target and drops
				// depth charges (8) when it is at least 135°, otherwise it fires guns.
				if (IsEscort(shipID) && distance < 6f)
				{				
					float escortangletotarget = Mathf.Atan2(ijnLocation.x - usnLocation.x, ijnLocation.z - usnLocation.z) * Mathf.Rad2Deg + 90f;
					escortangletotarget = ConvertAngleToBearing(escortangletotarget, activeVessel.transform.eulerAngles.y);
					if (escortangletotarget < 0f) escortangletotarget *= -1f;
					if (escortangletotarget >= 135f)
					{
						actionToTake = 8;
					}
					else actionToTake = 3;
				}
			}

		}
		// closinggunrange is set when a shot was capped at maximum range; if the saved heading
		// value is below distance + 1.5, the ship moves and the flag is cleared.
		if (activeVessel.closinggunrange && !IsIsland(shipID) && activeVessel.lastShotSolution.z < distance + 1.5f)
		{
			actionToTake = 1;
			activeVessel.closinggunrange = false;
		}
		// After a hit flagged by maglasthit the ship moves forward half the time, and the flag is
		// cleared.
		if (activeVessel.maglasthit && !IsIsland(shipID) && UnityEngine.Random.value > 0.5f)
		{
			actionToTake = 2;
			activeVessel.maglasthit = false;
		}
		// Only a ship with damage above 1, speed above 1, noduds off and not yet disengaging rolls
		// to withdraw.
		if (activeVessel.vesselTotalDamage > 1f && activeVessel.shipSpeed.y > 1f && !GameDataManager.noduds && 
		    activeVessel.disengaging == 0)
		{
			float disengagemodifier = 1.5f;
			if (!HasGuns(shipID) && !IsCarrier(shipID))
			{
				disengagemodifier = 0.75f;
			}
			else if (IsCarrier(shipID))
			{
				if (GameDataManager.isNight)
				{
					disengagemodifier = 0.75f;
					if (playerVessel.shipID == 0)
					{
						disengagemodifier = 0.5f;
					}
				}
				else disengagemodifier = 1.25f;
			}
			// Each sunk enemy lowers the threshold by 0.2. Example: a gunship with one loss gets
			// 1.3, and damage 1.1 beats random × 1.3 whenever the roll is below about 0.85.
			disengagemodifier -= GameDataManager.enemysunk*0.2f;
			if (activeVessel.vesselTotalDamage > (UnityEngine.Random.value *disengagemodifier))
			{
				// Withdrawal starts at once against a surfaced target; against a detected
				// submerged one, escorts withdraw only 30% of the time.
				if (activeVessel.disengaging == 0 && !playerVessel.submerged)
				{
					activeVessel.disengaging = 1;
				}
				
				else if (playerVessel.detected)
				{
					if (IsEscort(shipID))
					{
						if (UnityEngine.Random.value < 0.3f) activeVessel.disengaging = 1;
					}
					else activeVessel.disengaging = 1;
				}
			}
		}
		// A carrier with damage of at least 1 starts disengaging, or moves forward if it already
		// is.
		if (activeVessel.vesselTotalDamage >= 1f && IsCarrier(activeVessel.shipID))
		{
			if (activeVessel.disengaging == 0)
			{
				activeVessel.disengaging = 1;
			}
			else actionToTake = 2;
		}
		// A disengaging ship that is still underway overrides every earlier choice with code -2.
		if (activeVessel.disengaging > 0 && activeVessel.shipSpeed.y > 1f) actionToTake = -2;
		// Islands bomb (6) only by day against a surfaced target. When every compartment is at
		// maximum damage, the island counts as destroyed and enemysunk jumps to the full ship
		// count.
		if (IsIsland(shipID))
		{
			if (!GameDataManager.isNight && !playerVessel.submerged)
			{
				actionToTake = 6;	
				float vesselsize = 0f;
				float vesselDamage = 0f;
				for (int j = 0; j < activeVessel.otherCompartments.Length; j++)
				{
					vesselsize += activeVessel.otherCompartments[j].compartmentMaximumDamage;
					vesselDamage += activeVessel.otherCompartments[j].compartmentCurrentDamage;
				}
				if (vesselDamage == vesselsize)
				{
					actionToTake = -1;
					GameDataManager.enemysunk = GameDataManager.enemyNumberofShips;
					GameDataManager.islandsunk = true;
				}
			}
			else actionToTake = -1;
			if (activeVessel.vesselIsBurning) actionToTake = -1;
		};
		if (!IsIsland(shipID))
		{
			// Ships that took action 1 last turn get a steering order here, and the coroutine ends
			// inside this block.
			if (activeVessel.takenaction == 1)
			{
				if (IsCarrier(shipID) || !HasGuns(shipID))
				{
					// Carriers and gunless ships within 40 units of the target move forward.
					if (distance < 40f) actionToTake = 2;
				}
				// angletotarget is the world angle from the target to this ship (+90°); it is
				// converted below to a bearing relative to this ship's heading.
				float angletotarget = Mathf.Atan2(ijnLocation.x - usnLocation.x, ijnLocation.z - usnLocation.z) * Mathf.Rad2Deg + 90f; 
				float direction = 1f;
				float ijn0distance = Vector3.Distance(activeVessel.transform.position, ijn0Location);
				float ijn1distance = Vector3.Distance(activeVessel.transform.position, ijn1Location);
				float ijn2distance = Vector3.Distance(activeVessel.transform.position, ijn2Location);
				float playerdistance = Vector3.Distance(activeVessel.transform.position, 
 				                                        playerVessel.transform.position);
				// Each array has twelve slots: 0 to 2 for fellow enemies and 11 for the player,
				// and the rest keep their sentinels of -180° and -1. Slot distances of 0, which
				// include this ship itself, are skipped.
				float[] angletocollision = new float[12]{-180f, -180f, -180f, -180f, -180f, -180f, -180f, -180f, -180f, -180f, -180f, -180f};
				float[] distancetocollision = new float[12]{-1f, -1f, -1f, -1f, -1f, -1f, -1f, -1f, -1f, -1f, -1f, -1f};
				float[] collidingvesselheading = new float[12];
				if (ijn0distance > 0f && ijn0distance < 12f)
				{
					angletocollision[0] = Mathf.Atan2(ijnLocation.x - ijn0Location.x, ijnLocation.z - ijn0Location.z) * Mathf.Rad2Deg + 90f;
					angletocollision[0] = ConvertAngleToBearing(angletocollision[0], activeVessel.transform.eulerAngles.y);
					distancetocollision[0] = ijn0distance;
				}
				if (ijn1distance > 0f && ijn1distance < 12f)
				{
					angletocollision[1] = Mathf.Atan2(ijnLocation.x - ijn1Location.x, ijnLocation.z - ijn1Location.z) * Mathf.Rad2Deg + 90f;
					angletocollision[1] = ConvertAngleToBearing(angletocollision[1], activeVessel.transform.eulerAngles.y);
					distancetocollision[1] = ijn1distance;
				}
				
				if (ijn2distance > 0f && ijn2distance < 12f)
				{
					angletocollision[2] = Mathf.Atan2(ijnLocation.x - ijn2Location.x, ijnLocation.z - ijn2Location.z) * Mathf.Rad2Deg + 90f;
					angletocollision[2] = ConvertAngleToBearing(angletocollision[2], activeVessel.transform.eulerAngles.y);
					distancetocollision[2] = ijn2distance;
				}
				
				if (playerdistance > 0f && playerdistance < 12f)
				{
					// The player slot gets an angle but its distance stays -1, so it uses the
					// default 30° cone and never sets shortestdistance.
					angletocollision[11] = ConvertAngleToBearing(angletotarget, activeVessel.transform.eulerAngles.y);
				}
				int m = 0;
				activeVessel.navdata.y = 1f;
				// 500 is a sentinel meaning no enemy ship lies within 12 units.
				float shortestdistance = 500f;
				foreach (float eachdistance in distancetocollision)
				{
					if (eachdistance > 0f && eachdistance < shortestdistance)
					{
						shortestdistance = eachdistance;
					}
				}
				int[] emergencydirection = new int[2];
				activeVessel.navdata.z = 0f;
				// Bearings between -90° and 0 are mirrored to positive values. The cone is 150 −
				// 10 × distance, so a ship 6 units away blocks 90°. A hit flags its side and cuts
				// throttle to 0.1 × shortest − 0.3, for example 0.2 at 5 units.
				if (shortestdistance > 0f && shortestdistance < 500f)
				{
					foreach (float anglecheck in angletocollision)
					{
						float angletoavoid = anglecheck;
						float anglecone = 30f;
						if (angletoavoid < 0f && angletoavoid > -90f) angletoavoid *= -1f;
						if (distancetocollision[m]!=-1f) anglecone = 150f - (distancetocollision[m] * 10f);
						if (angletoavoid > 0f && angletoavoid < anglecone)
						{
							if (anglecheck < 0f)
							{
								emergencydirection[0] = 1;
							} 
							else emergencydirection[1] = 1;
							activeVessel.navdata.y = 0.1f * shortestdistance - 0.3f;
						}
						m++;
					}
					// Steering away (navdata.z = ±1) happens only when obstacles lie on exactly
					// one side, and beyond 4 units full throttle is restored.
					if (emergencydirection[0] + emergencydirection[1] == 1)
					{
						if (emergencydirection[0] != 1)
						{
							activeVessel.navdata.z = -1f;
						} 
						else activeVessel.navdata.z = 1f;
						if (shortestdistance > 4f) activeVessel.navdata.y = 1f;
					}
				}
				if (activeVessel.navdata.y > 1f) activeVessel.navdata.y = 1f;

				angletotarget = ConvertAngleToBearing(angletotarget, activeVessel.transform.eulerAngles.y);
				// A positive bearing turns the rudder negative; a negative bearing is made
				// positive so the range checks below use its magnitude.
				if (angletotarget > 0f) direction = -1f;
				else if (angletotarget < 0f) angletotarget *= -1f;
				float rudderrotation = 0f;
				// Inside 30% of gun range against a surfaced target, the ship moves forward.
				if (distance < gunparameters.z * 0.3f && !playerVessel.submerged)
				{
					actionToTake = 2;
				}
				if (activeVessel.takenaction < 2)
				{
					// Moving forward or disengaging: a target near the bow gives 7 to 10° of
					// rudder, 15 to 30° gives 5 to 10°, and wider angles give a small turn to a
					// random side.
					if (actionToTake == -2 || actionToTake == 2)
					{
						if (angletotarget < 15f)
						{
							rudderrotation = 5f + UnityEngine.Random.Range(2f, 5f);
						}
						else if (angletotarget < 30f)
						{
							rudderrotation = UnityEngine.Random.Range(5f, 10f);
						}
						else 
						{
							rudderrotation = UnityEngine.Random.Range(0f, 5f);
							if (UnityEngine.Random.value < 0.5f) direction *= -1f;
						}
					}
					// Code 1 turns the other way. A stored rudder of ±10.01, written below on a
					// previous turn, forces the same side again, and angles past 30° set that
					// marker value.
					if (actionToTake == 1)
					{
						direction *= -1f;
						if (activeVessel.navdata.x == -10.01f) 
						{
							direction = -1f;
						}
						else if (activeVessel.navdata.x == 10.01f)
						{
							direction = 1f;
						}
						if (angletotarget < 15f)
						{
							rudderrotation = UnityEngine.Random.Range(0f, 5f);
							if (UnityEngine.Random.value < 0.5f) direction *= -1f;
						}
						else if (angletotarget < 30f)
						{
							rudderrotation = UnityEngine.Random.Range(2f, 5f);
						}
						else 
						{
							rudderrotation = 10.01f;
						}
					}	
					// For firing codes the rudder is smallest when the target is near the beam (45
					// to 135°), and the side is random.
					if (actionToTake > 2)
					{ 
						if (angletotarget > 45f && angletotarget < 135f)
						{
							rudderrotation = UnityEngine.Random.Range(0f, 2.5f);
						}
						else if (angletotarget > 30f && angletotarget < 150f)
						{
							rudderrotation = UnityEngine.Random.Range(2.5f, 5f);
						}
						else rudderrotation = UnityEngine.Random.Range(0f, 10f);
						if (UnityEngine.Random.value < 0.5f) direction *= -1f;
					}
					// Example: rudder 10.01 with direction -1 stores -10.01, which the next code 1
					// turn matches. Avoidance replaces this with ±10, and an undetected target at
					// full throttle gives no rudder.
					activeVessel.navdata.x = rudderrotation * direction;
					if (activeVessel.navdata.z != 0f) activeVessel.navdata.x = 10f * activeVessel.navdata.z;
					if (!playerVessel.detected && activeVessel.navdata.y == 1f) activeVessel.navdata.x = 0f;
					activeVessel.moveAhead = true;
					enemyactionText.Text += "Movement";
					// Setting moveAhead and returning ends this turn; the move is carried out
					// elsewhere.
					yield return true;
					yield break;
				}
				if (actionToTake < 3 && activeVessel.takenaction != 1)
				{
					actionToTake = -1;
				}
			}
		}
		// A nearly stopped ship cannot manoeuvre, so inside gun range it fires instead.
		if (activeVessel.shipSpeed.y < 0.1f)
		{
			if (actionToTake == 1 || actionToTake == 2)
			{
				if (distance < gunparameters.z)
				{
					actionToTake = 3;
				}
			}
		}
		// A submerged enemy only torpedoes (within 14 units) or waits.
		if (activeVessel.submerged)
		{
			if (distance < 14f) 
			{
				actionToTake = 4;
			}
			else actionToTake = -1;
		}
		// Torpedoes need the absolute bearing between 45° and 135°, otherwise guns are used. Ship
		// 0 instead fires torpedoes only within 45° and otherwise idles.
		if (actionToTake == 4)
		{
			float angletotarget = Mathf.Atan2(ijnLocation.x - usnLocation.x, ijnLocation.z - usnLocation.z) * Mathf.Rad2Deg + 90f; 
			angletotarget = ConvertAngleToBearing(angletotarget, activeVessel.transform.eulerAngles.y);
			if (angletotarget < 0f) angletotarget *= -1f;
			if (angletotarget > 135f || angletotarget < 45f) 
			{
				actionToTake = 3;
			}
			if (activeVessel.shipID == 0)
			{
				if (angletotarget > 45f)
				{
					actionToTake = -1;
				}
				else actionToTake = 4;
			}
		}
		if (actionToTake == 3)
		{
			float angletotarget = Mathf.Atan2(ijnLocation.x - usnLocation.x, ijnLocation.z - usnLocation.z) * Mathf.Rad2Deg + 90f; 
			angletotarget = ConvertAngleToBearing(angletotarget, activeVessel.transform.eulerAngles.y);
			// With elevation 0 and false as the flag, CheckWeaponOnTarget returning 0 cancels the
			// gun action, and a submerged ship cannot fire guns.
			if (CheckWeaponOnTarget(activeVessel, angletotarget, 0f, false)==0f || activeVessel.submerged)
			{
				actionToTake = -1;
			}
		}
		// Movement inside gun range becomes firing unless the ship has torpedoes and is within
		// half range, or the target is submerged. Example: range 20, torpedoes, distance 8, which
		// is at most 10, so the ship keeps moving.
		if (actionToTake == 1 || actionToTake == 2)
		{
			if (distance <= gunparameters.z)
			{
				if (!HasTorpedoes(shipID) || distance > (gunparameters.z / 2f))
				{
					if (!playerVessel.submerged)	
					{
						actionToTake = 3;
					}
				}
			}
		}
		// Carriers never fire guns; they move forward instead.
		if (actionToTake == 3 && IsCarrier(shipID))
		{
			actionToTake = 2;
		}
		if (actionToTake < 3)
		{
			bool drifting = false;
			bool reversedir = false;
			// Ships with ID above 2 move forward rather than back when closer than 8 units, and
			// damage above 1.6 forces forward unless disengaging.
			if (actionToTake == 1 && distance < 8f && shipID > 2)
			{
				actionToTake = 2;
			}
			else if (activeVessel.vesselTotalDamage > 1.6 && actionToTake != -2) 
			{
				actionToTake = 2;
			}
			// A ship below speed 0.1 cannot move; non-islands are marked as drifting.
			if (actionToTake > 0 && activeVessel.shipSpeed.y < 0.1f)
			{
				actionToTake = -1;
				if (!IsIsland(shipID)) drifting = true;
			}
			float moveDirection = 1f;
			// The heading is saved for the next turn, which reads it back into degreesHeading.
			activeVessel.lastShotSolution.z = degreesHeading;

			bool willmove = false;
			if (distance < 7f && actionToTake == 1 && !IsEscort(shipID))
			{
				actionToTake = 2;
			}
			// A ship whose previous action was 2 idles unless it is disengaging.
			if (activeVessel.takenaction == 2 && actionToTake != -2)
			{
				actionToTake = -1;
			}
			if (actionToTake == 1)
			{
				activeVessel.moveBack = true;
				willmove = true;
			}
			else if (actionToTake == 2)
			{
				activeVessel.moveForward = true;
				moveDirection = -1f;
				willmove = true;
			}
			if (actionToTake == -1)
			{
					
				// Only idling completes the action here; move flags are handed on for the movement
				// to finish.
				GameDataManager.ActionDone = true;
				willmove = true;
			}
			else if (actionToTake == -2)
			{
				if (!IsIsland(shipID))
				{
					// The counter starts at 1 and reaches 2 on the first -2 turn. Counts 2 and 3
					// move ahead, and at 4 the ship is slept, set to 10, counted as sunk and
					// lifted by tag to y 3100, 3200 or 3300.
					activeVessel.disengaging++;
					if (activeVessel.disengaging < 4)
					{
						activeVessel.moveAhead = true;
					}
					else
					{
						activeVessel.SleepVessel();
						activeVessel.disengaging = 10;
						GameDataManager.enemysunk+=1;
						if (tag == "IJN0")
						{
							ijnVessel.transform.position = new Vector3(activeVessel.transform.position.x, 3100f, 
							                                           activeVessel.transform.position.z);
						}
						else if (tag == "IJN1")
						{
							ijnVessel.transform.position = new Vector3(activeVessel.transform.position.x, 3200f, 
							                                           activeVessel.transform.position.z);
						}
						else if (tag == "IJN2")
						{
							ijnVessel.transform.position = new Vector3(activeVessel.transform.position.x, 3300f, 
							                                           activeVessel.transform.position.z);
						}
						actionToTake = -3;
					}
				}
				willmove = true;
			}
			if (willmove)
			{
				if (actionToTake == -1)
				{
					if (drifting)
					{
						enemyactionText.Text += "No Action";
					}
					else if (!IsIsland(shipID))
					{
						if (GameDataManager.CurrentGameOptions[1] != 0)
						{
							enemyactionText.Text += "No Action";
						}
						else enemyactionText.Text += "No Action";
					}
					else 
					enemyactionText.Text += "No Action";
					
				}
				else if (actionToTake == 1 || actionToTake == 2)
				{
					enemyactionText.Text += "Movement";
				}
				else if (actionToTake == -2)
				{
					// The label shows the counter minus one, so a counter of 2 reads "Disengage
					// 1".
					enemyactionText.Text += "Disengage " + (activeVessel.disengaging-1);
				}
				else if (actionToTake == -3)
				{
					enemyactionText.Text += "Disengaged";
					// Full disengagement ends the turn and hides the wake sprite.
					GameDataManager.ActionDone = true;	
					activeVessel.wakesprite.Hide(true);				
				}
				yield return true;
				yield break;
			}
		}
		
		
		// This direction comes from this UIFunctions object's transform; it is reused as the force
		// axis for shells and depth charges.
		Vector3 forward = transform.TransformDirection(transform.forward); 
		// (0.9902 × fireForce) − 20.017 is the estimated maximum range; the first-shot branch
		// below overwrites this value.
		float firingDistance = distance/((0.9902f*fireForce)-20.017f);
		float randomx = (UnityEngine.Random.value * 5f) + (10f/distance);
		// Spread is 96.545 × distance^-0.983 × a random value in [-1, 1]. At distance 10 that is
		// about ±10°, and a small target scales it to about ±2°. The first shot multiplies it
		// again by a random value in [-2, 2].
		degreesHeading = (Mathf.Atan2(ijnLocation.x - usnLocation.x, ijnLocation.z - usnLocation.z) * Mathf.Rad2Deg + 180);
		xoffset = Mathf.Pow(distance, -0.983f) * UnityEngine.Random.Range(-1f, 1f) * 96.545f;
		if (activeVessel.lastShotXY.x > usnLocation.x)
		{
			xoffset *= -1f;
		}
		if (ShipSize(usnShipID) == "small") xoffset *= 0.2f;
		else if (ShipSize(usnShipID) == "medium") xoffset *= 0.4f;
		else if (ShipSize(usnShipID) == "large") xoffset *= 0.7f;
		if (activeVessel.shotsfired == 0) xoffset *= UnityEngine.Random.Range(-2f, 2f);
		degreesHeading += xoffset;
		float rotationx = ijnVessel.transform.eulerAngles.x;
		float rotationz = ijnVessel.transform.eulerAngles.z;
		// The half-width for aircraft placement is 1, 1.5 or 2 units for small, medium or large
		// targets.
		float aircrafttargetarea = 2f;
		if (ShipSize(usnShipID) == "large") aircrafttargetarea = 4f;
		else if (ShipSize(usnShipID) == "medium") aircrafttargetarea = 3f;
		aircrafttargetarea *= 0.5f;
		switch(actionToTake)
		{
		case 3:
			float degreesElevation = activeVessel.lastShotSolution.y;
			float wanteddistance  = distance;
			// The aim is capped at gun range, and the flag lets the next turn move the ship if the
			// target stays out of reach.
			if (wanteddistance > gunparameters.z) 
			{
				wanteddistance = gunparameters.z;
				activeVessel.closinggunrange = true;
			}
			// This inverts the range curve: at d equal to gunparameters.z the root is 0, giving
			// elevation gunparameters.y. The root is real only when (d − z)/x is non-negative.
			float wantedelevation = (Mathf.Sqrt((wanteddistance-gunparameters.z)/gunparameters.x)-gunparameters.y)*-1f;
			float elevationdifference = wantedelevation - degreesElevation;
			if (elevationdifference < 0f) elevationdifference *= -1f;
			float ychange = UnityEngine.Random.Range(elevationdifference/2f, elevationdifference);
			if (activeVessel.lastShotHit) 
			{
				activeVessel.lastShotHit = false;
			}
			// The first shot aims at 80 to 120% of the true distance, capped at gun range.
			if (activeVessel.shotsfired == 0)
			{
				firingDistance = UnityEngine.Random.Range(0.8f, 1.2f); 
				firingDistance *= distance;
				if (firingDistance > gunparameters.z) firingDistance = gunparameters.z;
				degreesElevation = (Mathf.Sqrt((firingDistance-gunparameters.z)/gunparameters.x)-gunparameters.y)*-1f;
			}
			else
			{
				// The loop brackets the target: shotHistory x is elevation and y is distance. It
				// takes the highest elevation among shorter shots and the lowest among longer
				// ones, defaulting to 0° and 42°.
				float lowestelevation = 0f;
				float highestelevation = 42f;
				float lowestdistance = 0f;
				float highestdistance = (0.9902f*fireForce)-20.017f;
				for (int i = 0; i < activeVessel.shotHistory.Length; i++)
				{
					if (distance > activeVessel.shotHistory[i].y)
					{
						if (activeVessel.shotHistory[i].x > lowestelevation) 
						{
							lowestelevation = activeVessel.shotHistory[i].x;
							lowestdistance = activeVessel.shotHistory[i].y;
						}
					}
					else if (distance < activeVessel.shotHistory[i].y)
					{
						if (activeVessel.shotHistory[i].x < highestelevation)
						{
							highestelevation = activeVessel.shotHistory[i].x;
							highestdistance = activeVessel.shotHistory[i].y;
						}
					}
				}
				// Example: (10°, 8) and (20°, 12) at distance 10 gives a fraction of 0.5, so 15°
				// plus a random value within ±half of elevationdifference.
				if (lowestelevation!=0f && highestelevation !=42f)
				{
					highestdistance -= lowestdistance;
					distance -= lowestdistance;
					float percentatechange = distance/highestdistance;
					float interpolatedelevation = (highestelevation-lowestelevation)*percentatechange+lowestelevation;
					degreesElevation = interpolatedelevation + UnityEngine.Random.Range(elevationdifference/-2f, elevationdifference/2f);
				}
				else if (lowestelevation == 0f)
				{
					degreesElevation -= ychange * 2f;
				}
				else if (highestelevation==42f)
				{
					degreesElevation += ychange * 2f;
				}
				float elevationerror = Mathf.Abs(wantedelevation-degreesElevation);
				// A low elevation more than 15° from the computed solution is snapped to that
				// solution.
				if (elevationerror > 15f && degreesElevation < 10f)
				{
					degreesElevation = wantedelevation;
				}
			}
			// Elevations above 41° become 41.6° and negative ones become 0°.
			if (degreesElevation > 41f) 
			{
				degreesElevation = 41.6f;
			}
			else if (degreesElevation < 0f) 
			{
				degreesElevation = 0f;
			}
			Quaternion weaponRotation;
			if (GameDataManager.CurrentGameOptions[1] == 1)
			{
				// With option 1 set, turrets turn relative to the hull (heading − 90 − yaw,
				// wrapped to 0 to 360). Otherwise the whole ship is yawed to the firing heading
				// and checked at 90°; Slerp with t = 1 returns the target rotation.
				float turrentrotation = degreesHeading - 90f + (360f - activeVessel.transform.eulerAngles.y);
				if (turrentrotation < 0f) turrentrotation += 360f;
				else if (turrentrotation > 360f) turrentrotation -= 360f;
				GameDataManager.gunsontargetmodifier = CheckWeaponOnTarget(
					activeVessel, turrentrotation, degreesElevation, true);
			}
			else
			{
				ijnVessel.transform.rotation = Quaternion.Slerp(transform.rotation, 
				                                                Quaternion.Euler(ijnVessel.transform.eulerAngles.x, degreesHeading - 180f, 
				                                                ijnVessel.transform.eulerAngles.z), 1f);
				GameDataManager.gunsontargetmodifier = CheckWeaponOnTarget(
					activeVessel, 90f, degreesElevation, true);
			}
			// The chosen elevation is passed to ShotHistoryUpdate before any shell is spawned.
			ShotHistoryUpdate(activeVessel, degreesElevation);
			weaponRotation = Quaternion.Euler(degreesElevation - 180f, degreesHeading - 180f, 0f);
			GameObject shell = ijnProjectile;
			if (activeVessel.whichNavy == 0) 
			{
				shell = Projectile; 
			}
			int shellnumber = 0;
			// Convergence is −0.0157 × fireForce + 2.0701, scaled by how close the first mount
			// sits to the beam and signed by its side. Example: force 100, mount at 270° and
			// elevation 10° give about 0.5 × 1 × 2.25 ≈ 1.12.
			float convergence = (-0.0157f * fireForce) + 2.0701f;
			float convergedirection = -1f;
			float firingangle = activeVessel.gunMounts[shellnumber].localEulerAngles.y;
			if (firingangle > 180f)
			{
				convergedirection = 1f;
				firingangle -= 180f;
			}
			firingangle /= 90f;
			if (firingangle > 1f) firingangle = 2f - firingangle;
			convergence *= firingangle * convergedirection;
			float elevationmodifier = 10f; 
			if (degreesElevation != 0f) 
			{
				elevationmodifier = 8.0905f * Mathf.Pow(degreesElevation, -0.5564f);
				if (elevationmodifier > 10f) elevationmodifier = 10f;
			}
			// Aircraft carriers cap the elevation factor at 6.6.
			if (IsAircraftCarrier(activeVessel.shipID) && elevationmodifier > 6.6f) elevationmodifier = 6.6f;
			convergence *= elevationmodifier;
			int shelllabel = 0;
			GameObject shellmodel = shell;
			// gunMounts and gunfiringpattern are indexed by barrel number. Each firing barrel gets
			// forward force plus sideways force from its mount's x offset times the convergence,
			// and shells after the first get up to ±fireForce/25 extra on each axis unless
			// multipleshells is 1.
			foreach( Transform barrelposition in activeVessel.gunBarrels) 
			{
				if (gunfiringpattern[shellnumber] == 1)
				{
					shell = ObjectPoolManager.CreatePooled(shellmodel, barrelposition.position,
					                                       weaponRotation);
					shell.rigidbody.AddRelativeForce(forward * fireForce); 
					shell.rigidbody.AddRelativeForce(transform.TransformDirection(transform.right) * 
					                                 activeVessel.gunMounts[shellnumber].localPosition.x * convergence); 
					if (activeVessel.whichNavy == 0)
					{
						shell.name = "usn_projectile(Clone)" + shelllabel;
					}
					else shell.name = "ijn_projectile(Clone)" + shelllabel;
					if(shellnumber != 0 && GameDataManager.multipleshells != 1)
					{
						float modifier =  UnityEngine.Random.Range (-1f, 1f);
						shell.rigidbody.AddRelativeForce(forward * (fireForce / 25f) * modifier); 
						modifier = UnityEngine.Random.Range (-1f, 1f);
						shell.rigidbody.AddRelativeForce(transform.TransformDirection(transform.right) * 
						                                 (fireForce / 25f) * modifier);
					}
					Projectile shellProjectile = shell.GetComponent<Projectile>();
					shellProjectile.projectileCalibre = currentCalibre;
					shellProjectile.projectileDamageModifier = projectileDamageModifier;
					shellProjectile.projectileArmorPiercing = projectileArmorPiercing;
					activeVessel.lastShotSolution.x = degreesHeading;
					activeVessel.lastShotSolution.y = degreesElevation;
					// Pitch falls with calibre: 8 gives 1.0.
					shellProjectile.projectilepitch = (-0.05f*currentCalibre)+ 1.4f; 
					shelllabel++;
				}
				shellnumber++;
			}
			GameDataManager.enemyshootertag = activeVessel.tag;
			break;
		case 4:
			// Torpedoes launch at 75 force, or 95 for navy 1. Velocity is zeroed before the force
			// is added so that only the launch impulse sets the speed.
			activeVessel.torpsfired++;

			Quaternion torpedoRotation = Quaternion.Euler(180, degreesHeading + 180, 0);
			GameObject torpedomodel = ijnTorpedo;
			if (activeVessel.whichNavy == 0)
			{
				torpedomodel = Torpedo;
			}
			GameObject torpedo = ObjectPoolManager.CreatePooled(
				torpedomodel, new Vector3(ijnLocation.x, 1000.02f, ijnLocation.z),  torpedoRotation); 
			forward = transform.TransformDirection(transform.forward); 
			torpedo.rigidbody.velocity = Vector3.zero;
			torpedo.rigidbody.AddRelativeForce(forward * 75f); 
			if (activeVessel.whichNavy == 1)
			{
				torpedo.rigidbody.AddRelativeForce(forward * 20f); 
			}
			break;
			
		case 5:
			GameObject aircraftModel = ijnAircraftTorpedo;
			if (activeVessel.whichNavy == 0) 
			{
				// Torpedo bombers spawn over the target at its heading + 90°, shift randomly by up
				// to the area / 1.5, turn to GetTorpedoBomberAngle, back off 10 units and fly at
				// 75 force.
				if (gamedatamanager.currentLevel < 65)
				{
					aircraftModel = AircraftTorpedo; 
				}
				else aircraftModel = AircraftTorpedo2;
			}
			GameObject torpedoBomber = ObjectPoolManager.CreatePooled(aircraftModel, 
			                                                          new Vector3(
				playerVessel.transform.position.x, 1000.2f, playerVessel.transform.position.z), 
			                                                          Quaternion.Euler(0, playerVessel.transform.rotation.eulerAngles.y + 90f, 0));
			torpedoBomber.transform.Translate(Vector3.forward * UnityEngine.Random.Range(-aircrafttargetarea/1.5f, aircrafttargetarea/1.5f));
			float torpedobomberdirection = 1f;
			if (UnityEngine.Random.value < 0.5f) torpedobomberdirection = -1f;
			weaponRotation = Quaternion.Euler(0f, GetTorpedoBomberAngle(playerVessel), 0f);
			torpedoBomber.transform.localRotation = Quaternion.Slerp(transform.rotation, weaponRotation, 1f);
			torpedoBomber.transform.Translate(Vector3.forward * -10f);
			forward = transform.TransformDirection(transform.forward); 
			torpedoBomber.rigidbody.velocity = Vector3.zero;
			torpedoBomber.rigidbody.AddRelativeForce(forward * 75f); 
			AircraftCamera(torpedoBomber.transform, false, 0.5f, 14f, false);
			Aircraft launchedtorpedoBomber = torpedoBomber.GetComponent<Aircraft>();
			launchedtorpedoBomber.targetLocation = playerVessel.transform.position;
			break;
			
		case 6:
			GameObject bombermodel = ijnAircraftBomb;
			float altitude = 1008f;
			// Islands never send kamikazes. For navy 0 the model is replaced, but a kamikaze keeps
			// its lower altitude of 1001.
			if (IsIsland(shipID)) kamikaze = false;
			if (kamikaze) 
			{
				bombermodel = ijnAircraftKamikaze;
				altitude = 1001f;
			}
			if (activeVessel.whichNavy == 0) 
			{
				if (gamedatamanager.currentLevel < 65)
				{
					bombermodel = AircraftBomber; 
				}
				else 
				{
					bombermodel = AircraftBomber2;
				}
			}
			GameObject aerialBomber = ObjectPoolManager.CreatePooled(
				bombermodel, 
				new Vector3(
				playerVessel.transform.position.x, altitude, playerVessel.transform.position.z), 
				Quaternion.Euler(0, playerVessel.transform.rotation.eulerAngles.y + 90f, 0));
			aerialBomber.transform.Translate(Vector3.forward * UnityEngine.Random.Range(-aircrafttargetarea, aircrafttargetarea));
			weaponRotation = Quaternion.Euler(0, UnityEngine.Random.Range(0f, 360f), 0);
			aerialBomber.transform.localRotation = Quaternion.Slerp(transform.rotation, weaponRotation, 1f);
			aerialBomber.transform.Translate(Vector3.forward * -10f);
			forward = transform.TransformDirection(transform.forward); 
			aerialBomber.rigidbody.velocity = Vector3.zero;
			aerialBomber.rigidbody.AddRelativeForce(forward * 75f); 
			Aircraft launchedPlane = aerialBomber.GetComponent<Aircraft>();
			launchedPlane.targetLocation = playerVessel.transform.position;
			// Aircraft carriers give non-kamikaze planes action 7 and other launchers give action
			// 6. The listed ship IDs force 7 even for kamikazes.
			if (IsAircraftCarrier(shipID))
			{
				if (!kamikaze) launchedPlane.actionToTake = 7;
			}
			else if (!kamikaze) launchedPlane.actionToTake = 6;
			if (activeVessel.shipID == 18 || activeVessel.shipID == 19 || activeVessel.shipID == 20 || 
			    activeVessel.shipID == 23  || activeVessel.shipID == 24 || activeVessel.shipID == 25)
			{
				launchedPlane.actionToTake = 7;
			}
			if (!kamikaze) AircraftCamera(aerialBomber.transform, false, 0.5f, 45f, false);
			else AircraftCamera(aerialBomber.transform, false, 0.5f, 15f, false);
			break;
	
		case 7:
			// The final rotation keeps the ship's original pitch and roll and uses a yaw of 90°.
			// newXLocation is the ship's z minus its speed, marking the end of the depth-charge
			// run.
			ijnVessel.transform.LookAt(GameDataManager.playershipsonlevel[GameDataManager.activePlayerSlot].transform);
			ijnVessel.transform.rotation = Quaternion.Slerp(transform.rotation, 
			                                                Quaternion.Euler(rotationx, 90f, 
			                                                 rotationz), 1f);			 	
			activeVessel.newXLocation = activeVessel.transform.position.z - activeVessel.shipSpeed.y;
			activeVessel.depthchargerun = true;
			ObjectPoolManager.CreatePooled(sonarping, ijnVessel.transform.position, ijnVessel.transform.rotation);
			break;
			
		case 8:
			ObjectPoolManager.CreatePooled(sonarping, ijnVessel.transform.position, ijnVessel.transform.rotation);

			// Three charges drop at rising heights with heading jitter widening from ±2° to ±6°,
			// each pushed with 15 force along the shared forward axis.
			float angletotarget = Mathf.Atan2(ijnLocation.x - usnLocation.x, ijnLocation.z - usnLocation.z) * Mathf.Rad2Deg + 90f; 
			weaponRotation = Quaternion.Euler(0f, angletotarget + 90f  + UnityEngine.Random.Range(-2f, 2f), 0f);
			GameObject depthcharge1 = ObjectPoolManager.CreatePooled(
				ijnDepthCharge, new Vector3(ijnVessel.transform.position.x, 1000.5f, ijnVessel.transform.position.z), 
				weaponRotation);
			depthcharge1.rigidbody.AddRelativeForce(forward * 15f); 
			weaponRotation = Quaternion.Euler(0f, angletotarget + 90f  + UnityEngine.Random.Range(-4f, 4f), 0f);
			GameObject depthcharge2 = ObjectPoolManager.CreatePooled(
				ijnDepthCharge, new Vector3(ijnVessel.transform.position.x, 1002.1f, ijnVessel.transform.position.z), 
				weaponRotation);
			depthcharge2.rigidbody.AddRelativeForce(forward * 15f); 
			weaponRotation = Quaternion.Euler(0f, angletotarget + 90f  + UnityEngine.Random.Range(-6f, 6f), 0f);
			GameObject depthcharge3 = ObjectPoolManager.CreatePooled(
				ijnDepthCharge, new Vector3(ijnVessel.transform.position.x, 1004.1f, ijnVessel.transform.position.z), 
				weaponRotation);
			depthcharge3.rigidbody.AddRelativeForce(forward * 15f); 
			depthcharge1.name = "depthcharge1";
			depthcharge2.name = "depthcharge2";
			depthcharge3.name = "depthcharge2";
			break;
		}
		// Labels are appended only for the firing codes; codes 5 and 6 both read "Aircraft".
		switch(actionToTake)
		{
		case 3:
			enemyactionText.Text += "Main Guns";
			break;
		case 4:
			enemyactionText.Text += "Torpedo";
			break;
		case 5:
			enemyactionText.Text += "Aircraft";
			break;
		case 6:
			enemyactionText.Text += "Aircraft";
			break;
		case 7:
			enemyactionText.Text += "Search";
			break;
		case 8:
			enemyactionText.Text += "Depth Charge";
			break;
		}
	}
}
