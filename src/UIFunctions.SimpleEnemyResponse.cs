/*
 * Runs one enemy unit's turn and, separately, brings the complete-action button back in. After a
 * delay, the coroutine reads the enemy vessel, its chosen player target and shared GameDataManager
 * state, then picks an action code through a chain of rules in which each later match overwrites
 * the earlier ones. Codes below 3 move, hold or disengage the vessel, write a label to
 * enemyactionText and end the coroutine. Higher codes fire guns or a torpedo, or launch aircraft,
 * then append the weapon label. Between turns the vessel carries its aim state in fields such as
 * lastShotSolution, shotHistory, lastShotHit and closinggunrange. BringInCompleteButton either
 * resumes an auto-advance coroutine or animates the button and HUD.
 */
using UnityEngine;
using System.Collections;

public partial class UIFunctions : MonoBehaviour
{
	/// <summary>
	/// Waits time seconds, then resolves the enemy at shipindex in
	/// GameDataManager.enemyvesselsonlevel against the player vessel returned by
	/// GetTargetPlayerVessel. ijnVessel is the GameObject that is moved, rotated and used as the
	/// firing origin. tag chooses the parking height once the vessel has fully disengaged.
	/// </summary>
	private IEnumerator SimpleEnemyResponse(GameObject ijnVessel, float time, int shipindex, string tag)
    {
        // Nothing is read before the wait, so positions and flags reflect the scene as it stands
        // after the delay.
        yield return new WaitForSeconds(time);		
		
		Vessel activeVessel = GameDataManager.enemyvesselsonlevel[shipindex];
		
		Vessel playerVessel = GetTargetPlayerVessel(activeVessel);
		

		int usnShipID = playerVessel.shipID;
		
		Vector3 ijnLocation = ijnVessel.transform.position;
		Vector3 usnLocation = playerVessel.transform.position;

        Vector3 ijn0Location = new Vector3(0, 0, 0);
        Vector3 ijn1Location = new Vector3(0, 0, 0);
        Vector3 ijn2Location = new Vector3(0, 0, 0);
        // Slots 1 and 2 are read only when enemyNumberofShips is at least 2 or 3, so
        // enemyshipsonlevel needs no entries past that count; missing slots stay at the origin.
        int numberOfOpponents = GameDataManager.enemyNumberofShips;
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
		
		
		// The gun size is used three ways: compared against the target's belt armor, copied onto
		// each shell as its calibre, and used to set the shell pitch.
		float currentCalibre = GameDataManager.shipdata_gunsize[shipID];
		
		
		
		float fireForce = GetFireForce((int)currentCalibre);
		
		
		
		
		// The turn counter rises on every call that gets past the delay, whatever action is
		// finally chosen.
		activeVessel.turnNumber ++;


        Vector3 gunparameters = new Vector3(0, 0, 0);
        // Islands keep a zero gun parameter vector and measure from their pivot point. For other
        // ships, z acts as maximum gun range and y as the elevation at that range in the elevation
        // formula used below.
        if (!IsIsland(shipID))
        {
            gunparameters = GameDataManager.shipdata_gunparameters[shipID];
        }
        else
        {
            ijnLocation = activeVessel.pivotpoint.position;
        }

        // Doubled wind shortens the reachable distance by windY times 20 in both firingDistance
        // and the shot-history bracket.
        float windY = GameDataManager.windY * 2;



		// Codes used here: -3 disengaged, -2 disengaging, -1 hold, 1 moveBack, 2 moveForward, 3
		// main guns, 4 torpedo, 5 torpedo bomber, 6 bombers, 7 search, 8 depth charge. Guns is the
		// default, and later blocks overwrite earlier choices.
		int actionToTake = 3;
        // These stay at 1 unless the armor branch below changes them; the gun case copies them
        // onto every shell it fires.
        float projectileDamageModifier = 1;
        float projectileArmorPiercing = 1;

        float distance = Vector3.Distance(ijnVessel.transform.position, usnLocation);
		
		
		

        // Daylight carriers default to bombers (6). With chance 0.4, or 0.2 for IsAircraftCarrier
        // ships, 6 drops to 5 (torpedo bomber), but never when the target is a submarine.
        if (IsCarrier(shipID) && !GameDataManager.isNight)
        {
            actionToTake = 6;
            float chancefortorpedobomber = 0.4f;
            if (IsAircraftCarrier(shipID))
            {
                chancefortorpedobomber = 0.2f;
            }
            if (Random.value < chancefortorpedobomber && !IsSubmarine(playerVessel.shipID))
            {
                actionToTake -= 1;
            }
        }
        else if (GameDataManager.shipdata_gunparameters[shipID].z == 0 && !IsIsland(shipID))
        {
            actionToTake = -1;
            // Ships with zero gun range either hold or retreat. The retreat chance is 0.5 plus
            // total damage, so at damage 0.5 or more the roll always retreats.
            if (Random.value < 0.5f + activeVessel.vesselTotalDamage)
            {
                actionToTake = 2;
            }
            // A surfaced target within 7 units forces a retreat regardless of the roll.
            if (distance < 7 && !playerVessel.submerged)
            {
                actionToTake = 2;
            }
        }
        else if (IsAircraftCarrier(shipID))
        {
            // Against target ship IDs 5 or 6, the same damage-weighted hold-or-retreat roll
            // replaces the default guns.
            if (usnShipID == 6 || usnShipID == 5)
            {
                actionToTake = -1;
                if (Random.value < 0.5f + activeVessel.vesselTotalDamage)
                {
                    actionToTake = 2;
                }
            }
        }
        else if (distance > gunparameters.z)
        {
            // A target beyond gun range z makes the ship move (1) instead of firing.
            actionToTake = 1;
        }
        else if (!IsIsland(shipID))
        {


            // The target's belt armor counts half beyond 75% of gun range. For example, with z =
            // 20 and distance 16 the ratio is 0.8, so armor 10 becomes 5.
            float usnArmor = gamedatamanager.shipdata_beltarmor[usnShipID];
            if (distance / gunparameters.z > 0.75f)
            {
                usnArmor /= 2;
            }


            // When the calibre cannot beat the armor, a torpedo-armed ship whose previous
            // takenaction was 1 keeps moving (1) instead of firing.
            if (currentCalibre <= usnArmor && HasTorpedoes(shipID) && activeVessel.takenaction == 1)
            {
                actionToTake = 1;
            }
            else if (usnArmor == 0)
            {
                // Unarmored target: armor piercing 8 and damage twice gunmultiplier over 3; for
                // example, a multiplier of 3 gives a damage modifier of 2.
                projectileArmorPiercing = 8;
                projectileDamageModifier *= 2 * GameDataManager.shipdata_gunmultiplier[shipID] / 3;
            }
            else if (usnArmor >= currentCalibre)
            {
                // When the armor matches or exceeds the calibre, the damage modifier becomes
                // negative (-0.1 times multiplier over 3) and armor piercing drops to 0.5.
                projectileDamageModifier = (-0.1f) * GameDataManager.shipdata_gunmultiplier[shipID] / 3;
                projectileArmorPiercing = 0.5f;
            }
            else
            {
                // When the calibre beats the armor, the damage modifier is multiplier over 3 and
                // armor piercing is 2.
                projectileDamageModifier = 1 * GameDataManager.shipdata_gunmultiplier[shipID] / 3;
                projectileArmorPiercing = 2;

            }
        }

        // A burning carrier retreats (2) instead of launching.
        if (activeVessel.vesselIsBurning && IsCarrier(shipID))
        {
            actionToTake = 2;
        }


        // Each turn a burning vessel has a 30% chance to stop burning, which sets smokeDown.
        if (activeVessel.vesselIsBurning && Random.value < 0.3f)
        {
            activeVessel.smokeDown = true;
            activeVessel.vesselIsBurning = false;
        }

        bool kamikaze = false;
        // The 10% kamikaze roll only matters in the bomber case, and islands cancel it there.
        if (Random.value < 0.1 && IsAircraftCarrier(activeVessel.shipID))
        {
            kamikaze = true;
        }



        float lastx = activeVessel.lastShotXY.x;
        float lasty = activeVessel.lastShotXY.y;

        float xoffset = lastx - usnLocation.x;
        // xoffset is recomputed before it is used for aiming. yoffset is the last shot's y minus
        // the target's z, and only its sign is tested below.
        float yoffset = lasty - usnLocation.z;

        // Before any shot has been fired, the stored heading is seeded with the vessel's current
        // yaw.
        if (activeVessel.shotsfired == 0)
        {
            activeVessel.lastShotSolution.x = activeVessel.transform.eulerAngles.y;
        }

        // After a miss with a positive yoffset while the stored elevation is at or above the
        // max-range elevation y, a gun ship moves (1), and the stored elevation is clamped back to
        // y.
        if (!IsCarrier(shipID) && HasGuns(shipID) && yoffset > 0 && activeVessel.lastShotSolution.y >= gunparameters.y && !activeVessel.lastShotHit)
        {
            actionToTake = 1;
            activeVessel.lastShotSolution.y = gunparameters.y;

        }
		
		
		// A nonzero lastShotSolution.z, written by the movement branch, overrides the heading once
		// and is then cleared so the following turn falls back to x.
		float degreesHeading = activeVessel.lastShotSolution.x;
        if (activeVessel.lastShotSolution.z != 0)
        {
            degreesHeading = activeVessel.lastShotSolution.z;
            activeVessel.lastShotSolution.z = 0;
        }

        // Signed here; it is turned into an absolute value before the close-quarters check further
        // down.
        float zdist = ijnLocation.z - usnLocation.z;

        // Within 14 units of a medium or large target, torpedo-armed ships with fewer than 5
        // torpedoes fired choose a torpedo.
        if (distance < 14)
        {
            if (ShipSize(usnShipID) == "medium" || ShipSize(usnShipID) == "large")
            {
                if (HasTorpedoes(shipID) && activeVessel.torpsfired < 5)
                {
                    actionToTake = 4;
                }
            }
        }
        else if (distance < 8 && HasTorpedoes(shipID) && !IsSubmarine(usnShipID) && activeVessel.torpsfired < 5)
        {
            actionToTake = 4;
        }

        // The submerged-target rules override everything above. Non-island ships hold 60% of the
        // time; otherwise a second, independent roll decides between advancing (only beyond 8
        // units) and retreating.
        if (playerVessel.submerged)
        {
            float mindistance = 7f;
            if (!IsIsland(shipID))
            {
                if (Random.value < .6f)
                {
                    actionToTake = -1;
                }
                else if (Random.value < .25f && distance > 8)
                {
                    actionToTake = 1;
                }
                else
                {
                    actionToTake = 2;
                }
            }
            // Within 7 units the target is always detected, and the close range threshold widens
            // from 7 to 9.
            if (distance < 7f)
            {
                playerVessel.detected = true;
                mindistance = 9f;
            }


            // Escorts within 16 units of an undetected target advance or retreat at even odds, and
            // detect it inside 8 units.
            if (IsEscort(shipID) && distance < 16 && !playerVessel.detected)
            {
                if (Random.value < .5f)
                {
                    actionToTake = 2;
                }
                else
                {
                    actionToTake = 1;
                }
                if (distance < 8)
                {
                    playerVessel.detected = true;
                }
            }

            // Once detected: ships without guns inside the threshold retreat. Others inside the
            // threshold fire when speed.y exceeds 1.5, else toss a coin. Escorts outside it
            // advance above speed 2.5, else retreat.
            if (playerVessel.detected)
            {
                if (!HasGuns(shipID) && distance < mindistance)
                {
                    actionToTake = 2;
                }
                else if (distance < mindistance)
                {
                    if (activeVessel.shipSpeed.y > 1.5f)
                    {
                        actionToTake = 3;
                    }
                    else if (Random.value < .5f)
                    {
                        actionToTake = 2;
                    }
                    else
                    {
                        actionToTake = 3;
                    }
                }
                else if (IsEscort(shipID))
                {
                    if (activeVessel.shipSpeed.y > 2.5f)
                    {
                        actionToTake = 1;
                    }
                    else
                    {
                        actionToTake = 2;
                    }
                }
                // Escorts inside the threshold always end on guns, overriding the branches just
                // above.
                if (IsEscort(shipID) && distance < mindistance)
                {

                    actionToTake = 3;
                }
            }



        }


        // closinggunrange is set by the gun case when the target was out of range; here it forces
        // an advance and clears itself.
        if (activeVessel.closinggunrange && !IsIsland(shipID) && activeVessel.lastShotSolution.z < distance + 1.5f)
        {
            actionToTake = 1;
            activeVessel.closinggunrange = false;
        }



        // maglasthit forces a retreat half the time and is cleared only when that retreat is
        // chosen.
        if (activeVessel.maglasthit && !IsIsland(shipID)&&Random.value > 0.5f)
        {
            actionToTake = 2;
            activeVessel.maglasthit = false;

        }


        if (zdist < 0)
        {
            zdist = usnLocation.z - ijnLocation.z;
        }
        // When within 3 units along z, escorts fire if the straight-line distance exceeds 3 and
        // retreat otherwise; every other non-island ship retreats.
        if (zdist < 3 && !IsIsland(shipID))
        {
            if (IsEscort(shipID))
            {
                actionToTake = 3;
                if (distance > 3)
                {
                    actionToTake = 3;
                }
                else
                {
                    actionToTake = 2;
                }
            }
            else
            {
                actionToTake = 2;
            }
        }


        //TAKE DISENGAGE ACTION
        if (activeVessel.vesselTotalDamage > 1 && activeVessel.shipSpeed.y > 1 && !GameDataManager.noduds && activeVessel.disengaging == 0)
        {
            // Disengaging needs damage above 1, speed above 1, noduds off and no disengage under
            // way. The threshold starts at 1.5, drops to 0.75 for ships without guns, and for
            // carriers is 0.75 at night (0.5 against player ship 0) or 1.25 by day.
            float disengagemodifier = 1.5f;
            if (!HasGuns(shipID))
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
                else
                {
                    disengagemodifier = 1.25f;
                }
            }

            // Each enemy already sunk lowers the threshold by 0.2. With damage 1.2 and one
            // sinking, 1.2 beats Random.value times 1.3 unless the roll exceeds about 0.92; once
            // the threshold is 1 or less, damage above 1 always passes.
            disengagemodifier -= (GameDataManager.enemysunk * 0.2f);


            if (activeVessel.vesselTotalDamage > (Random.value * disengagemodifier))
            {
                // disengaging is already 0 here, so a surfaced target always starts a disengage.
                // Against a submerged target it needs detection, and escorts then succeed only 30%
                // of the time.
                if (activeVessel.disengaging == 0 && !playerVessel.submerged)
                {
                    activeVessel.disengaging = 1;
                }
                else if (playerVessel.detected)
                {
                    if (IsEscort(shipID))
                    {
                        if (Random.value < 0.3f)
                        {
                            activeVessel.disengaging = 1;
                        }
                    }
                    else
                    {
                        activeVessel.disengaging = 1;
                    }
                }


            }
        }



