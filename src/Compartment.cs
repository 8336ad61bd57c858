/*
 * Models one section of a vessel and turns contacts into damage, flooding, fire and sinking on the
 * shared Vessel and on static GameDataManager counters. FixedUpdate lets hull compartments flood
 * gradually toward their recorded damage. It also starts the vessel sinking once the compartment
 * drops below the vessel's sinking height while no movement order is set. OnTriggerEnter sorts
 * contacts by object name: a "Select Handle" contact, projectiles and aircraft only set flags or
 * spawn effects, while blastzones and atomic blasts feed one damage pipeline. That pipeline
 * scales, randomises and clamps a damage fraction and applies it by compartment type, then uses
 * SetAblaze, SinkShip and AllTargetsDestroyed and updates vessel totals, speed and AI feedback.
 */
using UnityEngine;

/// <summary>
/// Every compartment reads and writes fields of its activeVessel directly, so all compartments of
/// one vessel share that vessel's damage totals, speed, burning state and sinking flags, and the
/// order of their trigger events changes the outcome.
/// </summary>
public class Compartment : MonoBehaviour
{
    public Vessel activeVessel;
    /// <summary>
    /// The damage switch also handles a value of 5, which adds propulsion and navigation damage
    /// instead of compartment damage.
    /// </summary>
    public int compartmentType; //0=bouyancy, 1=magazine, 2=engine, 3=superstructure, 4=deck
    public float compartmentHeight;
    /// <summary>
    /// Hull compartments raise this toward compartmentCurrentDamage in FixedUpdate, and SinkShip
    /// picks the compartment with the highest ratio of this to its maximum.
    /// </summary>
    public float floodingAmount;
    /// <summary>
    /// Set from the impact height minus 1000 on hull hits, and to -0.07 on a torpedo contact that
    /// is not a dud.
    /// </summary>
    public float lowestYValue;
    public bool isSinking;
    public bool isCapsizing;
    public bool isBurning;
    /// <summary>
    /// Compared with GameDataManager.playerNavy for the "Select Handle" check, the hard-mode
    /// reduction and the crit suppression; other checks use activeVessel.whichNavy instead.
    /// </summary>
    public int whichNavy; 
    public float compartmentArmor;
    public float compartmentMaximumDamage;
    /// <summary>
    /// Reaching compartmentMaximumDamage destroys a destructible compartment, and for any other
    /// compartment it is clamped back to the maximum.
    /// </summary>
    public float compartmentCurrentDamage;
    /// <summary>
    /// FixedUpdate does nothing while this is set; a hull hit on a surfaced vessel clears it.
    /// </summary>
    public bool isSleeping;
    /// <summary>
    /// When a magazine detonates, one of the two linked compartments, chosen 50/50, has its maximum
    /// raised 2.2 times and then that new maximum added to its current damage.
    /// </summary>
    public Compartment linkedCompartment1; //will force to explode if other linked compartment isn't destroyed
    public Compartment linkedCompartment2;
    public GameObject debris;
    /// <summary>
    /// Destructible compartments skip FixedUpdate entirely, have their damage limited to the
    /// remaining headroom, and are swapped for their debris object when destroyed.
    /// </summary>
    public bool isdestructible;
    /// <summary>
    /// While set, OnTriggerEnter ignores every contact.
    /// </summary>
    public bool isdestroyed;
    /// <summary>
    /// Replaced in Start, so this initial value only holds before Start runs.
    /// </summary>
    float sinkRate = 0.15f;
    void Start () 
    {
        // Random.value is in 0..1, so each compartment floods at its own rate between 0.05 and
        // 0.1, which staggers how hull sections fill.
        sinkRate = Random.value * 0.05f + 0.05f; //sets random sink rate
        // The debris object stays hidden until this compartment is destroyed in OnTriggerEnter,
        // which shows it and hides the compartment.
        if(isdestructible)
        {
            debris.SetActive(false);
        }
    }
    void FixedUpdate ()
    {
        // Submerged vessels and destructible compartments never flood here, and only hull
        // compartments (type 0) do anything below.
        if(isSleeping || activeVessel.submerged || isdestructible)
        {
            return;
        }
        if(compartmentType == 0)
        {
            // Both heights get the same 1000 offset, so the test is simply whether this
            // compartment sits below the vessel's sinking height.
            float compartmentY = transform.position.y - 1000;
            // Sinking starts only when the vessel has no ahead, forward or back order, so a moving
            // ship does not begin sinking here even if it rides low.
            if(compartmentY < activeVessel.sinkingparameters.y - 1000 && !isSinking && !activeVessel.moveAhead && !activeVessel.moveForward && !activeVessel.moveBack)
            {
                isSinking = true;
                // Only the first compartment to trigger this marks the whole vessel as sinking and
                // counts it once in the enemy or player sunk totals.
                if(activeVessel.isSinking == false)
                {
                    activeVessel.bowwave.Stop();
                    activeVessel.isSinking = true;
                    activeVessel.takenaction = 2;
                    activeVessel.sinkModifier = Random.value;
                    if(activeVessel.whichNavy != GameDataManager.playerNavy)
                    {
                        GameDataManager.enemysunk++;
                    }
                    else
                    {
                        GameDataManager.playersunk++;
                    }
                    if(activeVessel.sinknotice == false)
                    {
                        activeVessel.sinknotice = true;
                    }
                }
            }
            // A sinking compartment keeps flooding until 3, past its maximum; with sinkRate 0.075
            // and a 0.02 s step it gains 0.00015 per step.
            if(isSinking && floodingAmount < 3)
            {
                floodingAmount += sinkRate * Time.deltaTime / 10;
            }
            // A compartment that is not sinking is held at its maximum; otherwise flooding chases
            // the damage value at a faster rate, 0.075 * 0.02 / 1.5 = 0.001 per step.
            if(floodingAmount > compartmentMaximumDamage && !isSinking)
            {
                floodingAmount = compartmentMaximumDamage;
            }
            else if(floodingAmount < compartmentCurrentDamage)
            {
                floodingAmount += sinkRate * Time.deltaTime / 1.5f;
            }
        }
    }
    void OnTriggerEnter (Collider otherObject)
    {
        // Dispatch is by the colliding object's name; any name outside the listed groups ends at
        // the final else and changes nothing.
        if(isdestroyed)
        {
            return;
        }
        // A "Select Handle" touching a player compartment sinks this vessel at once, ends the
        // player's turn and moves the UI into its follow-up state.
        if(otherObject.name == "Select Handle" && whichNavy == GameDataManager.playerNavy)
        {
            Vessel colliderVessel = otherObject.transform.parent.GetComponent<Vessel>();
            // When either vessel is submerged, the contact counts only if the handle's vessel is
            // an island entry in shipdata_island.
            if(colliderVessel.submerged || activeVessel.submerged) //one submerged, other isn't
            {
                if(!GameDataManager.shipdata_island[colliderVessel.shipID])
                {
                    return;
                }
            }
            // The sunk counter is raised only on the first change to sinking, so repeated contacts
            // do not count the loss again.
            if(activeVessel.isSinking == false)
            {
                GameDataManager.playersunk++;
            }
            activeVessel.isSinking = true;
            activeVessel.takenaction = 2;
            activeVessel.moveAhead = false;
            activeVessel.moveBack = false;
            activeVessel.moveForward = false;
            GameDataManager.PlayersTurn = false;
            activeVessel.vesselTotalDamage = 5;
            // Setting hull compartments 2 to 5 to full damage lets FixedUpdate flood them;
            // bouyancyCompartments needs at least six entries here.
            activeVessel.bouyancyCompartments[2].compartmentCurrentDamage = activeVessel.bouyancyCompartments[2].compartmentMaximumDamage;
            activeVessel.bouyancyCompartments[3].compartmentCurrentDamage = activeVessel.bouyancyCompartments[3].compartmentMaximumDamage;
            activeVessel.bouyancyCompartments[4].compartmentCurrentDamage = activeVessel.bouyancyCompartments[4].compartmentMaximumDamage;
            activeVessel.bouyancyCompartments[5].compartmentCurrentDamage = activeVessel.bouyancyCompartments[5].compartmentMaximumDamage;


            // The vessel is woken so its compartments run again and is forced to the surface, and
            // the disengaging counter is set to 10.
            activeVessel.WakeVessel(20.0f);
            activeVessel.submerged = false;
            activeVessel.disengaging = 10;
            GameDataManager.freeLookMode = 2;
            activeVessel.takenaction = 2;

            activeVessel.audio.PlayOneShot(activeVessel.screech1);
            // Looks up the UI object by tag on each contact; the HUD is dismissed only when its
            // local y is above 42.
            UIFunctions UIFunctionsObject = GameObject.FindGameObjectWithTag("UIFunctionsObject").GetComponent<UIFunctions>();
            UIFunctionsObject.CompleteActionButton.StartTransition("Bring In Forward");

            if(UIFunctionsObject.HUD.transform.localPosition.y > 42)
            {
                UIFunctionsObject.HUD.StartTransition("Dismiss Back");
            }
            return;
        }
        //damage code
        bool superstructurehit = false;
        bool bouyancyhit = false;
        float modifiedDamage = 0;
        float finalModifiedDamage = 0;
        Transform projectilelocation = otherObject.transform;

        // A direct projectile contact does no damage itself: after this branch the name matches
        // neither "blastzone" nor "a-bomb blast(Clone)", so the method returns at the final else.
        // Damage arrives through the projectile's blastzone.
        if(otherObject.name == "usn_torpedo(Clone)" || otherObject.name == "usn_bomb(Clone)" || otherObject.name == "usn_heavy_bomb(Clone)" || otherObject.name == "ijn_torpedo(Clone)" || otherObject.name == "ijn_bomb(Clone)" || otherObject.name == "ijn_heavy_bomb(Clone)" || otherObject.name == "ijn_aerial_torpedo(Clone)" || otherObject.name == "usn_aerial_torpedo(Clone)" || otherObject.name == "usn_projectile(Clone)0" || otherObject.name == "ijn_projectile(Clone)0" || otherObject.name == "usn_projectile(Clone)1" || otherObject.name == "ijn_projectile(Clone)1" || otherObject.name == "usn_projectile(Clone)2" || otherObject.name == "ijn_projectile(Clone)2" || otherObject.name == "usn_projectile(Clone)3" || otherObject.name == "ijn_projectile(Clone)3" || otherObject.name == "usn_projectile(Clone)4" || otherObject.name == "ijn_projectile(Clone)4" || otherObject.name == "usn_projectile(Clone)5" || otherObject.name == "ijn_projectile(Clone)5") //projectiles - anything that can damage main bouyancy
        {
            Projectile otherProjectile = otherObject.GetComponent<Projectile>();
            int otherProjectileNavy = otherProjectile.whichNavy;
            // A deck compartment stores its armor on the projectile, and later blastzone damage
            // uses that value through projectileThroughDeck.
            if(compartmentType == 4)
            {
                otherProjectile.projectileThroughDeck = compartmentArmor;
                return; //deck hit only records its armor
            }

            // Torpedoes (weaponType 0) can be duds except when game option 0 is 2. Example: a
            // daytime player torpedo gets 0.04 * 10 = 0.4, with detonators 0.04. With noduds the
            // chance is -1 or -0.1, which Random.value never goes below.
            if(otherProjectile.weaponType == 0 && GameDataManager.CurrentGameOptions[0] != 2) //torpedo dud check, not on hard mode
            {
                float dudchance = 0.04f;
                if(GameDataManager.CurrentAction < 11) //not in night battle
                {
                    if(otherProjectile.whichNavy == GameDataManager.playerNavy) //higher chance of duds for player torpedoes
                    {
                        dudchance *= 10;
                        if(GameDataManager.noduds) //research project
                        {
                            dudchance = -1;
                        }
                    }
                    if(otherProjectile.hasDetonators)
                    {
                        dudchance /= 10; //1/10 the chance for dud
                    }
                } // end day time check
                // When the player's navy is 1, every earlier adjustment is replaced by the base
                // 0.04.
                if(GameDataManager.playerNavy == 1)
                {
                    dudchance = 0.04f;
                }
                // Only the first contact of a projectile can be a dud; the dud sets alreadyHit to
                // 10, so later contacts skip this test.
                if(Random.value < dudchance && otherProjectile.alreadyHit == 0) //dud
                {
                    otherProjectile.alreadyHit = 10;
                    otherProjectile.explodeSprite = 100;
                    otherProjectile.waterHit = true;
                    otherProjectile.audio.Play();
                    if(otherProjectile.whichNavy == GameDataManager.playerNavy)
                    {
                        GameDataManager.playermessage = "Dud Torpedo";
                        // The detonator hint is added at most once, guarded by dudMessage, and
                        // only in the listed zones for navy 0 torpedoes when equipment slot 9 is
                        // not 1.
                        if(!GameDataManager.dudMessage)
                        {
                            if(GameDataManager.zoneNumber == 1 || GameDataManager.zoneNumber == 2 || GameDataManager.zoneNumber == 46 || GameDataManager.zoneNumber == 47)
                            {
                                if(GameDataManager.playervesselsonlevel[GameDataManager.activePlayerSlot].equipmentlist[9] != 1 && otherProjectile.whichNavy == 0)
                                {
                                    GameDataManager.playermessage += "\n(Purchase Improved Detonators to decrease Dud Torpedoes)";
                                    GameDataManager.dudMessage = true;
                                }
                            }
                        }
                    }
                    otherProjectile.timerProjectile = 0.5f;
                    return; //proj hit water 10x, disable it
                } //end dud chance
				else
				{
					lowestYValue = -0.07f;

	                //Enemy Spotting
	                GameDataManager.playervesselsonlevel[0].detected = true;
	                // A torpedo that is not a dud marks player slot 0 as detected, slots 1 and 2
	                // when their escorts exist, and slots 3 to 5 only when aiDisabled is set.
	                if(GameDataManager.escort1 != -1)
	                {
	                    GameDataManager.playervesselsonlevel[1].detected = true;
	                }
	                if(GameDataManager.escort2 != -1)
	                {
	                    GameDataManager.playervesselsonlevel[2].detected = true;
	                }
	                if(GameDataManager.aiDisabled)
	                {
	                    GameDataManager.playervesselsonlevel[3].detected = true;
	                    if(GameDataManager.escort4 != -1)
	                    {
	                        GameDataManager.playervesselsonlevel[4].detected = true;
	                    }
	                    if(GameDataManager.escort5 != -1)
	                    {
	                        GameDataManager.playervesselsonlevel[5].detected = true;
	                    }
	                }
	                    //end detection
				}
            }
            // An enemy shell contact tells the enemy shooter it hit and which player slot (0 to 2,
            // by vessel tag) was struck; other tags leave the slot unchanged.
            if(otherProjectileNavy != GameDataManager.playerNavy && otherProjectile.weaponType == 1) //told are they under attack
            {
                Vessel shooterVessel = GameObject.FindGameObjectWithTag(GameDataManager.enemyshootertag).GetComponent<Vessel>();
                shooterVessel.lastShotHit = true;
                if(activeVessel.tag == "USN0" || activeVessel.tag == "IJN0")
                {
                    shooterVessel.lastPlayerSlotAttacked = 0;
                }
                else if(activeVessel.tag == "USN1" || activeVessel.tag == "IJN1")
                {
                    shooterVessel.lastPlayerSlotAttacked = 1;
                }
                else if(activeVessel.tag == "USN2" || activeVessel.tag == "IJN2")
                {
                    shooterVessel.lastPlayerSlotAttacked = 2;
                }
            } //end told are they under attack
            // These counters record repeated contacts on the projectile; the dud test above
            // depends on alreadyHit still being 0.
            otherProjectile.alreadyHit++;
            otherProjectile.explodeSprite++;
        }

        else if(otherObject.name == "ijn_kamikaze(Clone)" || otherObject.name == "ijn_okha(Clone)" || otherObject.name == "ijn_aircraft bomb(Clone)" || otherObject.name == "ijn_aircraft torpedo(Clone)" || otherObject.name == "usn_aircraft bomb(Clone)" || otherObject.name == "usn_aircraft torpedo(Clone)" || otherObject.name == "usn_aircraft2 bomb(Clone)" || otherObject.name == "usn_aircraft2 torpedo(Clone)")
        {
            // An aircraft contact on the deck only records armor; on other compartments the
            // aircraft explodes once, and the method always returns.
            Aircraft otherAircraft = otherObject.GetComponent<Aircraft>();
            if(compartmentType == 4)
            {
                otherAircraft.projectile.projectileThroughDeck = compartmentArmor;
                return; //deck hit only records its armor
            }
            // Incrementing explodeSprite makes later contacts by the same aircraft skip this
            // block, so it dies and spawns its pooled explosion only once.
            if(otherAircraft.projectile.explodeSprite == 0)
            {
                otherAircraft.KillAircraft();
                otherAircraft.projectile.alreadyHit++;
                otherAircraft.projectile.explodeSprite++;
                GameObject newClone2 = ObjectPoolManager.CreatePooled(otherAircraft.projectile.Explosion[0], otherAircraft.transform.position, Quaternion.identity);
                // A Slerp with t = 1 returns the target, so the explosion takes the aircraft's
                // heading with no pitch or roll.
                newClone2.transform.rotation = Quaternion.Slerp(newClone2.transform.rotation, Quaternion.Euler(0, otherAircraft.gameObject.transform.eulerAngles.y, 0), 1.0f);
            }

            return; //dont do any more checks if caused by aircraft, eg floating kamikaze piece
        }
        // Looked up for every remaining contact, but only the "blastzone" branch uses it.
        Blastzone otherBlastzone = otherObject.GetComponent<Blastzone>(); //if not, should be an explosion/blastzone
        float blastradius = 0;
        if(otherObject.name == "blastzone")
        {
            // A blastzone deals damage only while it is expanding.
            if(!otherBlastzone.expand)
            {
                return;
            }
            // The raw collider radius grows as the blast expands, so compartments reached later
            // see a larger radius and can take the distance penalty below.
            blastradius = otherBlastzone.collisionvolume.radius;
            // Blasts from water hits still count as having dealt damage, which switches on the
            // distance penalty below.
            if(!otherBlastzone.parentprojectile.waterHit)
            {
                bouyancyhit = true;
            }
            else
            {
                otherBlastzone.damagedealt = true;
            }
            // This early feedback is overwritten after the damage is known, where a result under
            // 0.1 counts as a miss.
            if(otherBlastzone.parentprojectile.whichNavy != GameDataManager.playerNavy && otherBlastzone.parentprojectile.weaponType == 1) //told ai is under attack
            {
                Vessel shooterVessel = GameObject.FindGameObjectWithTag(GameDataManager.enemyshootertag).GetComponent<Vessel>();
                shooterVessel.lastShotHit = true;
                if(activeVessel.tag == "USN0" || activeVessel.tag == "IJN0")
                {
                    shooterVessel.lastPlayerSlotAttacked = 0;
                }
                else if(activeVessel.tag == "USN1" || activeVessel.tag == "IJN1")
                {
                    shooterVessel.lastPlayerSlotAttacked = 1;
                }
                else if(activeVessel.tag == "USN2" || activeVessel.tag == "IJN2")
                {
                    shooterVessel.lastPlayerSlotAttacked = 2;
                }
            }
		
            if(compartmentType == 0)
            {
                // One dry blast damages one hull compartment: the first one sets the blastzone
                // flag and later hull compartments return here, except on island entries.
                if(otherBlastzone.bouyancyhit && !GameDataManager.shipdata_island[activeVessel.shipID])//bomb already hit (only one bomb does damage)
                {
                    return;
                }
                // The flag is set only if this compartment is not already at its maximum, so a
                // blast that hits a full compartment can still damage another one.
                if(compartmentCurrentDamage != compartmentMaximumDamage)
                {
                    otherBlastzone.bouyancyhit = true;
                }
            }
            else if(compartmentType == 3 && !GameDataManager.shipdata_island[activeVessel.shipID])
            {
                // Superstructure follows the same one-per-blast rule, but only for vessels that
                // are not island entries; island superstructure falls through with no flag.
                if(otherBlastzone.superstructurehit)
                {
                    return;
                }
                if(compartmentCurrentDamage != compartmentMaximumDamage)
                {
                    otherBlastzone.superstructurehit = true;
                }
            }
            else if(compartmentType == 4)
            {
                return; //deck is only for special ammo projectiles so dont get blasted
            }
            // Example: calibre 50 with damage modifier 1 gives 2, and a shell is further
            // multiplied by gunsontargetmodifier.
            modifiedDamage = otherBlastzone.parentprojectile.projectileCalibre / 25f * otherBlastzone.parentprojectile.projectileDamageModifier;
            if(otherBlastzone.parentprojectile.weaponType == 1) //shell
            {
                modifiedDamage *= GameDataManager.gunsontargetmodifier;
            }

            // Only player hull compartments get bonus armor, 10% of compartmentArmor, and only one
            // rule applies: torpedo defense (slot 22), deck-fuzed hits (slot 24) or, for all other
            // weapons, the citadel (slot 23).
            if(compartmentType == 0 && activeVessel.whichNavy == GameDataManager.playerNavy) //if player ship, recalculate armor based on citadel/torpdefense
            {
                float modifyarmor = 0;
                if(otherBlastzone.parentprojectile.weaponType == 0) //torp
                {
                    if(activeVessel.equipmentlist[22] != 0) //torp defense
                    {
                        modifyarmor += compartmentArmor*0.1f;
                    }
                }
                else if(otherBlastzone.parentprojectile.projectileThroughDeck > 0 && compartmentType == 0)
                {
                    if(activeVessel.equipmentlist[24] != 0)
                    {
                        modifyarmor += compartmentArmor*0.1f;
                    }
                }
                else //bomb
                {
                    if(activeVessel.equipmentlist[23] != 0 && compartmentType == 0) //citadel
                    {
                        modifyarmor += compartmentArmor*0.1f;
                    }
                }
                // Example: modifiedDamage 2, calibre 50, armor 10 with the 10% bonus to 11 and
                // piercing 1 gives (2 + 10 - 11) * 100 = 100 before scaling. Below, the
                // compartment volume divides it and the result is clamped.
                finalModifiedDamage = (modifiedDamage + (otherBlastzone.parentprojectile.projectileCalibre / 5f - (compartmentArmor+modifyarmor) * otherBlastzone.parentprojectile.projectileArmorPiercing))*100;
            }
			//other checks
            else if(otherBlastzone.parentprojectile.projectileThroughDeck > 0 && compartmentType == 0) //fuze hit an "armored deck" and exploded, just one instance
            {
                // For enemy hull compartments, a projectile that fuzed on an armored deck is
                // measured against the deck armor it recorded instead of this compartment's armor.
                finalModifiedDamage = (modifiedDamage + (otherBlastzone.parentprojectile.projectileCalibre / 5f - otherBlastzone.parentprojectile.projectileThroughDeck * otherBlastzone.parentprojectile.projectileArmorPiercing))*100;
            }
            else
            {
                finalModifiedDamage = (modifiedDamage + (otherBlastzone.parentprojectile.projectileCalibre / 5f - compartmentArmor * otherBlastzone.parentprojectile.projectileArmorPiercing))*100;
            }
            //distance damage penalty
            if(blastradius > 0.03f && !isdestructible)
            {
                // The radius is normalised to the shell size: radius/(calibre/25)*100. With
                // calibre 50, radius 0.5 gives 25 and takes no penalty. Radius 1.0 gives 50, which
                // halves the damage below.
                blastradius = blastradius/(otherBlastzone.parentprojectile.projectileCalibre/25)*100;
                // Only a normalised radius over 30 is penalised, and only once the blast has
                // already dealt damage; the first dry hit therefore takes full damage, because
                // damagedealt is set only at the end of the branch.
                if(blastradius > 30f)
                {
                    if(otherBlastzone.damagedealt)
                    {
                        float blastreduction = 1 - (blastradius/100);
                        // Past a normalised radius of 100 the multiplier is floored at 0, so a far
                        // edge of a large blast deals nothing before the minimum-damage check.
                        if(blastreduction < 0)
                        {
                            blastreduction = 0;
                        }
                        if(otherBlastzone.superstructurehit || otherBlastzone.bouyancyhit || otherBlastzone.parentprojectile.waterHit)
                        {
                            finalModifiedDamage *= blastreduction;
                        }
                    }
                }
            }
            // The angle-of-incidence multiplier applies to dry shell blasts on armored
            // compartments of vessels that are not island entries.
            if(bouyancyhit && otherBlastzone.parentprojectile.weaponType == 1 && compartmentArmor > 0 && !GameDataManager.shipdata_island[activeVessel.shipID])
            {
                //AoI damage penalty
                float tempaoi = GameDataManager.persistangleofincidence;
                float modangle = 1;
                // Folds the angle into 0..180, so 270 is treated as 90.
                if(tempaoi > 180) //AoI starts at 180, reverting it
                {
                    tempaoi = 360 - tempaoi;
                }
                if(otherBlastzone.parentprojectile.projectileThroughDeck == 0) //normal fire
                {
                    // Normal fire: angle 0 gives 2x, 37.5 gives 1x and 75 gives 0. Angles beyond
                    // 75 go negative, and the minimum-damage check below then replaces the result
                    // with a tiny random minimum.
                    modangle = (150 - tempaoi*2)/75;
                }
                else //plunging fire
                {
                    // Plunging fire scales the other way: 30 gives 1x and 60 gives 2x.
                    modangle = (tempaoi)/30f;
                }
                
                finalModifiedDamage *= modangle;
                // Plunging fire at an angle over 50 raises the plungingfire flag.
                if(tempaoi > 50 && otherBlastzone.parentprojectile.projectileThroughDeck != 0)
                {
                    GameDataManager.plungingfire = true;
                }
            }
            if(otherBlastzone.parentprojectile.weaponType == 0 && compartmentType == 3) //torpedoes deal immense damage internally, so internal should be minimized in effect
            {
                finalModifiedDamage /= 3.0f;
            }
            if(otherBlastzone.parentprojectile.whichNavy != GameDataManager.playerNavy && otherBlastzone.parentprojectile.weaponType == 1) //told ai is under attack
            {
                Vessel shooterVessel = GameObject.FindGameObjectWithTag(GameDataManager.enemyshootertag).GetComponent<Vessel>();
                // Overrides the earlier feedback: an enemy shell result under 0.1 is reported to
                // the shooter as a miss.
                if(finalModifiedDamage < 0.1f) //too little damage counts as a miss for the ai
                {
                    shooterVessel.lastShotHit = false;
                }
                else
                {
                    shooterVessel.lastShotHit = true;
                    if(activeVessel.tag == "USN0" || activeVessel.tag == "IJN0")
                    {
                        shooterVessel.lastPlayerSlotAttacked = 0;
                    }
                    else if(activeVessel.tag == "USN1" || activeVessel.tag == "IJN1")
                    {
                        shooterVessel.lastPlayerSlotAttacked = 1;
                    }
                    else if(activeVessel.tag == "USN2" || activeVessel.tag == "IJN2")
                    {
                        shooterVessel.lastPlayerSlotAttacked = 2;
                    }
                }
            } //end told are they under attack
            // Marks the blast as having dealt damage, which enables the distance penalty for every
            // compartment it reaches afterwards.
            otherBlastzone.damagedealt = true;
        }
        else if(otherObject.name == "a-bomb blast(Clone)")
        {
            // Atomic blasts use distance from the blast centre instead of calibre; compartments
            // more than 20 units away are untouched.
            float firedistance = Vector3.Distance(projectilelocation.position, transform.position); //distance from the blast
            if(firedistance > 20)
            {
                return;
            }
            // Prevents division by zero in the falloff below.
            if(firedistance == 0)
            {
                firedistance = 0.001f;
            }
            // The falloff is 1.5 / distance: at distance 3 it is 0.5, and with armor 2 the result
            // is 0.5 - 0.2 = 0.3.
            modifiedDamage = 1/(firedistance/3f);
            modifiedDamage /= 2;
            finalModifiedDamage = modifiedDamage - (compartmentArmor/10);
            // Multiplying by compartmentvolume is undone by the division by volume below whenever
            // the volume is not zero.
            finalModifiedDamage *= activeVessel.compartmentvolume;
            if(isdestructible)
            {
                // Destructible compartments get a huge value that the later clamp reduces to a
                // full or near-full fraction.
                finalModifiedDamage = 5000;
            }
            // The counter rises before the test, so only the first four hull compartments of a
            // vessel reached by atomic blasts take damage.
            if(compartmentType == 0)
            {
                activeVessel.atomichits++;
            }
            if(activeVessel.atomichits > 4 && compartmentType == 0)
            {
                return;
            }
            if(compartmentType == 1) //dont damage magazines, too
            {
                // Magazines of ship IDs below 16 and of ID 26 are not damaged by atomic blasts.
                if(activeVessel.shipID < 16 || activeVessel.shipID == 26)
                {
                    return;
                }
            }
            // Atomic damage counts as indirect, so it never starts a fire or a direct-hit
            // explosion.
            superstructurehit = true;
        }
        else
        {
            return;
        }
        // Submerged vessels are treated the same way: no fires or direct-hit explosions.
        if(activeVessel.submerged)
        {
            superstructurehit = true;
        }
        // random is in 0..0.1 with a 50/50 sign, so damage varies by up to 10% either way.
        float random = 0;
        random = Random.value*0.1f;
        if(Random.value < 0.5f)
        {
            random *= -1;
        }
        finalModifiedDamage *= (1+random);
        // Uses this compartment's navy, not the vessel's, to pick out player compartments on hard
        // mode (option 0 equal to 2).
        if(GameDataManager.CurrentGameOptions[0] == 2 && whichNavy == GameDataManager.playerNavy) //hard mode player gets iffy damage model
        {
            finalModifiedDamage *= 0.75f;
        }
        // Divides by vessel volume so that the same blast hurts small ships more. Volume-0 objects
        // use fixed divisors by object name, and other volume-0 objects are not divided.
        if(activeVessel.compartmentvolume != 0)
        {
            finalModifiedDamage /= activeVessel.compartmentvolume; //bombs should do more against smaller ships
        }
        else
        {
            if(gameObject.name == "ss_aircraft" || gameObject.name == "ss_tent")
            {
                finalModifiedDamage /= 50f;
            }
            else if(gameObject.name == "ss_shed")
            {
                finalModifiedDamage /= 100f;
            }
			else if(gameObject.name == "ss_hanger")
			{
				finalModifiedDamage /= 150f;
			}
            else if(gameObject.name == "ss_depot")
            {
                finalModifiedDamage /= 300f;
            }
            else if(gameObject.name == "ss_bunker")
            {
                finalModifiedDamage /= 90f;
            }
        }
        // From here the value is a fraction of compartmentMaximumDamage; a negative result becomes
        // a small random fraction up to 0.05.
        if(finalModifiedDamage < 0)
        {
            finalModifiedDamage = Random.value*0.05f; //minimum damage
        }
        else if(finalModifiedDamage > 1 && !GameDataManager.shipdata_island[activeVessel.shipID]) //hardcapped compartment ceiling
        {
            // For vessels that are not island entries, a result above 1 is capped. Hull and
            // superstructure get 1.0 or a random 0.7 to 1.0, 50/50, and other types get 0.3 to
            // 0.6. Island entries stay uncapped.
            if(compartmentType == 0 || compartmentType == 3)
            {
                if(Random.value < 0.5f)
                    finalModifiedDamage = 0.7f + Random.value*0.3f;
                else
                    finalModifiedDamage = 1.0f;
            }
            else
            {
                finalModifiedDamage = 0.3f + Random.value*0.3f;
            }
        }

        float currentDamage = 0;
        // Converts the fraction into damage points for this compartment.
        currentDamage = finalModifiedDamage * compartmentMaximumDamage;
        if(activeVessel.whichNavy == GameDataManager.playerNavy)
        {
            if(activeVessel.equipmentlist[20] > 0)
            {
                currentDamage *= 0.9f; //20 is bulkhead gear
            }
            // Bulkhead gear then experience reduce player damage: with playershipxpbonus 2 the
            // remaining damage is cut by 20%.
            currentDamage -= currentDamage/10*GameDataManager.playershipxpbonus;
        }
        switch(compartmentType)
        {
        case 0:
            // Submerged hull hits are reduced by 20%, while surfaced hits wake the vessel so
            // flooding resumes in FixedUpdate.
            if(activeVessel.submerged)
            {
                currentDamage *= 0.8f;
            }
            else
            {
                activeVessel.WakeVessel(20.0f);
                isSleeping = false;
            }

            // Once the vessel's total damage is above 2, further hull damage is doubled.
            if(activeVessel.vesselTotalDamage > 2)
            {
                currentDamage *= 2;
            }
            // The hull case adds damage without a cap here; the maximum check after the switch
            // clamps it afterwards.
            compartmentCurrentDamage += currentDamage;
            float projectileLandingY = otherObject.transform.position.y;
            lowestYValue = projectileLandingY - 1000; //offset by 1000
            // Each hull hit slows the vessel: 0.4 damage multiplies its speed by 0.8.
            activeVessel.shipSpeed.y *= (1-currentDamage/2);
            // Past a quarter of maximum, a direct hit starts the vessel fire, and the fraction
            // sent to the vessel total grows by 0.05.
            if(compartmentCurrentDamage > compartmentMaximumDamage/4)
            {
                if(!superstructurehit)
                {
                    SetAblaze(projectilelocation, bouyancyhit);
                }
                // Adds to the fraction that feeds vessel total damage after the switch, not to
                // this compartment.
                finalModifiedDamage += 0.05f;
            }
            break;
        case 1:
            // Destructible magazines take at most their remaining headroom and add it to the
            // vessel total; other magazines just accumulate.
            if(isdestructible)
            {
                if(compartmentCurrentDamage + currentDamage > compartmentMaximumDamage)
                {
                    currentDamage = compartmentMaximumDamage - compartmentCurrentDamage;
                    compartmentCurrentDamage += currentDamage;
                    activeVessel.vesselTotalDamage += currentDamage;
                }
                else
                {
                    compartmentCurrentDamage += currentDamage;
                    activeVessel.vesselTotalDamage += currentDamage;
                }
            }
            else
            {
                compartmentCurrentDamage += currentDamage;
            }
            bool fulleffectdamage = false;

            // Only dry blasts can give a full-effect magazine hit; a water-hit blast never sets
            // bouyancyhit.
            if(bouyancyhit)
            {
                // With normalised radius 15 the chance is 50%. At 30 or more it is only the 3%
                // lucky roll, and only while the radius is under 50.
                if(Random.value > blastradius/30f)
                {
                    fulleffectdamage = true;
                }
                else if(Random.value < 0.03f && blastradius < 50) //can lucky hit at close range
                {
                    fulleffectdamage = true;
                }
            } //blastzone
            // A player compartment cancels a full-effect hit with probability playershipxpbonus /
            // 4, so a bonus of 4 cancels it every time.
            if(fulleffectdamage && whichNavy == GameDataManager.playerNavy && Random.value < GameDataManager.playershipxpbonus/4) //having a damn near perfect ship means no more "lucky crits"
            {
                fulleffectdamage = false;
            }
            if(fulleffectdamage && !isdestructible)
            {
                // maglasthit is set when the magazine's damage is above 0.2.
                if(compartmentCurrentDamage > 0.2f && !isdestructible)
                {
                    activeVessel.maglasthit = true;
                }
                // The explosion chance equals the damage ratio: a magazine at half damage
                // detonates half the time.
                if(Random.value < compartmentCurrentDamage/compartmentMaximumDamage) //more damaged magazines are more likely to explode
                {
                    //a random linked magazine takes extra damage
                    if(!isdestructible)
                    {
                        if(Random.value < 0.5f)
                        {
                            // Adding the raised maximum to the current damage brings the linked
                            // magazine to at least its new maximum, since its damage is not
                            // negative.
                            linkedCompartment1.compartmentMaximumDamage *= 2.2f;
                            linkedCompartment1.compartmentCurrentDamage += linkedCompartment1.compartmentMaximumDamage;
                        }
                        else
                        {
                            linkedCompartment2.compartmentMaximumDamage *= 2.2f;
                            linkedCompartment2.compartmentCurrentDamage += linkedCompartment2.compartmentMaximumDamage;
                        }
                    }
                    //spawn magazine explosion prefab at this y position
                    float magazineY = transform.position.y;
                    if(isdestructible)
                    {
                        magazineY = 1000.15f;
                        compartmentCurrentDamage = compartmentMaximumDamage;
                    }
                    // The magazine explosion is spawned at this compartment's position.
                    ObjectPoolManager.CreatePooled(activeVessel.magazineExplosion, new Vector3(transform.position.x, magazineY, transform.position.z), Quaternion.identity);
                    if(activeVessel.name == "yamato(Clone)" || activeVessel.name == "kongo(Clone)" || activeVessel.name == "iowa(Clone)")
                    {
                        GameDataManager.maghit = true;
                    }
                    // After a detonation the vessel's bouyancymodifier is set to 0.08 and SinkShip
                    // runs without a second explosion.
                    activeVessel.bouyancymodifier = 0.08f;
                    SinkShip(activeVessel, false);
                } //end damage done
            } //if blastzone
            // Destructible magazines catch fire once past a quarter of their maximum.
            if(compartmentCurrentDamage > compartmentMaximumDamage/4 && isdestructible)
            {
                SetAblaze(projectilelocation, bouyancyhit);
            }
            break;
        case 2: //only applies to main engine room compartment
            // Only dry blasts damage propulsion, by a third of the fraction; the engine
            // compartment's own damage value is not changed.
            if(bouyancyhit)
            {
                activeVessel.vesselPropulsionDamage += finalModifiedDamage/3;
            }
            break;
        case 3:
            // Destructible superstructure is limited to its remaining headroom, and the vessel
            // total gains only that final headroom amount.
            if(isdestructible)
            {
                if(compartmentCurrentDamage + currentDamage > compartmentMaximumDamage)
                {
                    currentDamage = compartmentMaximumDamage - compartmentCurrentDamage;
                    compartmentCurrentDamage += currentDamage;
                    activeVessel.vesselTotalDamage += currentDamage;
                }
                else
                {
                    compartmentCurrentDamage += currentDamage;
                }
            }
            else
            {
                compartmentCurrentDamage += currentDamage;
            }
            // Past a quarter of maximum, a direct hit starts a fire, and for ordinary
            // superstructure the fraction sent to the vessel total grows by 0.05.
            if(compartmentCurrentDamage > compartmentMaximumDamage/4)
            {
                if(!superstructurehit)
                {
                    SetAblaze(projectilelocation, bouyancyhit); //if direct hit
                }
                if(!isdestructible)
                {
                    finalModifiedDamage += 0.05f;
                }
            }
            break;
        case 4:
            // Reached only by atomic blasts, since other deck contacts return earlier.
            return; //cant do damage to deck
        case 5:
            // Type 5 splits a quarter of the fraction each into propulsion and navigation damage
            // and leaves compartment damage unchanged.
            activeVessel.vesselPropulsionDamage += finalModifiedDamage/4;
            activeVessel.vesselNavigationDamage += finalModifiedDamage/4;
            break;
        }
        // Only destructible compartments are removed when full. The debris object is moved here
        // unless it is named "debris mesh0", shown, and this compartment is hidden.
        if(compartmentCurrentDamage >= compartmentMaximumDamage)
        {
            if(isdestructible)
            {
                if(debris.name != "debris mesh0")
                {
                    debris.transform.position = transform.position;
                }
                debris.SetActive(true);
                gameObject.SetActive(false);
                if(!superstructurehit) //direct hits display explosions
                {
                    // Direct hits spawn a magazine explosion for superstructure and a secondary
                    // explosion for other types.
                    if(compartmentType == 3)
                    {
                        ObjectPoolManager.CreatePooled(activeVessel.magazineExplosion, transform.position, Quaternion.identity);
                    }
                    else
                    {
                        ObjectPoolManager.CreatePooled(activeVessel.secondaryExplosion, transform.position, Quaternion.identity);
                    }
                }
                // When every compartment in otherCompartments is full, the vessel counts as sunk
                // once, always on the enemy counter.
                if(AllTargetsDestroyed(activeVessel) && !activeVessel.isSinking)
                {
                    GameDataManager.enemysunk++;
                    activeVessel.isSinking = true;
                    activeVessel.takenaction = 2;
                }
            }
            else
            {
                compartmentCurrentDamage = compartmentMaximumDamage; //caps damage at maximum
            }
        }
        modifiedDamage = finalModifiedDamage;
        // Only hull and superstructure damage reach the vessel total, and island entries never do.
        if(compartmentType == 0 || compartmentType == 3)
        {
            if(compartmentType == 3 && !GameDataManager.shipdata_island[activeVessel.shipID])
            {
                // Example: a superstructure fraction of 0.6 halves to 0.3, so anti-air drops to
                // 70% and the vessel total gains 0.225.
                modifiedDamage /= 2; //superstructure damage reduces aaa
                activeVessel.currentAAA *= (1-modifiedDamage);
            }
            if(!GameDataManager.shipdata_island[activeVessel.shipID])
            {
                activeVessel.vesselTotalDamage += modifiedDamage*0.75f; //75% of damage counts to vessel total damage
            }
        }
        if(activeVessel.submerged && activeVessel.vesselTotalDamage > 1f) //if hit for more than 100% vessel damage underwater, vessel surfacing required
        {
            activeVessel.surfacing = true;
            activeVessel.forcedsurface = true;
            // A forced surfacing disables action 19 and asks the UI to refresh its actions.
            activeVessel.capableactions[19] = false;
            GameDataManager.updateactions = true;
        }
        // Applied on every hit, so propulsion damage compounds: at 0.2 each hit removes another
        // 20% of the current speed, and the result is floored at 0.
        activeVessel.shipSpeed.y *= (1-activeVessel.vesselPropulsionDamage/1f);
        if(activeVessel.shipSpeed.y < 0)
        {
            activeVessel.shipSpeed.y = 0;
        }
        // A vessel slowed below speed 1 while disengaging stops disengaging; -10 and non-positive
        // values are left alone.
        if(activeVessel.shipSpeed.y < 1 && activeVessel.disengaging != -10 && activeVessel.disengaging > 0)
        {
            activeVessel.disengaging = 0;
            if(GameDataManager.CurrentGameOptions[1] == 0)
            {
                // With t = 1 the Slerp returns the target, so the vessel keeps its pitch and roll
                // and its yaw is set to 0 when option 1 is 0.
                activeVessel.gameObject.transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.Euler(activeVessel.gameObject.transform.eulerAngles.x, 0, activeVessel.gameObject.transform.eulerAngles.z), 1f); //reobtains angle
            }
        }
        // Ship IDs 3, 6, 9 and 13 are handled as carriers here: while burning they lose actions
        // 12, 13 and 21.
        if(activeVessel.playercontrolled && activeVessel.vesselIsBurning) //burning carriers cant run flight operations
        {
            if(activeVessel.capableactions[12] || activeVessel.capableactions[13])
            {
                if(activeVessel.shipID == 3 || activeVessel.shipID == 6 || activeVessel.shipID == 9 || activeVessel.shipID == 13) //flight ops status
                {
                    activeVessel.capableactions[12] = false;
                    activeVessel.capableactions[13] = false;
                    activeVessel.capableactions[21] = false;
                    GameDataManager.updateactions = true;
                    GameDataManager.playermessage = "Flight Operations Suspended";
                }
            }
        }
        // Each hit on an ordinary magazine of a vessel with total damage above 2 can end it with a
        // blowout: at total 3 the chance is 75%, and above 4 it is certain.
        if(compartmentType == 1 && !isdestructible && activeVessel.vesselTotalDamage > 2 && Random.value*4 < activeVessel.vesselTotalDamage)
        {
            SinkShip(activeVessel, true); //explosion on sink=true
            if(activeVessel.sinknotice == false)
            {
                activeVessel.sinknotice = true;
            }
        }
        // The flight deck message appears once per carrier, guarded by flightdecknotice.
        if(activeVessel.vesselTotalDamage > 1 && activeVessel.playercontrolled)
        {
            if(activeVessel.shipID == 3 || activeVessel.shipID == 6 || activeVessel.shipID == 9 || activeVessel.shipID == 13) //carriers
            {
                if(!activeVessel.flightdecknotice)
                {
                    GameDataManager.playermessage = "Flight deck out of commission";
                    activeVessel.flightdecknotice = true;
                }
            }
        }
    } //end trigger enter

    /// <summary>
    /// Starts the single fire effect of a vessel and may add a secondary explosion; once the vessel
    /// is burning, later calls skip the smoke placement.
    /// </summary>
    void SetAblaze(Transform projectilelocation, bool directhit)
    {
        // Only direct hits on ordinary hull compartments have this 35% chance.
        if(Random.value < 0.35f && !isdestructible && compartmentType == 0 && directhit)
        {
            ObjectPoolManager.CreatePooled(activeVessel.secondaryExplosion, transform.position, Quaternion.identity);
        }
        if(!activeVessel.vesselIsBurning)
        {
            if(GameDataManager.shipdata_island[activeVessel.shipID])
            {
                // For island entries the smoke sits 0.15 above this compartment.
                activeVessel.smokeObject.transform.position = new Vector3(transform.position.x, transform.position.y + 0.15f, transform.position.z); //small offset upwards
            }
            else
            {
                // The smoke is moved onto the impact point, and Lerp with t = 1 yields newSmoke.
                // It is then reparented to the vessel at a fixed world height, with local height
                // smokeheight and local z 0.
                Vector3 oldSmoke = activeVessel.smokeObject.transform.position;
                Vector3 newSmoke = projectilelocation.position;
                activeVessel.smokeObject.transform.parent = projectilelocation;
                activeVessel.smokeObject.transform.position = Vector3.Lerp(oldSmoke, newSmoke, 1.0f);
                activeVessel.smokeObject.transform.parent = activeVessel.transform; //sets effect parent to be vessel
                activeVessel.smokeObject.transform.position = new Vector3(activeVessel.smokeObject.transform.position.x, 1000.01f, activeVessel.smokeObject.transform.position.z);
                activeVessel.smokeObject.transform.localPosition = new Vector3(activeVessel.smokeObject.transform.localPosition.x, activeVessel.smokeheight, 0);
                // The sideways offset is kept within plus or minus smokeMax.
                if(activeVessel.smokeObject.transform.localPosition.x < activeVessel.smokeMax*-1) //limit side-to-side position
                {
                    activeVessel.smokeObject.transform.localPosition = new Vector3(activeVessel.smokeMax*-1, activeVessel.smokeheight, 0);
                }
                else if(activeVessel.smokeObject.transform.localPosition.x > activeVessel.smokeMax)
                {
                    activeVessel.smokeObject.transform.localPosition = new Vector3(activeVessel.smokeMax, activeVessel.smokeheight, 0);
                }
            }
            activeVessel.smokeUp = true;
            isBurning = true;
            activeVessel.vesselIsBurning = true;
            activeVessel.smokeObject.SetActive(true); //starts vessel fire
            // On carrier IDs a fire hides the airwing through the vessel's LOD component.
            if(activeVessel.shipID == 3 || activeVessel.shipID == 6 || activeVessel.shipID == 9 || activeVessel.shipID == 13) //burning aircraft
            {
                LOD LODScript = activeVessel.gameObject.GetComponent<LOD>();
                LODScript.HideAirwing(); //disable
            }
        }
    }
    /// <summary>
    /// Marks the vessel sunk, counted once per side, and stops it. It then picks the most flooded
    /// hull compartment and sets it sinking so FixedUpdate keeps flooding it.
    /// </summary>
    void SinkShip(Vessel activeVessel, bool explosion)
    {
        if(activeVessel.isSinking == false)
        {
            if(activeVessel.whichNavy != GameDataManager.playerNavy)
            {
                GameDataManager.enemysunk++;
            }
            else
            {
                GameDataManager.playersunk++;
            }
            activeVessel.isSinking = true;
            activeVessel.takenaction = 2;
        }
        activeVessel.shipSpeed.y = 0;
        // Pitch above 180 is folded, so 350 becomes 10.
        float calculateLAngle = activeVessel.transform.eulerAngles.x;
        if(calculateLAngle > 180)
        {
            calculateLAngle = 360 - calculateLAngle; //for ease of comparison to other ships, etc
        }
        // Example: sinkingparameters.x of 34 stops the bow wave from a pitch of 19.8 on.
        if(calculateLAngle >= (activeVessel.sinkingparameters.x-4)*0.66f && !GameDataManager.shipdata_island[activeVessel.shipID]) //excluding island/civilian
        {
            activeVessel.bowwave.Stop(); //stops big bow wake when capsizing
        }
        //find most flooded compartment and explode it
        float calculatefp;
        // The ratio is flooding over maximum; if no compartment floods at all, the first hull
        // compartment is used.
        float calculatelargestfp = 0;
        Compartment finalCompartment = activeVessel.bouyancyCompartments[0];
        foreach (Compartment item in activeVessel.bouyancyCompartments)
        {
            calculatefp = item.floodingAmount/item.compartmentMaximumDamage;
            if(calculatefp > calculatelargestfp)
            {
                calculatelargestfp = calculatefp;
                finalCompartment = item;
            }
        }
        // The blowout explosion appears only when an explosion is requested and the chosen
        // compartment was not already sinking.
        if(!finalCompartment.isSinking && explosion) //if a magazine blowout above water
        {
            ObjectPoolManager.CreatePooled(activeVessel.magazineExplosion, new Vector3(finalCompartment.transform.position.x, finalCompartment.transform.position.y, finalCompartment.transform.position.z), Quaternion.identity);
        }
        finalCompartment.isSinking = true;
        // Setting both values to 1.1 keeps the flooding target above 1 for this sinking
        // compartment.
        finalCompartment.compartmentMaximumDamage = 1.1f; 
        finalCompartment.compartmentCurrentDamage = 1.1f;
    }
    /// <summary>
    /// Returns true when every compartment in otherCompartments has reached its maximum; an empty
    /// array also returns true because 0 equals its length.
    /// </summary>
    bool AllTargetsDestroyed(Vessel activeVessel)
    {
        int totaldestroyed = 0;
        foreach (Compartment item in activeVessel.otherCompartments)
        {
            if(item.compartmentCurrentDamage >= item.compartmentMaximumDamage)
            {
                totaldestroyed++;
            }
        }
        if(totaldestroyed == activeVessel.otherCompartments.Length)
        {
            return true;
        }
        else
        {
            return false;
        }
    }
}
