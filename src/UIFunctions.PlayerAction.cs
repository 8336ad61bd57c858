using UnityEngine;
/// <summary>
/// User Interface Functions.
/// </summary>
public partial class UIFunctions: MonoBehaviour
{
	private void DoAction()
	{
		USNactionTextlocal.Text = string.Empty;
		GameDataManager.lastcamerazoom = ManualCameraZoom.distance;
		enemyroster.transform.localPosition = new Vector3(-69.07391f, 42.35901f, -500f);
		turndisplay.Text = "<<";
		GameObject gameObject = GameDataManager.playershipsonlevel[GameDataManager.activePlayerSlot];
		Vessel component = gameObject.GetComponent<Vessel>();
		// A ship that is sinking, capsizing or grounded is forced to pass (action 20). When every
		// player ship is sunk, the turn ends at once and the complete button is shown.
		if (component.isSinking || component.isCapsizing || component.grounded)
		{
			component.takenaction = 2;
			GameDataManager.CurrentAction = 20;
			if (GameDataManager.playerNumberofShips == GameDataManager.playersunk)
			{
				this.completeActionText.Text = "DONE";
				this.BringInCompleteButton();
				GameDataManager.PlayersTurn = false;
				GameDataManager.turnNumber = -6;
				return;
			}
		}
		// Action 17 never overwrites lastActionTaken, so the previous real action is kept.
		if (GameDataManager.CurrentAction != 17)
		{
			component.lastActionTaken = GameDataManager.CurrentAction;
		}
		// takenaction goes up once, or twice unless game option 1 is 1.
		component.takenaction++;
		if (GameDataManager.CurrentGameOptions[1] != 1)
		{
			component.takenaction++;
		}
		this.currentPosition = gameObject.transform.position;
		int currentAction = GameDataManager.CurrentAction;
		Quaternion identity;
		Vector3 forward;
		bool flag = false;
		bool flag2 = false;
		// Only torpedo actions read these flags, and only case 5 uses them. Slot 10 of the
		// equipment list sets the torpedo's TDC and slot 9 its detonators.
		if (currentAction > 4 && currentAction < 11)
		{
			if (component.equipmentlist[10] != 0)
			{
				flag = true;
			}
			if (component.equipmentlist[9] != 0)
			{
				flag2 = true;
			}
		}
		// Actions 0..3 are gunfire. Every other value goes to the switch below, and any value with
		// no case, such as 4, only falls through to the shared cleanup.
		if (currentAction < 4)
		{
			GameDataManager.gunsontargetmodifier = this.CheckWeaponOnTarget(component, component.CurrentHeading, component.CurrentElevation, true);
			if (GameDataManager.gunsontargetmodifier == 0f)
			{
				this.USNactionTextlocal.Text = "No Guns on Target";
				return;
			}
			float num4 = GameDataManager.shipdata_gunsize[GameDataManager.ActiveShip];
			float num5 = GetFireForce((int)num4);
			identity = Quaternion.identity;
			identity = Quaternion.Euler(-component.CurrentElevation, this.bearinglabels[0].transform.eulerAngles.y + 90f, 0f);
			GameObject gameObject2 = this.Projectile;
			forward = base.transform.TransformDirection(base.transform.forward);
			if (GameDataManager.playerNavy == 1)
			{
				gameObject2 = this.ijnProjectile;
			}
			int num6 = 0;
			// This is the lateral spread per unit of mount offset, and it falls as fire force
			// rises. For example, a force of 100 gives -1.57 + 2.0701 = 0.5001.
			float num7 = -0.0157f * num5 + 2.0701f;
			float num8 = 1f;
			// The mount's yaw is folded into a 0..1 beam factor: 0 when trained fore or aft, 1 on
			// the beam. Past 180 the sign flips, so the two sides push in opposite directions. For
			// example, 270 gives sign -1 and 90/90 = 1, and 135 gives 1.5, which folds to 0.5.
			float y = component.gunMounts[num6].transform.localEulerAngles.y;
			if (y > 180f)
			{
				num8 = -1f;
				y -= 180f;
			}
			y /= 90f;
			if (y > 1f)
			{
				y = 2f - y;
			}
			num7 *= y * num8;
			float num9 = 10f;
			// Elevation 0 is skipped because Pow(0, negative) is infinite, so level fire keeps the
			// full factor of 10. Higher elevation gives less spread: elevation 1 gives about 8.09,
			// and elevation 10 gives about 2.25.
			if (component.CurrentElevation != 0f)
			{
				num9 = 8.0905f * Mathf.Pow(component.CurrentElevation, -0.5564f);
				if (num9 > 10f)
				{
					num9 = 10f;
				}
			}
			// Carriers never get more than 6.6, whatever the elevation.
			if (this.IsAircraftCarrier(component.shipID) && num9 > 6.6f)
			{
				num9 = 6.6f;
			}
			num7 *= num9;
			int num10 = 0;
			GameObject original = gameObject2;
			Transform[] gunBarrels = component.gunBarrels;
			// gunBarrels, gunMounts and gunfiringpattern are walked in step by num6. They must
			// stay parallel, and gunfiringpattern has only 10 slots.
			for (int i = 0; i < gunBarrels.Length; i++)
			{
				Transform transform = gunBarrels[i];
				// The pattern was filled by the CheckWeaponOnTarget call above with fireguns true.
				// Only barrels whose mount bears on the target fire.
				if (this.gunfiringpattern[num6] == 1)
				{
					// num10 counts only the shells actually fired, so the name suffixes have no
					// gaps.
					gameObject2 = ObjectPoolManager.CreatePooled(original, transform.position, identity);
					gameObject2.rigidbody.AddRelativeForce(forward * num5);
					gameObject2.rigidbody.AddRelativeForce(base.transform.TransformDirection(base.transform.right) * component.gunMounts[num6].localPosition.x * num7);
					if (GameDataManager.playerNavy == 0)
					{
						gameObject2.name = "usn_projectile(Clone)" + num10;
					}
					else
					{
						gameObject2.name = "ijn_projectile(Clone)" + num10;
					}
					// The first barrel gets no random scatter, and none is added when
					// multipleshells is 1. The scatter shrinks with the experience bonus: a bonus
					// of 1 leaves 0.75 of the ±num5/25 range.
					if (num6 != 0 && GameDataManager.multipleshells != 1)
					{
						float d = Random.Range(-1f, 1f);
						d *= 1f - GameDataManager.playershipxpbonus / 4f;
						gameObject2.rigidbody.AddRelativeForce(forward * (num5 / 25f) * d);
						d = Random.Range(-1f, 1f);
						d *= 1f - GameDataManager.playershipxpbonus / 4f;
						gameObject2.rigidbody.AddRelativeForce(base.transform.TransformDirection(base.transform.right) * (num5 / 25f) * d);
					}
					num10++;
				}
				num6++;
			}
			this.ShotHistoryUpdate(component, component.CurrentElevation);
		}
		else
		{
			// Non-gun launches are level. The +90 lines this yaw up with the bearing marker, in
			// the same way as the gun rotation above.
			identity = Quaternion.Euler(0f, this.bearinglabels[0].transform.eulerAngles.y + 90f, 0f);
			int num11 = 0;
			switch (currentAction)
			{
			case 5:
			{
				GameDataManager.gunsontargetmodifier = this.CheckWeaponOnTarget(component, component.CurrentHeading, component.CurrentElevation, false);
				if (GameDataManager.gunsontargetmodifier == 0f)
				{
					this.USNactionTextlocal.Text = "No Torpedoes on Target";
					return;
				}
				// The launched torpedo becomes currentProjectile (type 0) so the camera and cancel
				// button can follow it.
				this.cancelprojectilebutton.active = true;
				GameObject gameObject3 = this.Torpedo;
				if (component.whichNavy == 1)
				{
					gameObject3 = this.ijnTorpedo;
				}
				gameObject3 = ObjectPoolManager.CreatePooled(gameObject3, new Vector3(this.currentPosition.x, 1000.02f, this.currentPosition.z), identity);
				forward = base.transform.TransformDirection(base.transform.forward);
				gameObject3.rigidbody.velocity = Vector3.zero;
				gameObject3.rigidbody.AddRelativeForce(forward * 75f);
				if (GameDataManager.playerNavy == 1)
				{
					gameObject3.rigidbody.AddRelativeForce(forward * 20f);
				}
				if (flag || flag2)
				{
					Projectile component2 = gameObject3.GetComponent<Projectile>();
					if (flag)
					{
						component2.hasTDC = true;
					}
					else
					{
						component2.hasTDC = false;
					}
					if (flag2)
					{
						component2.hasDetonators = true;
					}
					else
					{
						component2.hasDetonators = false;
					}
				}
				GameDataManager.currentProjectile = gameObject3;
				GameDataManager.currentProjectileType = 0;
				this.followIJNButton.Hide(true);
				this.TorpedoAmmo(component);
				break;
			}
			case 11:
			{
				GameDataManager.gunsontargetmodifier = this.CheckWeaponOnTarget(component, component.CurrentHeading, component.CurrentElevation, false);
				// A zero modifier here means the bearing is not astern. CheckWeaponOnTarget
				// accepts only 135..180 for action 11.
				if (GameDataManager.gunsontargetmodifier == 0f)
				{
					this.USNactionTextlocal.Text = "Depth Charges deployed to rear only";
					return;
				}
				ObjectPoolManager.CreatePooled(this.sonarping, this.currentPosition, gameObject.transform.rotation);
				forward = -base.transform.TransformDirection(base.transform.forward);
				// Three charges are dropped at staggered heights with widening yaw jitter of ±2,
				// ±4 and ±6 degrees. forward is negated so they roll off the stern.
				identity = Quaternion.Euler(0f, this.bearinglabels[0].transform.eulerAngles.y + 270f + Random.Range(-2f, 2f), 0f);
				GameObject gameObject4 = ObjectPoolManager.CreatePooled(this.ijnDepthCharge, new Vector3(this.currentPosition.x, 1000.5f, this.currentPosition.z), identity);
				gameObject4.rigidbody.AddRelativeForce(forward * 15f);
				identity = Quaternion.Euler(0f, this.bearinglabels[0].transform.eulerAngles.y + 270f + Random.Range(-4f, 4f), 0f);
				GameObject gameObject5 = ObjectPoolManager.CreatePooled(this.ijnDepthCharge, new Vector3(this.currentPosition.x, 1002.1f, this.currentPosition.z), identity);
				gameObject5.rigidbody.AddRelativeForce(forward * 15f);
				identity = Quaternion.Euler(0f, this.bearinglabels[0].transform.eulerAngles.y + 270f + Random.Range(-6f, 6f), 0f);
				GameObject gameObject6 = ObjectPoolManager.CreatePooled(this.ijnDepthCharge, new Vector3(this.currentPosition.x, 1004.1f, this.currentPosition.z), identity);
				gameObject6.rigidbody.AddRelativeForce(forward * 15f);
				gameObject4.name = "depthcharge1";
				gameObject5.name = "depthcharge2";
				gameObject6.name = "depthcharge2";
				break;
			}
			case 12:
			{
				// A non-carrier loses this action after one use. Carriers keep it.
				if (!this.IsCarrier(component.shipID))
				{
					component.capableactions[12] = false;
					GameDataManager.updateactions = true;
				}
				this.cancelprojectilebutton.active = true;
				GameDataManager.currentProjectileType = 1;
				this.followIJNButton.Hide(true);
				identity = Quaternion.Euler(0f, this.bearinglabels[8].transform.eulerAngles.y + 180f, 0f);
				GameObject gameObject7 = this.AircraftTorpedo;
				if (GameDataManager.playerNavy == 1)
				{
					gameObject7 = this.ijnAircraftTorpedo;
				}
				gameObject7 = ObjectPoolManager.CreatePooled(gameObject7, new Vector3(this.bearinglabels[8].transform.position.x, 1000.2f, this.bearinglabels[8].transform.position.z), identity);
				forward = base.transform.TransformDirection(base.transform.forward);
				gameObject7.rigidbody.velocity = Vector3.zero;
				gameObject7.rigidbody.AddRelativeForce(forward * 75f);
				GameDataManager.currentProjectile = gameObject7;
				this.BombRelease.StartTransition("Bring In Forward");
				this.bombbutton.Text = "Release Torpedo";
				this.AircraftCamera(gameObject7.transform, true, 0.5f, 14f, true);
				break;
			}
			case 13:
			{
				identity = Quaternion.Euler(0f, this.bearinglabels[8].transform.eulerAngles.y + 180f, 0f);
				if (!this.IsCarrier(component.shipID) && !this.IsSubmarine(component.shipID))
				{
					component.capableactions[13] = false;
					GameDataManager.updateactions = true;
				}
				this.cancelprojectilebutton.active = true;
				GameDataManager.currentProjectileType = 1;
				this.followIJNButton.Hide(true);
				// Slots 12 or 14 of the equipment list switch the bomber to action 1 instead of 0.
				if (component.equipmentlist[12] != 0 || component.equipmentlist[14] != 0)
				{
					num11 = 1;
				}
				else
				{
					num11 = 0;
				}
				GameObject gameObject8 = this.AircraftBomber;
				if (GameDataManager.playerNavy == 0)
				{
					if (component.equipmentlist[18] != 0 || this.gamedatamanager.USN3InstalledUpgrades[18] != 0)
					{
						gameObject8 = this.AircraftBomber2;
					}
				}
				else
				{
					gameObject8 = this.ijnAircraftBomb;
				}
				gameObject8 = ObjectPoolManager.CreatePooled(gameObject8, new Vector3(this.bearinglabels[8].transform.position.x, 1008f, this.bearinglabels[8].transform.position.z), identity);
				forward = base.transform.TransformDirection(base.transform.forward);
				gameObject8.rigidbody.velocity = Vector3.zero;
				gameObject8.rigidbody.AddRelativeForce(forward * 75f);
				Aircraft component3 = gameObject8.GetComponent<Aircraft>();
				component3.actionToTake = num11;
				GameDataManager.currentProjectile = gameObject8;
				this.BombRelease.StartTransition("Bring In Forward");
				this.bombbutton.Text = "Dive";
				GameDataManager.lastcameray = ManualCameraZoom.y;
				this.AircraftCamera(gameObject8.transform, true, 0.5f, 45f, true);
				break;
			}
			case 14:
			{
				// The nuclear strike is removed from the ship's actions before launch, so it can
				// be used only once. The hbombdeployed flag marks the level.
				this.DeactivateAction(component, 14);
				GameDataManager.hbombdeployed = true;
				this.cancelprojectilebutton.active = true;
				identity = Quaternion.Euler(0f, this.bearinglabels[8].transform.eulerAngles.y + 180f, 0f);
				GameObject gameObject9 = ObjectPoolManager.CreatePooled(this.AircraftNuclear, new Vector3(this.bearinglabels[8].transform.position.x, 1008f, this.bearinglabels[8].transform.position.z), identity);
				forward = base.transform.TransformDirection(base.transform.forward);
				gameObject9.rigidbody.velocity = Vector3.zero;
				gameObject9.rigidbody.AddRelativeForce(forward * 75f);
				GameDataManager.currentProjectile = gameObject9;
				GameDataManager.currentProjectileType = 1;
				this.followIJNButton.Hide(true);
				this.BombRelease.StartTransition("Bring In Forward");
				this.bombbutton.Text = "Release Bomb";
				this.AircraftCamera(gameObject9.transform, true, 0.9f, 14f, false);
				break;
			}
			case 15:
				// The target is stored in newXLocation but taken from the z axis. Ships advance
				// along world z by their speed's y component.
				component.newXLocation = this.currentPosition.z + component.shipSpeed.y;
				component.moveForward = true;
				// Only ship type 0 swings to -90. All others swing to -45, and the heading slider
				// is re-centred in both cases.
				if (GameDataManager.ActiveShip != 0)
				{
					gameObject.transform.rotation = Quaternion.Slerp(base.transform.rotation, Quaternion.Euler(gameObject.transform.eulerAngles.x, -45f, gameObject.transform.eulerAngles.z), 1f);
					this.HeadingSlider.Value = 0.5f;
				}
				else
				{
					gameObject.transform.rotation = Quaternion.Slerp(base.transform.rotation, Quaternion.Euler(gameObject.transform.eulerAngles.x, -90f, gameObject.transform.eulerAngles.z), 1f);
					this.HeadingSlider.Value = 0.5f;
				}
				break;
			case 16:
				component.newXLocation = this.currentPosition.z - component.shipSpeed.y;
				component.moveBack = true;
				if (GameDataManager.ActiveShip != 0)
				{
					gameObject.transform.rotation = Quaternion.Slerp(base.transform.rotation, Quaternion.Euler(gameObject.transform.eulerAngles.x, 45f, gameObject.transform.eulerAngles.z), 1f);
					this.HeadingSlider.Value = 0.5f;
				}
				break;
			case 17:
				component.moveAhead = true;
				// Only player ships lose action 17 after using it.
				if (component.playercontrolled)
				{
					component.capableactions[17] = false;
					GameDataManager.updateactions = true;
				}
				break;
			case 18:
			{
				// With no enemies left, disengaging ends the level at once.
				if (this.GetActiveEnemyShips() == 0)
				{
					this.EndLevel();
					return;
				}
				// A ship on its second disengage or already submerged leaves the battle. It counts
				// as sunk, is put to sleep, and is lifted out of play.
				if (component.disengaging == 2 || component.submerged)
				{
					component.disengaging = 10;
					component.SleepVessel();
					GameDataManager.playersunk++;
					component.wakesprite.Hide(true);
					// The height grows with each ship that leaves, so parked ships do not overlap.
					// For example, the first is placed at 1002 * 1 * 2 = 2004.
					GameDataManager.playershipsonlevel[GameDataManager.activePlayerSlot].transform.position = new Vector3(GameDataManager.playershipsonlevel[GameDataManager.activePlayerSlot].transform.position.x, 1002f * GameDataManager.playersunk * 2f, GameDataManager.playershipsonlevel[GameDataManager.activePlayerSlot].transform.position.z);
					if (GameDataManager.playersunk == GameDataManager.playerNumberofShips)
					{
						this.EndLevel();
					}
					GameDataManager.ActionDone = true;
					GameDataManager.PlayersTurn = false;
					return;
				}
				// A surface ship needs speed y of at least 1 to break off while enemies remain.
				if (this.GetActiveEnemyShips() != 0 && component.shipSpeed.y < 1f && !component.submerged)
				{
					this.USNactionTextlocal.Text = "Ship max. speed of 10kt\nor all enemy ships sunk required.";
					return;
				}
				component.disengaging++;
				GameDataManager.updateactions = true;
				if (GameDataManager.CurrentGameOptions[1] == 0)
				{
					component.newXLocation = component.transform.position.z - component.shipSpeed.y;
					component.transform.localRotation = Quaternion.Slerp(base.transform.rotation, Quaternion.Euler(component.transform.eulerAngles.x, 90f, component.transform.eulerAngles.z), 1f);
				}
				component.moveAhead = true;
				break;
			}
			case 19:
				if (component.submerged)
				{
					component.surfacing = true;
					component.bowwave.Play();
				}
				else
				{
					component.diving = true;
					component.bowwave.Stop();
				}
				break;
			case 20:
				GameDataManager.ActionDone = true;
				GameDataManager.PlayersTurn = false;
				break;
			case 21:
			{
				identity = Quaternion.Euler(0f, this.bearinglabels[8].transform.eulerAngles.y + 180f, 0f);
				this.cancelprojectilebutton.active = true;
				GameDataManager.currentProjectileType = 1;
				this.followIJNButton.Hide(true);
				GameObject gameObject10 = this.ijnAircraftKamikaze;
				gameObject10 = ObjectPoolManager.CreatePooled(gameObject10, new Vector3(this.bearinglabels[8].transform.position.x, 1002f, this.bearinglabels[8].transform.position.z), identity);
				forward = base.transform.TransformDirection(base.transform.forward);
				gameObject10.rigidbody.velocity = Vector3.zero;
				gameObject10.rigidbody.AddRelativeForce(forward * 75f);
				GameDataManager.currentProjectile = gameObject10;
				this.bombbutton.Text = "Dive";
				this.BombRelease.StartTransition("Bring In Forward");
				this.AircraftCamera(gameObject10.transform, true, 0.5f, 14f, true);
				break;
			}
			case 22:
			{
				this.DeactivateAction(component, 22);
				this.cancelprojectilebutton.active = true;
				GameDataManager.currentProjectileType = 1;
				this.followIJNButton.Hide(true);
				identity = Quaternion.Euler(10f, this.bearinglabels[8].transform.eulerAngles.y + 180f, 0f);
				GameObject gameObject11 = this.ijnAircraftKamikazelow;
				gameObject11 = ObjectPoolManager.CreatePooled(this.ijnAircraftKamikazelow, new Vector3(this.bearinglabels[8].transform.position.x, 1001f, this.bearinglabels[8].transform.position.z), identity);
				forward = base.transform.TransformDirection(base.transform.forward);
				gameObject11.rigidbody.velocity = Vector3.zero;
				gameObject11.rigidbody.AddRelativeForce(forward * 95f);
				GameDataManager.currentProjectile = gameObject11;
				this.BombRelease.StartTransition("Bring In Forward");
				this.bombbutton.Text = "Dive";
				this.AircraftCamera(gameObject11.transform, true, 0.5f, 14f, true);
				break;
			}
			}
		}
		this.HUD.StartTransition("Dismiss Back");
		this.firecontrol.Text = string.Empty;
		GameObject[] array = this.bearinglabels;
		for (int j = 0; j < array.Length; j++)
		{
			GameObject gameObject12 = array[j];
			gameObject12.active = false;
		}
		this.ShowHistory(false);
		this.shotHistoryButton.Hide(true);
		// The roster button stays available when the ship passes.
		if (GameDataManager.CurrentAction != 20)
		{
			this.rosterbutton.Hide(true);
		}
		GameDataManager.freeLookMode = 1;
		this.bearinglabels[7].SetActive(false);
		this.bearinglabels[8].SetActive(false);
		this.bearinglabels[9].SetActive(false);
		// A burning ship, unless it only moved ahead, puts out its fire with chance 0.3 + 0.2 *
		// slot 20 + 0.2 * xp bonus. For example, slot 20 = 1 and a bonus of 0.5 give 0.6.
		if (!component.vesselIsBurning || GameDataManager.CurrentAction == 17 || Random.value >= 0.3f + component.equipmentlist[20] * 0.2f + 0.2f * GameDataManager.playershipxpbonus)
		{
			return;
		}
		component.smokeDown = true;
		component.vesselIsBurning = false;
		if (!this.IsCarrier(component.shipID))
		{
			return;
		}
		// Once the fire is out, a carrier regains its air strikes. Slot 30 also brings back action
		// 21.
		component.capableactions[12] = true;
		component.capableactions[13] = true;
		if (component.equipmentlist[30] != 0)
		{
			component.capableactions[21] = true;
		}
		// This also stores the level in levelID. The listed levels keep action 12 disabled.
		int num2 = this.levelID = this.gamedatamanager.currentLevel;
		if (num2 == 10 || num2 == 20 || num2 == 25 || num2 == 36 || num2 == 37 || num2 == 55 || num2 == 65 || num2 == 70 || num2 == 81 || num2 == 82)
		{
			component.capableactions[12] = false;
		}
		// Full damage disables all air actions and hides the air wing. Otherwise the air wing is
		// shown again.
		if (component.vesselTotalDamage >= 1f)
		{
			component.capableactions[12] = false;
			component.capableactions[13] = false;
			component.capableactions[21] = false;
			LOD component4 = component.gameObject.GetComponent<LOD>();
			component4.HideAirwing();
		}
		else
		{
			LOD component5 = component.gameObject.GetComponent<LOD>();
			component5.ShowAirwing();
		}
		GameDataManager.updateactions = true;
	}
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
		float num = 0f;
		if (this.finetunesliders.StateNum == 0)
		{
			// The heading slider maps 0..1 onto -180..180. Fine mode maps it onto ±5 around
			// rotationorigin. num2 is the same angle moved into 0..360 for display.
			num = 360f * (-0.5f + this.HeadingSlider.Value);
		}
		else
		{
			num = 10f * (-0.5f + this.HeadingSlider.Value) + this.rotationorigin;
		}
		float num2 = num;
		if (num < 0f)
		{
			num2 = 360f + num;
		}
		// Air actions with the HUD shown steer the strike marker, bearinglabels[8], from the
		// aircraft sliders and return early. Elevation moves the marker ±5 sideways from the
		// camera target.
		if (this.IsAircraftAction(GameDataManager.CurrentAction) && GameDataManager.HUDActive)
		{
			float x = 10f * (-0.5f + this.ElevationSliderAircraft.Value);
			num = 360f * (-0.5f + this.HeadingSliderAircraft.Value);
			this.ElevationDisplay.Text = string.Empty;
			this.HeadingDisplay.Text = string.Empty;
			Vector3 vector = ManualCameraZoom.target.TransformPoint(x, 0f, 0f);
			Quaternion to = Quaternion.Euler(0f, num, 0f);
			this.bearinglabels[8].transform.position = new Vector3(vector.x, this.bearinglabels[8].transform.position.y, vector.z);
			this.bearinglabels[8].transform.rotation = Quaternion.Slerp(base.transform.rotation, to, 1f);
			GameDataManager.playervesselsonlevel[GameDataManager.activePlayerSlot].CurrentAircraftHeading = this.HeadingSliderAircraft.Value;
			GameDataManager.playervesselsonlevel[GameDataManager.activePlayerSlot].CurrentAircraftElevation = this.ElevationSliderAircraft.Value;
			return;
		}
		if (GameDataManager.CurrentAction == 17)
		{
			// When moving ahead, the slider is a rudder of ±30 degrees. The rudder value and
			// telegraph state are stored on the vessel.
			num = 60f * (-0.5f + this.RudderSlider.Value);
			num2 = num;
			GameDataManager.playervesselsonlevel[GameDataManager.activePlayerSlot].RudderAngle = num;
			GameDataManager.playervesselsonlevel[GameDataManager.activePlayerSlot].Telegraphvalue = this.telegraph.StateNum;
		}
		string text = string.Format("{0:0.0}", num2);
		// With option 1 at 0, heading is held to 225..315. Ship type 0 gets an extra 90, which is
		// taken off again when stored. CheckWeaponOnTarget then adds 90 again under the same
		// condition.
		if (GameDataManager.CurrentGameOptions[1] == 0)
		{
			num = 90f * this.HeadingSlider.Value + 225f;
			if (this.finetunesliders.StateNum == 0)
			{
				num = 90f * this.HeadingSlider.Value + 225f;
			}
			else
			{
				num = 10f * this.HeadingSlider.Value + this.rotationorigin;
			}
			if (num >= 360f)
			{
				num -= 360f;
			}
			if (num < 225f)
			{
				num = 225f;
			}
			else if (num > 315f)
			{
				num = 315f;
			}
			text = string.Format("{0:0.0}", num);
			if (GameDataManager.ActiveShip == 0)
			{
				num += 90f;
			}
		}
		float num3 = 0f;
		if (this.finetunesliders.StateNum == 0)
		{
			// Elevation maps onto 0..45, or onto ±2.5 around elevationorigin in fine mode. Only
			// the upper limit of 45 is enforced.
			num3 = 45f * this.ElevationSlider.Value;
		}
		else
		{
			num3 = 5f * this.ElevationSlider.Value + this.elevationorigin - 2.5f;
		}
		if (num3 > 45f)
		{
			num3 = 45f;
		}
		string text2 = string.Format("{0:0.0}", num3);
		this.ElevationDisplay.Text = text2 + "%";
		this.HeadingDisplay.Text = text + "%";
		GameDataManager.playervesselsonlevel[GameDataManager.activePlayerSlot].CurrentElevation = num3;
		// Moving ahead leaves the stored heading untouched, so the firing solution survives rudder
		// changes.
		if (GameDataManager.CurrentAction != 17)
		{
			GameDataManager.playervesselsonlevel[GameDataManager.activePlayerSlot].CurrentHeading = num;
			if (GameDataManager.CurrentGameOptions[1] == 0 && GameDataManager.ActiveShip == 0)
			{
				GameDataManager.playervesselsonlevel[GameDataManager.activePlayerSlot].CurrentHeading = num - 90f;
			}
		}
		if (GameDataManager.CurrentAction > 4)
		{
			this.ElevationDisplay.Text = string.Empty;
		}
		if (GameDataManager.HUDActive)
		{
			GameObject gameObject = GameDataManager.playershipsonlevel[GameDataManager.activePlayerSlot];
			Quaternion to2 = Quaternion.Euler(0f, gameObject.transform.eulerAngles.y + num, 0f);
			this.bearinglabels[0].transform.rotation = gameObject.transform.rotation;
			this.bearinglabels[0].transform.rotation = Quaternion.Slerp(base.transform.rotation, to2, 1f);
			Vessel component = gameObject.GetComponent<Vessel>();
			// The marker is swapped from 9 to 7 when any weapon bears. Moving ahead always shows
			// 7.
			float num4 = this.CheckWeaponOnTarget(component, component.CurrentHeading, component.CurrentElevation, false);
			if (num4 == 0f)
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
			// The elevation is saved as a 0..1 slider value, for example 22.5 / 45 = 0.5.
			GameDataManager.playervesselsonlevel[GameDataManager.activePlayerSlot].lastSliderValues.y = num3 / 45f;
			return;
		}
		// Without the HUD, the markers reset to neutral: bearinglabels[0] goes to -90 when option
		// 1 is 0.
		Quaternion quaternion = Quaternion.Euler(0f, 0f, 0f);
		this.bearinglabels[8].transform.rotation = Quaternion.Slerp(base.transform.rotation, quaternion, 1f);
		if (GameDataManager.CurrentGameOptions[1] == 0)
		{
			quaternion = Quaternion.Euler(0f, -90f, 0f);
		}
		this.bearinglabels[0].transform.rotation = Quaternion.Slerp(base.transform.rotation, quaternion, 1f);
	}
	private void RudderUpdate()
	{
		this.ElevationDisplay.Text = string.Empty;
	}
	/// <summary>
	/// Returns the share of mounts that bear on the target for gunfire, or 1/0 for torpedoes and
	/// depth charges. For example, 3 of 4 mounts bearing give 0.75. Mounts that bear are trained,
	/// and the rest are stowed.
	/// </summary>
	private float CheckWeaponOnTarget(Vessel activevessel, float rotation, float elevation, bool fireguns)
	{
		if (GameDataManager.CurrentGameOptions[1] == 0 && GameDataManager.ActiveShip == 0)
		{
			rotation += 90f;
		}
		// The pattern is rebuilt on every call, and DoAction reads it right after calling with
		// fireguns true.
		this.gunfiringpattern = new int[10];
		float num = rotation;
		float num2 = 0f;
		int num3 = 0;
		// rotation is folded into the 0..180 angle off the bow. num keeps the signed heading for
		// training the mounts and finders.
		if (rotation < 0f)
		{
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
				Transform transform = finders[i];
				transform.transform.localRotation = Quaternion.Slerp(base.transform.rotation, Quaternion.Euler(0f, num, 0f), 1f);
			}
			Transform[] gunMounts = activevessel.gunMounts;
			for (int j = 0; j < gunMounts.Length; j++)
			{
				Transform transform2 = gunMounts[j];
				bool flag2 = false;
				// Mount names set the arcs. Most mounts cover the beam (45..135). gunr also covers
				// astern, and gunf covers ahead. gunhf and gunhr cover the beam only. gunsh covers
				// 0..180 and gunph the other side.
				if (rotation >= 45f && rotation <= 135f)
				{
					flag2 = true;
				}
				else if (rotation >= 135f)
				{
					if (transform2.name == "gunr")
					{
						flag2 = true;
					}
				}
				else if (transform2.name == "gunf")
				{
					flag2 = true;
				}
				if (transform2.name == "gunhf" || transform2.name == "gunhr")
				{
					flag2 = false;
					if (rotation >= 45f && rotation <= 135f)
					{
						flag2 = true;
					}
				}
				if (transform2.name == "gunsh" || transform2.name == "gunph")
				{
					flag2 = false;
					if (transform2.name == "gunsh")
					{
						if (num >= 0f && num <= 180f)
						{
							flag2 = true;
						}
					}
					else if (transform2.name == "gunph" && (num <= 0f || num >= 180f))
					{
						flag2 = true;
					}
				}
				if (flag2)
				{
					this.gunfiringpattern[num3] = 1;
					transform2.transform.localRotation = Quaternion.Slerp(base.transform.rotation, Quaternion.Euler(0f, num, 0f), 1f);
					activevessel.gunBarrels[num3].transform.localRotation = Quaternion.Slerp(base.transform.rotation, Quaternion.Euler(0f, 0f, elevation), 1f);
					num2 += 1f;
					if (fireguns)
					{
						ObjectPoolManager.CreatePooled(activevessel.muzzleFlash, activevessel.muzzleflashes[num3].transform.position, activevessel.muzzleflashes[num3].transform.rotation);
					}
				}
				else
				{
					float y = 0f;
					if (transform2.name == "gunr" || transform2.name == "gunhr")
					{
						y = 180f;
					}
					// Rear mounts are stowed facing aft, and barrels are levelled.
					transform2.transform.localRotation = Quaternion.Slerp(base.transform.rotation, Quaternion.Euler(0f, y, 0f), 1f);
					activevessel.gunBarrels[num3].transform.localRotation = Quaternion.Slerp(base.transform.rotation, Quaternion.Euler(0f, 0f, 0f), 1f);
				}
				num3++;
			}
			num2 /= num3;
		}
		else if (GameDataManager.CurrentAction == 5)
		{
			if (this.IsSubmarine(GameDataManager.ActiveShip))
			{
				// Submarines fire only within 45 degrees of the bow. Other torpedo ships fire on
				// the beam only and train their launchers to match.
				if (rotation <= 45f)
				{
					num2 = 1f;
				}
				else
				{
					num2 = 0f;
				}
			}
			else if (this.HasTorpedoes(GameDataManager.ActiveShip))
			{
				if (rotation >= 45f && rotation <= 135f)
				{
					num2 = 1f;
					Transform[] torpedoLaunchers = activevessel.torpedoLaunchers;
					for (int k = 0; k < torpedoLaunchers.Length; k++)
					{
						Transform transform3 = torpedoLaunchers[k];
						transform3.transform.localRotation = Quaternion.Slerp(base.transform.rotation, Quaternion.Euler(0f, num, 0f), 1f);
					}
				}
				else
				{
					num2 = 0f;
					Transform[] torpedoLaunchers2 = activevessel.torpedoLaunchers;
					for (int l = 0; l < torpedoLaunchers2.Length; l++)
					{
						Transform transform4 = torpedoLaunchers2[l];
						transform4.transform.localRotation = Quaternion.Slerp(base.transform.rotation, Quaternion.Euler(0f, 0f, 0f), 1f);
					}
				}
			}
		}
		else if (GameDataManager.CurrentAction == 11)
		{
			if (rotation >= 135f)
			{
				num2 = 1f;
			}
			else
			{
				num2 = 0f;
			}
		}
		return num2;
	}
	private void FineElevationUp()
	{
		float num = 45f;
		if (this.finetunesliders.StateNum == 1)
		{
			num = 5f;
		}
		// Each press moves 0.1 degree: 0.1/45 of a 45-degree slider, or 0.1/5 in fine mode.
		this.ElevationSlider.Value = this.ElevationSlider.Value + 0.1f / num;
		this.SolutionUpdate();
	}
	private void FineElevationDown()
	{
		float num = 45f;
		if (this.finetunesliders.StateNum == 1)
		{
			num = 5f;
		}
		this.ElevationSlider.Value = this.ElevationSlider.Value - 0.1f / num;
		this.SolutionUpdate();
	}
	private void FineHeadingUp()
	{
		// The heading range is 90 degrees, 360 when option 1 is 1, or 10 in fine mode, so each
		// press is about 0.1 degree.
		float num = 90f;
		if (GameDataManager.CurrentGameOptions[1] == 1)
		{
			num *= 4f;
		}
		if (this.finetunesliders.StateNum == 1)
		{
			num = 10f;
		}
		this.HeadingSlider.Value = this.HeadingSlider.Value + 0.1f / num;
		this.SolutionUpdate();
	}
	private void FineHeadingDown()
	{
		float num = 90f;
		if (GameDataManager.CurrentGameOptions[1] == 1)
		{
			num *= 4f;
		}
		if (this.finetunesliders.StateNum == 1)
		{
			num = 10f;
		}
		this.HeadingSlider.Value = this.HeadingSlider.Value - 0.1f / num;
		this.SolutionUpdate();
	}
}