        // A carrier at damage 1 or more retreats instead of attacking.
        if (activeVessel.vesselTotalDamage >= 1 && IsCarrier(activeVessel.shipID))
        {
            actionToTake = 2;
        }


        // An active disengage at speed above 1 overrides every earlier choice with -2.
        if (activeVessel.disengaging > 0 && activeVessel.shipSpeed.y > 1)
        {
            actionToTake = -2;
        }

        // A submerged enemy fires torpedoes inside 14 units and otherwise advances, even while
        // disengaging.
        if (activeVessel.submerged)
        {
            if (distance < 14)
            {
                actionToTake = 4;
            }
            else
            {
                actionToTake = 1;
            }

        }


        // Islands act only in daylight against a surfaced target, launching bombers. They
        // otherwise hold.
        if (IsIsland(shipID))
        {
            if (!GameDataManager.isNight && !playerVessel.submerged)
            {
                actionToTake = 6;
                float vesselsize = 0;
                float vesselDamage = 0;
                for (int i = 0; i < activeVessel.otherCompartments.Length; i++)
                {
                    vesselsize += activeVessel.otherCompartments[i].compartmentMaximumDamage;

                    vesselDamage += activeVessel.otherCompartments[i].compartmentCurrentDamage;
                }

                // When every compartment's damage equals its maximum, the island counts as
                // destroyed: it holds, enemysunk is set to the full enemy count, player action 18
                // is enabled and updateactions is flagged.
                if (vesselDamage == vesselsize)
                {
                    actionToTake = -1;
                    GameDataManager.enemysunk = GameDataManager.enemyNumberofShips;
                    playerVessel.capableactions[18] = true;
                    GameDataManager.updateactions = true;
                }
            }
            else
            {
                actionToTake = -1;
            }
        }

