/*
 * Turns the player's chosen action code into game effects and keeps the aiming display in step
 * with the sliders. SolutionUpdate reads the heading, elevation, rudder and aircraft sliders,
 * writes the resulting angles onto the active player's Vessel, and calls CheckWeaponOnTarget to
 * train the mounts and switch the on-target and off-target bearing labels. DoAction later reads
 * those stored angles and calls CheckWeaponOnTarget again, which rebuilds gunfiringpattern. It
 * then fires shells, launches a torpedo, depth charges or aircraft, moves the ship, or ends the
 * turn. The Fine methods nudge a slider by a tenth of a degree at the current scale and then rerun
 * SolutionUpdate.
 */
using UnityEngine;
/// <summary>
/// User Interface Functions.
/// </summary>
public partial class UIFunctions: MonoBehaviour
{
	/// <summary>
	/// Carries out GameDataManager.CurrentAction for the ship in the active player slot. A sinking,
	/// capsizing or grounded ship is first forced to action 20. takenaction is then raised, and the
	/// code is dispatched: codes below 4 fire the guns and the rest go to the switch. Afterwards
	/// the aiming HUD is hidden and a fire may go out. An early return with a message leaves the
	/// HUD up and skips the fire roll, but takenaction has already been raised by then.
	/// </summary>
	private void DoAction()
	{
		// Clears any earlier message, so only a message set during this call is shown.
		USNactionTextlocal.Text = string.Empty;
		// Records the camera distance as it was when the action began, before any aircraft camera
		// is set up below.
		GameDataManager.lastcamerazoom = ManualCameraZoom.distance;
		enemyroster.transform.localPosition = new Vector3(-69.07391f, 42.35901f, -500f);
		turndisplay.Text = "<<";
		GameObject activeShip = GameDataManager.playershipsonlevel[GameDataManager.activePlayerSlot];
		Vessel vessel = activeShip.GetComponent<Vessel>();
		// A disabled ship can't act. takenaction is set to 2 and the action becomes 20, which in
		// the switch below only sets ActionDone and ends the player's turn.
		if (vessel.isSinking || vessel.isCapsizing || vessel.grounded)
		{
			vessel.takenaction = 2;
			GameDataManager.CurrentAction = 20;
			// When every player ship is counted as sunk, the complete button shows DONE, the turn
			// ends and turnNumber is set to -6 before returning.
			if (GameDataManager.playerNumberofShips == GameDataManager.playersunk)
			{
				this.completeActionText.Text = "DONE";
				this.BringInCompleteButton();
				GameDataManager.PlayersTurn = false;
				GameDataManager.turnNumber = -6;
				return;
			}
		}
		// Action 17 is never stored as lastActionTaken, so the previous action survives it.
		if (GameDataManager.CurrentAction != 17)
		{
			vessel.lastActionTaken = GameDataManager.CurrentAction;
		}
		// takenaction rises by 1 when CurrentGameOptions[1] is 1 and by 2 otherwise. A disabled
		// ship starts from 2, so it ends at 3 or 4.
		vessel.takenaction++;
		if (GameDataManager.CurrentGameOptions[1] != 1)
		{
			vessel.takenaction++;
		}
		// currentPosition is the launch point for the torpedo and the depth charges below.
		this.currentPosition = activeShip.transform.position;
		int currentAction = GameDataManager.CurrentAction;
		Quaternion launchRotation;
		Vector3 forward;
		bool hasTDC = false;
		bool hasDetonators = false;
		// The TDC and detonator flags come from equipmentlist slots 10 and 9, and only for actions
		// 5 to 10. Of those, only case 5 uses them.
		if (currentAction > 4 && currentAction < 11)
		{
			if (vessel.equipmentlist[10] != 0)
			{
				hasTDC = true;
			}
			if (vessel.equipmentlist[9] != 0)
			{
				hasDetonators = true;
			}
		}
		// Codes below 4 fire the guns. Every other code goes to the switch, where a code with no
		// case does nothing but still reaches the HUD cleanup.
		if (currentAction < 4)
		{
			// With fireguns true, CheckWeaponOnTarget trains the mounts, spawns muzzle flashes and
			// refills gunfiringpattern. It returns the fraction of mounts that bear, so 0 means
			// none can fire.
			GameDataManager.gunsontargetmodifier = this.CheckWeaponOnTarget(vessel, vessel.CurrentHeading, vessel.CurrentElevation, true);
			if (GameDataManager.gunsontargetmodifier == 0f)
			{
				this.USNactionTextlocal.Text = "No Guns on Target";
				return;
			}
			float gunSize = GameDataManager.shipdata_gunsize[GameDataManager.ActiveShip];
			float fireForce = GetFireForce((int)gunSize);
			launchRotation = Quaternion.identity;
			// Shells are pitched up by the stored elevation and yawed to the bearing label plus 90
			// degrees.
			launchRotation = Quaternion.Euler(-vessel.CurrentElevation, this.bearinglabels[0].transform.eulerAngles.y + 90f, 0f);
			GameObject shell = this.Projectile;
			// forward is applied with AddRelativeForce, so it acts in each shell's own frame.
			forward = base.transform.TransformDirection(base.transform.forward);
			if (GameDataManager.playerNavy == 1)
			{
				shell = this.ijnProjectile;
			}
			int gunIndex = 0;
			// Lateral spread shrinks as fireForce grows. A force of 100 gives -1.57 + 2.0701 =
			// 0.5001, and near 131.9 the value reaches 0 and then turns negative.
			float spread = -0.0157f * fireForce + 2.0701f;
			float beamSign = 1f;
			// The first mount's yaw scales the spread for every shell. A yaw over 180 flips the
			// sign and is reduced by 180, then y/90 is folded so that 0 and 180 give 0 and 90
			// gives 1. For example, 270 gives a sign of -1 and a factor of 1, and 45 or 135 give
			// 0.5.
			float y = vessel.gunMounts[gunIndex].transform.localEulerAngles.y;
			if (y > 180f)
			{
				beamSign = -1f;
				y -= 180f;
			}
			y /= 90f;
			if (y > 1f)
			{
				y = 2f - y;
			}
			spread *= y * beamSign;
			float elevationFactor = 10f;
			// The elevation factor falls as elevation rises and is capped at 10. At 1 degree it is
			// 8.0905, and at 10 degrees it is 8.0905 × 10^-0.5564 ≈ 2.25. Zero elevation keeps the
			// value at 10 and never reaches Pow.
			if (vessel.CurrentElevation != 0f)
			{
				elevationFactor = 8.0905f * Mathf.Pow(vessel.CurrentElevation, -0.5564f);
				if (elevationFactor > 10f)
				{
					elevationFactor = 10f;
				}
			}
			// Carriers are capped at 6.6, which only changes the result for elevations below
			// roughly 1.44 degrees.
			if (this.IsAircraftCarrier(vessel.shipID) && elevationFactor > 6.6f)
			{
				elevationFactor = 6.6f;
			}
			spread *= elevationFactor;
			int shellsFired = 0;
			// shellPrefab holds the chosen prefab, because shell is reassigned to each pooled
			// instance inside the loop.
			GameObject shellPrefab = shell;
			Transform[] gunBarrels = vessel.gunBarrels;
			// gunBarrels, gunMounts and gunfiringpattern are walked in step by gunIndex. They must
			// stay parallel, and gunfiringpattern has only 10 slots.
			for (int i = 0; i < gunBarrels.Length; i++)
			{
				Transform barrel = gunBarrels[i];
				// A 1 in gunfiringpattern was set by CheckWeaponOnTarget for a mount that bears at
				// the stored heading.
				if (this.gunfiringpattern[gunIndex] == 1)
				{
					// shellsFired counts only the shells actually fired, so the name suffixes have no
					// gaps.
					shell = ObjectPoolManager.CreatePooled(shellPrefab, barrel.position, launchRotation);
					shell.rigidbody.AddRelativeForce(forward * fireForce);
					// The sideways push is the mount's local x offset times spread, so mounts off
					// the centreline fan their shells out and a mount at x = 0 gets none.
					shell.rigidbody.AddRelativeForce(base.transform.TransformDirection(base.transform.right) * vessel.gunMounts[gunIndex].localPosition.x * spread);
					// Names run usn_projectile(Clone)0, usn_projectile(Clone)1 and so on, or use
					// the ijn prefix when playerNavy is not 0.
					if (GameDataManager.playerNavy == 0)
					{
						shell.name = "usn_projectile(Clone)" + shellsFired;
					}
					else
					{
						shell.name = "ijn_projectile(Clone)" + shellsFired;
					}
					// The first barrel gets no random scatter, and none is added when
					// multipleshells is 1. The scatter shrinks with the experience bonus: a bonus
					// of 1 leaves 0.75 of the ±fireForce/25 range.
					if (gunIndex != 0 && GameDataManager.multipleshells != 1)
					{
						float scatter = Random.Range(-1f, 1f);
						scatter *= 1f - GameDataManager.playershipxpbonus / 4f;
						shell.rigidbody.AddRelativeForce(forward * (fireForce / 25f) * scatter);
						scatter = Random.Range(-1f, 1f);
						scatter *= 1f - GameDataManager.playershipxpbonus / 4f;
						shell.rigidbody.AddRelativeForce(base.transform.TransformDirection(base.transform.right) * (fireForce / 25f) * scatter);
					}
					shellsFired++;
				}
				gunIndex++;
			}
			// The shot history is updated once per salvo with the elevation used.
			this.ShotHistoryUpdate(vessel, vessel.CurrentElevation);
		}
		else
		{
			// Every non-gun action starts from a flat yaw of the bearing label plus 90 degrees.
			// The aircraft cases replace it with a yaw taken from bearinglabels[8].
			launchRotation = Quaternion.Euler(0f, this.bearinglabels[0].transform.eulerAngles.y + 90f, 0f);
			// bomberAction is only changed in case 13, where it is handed to the Aircraft
			// component.
			int bomberAction = 0;
			switch (currentAction)
			{
			case 5:
			{
				// For action 5, CheckWeaponOnTarget returns 1 only inside the torpedo arc: the bow
				// for submarines and the beam for other torpedo ships.
				GameDataManager.gunsontargetmodifier = this.CheckWeaponOnTarget(vessel, vessel.CurrentHeading, vessel.CurrentElevation, false);
				if (GameDataManager.gunsontargetmodifier == 0f)
				{
					this.USNactionTextlocal.Text = "No Torpedoes on Target";
					return;
				}
				this.cancelprojectilebutton.active = true;
				GameObject torpedo = this.Torpedo;
				// The prefab is picked by the vessel's whichNavy, while the extra force of 20
				// below depends on playerNavy.
				if (vessel.whichNavy == 1)
				{
					torpedo = this.ijnTorpedo;
				}
				// The torpedo spawns at the ship's x and z, at a height of 1000.02. Its velocity
				// is cleared before the push, so the launch force is its only motion.
				torpedo = ObjectPoolManager.CreatePooled(torpedo, new Vector3(this.currentPosition.x, 1000.02f, this.currentPosition.z), launchRotation);
				forward = base.transform.TransformDirection(base.transform.forward);
				torpedo.rigidbody.velocity = Vector3.zero;
				torpedo.rigidbody.AddRelativeForce(forward * 75f);
				if (GameDataManager.playerNavy == 1)
				{
					torpedo.rigidbody.AddRelativeForce(forward * 20f);
				}
				// The flags are written only when at least one piece of equipment is present. When
				// neither is, the torpedo's Projectile fields are left as they are.
				if (hasTDC || hasDetonators)
				{
					Projectile projectile = torpedo.GetComponent<Projectile>();
					if (hasTDC)
					{
						projectile.hasTDC = true;
					}
					else
					{
						projectile.hasTDC = false;
					}
					if (hasDetonators)
					{
						projectile.hasDetonators = true;
					}
					else
					{
						projectile.hasDetonators = false;
					}
				}
				GameDataManager.currentProjectile = torpedo;
				// currentProjectileType is 0 for the torpedo and 1 for each aircraft case below.
				GameDataManager.currentProjectileType = 0;
				this.followIJNButton.Hide(true);
				this.TorpedoAmmo(vessel);
				break;
			}
			case 11:
			{
				// For action 11, CheckWeaponOnTarget returns 1 only when the folded angle off the
				// bow is 135 degrees or more, so only bearings toward the stern pass.
				GameDataManager.gunsontargetmodifier = this.CheckWeaponOnTarget(vessel, vessel.CurrentHeading, vessel.CurrentElevation, false);
				if (GameDataManager.gunsontargetmodifier == 0f)
				{
					this.USNactionTextlocal.Text = "Depth Charges deployed to rear only";
					return;
				}
				ObjectPoolManager.CreatePooled(this.sonarping, this.currentPosition, activeShip.transform.rotation);
				// forward is negated so the charges are pushed astern. The three charges get
				// widening random yaw of ±2, ±4 and ±6 degrees about the bearing plus 270, and
				// start at rising heights.
				forward = -base.transform.TransformDirection(base.transform.forward);
				launchRotation = Quaternion.Euler(0f, this.bearinglabels[0].transform.eulerAngles.y + 270f + Random.Range(-2f, 2f), 0f);
				GameObject charge1 = ObjectPoolManager.CreatePooled(this.ijnDepthCharge, new Vector3(this.currentPosition.x, 1000.5f, this.currentPosition.z), launchRotation);
				charge1.rigidbody.AddRelativeForce(forward * 15f);
				launchRotation = Quaternion.Euler(0f, this.bearinglabels[0].transform.eulerAngles.y + 270f + Random.Range(-4f, 4f), 0f);
				GameObject charge2 = ObjectPoolManager.CreatePooled(this.ijnDepthCharge, new Vector3(this.currentPosition.x, 1002.1f, this.currentPosition.z), launchRotation);
				charge2.rigidbody.AddRelativeForce(forward * 15f);
				launchRotation = Quaternion.Euler(0f, this.bearinglabels[0].transform.eulerAngles.y + 270f + Random.Range(-6f, 6f), 0f);
				GameObject charge3 = ObjectPoolManager.CreatePooled(this.ijnDepthCharge, new Vector3(this.currentPosition.x, 1004.1f, this.currentPosition.z), launchRotation);
				charge3.rigidbody.AddRelativeForce(forward * 15f);
				charge1.name = "depthcharge1";
				charge2.name = "depthcharge2";
				charge3.name = "depthcharge2";
				break;
			}
			case 12:
			{
				// A non-carrier loses action 12 after one use, and updateactions is raised to
				// signal that the action list changed.
				if (!this.IsCarrier(vessel.shipID))
				{
					vessel.capableactions[12] = false;
					GameDataManager.updateactions = true;
				}
				this.cancelprojectilebutton.active = true;
				GameDataManager.currentProjectileType = 1;
				this.followIJNButton.Hide(true);
				// Aircraft launch from bearinglabels[8], the marker that SolutionUpdate places
				// from the aircraft sliders, and are turned 180 degrees from its yaw.
				launchRotation = Quaternion.Euler(0f, this.bearinglabels[8].transform.eulerAngles.y + 180f, 0f);
				GameObject torpedoBomber = this.AircraftTorpedo;
				if (GameDataManager.playerNavy == 1)
				{
					torpedoBomber = this.ijnAircraftTorpedo;
				}
				torpedoBomber = ObjectPoolManager.CreatePooled(torpedoBomber, new Vector3(this.bearinglabels[8].transform.position.x, 1000.2f, this.bearinglabels[8].transform.position.z), launchRotation);
				forward = base.transform.TransformDirection(base.transform.forward);
				torpedoBomber.rigidbody.velocity = Vector3.zero;
				torpedoBomber.rigidbody.AddRelativeForce(forward * 75f);
				GameDataManager.currentProjectile = torpedoBomber;
				this.BombRelease.StartTransition("Bring In Forward");
				this.bombbutton.Text = "Release Torpedo";
				this.AircraftCamera(torpedoBomber.transform, true, 0.5f, 14f, true);
				break;
			}
			case 13:
			{
				launchRotation = Quaternion.Euler(0f, this.bearinglabels[8].transform.eulerAngles.y + 180f, 0f);
				// Ships that are neither carriers nor submarines lose action 13 after one use.
				if (!this.IsCarrier(vessel.shipID) && !this.IsSubmarine(vessel.shipID))
				{
					vessel.capableactions[13] = false;
					GameDataManager.updateactions = true;
				}
				this.cancelprojectilebutton.active = true;
				GameDataManager.currentProjectileType = 1;
				this.followIJNButton.Hide(true);
				// Equipment in slot 12 or 14 sets bomberAction to 1, which becomes the Aircraft's
				// actionToTake.
				if (vessel.equipmentlist[12] != 0 || vessel.equipmentlist[14] != 0)
				{
					bomberAction = 1;
				}
				else
				{
					bomberAction = 0;
				}
				GameObject bomber = this.AircraftBomber;
				if (GameDataManager.playerNavy == 0)
				{
					// On playerNavy 0, the second bomber prefab is used when either the vessel's
					// slot 18 or USN3InstalledUpgrades[18] is nonzero.
					if (vessel.equipmentlist[18] != 0 || this.gamedatamanager.USN3InstalledUpgrades[18] != 0)
					{
						bomber = this.AircraftBomber2;
					}
				}
				else
				{
					bomber = this.ijnAircraftBomb;
				}
				bomber = ObjectPoolManager.CreatePooled(bomber, new Vector3(this.bearinglabels[8].transform.position.x, 1008f, this.bearinglabels[8].transform.position.z), launchRotation);
				forward = base.transform.TransformDirection(base.transform.forward);
				bomber.rigidbody.velocity = Vector3.zero;
				bomber.rigidbody.AddRelativeForce(forward * 75f);
				bomber.GetComponent<Aircraft>().actionToTake = bomberAction;
				GameDataManager.currentProjectile = bomber;
				this.BombRelease.StartTransition("Bring In Forward");
				this.bombbutton.Text = "Dive";
				// The camera's y is saved before AircraftCamera takes over the view.
				GameDataManager.lastcameray = ManualCameraZoom.y;
				this.AircraftCamera(bomber.transform, true, 0.5f, 45f, true);
				break;
			}
			case 14:
			{
				// Action 14 is deactivated for this vessel and hbombdeployed is set before the
				// bomber spawns at a height of 1008.
				this.DeactivateAction(vessel, 14);
				GameDataManager.hbombdeployed = true;
				this.cancelprojectilebutton.active = true;
				launchRotation = Quaternion.Euler(0f, this.bearinglabels[8].transform.eulerAngles.y + 180f, 0f);
				GameObject nuclearBomber = ObjectPoolManager.CreatePooled(this.AircraftNuclear, new Vector3(this.bearinglabels[8].transform.position.x, 1008f, this.bearinglabels[8].transform.position.z), launchRotation);
				forward = base.transform.TransformDirection(base.transform.forward);
				nuclearBomber.rigidbody.velocity = Vector3.zero;
				nuclearBomber.rigidbody.AddRelativeForce(forward * 75f);
				GameDataManager.currentProjectile = nuclearBomber;
				GameDataManager.currentProjectileType = 1;
				this.followIJNButton.Hide(true);
				this.BombRelease.StartTransition("Bring In Forward");
				this.bombbutton.Text = "Release Bomb";
				this.AircraftCamera(nuclearBomber.transform, true, 0.9f, 14f, false);
				break;
			}
			case 15:
				// newXLocation is built from the ship's z plus shipSpeed.y. Because Slerp with t =
				// 1 returns the target rotation, the ship snaps to a yaw of -45, or -90 for
				// ActiveShip 0, and the heading slider is centred.
				vessel.newXLocation = this.currentPosition.z + vessel.shipSpeed.y;
				vessel.moveForward = true;
				if (GameDataManager.ActiveShip != 0)
				{
					activeShip.transform.rotation = Quaternion.Slerp(base.transform.rotation, Quaternion.Euler(activeShip.transform.eulerAngles.x, -45f, activeShip.transform.eulerAngles.z), 1f);
					this.HeadingSlider.Value = 0.5f;
				}
				else
				{
					activeShip.transform.rotation = Quaternion.Slerp(base.transform.rotation, Quaternion.Euler(activeShip.transform.eulerAngles.x, -90f, activeShip.transform.eulerAngles.z), 1f);
					this.HeadingSlider.Value = 0.5f;
				}
				break;
			case 16:
				// Moving back subtracts shipSpeed.y. The snap to a yaw of 45 and the slider reset
				// happen only when ActiveShip is not 0.
				vessel.newXLocation = this.currentPosition.z - vessel.shipSpeed.y;
				vessel.moveBack = true;
				if (GameDataManager.ActiveShip != 0)
				{
					activeShip.transform.rotation = Quaternion.Slerp(base.transform.rotation, Quaternion.Euler(activeShip.transform.eulerAngles.x, 45f, activeShip.transform.eulerAngles.z), 1f);
					this.HeadingSlider.Value = 0.5f;
				}
				break;
			case 17:
				vessel.moveAhead = true;
				// Player ships lose action 17 after using it.
				if (vessel.playercontrolled)
				{
					vessel.capableactions[17] = false;
					GameDataManager.updateactions = true;
				}
				break;
			case 18:
			{
				// With no enemy ships active, disengaging simply ends the level.
				if (this.GetActiveEnemyShips() == 0)
				{
					this.EndLevel();
					return;
				}
				// A ship already at disengaging 2, or submerged, leaves the battle. It is put to
				// sleep, counted as sunk and parked at y = 1002 × playersunk × 2, so the second
				// ship to leave sits at 4008.
				if (vessel.disengaging == 2 || vessel.submerged)
				{
					vessel.disengaging = 10;
					vessel.SleepVessel();
					GameDataManager.playersunk++;
					vessel.wakesprite.Hide(true);
					GameDataManager.playershipsonlevel[GameDataManager.activePlayerSlot].transform.position = new Vector3(GameDataManager.playershipsonlevel[GameDataManager.activePlayerSlot].transform.position.x, 1002f * GameDataManager.playersunk * 2f, GameDataManager.playershipsonlevel[GameDataManager.activePlayerSlot].transform.position.z);
					if (GameDataManager.playersunk == GameDataManager.playerNumberofShips)
					{
						this.EndLevel();
					}
					GameDataManager.ActionDone = true;
					GameDataManager.PlayersTurn = false;
					return;
				}
				// Otherwise a surfaced ship needs shipSpeed.y of at least 1 to start disengaging
				// while enemies remain.
				if (this.GetActiveEnemyShips() != 0 && vessel.shipSpeed.y < 1f && !vessel.submerged)
				{
					this.USNactionTextlocal.Text = "Ship max. speed of 10kt\nor all enemy ships sunk required.";
					return;
				}
				// Each use adds one to disengaging. Once it reaches 2, the next action 18 takes
				// the leave branch above.
				vessel.disengaging++;
				GameDataManager.updateactions = true;
				// With CurrentGameOptions[1] at 0, the ship is also turned to a yaw of 90 and
				// given a target of z minus shipSpeed.y.
				if (GameDataManager.CurrentGameOptions[1] == 0)
				{
					vessel.newXLocation = vessel.transform.position.z - vessel.shipSpeed.y;
					vessel.transform.localRotation = Quaternion.Slerp(base.transform.rotation, Quaternion.Euler(vessel.transform.eulerAngles.x, 90f, vessel.transform.eulerAngles.z), 1f);
				}
				vessel.moveAhead = true;
				break;
			}
			case 19:
				// Action 19 toggles between surfacing and diving, starting the bow wave on the way
				// up and stopping it on the way down.
				if (vessel.submerged)
				{
					vessel.surfacing = true;
					vessel.bowwave.Play();
				}
				else
				{
					vessel.diving = true;
					vessel.bowwave.Stop();
				}
				break;
			case 20:
				// Action 20 performs nothing and only hands the turn over.
				GameDataManager.ActionDone = true;
				GameDataManager.PlayersTurn = false;
				break;
			case 21:
			{
				// Action 21 launches the kamikaze aircraft at a height of 1002, with the same push
				// and camera as the torpedo bomber.
				launchRotation = Quaternion.Euler(0f, this.bearinglabels[8].transform.eulerAngles.y + 180f, 0f);
				this.cancelprojectilebutton.active = true;
				GameDataManager.currentProjectileType = 1;
				this.followIJNButton.Hide(true);
				GameObject kamikaze = this.ijnAircraftKamikaze;
				kamikaze = ObjectPoolManager.CreatePooled(kamikaze, new Vector3(this.bearinglabels[8].transform.position.x, 1002f, this.bearinglabels[8].transform.position.z), launchRotation);
				forward = base.transform.TransformDirection(base.transform.forward);
				kamikaze.rigidbody.velocity = Vector3.zero;
				kamikaze.rigidbody.AddRelativeForce(forward * 75f);
				GameDataManager.currentProjectile = kamikaze;
				this.bombbutton.Text = "Dive";
				this.BombRelease.StartTransition("Bring In Forward");
				this.AircraftCamera(kamikaze.transform, true, 0.5f, 14f, true);
				break;
			}
			case 22:
			{
				// Action 22 is deactivated after use. The low kamikaze starts pitched down 10
				// degrees with a stronger push of 95.
				this.DeactivateAction(vessel, 22);
				this.cancelprojectilebutton.active = true;
				GameDataManager.currentProjectileType = 1;
				this.followIJNButton.Hide(true);
				launchRotation = Quaternion.Euler(10f, this.bearinglabels[8].transform.eulerAngles.y + 180f, 0f);
				GameObject kamikazeLow = this.ijnAircraftKamikazelow;
				kamikazeLow = ObjectPoolManager.CreatePooled(this.ijnAircraftKamikazelow, new Vector3(this.bearinglabels[8].transform.position.x, 1001f, this.bearinglabels[8].transform.position.z), launchRotation);
				forward = base.transform.TransformDirection(base.transform.forward);
				kamikazeLow.rigidbody.velocity = Vector3.zero;
				kamikazeLow.rigidbody.AddRelativeForce(forward * 95f);
				GameDataManager.currentProjectile = kamikazeLow;
				this.BombRelease.StartTransition("Bring In Forward");
				this.bombbutton.Text = "Dive";
				this.AircraftCamera(kamikazeLow.transform, true, 0.5f, 14f, true);
				break;
			}
			}
		}
		// Every case that doesn't return ends here: the HUD, all bearing labels and the shot
		// history are hidden. The roster button stays only for action 20.
		this.HUD.StartTransition("Dismiss Back");
		this.firecontrol.Text = string.Empty;
		GameObject[] labels = this.bearinglabels;
		for (int j = 0; j < labels.Length; j++)
		{
			GameObject label = labels[j];
			label.active = false;
		}
		this.ShowHistory(false);
		this.shotHistoryButton.Hide(true);
		if (GameDataManager.CurrentAction != 20)
		{
			this.rosterbutton.Hide(true);
		}
		GameDataManager.freeLookMode = 1;
		this.bearinglabels[7].SetActive(false);
		this.bearinglabels[8].SetActive(false);
		this.bearinglabels[9].SetActive(false);
		// Fire roll: a burning ship using any action but 17 puts the fire out when Random.value is
		// below 0.3 + 0.2 × equipmentlist[20] + 0.2 × playershipxpbonus. With slot 20 at 1 and a
		// bonus of 0, that is a 50% chance.
		if (!vessel.vesselIsBurning || GameDataManager.CurrentAction == 17 || Random.value >= 0.3f + vessel.equipmentlist[20] * 0.2f + 0.2f * GameDataManager.playershipxpbonus)
		{
			return;
		}
		vessel.smokeDown = true;
		vessel.vesselIsBurning = false;
		// Only carriers go on to restore their flight actions once the fire is out.
		if (!this.IsCarrier(vessel.shipID))
		{
			return;
		}
		// Actions 12 and 13 come back, and action 21 comes back only when equipment slot 30 is
		// fitted.
		vessel.capableactions[12] = true;
		vessel.capableactions[13] = true;
		if (vessel.equipmentlist[30] != 0)
		{
			vessel.capableactions[21] = true;
		}
		// The current level is also stored in levelID. On the listed levels, action 12 stays off.
		int level = this.levelID = this.gamedatamanager.currentLevel;
		if (level == 10 || level == 20 || level == 25 || level == 36 || level == 37 || level == 55 || level == 65 || level == 70 || level == 81 || level == 82)
		{
			vessel.capableactions[12] = false;
		}
		// Total damage of 1 or more overrides all three flight actions and hides the air wing.
		// Otherwise the air wing is shown.
		if (vessel.vesselTotalDamage >= 1f)
		{
			vessel.capableactions[12] = false;
			vessel.capableactions[13] = false;
			vessel.capableactions[21] = false;
			vessel.gameObject.GetComponent<LOD>().HideAirwing();
		}
		else
		{
			vessel.gameObject.GetComponent<LOD>().ShowAirwing();
		}
		GameDataManager.updateactions = true;
	}
	/// <summary>
	/// Recomputes the firing solution from the sliders and stores it on the active Vessel, and does
	/// nothing while startRender is set. Aircraft actions with the HUD up only move
	/// bearinglabels[8] and return early. Otherwise the heading and elevation are written to the
	/// vessel and the displays are updated. With the HUD up, bearinglabels[0] is turned and labels
	/// 7 and 9 show whether the weapon bears.
	/// </summary>
	public void SolutionUpdate()
	{
		if (GameDataManager.startRender)
		{
			return;
		}
		if (this.USNactionTextlocal.Text != string.Empty)
		{
			this.USNactionTextlocal.Text = string.Empty;
		}
		if (GameDataManager.CurrentAction > 14)
		{
			this.ElevationDisplay.Text = string.Empty;
			this.HeadingDisplay.Text = string.Empty;
		}
		float heading = 0f;
		if (this.finetunesliders.StateNum == 0)
		{
			// The heading slider maps 0..1 onto -180..180. Fine mode maps it onto ±5 around
			// rotationorigin. displayHeading is the same angle moved into 0..360 for display.
			heading = 360f * (-0.5f + this.HeadingSlider.Value);
		}
		else
		{
			heading = 10f * (-0.5f + this.HeadingSlider.Value) + this.rotationorigin;
		}
		// A negative heading is shown in 0..360 form, so -30 displays as 330.
		float displayHeading = heading;
		if (heading < 0f)
		{
			displayHeading = 360f + heading;
		}
		if (this.IsAircraftAction(GameDataManager.CurrentAction) && GameDataManager.HUDActive)
		{
			// The aircraft marker is moved up to 5 units either way along the camera target's x
			// axis and yawed from -180 to 180. The vessel keeps the raw slider values, not the
			// angles.
			float x = 10f * (-0.5f + this.ElevationSliderAircraft.Value);
			heading = 360f * (-0.5f + this.HeadingSliderAircraft.Value);
			this.ElevationDisplay.Text = string.Empty;
			this.HeadingDisplay.Text = string.Empty;
			Vector3 markerPosition = ManualCameraZoom.target.TransformPoint(x, 0f, 0f);
			Quaternion markerRotation = Quaternion.Euler(0f, heading, 0f);
			this.bearinglabels[8].transform.position = new Vector3(markerPosition.x, this.bearinglabels[8].transform.position.y, markerPosition.z);
			this.bearinglabels[8].transform.rotation = Quaternion.Slerp(base.transform.rotation, markerRotation, 1f);
			GameDataManager.playervesselsonlevel[GameDataManager.activePlayerSlot].CurrentAircraftHeading = this.HeadingSliderAircraft.Value;
			GameDataManager.playervesselsonlevel[GameDataManager.activePlayerSlot].CurrentAircraftElevation = this.ElevationSliderAircraft.Value;
			return;
		}
		if (GameDataManager.CurrentAction == 17)
		{
			// For action 17 the rudder slider maps onto -30..30 degrees and is shown unwrapped.
			// The telegraph state is stored alongside it.
			heading = 60f * (-0.5f + this.RudderSlider.Value);
			displayHeading = heading;
			GameDataManager.playervesselsonlevel[GameDataManager.activePlayerSlot].RudderAngle = heading;
			GameDataManager.playervesselsonlevel[GameDataManager.activePlayerSlot].Telegraphvalue = this.telegraph.StateNum;
		}
		string headingText = string.Format("{0:0.0}", displayHeading);
		// With CurrentGameOptions[1] at 0, the heading is rebuilt and clamped to 225..315, so a
		// slider at 0.5 gives 270 and a slider at 1 gives 315. A value wrapped past 360 drops
		// below 225 and is raised to 225. The text keeps the clamped value. For ActiveShip 0, 90
		// is added for the bearing label and taken off again when it is stored on the vessel.
		if (GameDataManager.CurrentGameOptions[1] == 0)
		{
			heading = 90f * this.HeadingSlider.Value + 225f;
			if (this.finetunesliders.StateNum == 0)
			{
				heading = 90f * this.HeadingSlider.Value + 225f;
			}
			else
			{
				heading = 10f * this.HeadingSlider.Value + this.rotationorigin;
			}
			if (heading >= 360f)
			{
				heading -= 360f;
			}
			if (heading < 225f)
			{
				heading = 225f;
			}
			else if (heading > 315f)
			{
				heading = 315f;
			}
			headingText = string.Format("{0:0.0}", heading);
			if (GameDataManager.ActiveShip == 0)
			{
				heading += 90f;
			}
		}
		float elevation = 0f;
		// Coarse elevation spans 0..45. Fine mode spans ±2.5 around elevationorigin and is capped
		// at 45 with no lower bound, so an origin of 44 with the slider at 1 gives 46.5, which
		// becomes 45.
		if (this.finetunesliders.StateNum == 0)
		{
			elevation = 45f * this.ElevationSlider.Value;
		}
		else
		{
			elevation = 5f * this.ElevationSlider.Value + this.elevationorigin - 2.5f;
		}
		if (elevation > 45f)
		{
			elevation = 45f;
		}
		this.ElevationDisplay.Text = string.Format("{0:0.0}", elevation) + "%";
		this.HeadingDisplay.Text = headingText + "%";
		GameDataManager.playervesselsonlevel[GameDataManager.activePlayerSlot].CurrentElevation = elevation;
		// During action 17 the stored CurrentHeading is left unchanged, because the rudder drives
		// that action.
		if (GameDataManager.CurrentAction != 17)
		{
			GameDataManager.playervesselsonlevel[GameDataManager.activePlayerSlot].CurrentHeading = heading;
			if (GameDataManager.CurrentGameOptions[1] == 0 && GameDataManager.ActiveShip == 0)
			{
				GameDataManager.playervesselsonlevel[GameDataManager.activePlayerSlot].CurrentHeading = heading - 90f;
			}
		}
		if (GameDataManager.CurrentAction > 4)
		{
			this.ElevationDisplay.Text = string.Empty;
		}
		if (GameDataManager.HUDActive)
		{
			// bearinglabels[0] ends at the ship's yaw plus the heading, since Slerp with t = 1
			// yields the target rotation.
			GameObject activeShip = GameDataManager.playershipsonlevel[GameDataManager.activePlayerSlot];
			Quaternion bearingRotation = Quaternion.Euler(0f, activeShip.transform.eulerAngles.y + heading, 0f);
			this.bearinglabels[0].transform.rotation = activeShip.transform.rotation;
			this.bearinglabels[0].transform.rotation = Quaternion.Slerp(base.transform.rotation, bearingRotation, 1f);
			Vessel vessel = activeShip.GetComponent<Vessel>();
			// This runs with fireguns false, so gun mounts are trained without muzzle flashes.
			// Label 9 shows when nothing bears and label 7 when something does, and action 17
			// always shows label 7.
			if (this.CheckWeaponOnTarget(vessel, vessel.CurrentHeading, vessel.CurrentElevation, false) == 0f)
			{
				this.bearinglabels[7].SetActive(false);
				this.bearinglabels[9].SetActive(true);
			}
			else
			{
				this.bearinglabels[7].SetActive(true);
				this.bearinglabels[9].SetActive(false);
			}
			if (GameDataManager.CurrentAction == 17)
			{
				this.bearinglabels[7].SetActive(true);
				this.bearinglabels[9].SetActive(false);
			}
			// Elevation is stored normalised to the 45-degree range, so 22.5 degrees is stored as
			// 0.5.
			GameDataManager.playervesselsonlevel[GameDataManager.activePlayerSlot].lastSliderValues.y = elevation / 45f;
			return;
		}
		// With the HUD down, label 8 is reset to a yaw of 0, and label 0 to 0, or to -90 when
		// CurrentGameOptions[1] is 0.
		Quaternion neutralRotation = Quaternion.Euler(0f, 0f, 0f);
		this.bearinglabels[8].transform.rotation = Quaternion.Slerp(base.transform.rotation, neutralRotation, 1f);
		if (GameDataManager.CurrentGameOptions[1] == 0)
		{
			neutralRotation = Quaternion.Euler(0f, -90f, 0f);
		}
		this.bearinglabels[0].transform.rotation = Quaternion.Slerp(base.transform.rotation, neutralRotation, 1f);
	}
	private void RudderUpdate()
	{
		this.ElevationDisplay.Text = string.Empty;
	}
	/// <summary>
	/// Returns how well the current weapon bears at a heading, from 0 to 1, and turns the model to
	/// match. Guns, for any non-player vessel or player actions below 5, return the fraction of
	/// mounts that bear and fill gunfiringpattern. Action 5 returns 1 or 0 for torpedoes and action
	/// 11 returns 1 or 0 for depth charges. Any other player action returns 0. gunfiringpattern is
	/// always replaced with a fresh zeroed array first.
	/// </summary>
	private float CheckWeaponOnTarget(Vessel activevessel, float rotation, float elevation, bool fireguns)
	{
		// This repeats the 90-degree offset that SolutionUpdate applies for ActiveShip 0 when
		// CurrentGameOptions[1] is 0.
		if (GameDataManager.CurrentGameOptions[1] == 0 && GameDataManager.ActiveShip == 0)
		{
			rotation += 90f;
		}
		this.gunfiringpattern = new int[10];
		float heading = rotation;
		float modifier = 0f;
		int mountIndex = 0;
		// rotation is folded into the 0..180 angle off the bow. heading keeps the signed heading for
		// training the mounts and finders.
		if (rotation < 0f)
		{
			// Examples: -120 folds to 120, and 300 folds to 60.
			rotation *= -1f;
		}
		else if (rotation > 180f)
		{
			rotation = 360f - rotation;
		}
		if (!activevessel.playercontrolled || GameDataManager.CurrentAction < 5)
		{
			Transform[] finders = activevessel.finders;
			for (int i = 0; i < finders.Length; i++)
			{
				Transform finder = finders[i];
				// Range finders always follow the signed heading, whether or not any gun bears.
				finder.transform.localRotation = Quaternion.Slerp(base.transform.rotation, Quaternion.Euler(0f, heading, 0f), 1f);
			}
			Transform[] gunMounts = activevessel.gunMounts;
			for (int j = 0; j < gunMounts.Length; j++)
			{
				Transform mount = gunMounts[j];
				bool bears = false;
				// In the beam arc of 45 to 135 degrees every mount bears. Beyond 135 only gunr
				// bears, and below 45 only gunf. The overrides below limit gunhf and gunhr to the
				// beam, gunsh to signed headings 0..180, and gunph to headings at or below 0 or at
				// or above 180.
				if (rotation >= 45f && rotation <= 135f)
				{
					bears = true;
				}
				else if (rotation >= 135f)
				{
					if (mount.name == "gunr")
					{
						bears = true;
					}
				}
				else if (mount.name == "gunf")
				{
					bears = true;
				}
				if (mount.name == "gunhf" || mount.name == "gunhr")
				{
					bears = false;
					if (rotation >= 45f && rotation <= 135f)
					{
						bears = true;
					}
				}
				if (mount.name == "gunsh" || mount.name == "gunph")
				{
					bears = false;
					if (mount.name == "gunsh")
					{
						if (heading >= 0f && heading <= 180f)
						{
							bears = true;
						}
					}
					else if (mount.name == "gunph" && (heading <= 0f || heading >= 180f))
					{
						bears = true;
					}
				}
				if (bears)
				{
					this.gunfiringpattern[mountIndex] = 1;
					// A mount that bears is turned to the heading, its barrel is raised about z by
					// the elevation, and it adds 1 to the count.
					mount.transform.localRotation = Quaternion.Slerp(base.transform.rotation, Quaternion.Euler(0f, heading, 0f), 1f);
					activevessel.gunBarrels[mountIndex].transform.localRotation = Quaternion.Slerp(base.transform.rotation, Quaternion.Euler(0f, 0f, elevation), 1f);
					modifier += 1f;
					if (fireguns)
					{
						ObjectPoolManager.CreatePooled(activevessel.muzzleFlash, activevessel.muzzleflashes[mountIndex].transform.position, activevessel.muzzleflashes[mountIndex].transform.rotation);
					}
				}
				else
				{
					// A mount that doesn't bear is stowed at 0, or at 180 for the rear mounts,
					// with its barrel level.
					float y = 0f;
					if (mount.name == "gunr" || mount.name == "gunhr")
					{
						y = 180f;
					}
					mount.transform.localRotation = Quaternion.Slerp(base.transform.rotation, Quaternion.Euler(0f, y, 0f), 1f);
					activevessel.gunBarrels[mountIndex].transform.localRotation = Quaternion.Slerp(base.transform.rotation, Quaternion.Euler(0f, 0f, 0f), 1f);
				}
				mountIndex++;
			}
			// The count becomes a fraction of all mounts, so 3 of 4 bearing gives 0.75. With no
			// mounts this is 0/0, which is NaN in float arithmetic.
			modifier /= mountIndex;
		}
		else if (GameDataManager.CurrentAction == 5)
		{
			if (this.IsSubmarine(GameDataManager.ActiveShip))
			{
				// Submarines only fire within 45 degrees of the bow, and their launchers are not
				// turned.
				if (rotation <= 45f)
				{
					modifier = 1f;
				}
				else
				{
					modifier = 0f;
				}
			}
			else if (this.HasTorpedoes(GameDataManager.ActiveShip))
			{
				// Other torpedo ships fire only on the beam. Their launchers are turned to the
				// heading inside the beam arc and stowed at 0 outside it.
				if (rotation >= 45f && rotation <= 135f)
				{
					modifier = 1f;
					Transform[] torpedoLaunchers = activevessel.torpedoLaunchers;
					for (int k = 0; k < torpedoLaunchers.Length; k++)
					{
						Transform launcher = torpedoLaunchers[k];
						launcher.transform.localRotation = Quaternion.Slerp(base.transform.rotation, Quaternion.Euler(0f, heading, 0f), 1f);
					}
				}
				else
				{
					modifier = 0f;
					Transform[] torpedoLaunchers2 = activevessel.torpedoLaunchers;
					for (int l = 0; l < torpedoLaunchers2.Length; l++)
					{
						Transform launcher = torpedoLaunchers2[l];
						launcher.transform.localRotation = Quaternion.Slerp(base.transform.rotation, Quaternion.Euler(0f, 0f, 0f), 1f);
					}
				}
			}
		}
		else if (GameDataManager.CurrentAction == 11)
		{
			if (rotation >= 135f)
			{
				modifier = 1f;
			}
			else
			{
				modifier = 0f;
			}
		}
		return modifier;
	}
	/// <summary>
	/// Each press moves the slider by 0.1 degree's worth: 0.1/45 in coarse mode and 0.1/5 in fine
	/// mode, matching the 45 and 5 degree spans in SolutionUpdate.
	/// </summary>
	private void FineElevationUp()
	{
		float range = 45f;
		if (this.finetunesliders.StateNum == 1)
		{
			range = 5f;
		}
		this.ElevationSlider.Value = this.ElevationSlider.Value + 0.1f / range;
		this.SolutionUpdate();
	}
	/// <summary>
	/// This is the mirror of FineElevationUp, with the same step sizes downward.
	/// </summary>
	private void FineElevationDown()
	{
		float range = 45f;
		if (this.finetunesliders.StateNum == 1)
		{
			range = 5f;
		}
		this.ElevationSlider.Value = this.ElevationSlider.Value - 0.1f / range;
		this.SolutionUpdate();
	}
	/// <summary>
	/// The step is 0.1 degree over the slider's span: 90 degrees, or 360 when CurrentGameOptions[1]
	/// is 1, and 10 in fine mode.
	/// </summary>
	private void FineHeadingUp()
	{
		float range = 90f;
		if (GameDataManager.CurrentGameOptions[1] == 1)
		{
			range *= 4f;
		}
		if (this.finetunesliders.StateNum == 1)
		{
			range = 10f;
		}
		this.HeadingSlider.Value = this.HeadingSlider.Value + 0.1f / range;
		this.SolutionUpdate();
	}
	/// <summary>
	/// This is the mirror of FineHeadingUp, with the same step sizes downward.
	/// </summary>
	private void FineHeadingDown()
	{
		float range = 90f;
		if (GameDataManager.CurrentGameOptions[1] == 1)
		{
			range *= 4f;
		}
		if (this.finetunesliders.StateNum == 1)
		{
			range = 10f;
		}
		this.HeadingSlider.Value = this.HeadingSlider.Value - 0.1f / range;
		this.SolutionUpdate();
	}
}