        // Carriers never fire main guns; a leftover guns choice becomes a retreat.
        if (actionToTake == 3 && IsCarrier(shipID))
        {
            actionToTake = 2;
        }

       



        // Movement branch for codes -2, -1, 1 and 2. Non-escorts within 8 units never advance, and
        // damage above 1.6 forces a retreat unless the ship is disengaging.
        if (actionToTake < 3)
        {
            
            bool drifting = false;
            bool reversedir = false;
            if (actionToTake == 1 && distance < 8f && !IsEscort(shipID))
            {
                actionToTake = 2;
            }
            else if (activeVessel.vesselTotalDamage > 1.6 && actionToTake != -2)
            {
                actionToTake = 2;
            }
            // A ship with speed below 0.1 cannot move, so any positive move becomes a hold;
            // non-islands record this as drifting so the label reads No Action.
            if (actionToTake > 0 && activeVessel.shipSpeed.y < 0.1f)
            {
                actionToTake = -1;
                if (!IsIsland(shipID))
                {
                    drifting = true;
                }
            }




            float moveDirection = 1;

            // The current heading is saved into lastShotSolution.z, and the heading step near the
            // top of the next turn uses it once.
            activeVessel.lastShotSolution.z = degreesHeading;
            bool willmove = false;

            if (distance < 7 && actionToTake == 1 && !IsEscort(shipID))
            {
                actionToTake = 2;
            }

            // When the enemy sits at lower z than the target, 1 and 2 swap so the labels still
            // mean closer and farther. For example, at enemy z 5 and target z 10, a retreat (2)
            // becomes moveBack (1) and is labelled Move Farther.
            if (ijnVessel.transform.position.z < usnLocation.z)
            {
                reversedir = true;
            }


            if (reversedir && actionToTake == 1)
            {
                actionToTake = 2;
            }
            else if (reversedir && actionToTake == 2)
            {
                actionToTake = 1;
            }



            // Code 1 targets z minus speed and code 2 (direction -1) targets z plus speed; with z
            // 20 and speed 2 that gives 18 or 22. Slerp with t = 1 snaps the yaw straight to 45 or
            // -45.
            if (actionToTake == 1)
            {


                activeVessel.moveBack = true;

                willmove = true;
            }
            else if (actionToTake == 2)
            {

                activeVessel.moveForward = true;

                moveDirection = -1;
                willmove = true;
            }
            // A -2 action also passes here, but its target and rotation are replaced below while
            // the disengage counter is under 4.
            if (!IsIsland(shipID) && actionToTake != -1)
            {
                activeVessel.newXLocation = ijnVessel.transform.position.z - (moveDirection * activeVessel.shipSpeed.y);
                if (activeVessel.shipID != 0)
                {
                    ijnVessel.transform.localRotation = Quaternion.Slerp(transform.rotation, Quaternion.Euler(ijnVessel.transform.eulerAngles.x, 45f * moveDirection, ijnVessel.transform.eulerAngles.z), 1);
                }
            }

            if (actionToTake == -1)
            {

                // A hold marks the turn done immediately; move actions leave ActionDone to other
                // code.
                GameDataManager.ActionDone = true;
                willmove = true;
            }
            else if (actionToTake == -2)
            {

                if (!IsIsland(shipID))
                {
                    // A disengage started at 1 becomes 2 and then 3 on the next two turns, moving
                    // ahead each time. On the third turn it reaches 4, and the ship sleeps, is set
                    // to 10, counts as sunk and becomes code -3.
                    activeVessel.disengaging += 1;
                    if (activeVessel.disengaging < 4)
                    {
                        activeVessel.newXLocation = activeVessel.transform.position.z + activeVessel.shipSpeed.y;
                        activeVessel.transform.localRotation = Quaternion.Slerp(transform.rotation, Quaternion.Euler(activeVessel.transform.eulerAngles.x, -90f, activeVessel.transform.eulerAngles.z), 1);
                        activeVessel.moveAhead = true;
                    }
                    else
                    {
                        activeVessel.SleepVessel();
                        activeVessel.disengaging = 10;
                        GameDataManager.enemysunk += 1;

                        // The disengaged ship is parked high above the play area, 3100, 3200 or
                        // 3300 by tag, so the three tagged enemies do not share a spot.
                        if (tag == "IJN0")
                        {
                            ijnVessel.transform.position = new Vector3(activeVessel.transform.position.x, 3000f + 100f, activeVessel.transform.position.z);
                        }
                        else if (tag == "IJN1")
                        {
                            ijnVessel.transform.position = new Vector3(activeVessel.transform.position.x, 3000f + 200f, activeVessel.transform.position.z);
                        }
                        else if (tag == "IJN2")
                        {
                            ijnVessel.transform.position = new Vector3(activeVessel.transform.position.x, 3000f + 300f, activeVessel.transform.position.z);
                        }
                       

                        activeVessel.transform.localRotation = Quaternion.Slerp(transform.rotation, Quaternion.Euler(activeVessel.transform.eulerAngles.x, -90f, activeVessel.transform.eulerAngles.z), 1);
                        actionToTake = -3;
                    }

                }
                willmove = true;
            }



            // yield break ends the coroutine here, so no weapon code below runs on a movement
            // turn.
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
                        enemyactionText.Text += "Hold Course";
                    }
                    else
                    {
                        enemyactionText.Text += "No Action";
                    }
                }
                else if (actionToTake == 1)
                {
                    if (!reversedir)
                    {
                        enemyactionText.Text += "Move Closer";
                    }
                    else
                    {
                        enemyactionText.Text += "Move Farther";
                    }
                }
                else if (actionToTake == 2)
                {
                    if (!reversedir)
                    {
                        enemyactionText.Text += "Move Farther";
                    }
                    else
                    {
                        enemyactionText.Text += "Move Closer";
                    }
                }
                else if (actionToTake == -2)
                {
                    // The shown step is the counter minus 1, so counters 2 and 3 read Disengage 1
                    // and Disengage 2.
                    enemyactionText.Text += "Disengage " + (activeVessel.disengaging - 1);
                }
                else if (actionToTake == -3)
                {
                    enemyactionText.Text += "Disengaged";
                    GameDataManager.ActionDone = true;
                    activeVessel.wakesprite.Hide(true);
                }
                yield break;
            }




        }







        // Weapon branch. firingDistance divides the wind-adjusted distance by the reach 0.9902 ×
        // fireForce − 20.017; with fireForce 100, distance 30 and no wind that is 30 / 79.003 ≈
        // 0.38.
        Vector3 forward = transform.TransformDirection(transform.forward);
        float firingDistance = (distance - windY * 20) / (0.9902f * fireForce - 20.017f);
        float randomx = Random.value * 5 + (10 / distance);
        // Atan2 of the x and z differences gives the bearing in degrees; adding 360 keeps the
        // result positive for Quaternion.Euler.
        degreesHeading = Mathf.Atan2((ijnLocation.x - usnLocation.x), ijnLocation.z - usnLocation.z) * Mathf.Rad2Deg + 360;

        // Scatter shrinks with distance: 96.545 × distance^-0.983 is about 10 at distance 10, so
        // the spread is up to ±10 degrees before the size scaling.
        xoffset = Mathf.Pow(distance, -0.983f) * Random.Range(-1f, 1f) * 96.545f;
        if (activeVessel.lastShotXY.x > usnLocation.x)
        {
            xoffset *= -1;

        }

        // Larger targets get wider scatter: small 0.2, medium 0.4, large 0.7 of the base.
        if (ShipSize(usnShipID) == "small")
        {

            xoffset *= 0.2f;
        }
        else if (ShipSize(usnShipID) == "medium")
        {
            xoffset *= 0.4f;
        }
        else if (ShipSize(usnShipID) == "large")
        {
            xoffset *= (0.7f);
        }

        // On the first shot the scatter is further multiplied by a random factor between -2 and 2.
        if (activeVessel.shotsfired == 0)
        {
            xoffset *= Random.Range(-2f, 2f);
        }

        degreesHeading += xoffset;




        float rotationx = ijnVessel.transform.eulerAngles.x;
        float rotationz = ijnVessel.transform.eulerAngles.z;

        {



            // Only gun shots correct for crosswind; for example, windX 0.1 with firingDistance
            // 0.38 adds about 3 degrees.
            if (actionToTake == 3)
            {
                degreesHeading += GameDataManager.windX * (firingDistance * 80);
            }

           
        }
        // The aircraft spread is 2, 3 or 4 by target size, halved to 1, 1.5 or 2 along the spawn
        // axis.
        float aircrafttargetarea = 2f;
        if (ShipSize(usnShipID) == "large")
        {
            aircrafttargetarea = 4f;
        }
        else if (ShipSize(usnShipID) == "medium")
        {
            aircrafttargetarea = 3f;
        }
        aircrafttargetarea *= 0.5f;

        Quaternion weaponRotation;

        switch (actionToTake)
        {
            case 3:

                // Guns rotate only while gunsaimed is false.
                if (!activeVessel.gunsaimed)
                {
                    activeVessel.RotateGuns();
                }

                float degreesElevation = activeVessel.lastShotSolution.y;

                float wanteddistance = distance;
                // An out-of-range target is aimed at maximum range, and closinggunrange is set so
                // the next turn advances.
                if (wanteddistance > gunparameters.z)
                {
                    wanteddistance = gunparameters.z;
                    activeVessel.closinggunrange = true;
                }
                // Elevation is y − sqrt((d − z)/x), so at maximum range it equals y. For example,
                // with x = −0.1, y = 40 and z = 30, a distance of 20 gives 40 − sqrt(100) = 30.
                float wantedelevation = ((Mathf.Sqrt((wanteddistance - gunparameters.z) / gunparameters.x)) - gunparameters.y) * -1;

                float elevationdifference = wantedelevation - degreesElevation;
                if (elevationdifference < 0)
                {
                    elevationdifference *= -1;
                }
                // The correction step is a random amount between half and all of the gap to the
                // wanted elevation.
                float ychange = Random.Range(elevationdifference / 2, elevationdifference);


                // After a hit, unless CurrentAction is 15 or 16, the elevation step shrinks to a
                // tenth and two thirds of the scatter is taken back off the heading.
                if (activeVessel.lastShotHit && GameDataManager.CurrentAction != 15 && GameDataManager.CurrentAction != 16)
                {

                    ychange /= 10;
                    degreesHeading -= xoffset - xoffset / 3; 
                }

                if (activeVessel.lastShotHit)
                {
                    activeVessel.lastShotHit = false; 
                }



                // The first shot guesses the range as distance times 0.8 to 1.2, clamps it to the
                // gun range and converts it with the same formula.
                if (activeVessel.shotsfired == 0)
                {
                    firingDistance = Random.Range(0.8f, 1.2f);
                    firingDistance *= distance;
                    if (firingDistance > gunparameters.z)
                    {
                        firingDistance = gunparameters.z;
                    }

                    degreesElevation = ((Mathf.Sqrt((firingDistance - gunparameters.z) / gunparameters.x)) - gunparameters.y) * -1;
                }
                else
                {
                    float lowestelevation = 0;
                    float highestelevation = 45;

                    float lowestdistance = 0;
                    float highestdistance = (0.9902f * fireForce - 20.017f);

                    highestdistance -= windY * 20;

                    // shotHistory stores elevation in x and landing distance in y. The loop keeps
                    // the highest elevation that fell short and the lowest that went beyond,
                    // starting from the bounds 0 and 45.
                    for (int i = 0; i < activeVessel.shotHistory.Length; i ++)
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



                    // With both brackets found, the elevation is interpolated linearly. For
                    // example, (10°, 20) and (20°, 40) at distance 30 give 0.5 and 15°, then
                    // jitter of ± half the gap is added. Entries at exactly 0 or 45 count as no
                    // bracket.
                    if (lowestelevation != 0 && highestelevation != 45)
                    {

                        highestdistance -= lowestdistance;
                        distance -= lowestdistance;
                        float percentatechange = distance / highestdistance;
                        float interpolatedelevation = (highestelevation - lowestelevation) * percentatechange + lowestelevation;


                        degreesElevation = interpolatedelevation + Random.Range((elevationdifference / -2), (elevationdifference / 2));
                    }
                    else if (lowestelevation == 0)
                    {
                        degreesElevation -= ychange * 2;
                    }
                    else if (highestelevation == 45)
                    {
                        degreesElevation += ychange * 2;
                    }

                    float elevationerror = Mathf.Abs(wantedelevation - degreesElevation);

                    // A large error at low elevation snaps straight to the computed wanted
                    // elevation.
                    if (elevationerror > 15f && degreesElevation < 10)
                    {
                        degreesElevation = wantedelevation;
                    }
                }



                // Any elevation above 41 is set to 41.6, and negative values to 0.
                if (degreesElevation > 41)
                {
                    degreesElevation = 41.6f;
                }
                else if (degreesElevation < 0)
                {
                    degreesElevation = 0;
                }


                GameDataManager.gunsontargetmodifier = CheckWeaponOnTarget(activeVessel, 90f, degreesElevation, true);

                
                

                // The history is recorded after clamping, so the next bracket search sees the
                // elevation actually fired.
                ShotHistoryUpdate(activeVessel, degreesElevation);
                if (activeVessel.shipID != 0)
                {
                    ijnVessel.transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.Euler(ijnVessel.transform.eulerAngles.x, degreesHeading, ijnVessel.transform.eulerAngles.z), 1);
                }
                // Pitch is elevation minus 180 with the computed heading as yaw.
                weaponRotation = Quaternion.Euler(degreesElevation - 180f, degreesHeading, 0);



                GameObject shell = ijnProjectile;
                if (activeVessel.whichNavy == 0)
                {
                    shell = Projectile;
                }

                int shellnumber = 0;
                // Convergence starts at −0.0157 × fireForce + 2.0701, about 0.5 at fireForce 100.
                // It is scaled by how far the first mount's local yaw is from dead ahead: a yaw of
                // 270 folds to 1, and a yaw of 45 gives −0.5.
                float convergence = (-0.0157f * fireForce) + 2.0701f;
                float convergedirection = -1;
                float firingangle = activeVessel.gunMounts[shellnumber].transform.localEulerAngles.y;
                if (firingangle > 180)
                {
                    convergedirection = 1;
                    firingangle -= 180;
                }
                firingangle /= 90;
                if (firingangle > 1)
                {
                    firingangle = 2 - firingangle;
                }
                convergence *= firingangle * convergedirection;

                

                // The elevation factor 8.0905 × e^−0.5564 falls as elevation rises: 8.09 at 1°,
                // about 3.74 at 4°, and 10 at 0° or when capped. Aircraft carriers cap it at 6.6.
                float elevationmodifier = 10;
                if (degreesElevation != 0)
                {
                    elevationmodifier = (8.0905f * Mathf.Pow(degreesElevation, -0.5564f));
                    if (elevationmodifier > 10)
                    {
                        elevationmodifier = 10;
                    }
                }


                if (IsAircraftCarrier(activeVessel.shipID) && elevationmodifier > 6.6f)
                {
                    elevationmodifier = 6.6f;
                }
                convergence *= elevationmodifier;

                int shelllabel = 0;
                GameObject shellmodel = shell;

                // shellnumber counts every barrel and indexes both gunfiringpattern and gunMounts,
                // so each needs an entry per barrel; shelllabel counts only the shells actually
                // fired.
                foreach (Transform barrelposition in activeVessel.gunBarrels)
                {
                    if (gunfiringpattern[shellnumber] == 1)
                    {

                        // Every barrel's shell comes from the shell prefab's pool.
                        shell = ObjectPoolManager.CreatePooled(shellmodel, barrelposition.transform.position, weaponRotation);
                        shell.rigidbody.AddRelativeForce(forward * fireForce);
                        // The sideways push is proportional to the mount's local x offset times
                        // convergence, so outer mounts are pushed hardest.
                        shell.rigidbody.AddRelativeForce(transform.TransformDirection(transform.right) * activeVessel.gunMounts[shellnumber].transform.localPosition.x * convergence);
                        if (activeVessel.whichNavy == 0)
                        {
                            shell.name = "usn_projectile(Clone)" + shelllabel;
                        }
                        else
                        {
                            shell.name = "ijn_projectile(Clone)" + shelllabel;
                        }


                        // Every barrel after the first, unless multipleshells is 1, gets random
                        // pushes of up to fireForce/25 on each axis, which is ±4 at force 100.
                        if (shellnumber != 0 && GameDataManager.multipleshells != 1)
                        {
                            float modifier = Random.Range(-1f, 1f);
                            shell.rigidbody.AddRelativeForce(forward * (fireForce / 25) * modifier);
                            modifier = Random.Range(-1f, 1f);
                            shell.rigidbody.AddRelativeForce(transform.TransformDirection(transform.right) * (fireForce / 25) * modifier);
                        }


                        Projectile shellProjectile = shell.GetComponent<Projectile>();
                        shellProjectile.projectileCalibre = currentCalibre;

                        shellProjectile.projectileDamageModifier = projectileDamageModifier;
                        shellProjectile.projectileArmorPiercing = projectileArmorPiercing;

                        // Every fired shell writes the same heading and elevation, so the stored
                        // solution is the aim of this volley.
                        activeVessel.lastShotSolution.x = degreesHeading;
                        activeVessel.lastShotSolution.y = degreesElevation;


                        // Pitch falls as calibre grows; calibre 8 gives 1.0.
                        shellProjectile.projectilepitch = (-0.05f * currentCalibre) + 1.4f;

                        shelllabel += 1;
                    }

                    shellnumber += 1;
                }


                GameDataManager.enemyshootertag = activeVessel.tag;


                break;
            case 4:
                // The torpedo counter feeds the fewer-than-5 limit in the torpedo rules.
                activeVessel.torpsfired += 1;

                weaponRotation = Quaternion.Euler(180f, degreesHeading, 0);

                GameObject torpedomodel = ijnTorpedo;
                if (activeVessel.whichNavy == 0)
                {
                    torpedomodel = Torpedo;
                }

                // The torpedo spawns at the enemy's x/z (the pivot point for islands), and its
                // pooled velocity is zeroed so that only the forces below set its speed; navy 1
                // torpedoes get an extra 20.
                GameObject torpedo = ObjectPoolManager.CreatePooled(torpedomodel, new Vector3(ijnLocation.x, 1000.02f, ijnLocation.z), weaponRotation);
                forward = transform.TransformDirection(transform.forward);
                torpedo.rigidbody.velocity = Vector3.zero;
                torpedo.rigidbody.AddRelativeForce(forward * 75f);
                if (activeVessel.whichNavy == 1)
                {
                    torpedo.rigidbody.AddRelativeForce(forward * 20f);
                }
                if (activeVessel.shipID != 0)
                {
                    ijnVessel.transform.localRotation = Quaternion.Slerp(transform.rotation, Quaternion.Euler(ijnVessel.transform.eulerAngles.x, degreesHeading, ijnVessel.transform.eulerAngles.z), 1);
                }
                break;
            case 5:



                // Player-navy torpedo bombers use a second model from level 65 on.
                GameObject aircraftModel = ijnAircraftTorpedo;
                if (activeVessel.whichNavy == 0)
                {
                    if (gamedatamanager.currentLevel < 65)
                    {
                        aircraftModel = AircraftTorpedo;
                    }
                    else
                    {
                        aircraftModel = AircraftTorpedo2;
                    }
                }
                // The bomber spawns over the target, is shifted along the target's beam by up to
                // area/1.5, is turned to GetTorpedoBomberAngle, then backs off 10 units before
                // being pushed forward.
                GameObject torpedoBomber = ObjectPoolManager.CreatePooled(aircraftModel, new Vector3(playerVessel.transform.position.x, 1000.2f, playerVessel.transform.position.z), Quaternion.Euler(0, playerVessel.transform.rotation.eulerAngles.y + 90f, 0));
                torpedoBomber.transform.Translate(Vector3.forward * Random.Range(-aircrafttargetarea / 1.5f, aircrafttargetarea / 1.5f));
                float torpedobomberdirection = 1f;
                if (Random.value < 0.5f)
                {
                    torpedobomberdirection = -1f;
                }
                weaponRotation = Quaternion.Euler(0, GetTorpedoBomberAngle(playerVessel), 0);
                torpedoBomber.transform.localRotation = Quaternion.Slerp(transform.rotation, weaponRotation, 1);
                torpedoBomber.transform.Translate(Vector3.forward * -10f);
                forward = transform.TransformDirection(transform.forward);
                torpedoBomber.rigidbody.velocity = Vector3.zero;
                torpedoBomber.rigidbody.AddRelativeForce(forward * 75f);
                AircraftCamera(torpedoBomber.transform, false, 0.5f, 1400 * 0.01f, false);
                Aircraft launchedtorpedoBomber = torpedoBomber.GetComponent<Aircraft>();
                launchedtorpedoBomber.targetLocation = playerVessel.transform.position;
                break;
            case 6:

                GameObject bombermodel = ijnAircraftBomb;


                // Ordinary bombers fly at 1008 and kamikazes at 1001; islands never send
                // kamikazes.
                float altitude = 1008;
                if (IsIsland(shipID))
                {
                    kamikaze = false;
                }
                if (kamikaze)
                {
                    bombermodel = ijnAircraftKamikaze;
                    altitude = 1001;
                }

                // Player-navy carriers replace the model, kamikaze included, with their own
                // bombers.
                if (activeVessel.whichNavy == 0)
                {
                    if (IsAircraftCarrier(shipID))
                    {
                        bombermodel = AircraftBomber2;
                    }
                    else
                    {
                        bombermodel = AircraftBomber;
                    }
                }



                GameObject aerialBomber = ObjectPoolManager.CreatePooled(bombermodel, new Vector3(playerVessel.transform.position.x, altitude, playerVessel.transform.position.z), Quaternion.Euler(0, playerVessel.transform.rotation.eulerAngles.y + 90f, 0));
                aerialBomber.transform.Translate(Vector3.forward * Random.Range(-aircrafttargetarea, aircrafttargetarea));
                // Bombers approach from a random yaw after the same spread and 10-unit back-off as
                // the torpedo bomber.
                weaponRotation = Quaternion.Euler(0, Random.Range(0f, 360f), 0);
                aerialBomber.transform.localRotation = Quaternion.Slerp(transform.rotation, weaponRotation, 1);
                aerialBomber.transform.Translate(Vector3.forward * -10f);
                forward = transform.TransformDirection(transform.forward);
                aerialBomber.rigidbody.velocity = Vector3.zero;
                aerialBomber.rigidbody.AddRelativeForce(forward * 75f);
                Aircraft launchedPlane = aerialBomber.GetComponent<Aircraft>();
                // Planes from aircraft carriers get action 7 and others 6, except kamikazes, which
                // keep their default. The two named islands force 7 regardless.
                if (IsAircraftCarrier(shipID))
                {
                    if (!kamikaze)
                    {
                        launchedPlane.actionToTake = 7;
                    }
                }
                else
                {
                    if (!kamikaze)
                    {
                        launchedPlane.actionToTake = 6;
                    }
                }

                if (activeVessel.name == "island4(Clone)" || activeVessel.name == "island5(Clone)")
                {
                    launchedPlane.actionToTake = 7;
                }



                if (!kamikaze)
                {
                    AircraftCamera(aerialBomber.transform, false, 0.5f, 45f, false);
                }
                else
                {
                    AircraftCamera(aerialBomber.transform, false, 0.5f, 15f, false);
                }
                launchedPlane.targetLocation = playerVessel.transform.position;
                break;

            case 7:
                // Search faces the USN0 object, snaps yaw to 90, advances by its speed along z and
                // emits a sonar ping.
                ijnVessel.transform.LookAt(GameObject.FindWithTag("USN0").transform);
                ijnVessel.transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.Euler(rotationx, 90f, rotationz), 1);
                activeVessel.newXLocation = activeVessel.transform.position.z - activeVessel.shipSpeed.y;

                activeVessel.depthchargerun = true;
                ObjectPoolManager.CreatePooled(sonarping, ijnVessel.transform.position, ijnVessel.transform.rotation);
                break;
            case 8:
                ijnVessel.transform.LookAt(GameObject.FindWithTag("USN0").transform);
                ijnVessel.transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.Euler(rotationx, ijnVessel.transform.eulerAngles.y - 90, rotationz), 1);
                // A depth charge run heads to 2 units short of the target's z and sets both the
                // run and drop flags.
                activeVessel.newXLocation = usnLocation.z - 2f;
                activeVessel.depthchargerun = true;
                activeVessel.depthchargedrop = true;
                ObjectPoolManager.CreatePooled(sonarping, ijnVessel.transform.position, ijnVessel.transform.rotation);
                break;

        }

        // Only weapon codes reach this point, so this label completes the entry started by the
        // movement labels' counterpart.
        switch (actionToTake)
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
	
	
	
	
	/// <summary>
	/// Either resumes auto-advance or brings the complete button back in.
	/// </summary>
	private void BringInCompleteButton()
	{

        // A nonzero autoNext state continues the AutoNext coroutine unless the button already
        // reads DONE.
        if (autoNext.StateNum != 0 && completeActionText.Text != "DONE")
        {
            StartCoroutine(AutoNext(autoNext.StateNum));
        }
        else
        {
            CompleteActionButton.StartTransition("Bring In Forward");
            rosterbutton.Hide(false);

            // The HUD is dismissed only when it sits above local y 44, which avoids replaying the
            // transition when it is already down.
            if (HUD.transform.localPosition.y > 44)
            {
                HUD.StartTransition("Dismiss Back");
            }
        }
		
	}
}
