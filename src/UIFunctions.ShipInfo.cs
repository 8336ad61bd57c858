/*
 * Runs the ship and upgrade info panel for the game's UI. One button delegate reads the integer
 * stored on the tapped button, and its range chooses the action: upgrade text with a price and
 * photo, a ship stats panel, option or achievement text, or in-battle camera and escort actions.
 * SetShipStats fills the shared panel (shipDisplay text, shipStatBars, flag and icon animations)
 * from the game data manager's per-ship arrays plus live values from the caller, and
 * SetIslandStats reuses the same widgets for island targets. DismissInfo closes the panel and
 * restores the HUD, radar button and wind meter, and most text branches call it after writing
 * their text. Static GameDataManager flags such as HUDActive, playerNavy and startRender decide
 * what each fill shows.
 */
using UnityEngine;

public partial class UIFunctions : MonoBehaviour
{
    /// <summary>
    /// Handles taps from every info button. The id ranges are: below 99 for upgrades, 99 to 998 for
    /// ships (id minus 100), 999 to 1998 for game options, 1999 to 2998 for achievements, and 2999
    /// to 3998 for battle actions. Ids of 3999 and above match no branch and do nothing. Each text
    /// branch sets infoDisplay before any closing call, so the order of steps inside a branch
    /// matters.
    /// </summary>
    void InfoDelegate(IUIObject control)
    {
        // Set the text on the InfoDescription UIButton
        UIButton button = control as UIButton;
        // The control must be a UIButton, or the as-cast yields null and reading Data throws. Data
        // must also hold a boxed int, because unboxing any other type throws InvalidCastException.
        int buttonid = (int)button.Data;
        if (buttonid < 99)
        {
            // Only the fleet manager's info buttons carry these ids: the price of the upgrade.
            upgradeCostDisplay.Text = "Price\n" + string.Format("{0:#,0}", gamedatamanager.upgradeprices[buttonid]);
            // Each case replaces the whole description. An id below 99 with no case keeps whatever
            // text infoDisplay already showed, but still updates the price and photo.
            switch (buttonid)
            {
                case 0:
                    infoDisplay.Text = "Common Shell\nRegular artillery shells equally balanced for\nexplosive power and piercing armor." +
                        "\n\nBest used against armor < gun calibre.";
                    break;
                case 1:
                    infoDisplay.Text = "High Explosive Shell (HE Shells)\nShell packed with high explosive charge but" +
                        "\nwith very limited armor penetration.\n\nBest used against 0-2\" armor.";
                    break;
                case 2:
                    infoDisplay.Text = "Armor Piercing Shell (AP Shells)\nFor use against heavily armored targets, this" +
                        "\nshell sacrifices explosive charge for\nincreased armor penetration." +
                        "\n\nBest used against armor > gun calibre.";
                    break;
                case 3:
                    infoDisplay.Text = "Armor Piercing Capped Shell (APC Shells)\nAn external cap greatly increases armor" +
                        "\npenetration capability of these shells." +
                        "\n\nBest used against heavy (6+\") armor.";
                    break;
                case 4:
                    infoDisplay.Text = "Star Shell\nIllumination shell for night combat." +
                        "\n\nUsed automatically in night zones.";
                    break;
                case 5:
                    infoDisplay.Text = "Mark 13 Torpedo\nAerial torpedo for use with torpedo bombers.\nUnlike the Mark 14 and 15 torpedoes, " +
                        "the\nMark 13 is extremely reliable throughout" +
                        "\nthe entire war.";
                    break;
                case 6:
                    infoDisplay.Text = "Mark 14 Torpedo\nSubmarine launched steam torpedo." +
                        "\nSuffers major reliability issues which are\ncorrected by Improved Torpedoes upgrade." +
                        "\nUse at short range due to random drift.";
                    break;
                case 7:
                    infoDisplay.Text = "Mark 15 Torpedo\nDestroyer launched steam torpedo." +
                        "\nSuffers major reliability issues which are\ncorrected by Improved Torpedoes upgrade." +
                        "\n\nUse at short range due to random drift."; ;
                    break;
                case 8:
                    infoDisplay.Text = "Depth Charge\nDestroyer launched depth charges for anti-submarine warfare.";
                        break;
                case 9:
                    infoDisplay.Text = "Improved Torpedoes\nSolves the detonator and running depth\nissues of the Mark 14 or 15 torpedo," +
                        "\ndramatically increasing their reliability." +
                        "\n\nReduces dud torpedos from 40% to 4%.";
                    break;
                case 10:
                    infoDisplay.Text = "Torpedo Data Computer\nAnalog computer for calculating torpedo" +
                        "\nfiring solutions." +
                        "\n\nHalves the random drift of torpedoes\nfired from submarines or destroyers.";
                    break;
                case 11:
                    infoDisplay.Text = "250 lb Bomb\nStandard small bomb for use with carrier\naircraft.";
                    break;
                case 12:
                    infoDisplay.Text = "500 lb Bomb\nHeavier bomb that replaces the less\neffective 250 lb bomb for carrier aircraft.";
                    break;
                case 13:
                    infoDisplay.Text = "1000 lb Bomb\nStandard large bomb for use with carrier\naircraft.";
                    break;
                case 14:
                    infoDisplay.Text = "2000 lb Bomb\nHeavier bomb that replaces the less\neffective 1000 lb bomb for carrier aircraft.";
                    break;
                case 15:
                    infoDisplay.Text = "Torpedo Bomber\nCarrier-borne aircraft equipped with the\nMark 13 aerial torpedo." +
                        "\n\nCannot launch at night or over land.";
                    break;
                case 16:
                    infoDisplay.Text = "Improved Torpedo Bomber\nNext generation torpedo bomber with\nself-sealing fuel tanks, heavier armor" +
                        "\nand 10% improved durability." +
                        "\n\nCannot launch at night or over land.";
                    break;
                case 17:
                    infoDisplay.Text = "Bomber\nCarrier-borne aircraft equipped with bombs." +
                        "\n\nCannot launch at night.";
                    break;
                case 18:
                    infoDisplay.Text = "Improved Bomber\nNext generation bomber with self-sealing" +
                        "\nfuel tanks, heavier armor and 10% improved" +
                        "\ndurability." +
                        "\n\nCannot launch at night.";
                    break;
                case 19:
                    infoDisplay.Text = "Improved Anti-Aircraft\nVariable time (VT) fuse shells explode when" +
                        "\nnear enemy aircraft increasing the" +
                        "\neffectiveness of anti-aircraft fire by 10%." +
                        "\nAlso increases +Anti-Aircraft Fleet Bonus" +
                        "\n(if applicable) from 10% to 20%.";
                    break;
                case 20:
                    infoDisplay.Text = "Improved Damage Control\nAdditional crew training and retrofitting of" +
                        "\nthe vessel decrease the negative effects of" +
                        "\ndamage and increase the rate of fire" +
                        "\nextinguishing." +
                        "\nDamage -10%, fire extinguishing +33%.";
                    break;
                case 21:
                    infoDisplay.Text = "Radio Detection and Ranging (RADAR)" +
                        "\nGreatly increases gun accuracy.  To use:" +
                        "\nTap RADAR icon then tap enemy vessel." +
                        "\nEstimated gun elevation is shown." +
                        "\nDoes not account for wind." +
                        "\nVery poor when used at land targets.";
                    break;
                case 22:
                    infoDisplay.Text = "Torpedo Belt\nUpgrade vessel's torpedo belt to provide\nbetter protection against torpedoes.\n" +
                        "\n\n+10% armor versus torpedoes.";
                    break;
                case 23:
                    infoDisplay.Text = "Belt Armor\nUpgrade vessel's belt (sides) to provide" +
                        "\nbetter protection against shells incoming" +
                        "\nat shallow angles.\n\n+10% to belt armor.";
                    break;
                case 24:
                    infoDisplay.Text = "Deck Armor\nUpgrade vessel's deck to provide better" +
                        "\nprotection against bombs and shells" +
                        "\nincoming at steep angles.\n\n+10% to deck armor.";
                    break;
                case 25:
                    infoDisplay.Text = "Atomic Bomb\nCalls in a single heavy bomber." +
                        "\nEffected by wind, cannot be used if night," +
                        "\novercast weather, over land or submerged." +
                        "\n\nSingle purchase adds upgrade to all ships.";
                    break;
                case 26:
                    infoDisplay.Text = "Type 91 Torpedo\nAerial torpedo for use with torpedo bombers.\n";
                    break;
                case 27:
                    infoDisplay.Text = "Type 93 \"Long Lance\" Torpedo\nSurface ship compressed oxygen torpedo." +
                        "\nWidely considered the most advanced and" +
                        "\nbest performing torpedo of the war." +
                        "\n\nTorpedo range + 25%";
                    break;
                case 28:
                    infoDisplay.Text = "Torpedo Bomber\nCarrier-borne aircraft equipped with the\nType 91 aerial torpedo." +
                        "\n\nCannot launch at night or over land.";
                    break;
                case 29:
                    infoDisplay.Text = "Bomber\nCarrier-borne aircraft equipped with bombs." +
                        "\n\nCannot launch at night.";
                    break;
                case 30:
                    infoDisplay.Text = "Kamikaze\nCarrier-borne aircraft equipped with bombs" +
                        "\nand full fuel tanks for use in suicide attacks" + 
                        "\nagainst enemy shipping." +
                        "\n\nCannot launch at night or over land.";
                    break;
                case 31:
                    infoDisplay.Text = "Improved Anti-Aircraft\nAdditional gun emplacements increase the" +
                        "\neffectiveness of anti-aircraft fire by 10%." +
                        "\nAlso increases +Anti-Aircraft Fleet Bonus" +
                        "\n(if applicable) from 10% to 20%.";
                    break;
                case 32:
                    infoDisplay.Text = "Ohka\nCalls in heavy bomber-launched jet-propelled" +
                        "\nsuicide attack aircraft." +
                        "\nArmor piercing but vulnerable to anti-aircraft." +
                        "\nCannot launch at night or over land." +
                        "\nSingle purchase adds upgrade to all ships.";
                    break;
            }
            // Stops the running photo animation so the frame chosen next replaces it and does not
            // play on from the previous upgrade.
            photos.StopAnim();
            // Maps upgrade ids to photo frame indices. Ids up to 25 use their own id, ids 26 to 28
            // move up by one, and ids 29 to 32 jump to 77 to 80, so tapping id 29 shows frame 77.
            // This runs after the text switch because it overwrites buttonid.
            switch (buttonid)
            {
                case 26:
                    buttonid = 27;
                    break;
                case 27:
                    buttonid = 28;
                    break;
                case 28:
                    buttonid = 29;
                    break;
                case 29:
                    buttonid = 77;
                    break;
                case 30:
                    buttonid = 78;
                    break;
                case 31:
                    buttonid = 79;
                    break;
                case 32:
                    buttonid = 80;
                    break;
            }
            photos.PlayAnim(buttonid);
            // Makes the photo visible in case an earlier view hid it.
            photos.Hide(false);
            // DismissInfo closes the ship panel and restores the HUD. It does not clear
            // infoDisplay or hide the photo, so the text and picture set above stay on screen.
            DismissInfo();
        }
        else if (buttonid < 999)
        {
            // Ship buttons carry 100 plus the ship index, so 105 opens index 5. All live values
            // are zero and submerged is false. When the HUD is inactive, SetShipStats also zeroes
            // the damage bars, so only per-ship data from the arrays appears.
            SetShipStats(buttonid - 100, 0, 0, 0, 0, 0, 0, false);
            // Bring in Panel from right
            shipPanel.StartTransition("Bring In Forward");
        }
        else if (buttonid < 1999)
        {
            // Game option explanations. Id 1001 shows only its title. An unmatched id keeps the
            // previous text, but DismissInfo still runs.
            switch (buttonid)
            {
                case 1000:
                    infoDisplay.Text = "Realistic Damage\n\nLowers damage done to ships." +
                        "\nSinking ships will now require planning and" +
                        "\nstrategic hits in vulnerable locations";
                    break;
                case 1001:
                    infoDisplay.Text = "Dud Torpedoes";
                        break;
                case 1002:
                    infoDisplay.Text = "Realistic Gunnery\n\nGuns of various calibres will now have" +
                        "\ncorresponding ranges." +
                        "\n\nFor example a 16\" gun will fire a shell ~2.5x the" +
                        "\n distance of a 5\" gun.";
                    break;
                case 1003:
                    infoDisplay.Text = "Sink by Flooding Only\n\nOnly damage below the waterline will" +
                        "\ncause ships to sink.";
                    break;
            }
            // Closes the ship panel the same way as the upgrade branch, leaving the option text in
            // infoDisplay.
            DismissInfo();
        }
        else if (buttonid < 2999)
        {
            // Achievement descriptions keyed by id. Ids without a case leave infoDisplay
            // unchanged, and the panel still closes.
            switch (buttonid)
            {
                case 2000:
                    infoDisplay.Text = "Sink 10,000t\n\nSink or damage 10,000t of enemy" +
                        "\nshipping in a single game.";
                    break;
                case 2001:
                    infoDisplay.Text = "Combustible, Vulnerable, Expendable\n\nLose a CVE Escort Carrier to enemy action.";
                    break;
                case 2002:
                    infoDisplay.Text = "Eternal Patrol\n\nLose a submarine to enemy action.";
                    break;
                case 2003:
                    infoDisplay.Text = "Sink 50,000t\n\nSink or damage 50,000t of enemy" +
                        "\nshipping in a single game.";
                    break;
                case 2004:
                    infoDisplay.Text = "Plunging Fire\n\nStrike an enemy vessel's armored deck with" +
                        "\na shell at an incoming angle greater than" +
                        "\n50 degrees.";
                    break;
                case 2005:
                    infoDisplay.Text = "Magazine Explosion\n\nDetonate the magazine of an enemy" +
                        "\nbattleship.";
                    break;
                case 2006:
                    infoDisplay.Text = "Sink 100,000t\n\nSink or damage 100,000t of enemy" +
                        "\nshipping in a single game.";
                    break;
                case 2007:
                    infoDisplay.Text = "Manhattan Project\n\nPurchase the Atomic Bomb.";
                    break;
                case 2008:
                    infoDisplay.Text = "V-P Day\n\nVictory in the Pacific Day.\nWin the war with any victory in zone 45.";
                    break;
                case 2009:
                    infoDisplay.Text = "Military-Industrial Complex\n\nPurchase every upgrade and every ship.";
                    break;
                case 2010:
                    infoDisplay.Text = "Sink 500,000t\n\nSink or damage 500,000t of enemy" +
                        "\nshipping in a single game.";
                    break;
                case 2011:
                    infoDisplay.Text = "Final Yamato\n\nSink the Yamato in zone 45." +
                        "\n[without using atomic bomb]";
                    break;
                case 2012:
                    infoDisplay.Text = "Sink 1,000,000t\n\nSink or damage 1,000,000t of enemy" +
                        "\nshipping in a single game.";
                    break;
                case 2013:
                    infoDisplay.Text = "Unrestricted Submarine Warfare\n\nWin the war without purchasing additional" +
                        "\nships or the atomic bomb.";
                    break;
                case 2014:
                    infoDisplay.Text = "Sink 1,500,000t\n\nSink or damage 1,500,000t of enemy" +
                        "\nshipping in a single game.";
                    break;
                case 2015:
                    infoDisplay.Text = "\"...the American people in their righteous" +
                        "\nmight will win through to absolute victory.\"" +
                        "\n- Franklin Delano Roosevelt." +
                        "\n\nWin major strategic victories (###)" +
                        "\nin every zone.";
                    break;
                case 2016:
                    infoDisplay.Text = "Rebuild the Fleet\n\nAcquire every available vessel.";
                    break;
                case 2017:
                    infoDisplay.Text = "Battle of the Coral Sea\n4-8 May 1942\n\nWin ### in zone 27.";
                    break;
                case 2018:
                    infoDisplay.Text = "Operation Ten Go\n7 April 1945\n\nWin ### in zone 43.";
                    break;
                case 2019:
                    infoDisplay.Text = "Battle of Midway\n4-7 June 1942\n\nWin ### in zones 24 and 41.";
                    break;
                case 2020:
                    infoDisplay.Text = "Battle of the Phillipine Sea\n19-20 June 1944\n\nWin ### in zones 11 and 31.";
                    break;
                case 2021:
                    infoDisplay.Text = "Battle of Leyte Gulf: Palawan Passage\n23 October 1944\n\nWin ### in zone 18.";
                    break;
                case 2022:
                    infoDisplay.Text = "Battle of Leyte Gulf: Sibuyan Sea\n24 October 1944\n\nWin ### in zone 33.";
                    break;
                case 2023:
                    infoDisplay.Text = "Battle of Leyte Gulf: Suriago Strait\n25 October 1944\n\nWin ### in zones 23 and 29.";
                    break;
                case 2024:
                    infoDisplay.Text = "Battle of Leyte Gulf: Cape Engano\n25-26 October 1944\n\nWin ### in zone 28.";
                    break;
                case 2025:
                    infoDisplay.Text = "Shinano\n29 November 1944\n\nWin ### in zone 19.";
                    break;
                case 2026:
                    infoDisplay.Text = "Operation Crossroads\nJuly 1946\n\nWin ### in any zone 41+ while using" +
                        "\nthe atomic bomb.";
                    break;
                case 2027:
                    infoDisplay.Text = "Iwo Jima\n19 February - 26 March 1945\n\nWin ### in zones 36 and 37.";
                    break;
                case 2028:
                    infoDisplay.Text = "Guadalcanal\n7 August 1942 - 9 February 1943\n\nWin ### in zones 3, 17, 23 and 30.";
                    break;
                case 2029:
                    infoDisplay.Text = "Tin Can\n\nLose a Destroyer to enemy action.";
                    break;
                case 2030:
                    infoDisplay.Text = "Imperial Absolute Victory\n\nWin major strategic victories (###)" +
                        "\nin every zone.";
                    break;
                case 2031:
                    infoDisplay.Text = "Combined Fleet\n\nPurchase every upgrade and every ship.";
                    break;
                case 2032:
                    infoDisplay.Text = "Divine Wind\n\nEquip an Aircraft Carrier with Kamikaze" +
                        "\naircraft.";
                    break;
                case 2034:
                    infoDisplay.Text = "Air Power\n\nWin the war using only the Destroyer," +
                        "\nEscort Carrier and Aircraft Carrier.";
                    break;
                case 2035:
                    infoDisplay.Text = "Unit Citation\n\nSimultaneously achieve 5 star rankings" +
                        "\nfor all allied ships.";
                    break;
                case 2036:
                    infoDisplay.Text = "5 Stars\n\nSimultaneously achieve 5 star rankings" +
                        "\nfor all imperial ships.";
                    break;
                case 2037:
                    infoDisplay.Text = "Big Guns\n\nPurchase the Yamato Class Battleship.";
                    break;
                case 2038:
                    infoDisplay.Text = "Battle of the Coral Sea\n4-8 May 1942\n\nWin ### in zone 30.";
                    break;
                case 2039:
                    infoDisplay.Text = "Leyte Gulf: Battle off Samar\n25 October 1944\n\nWin ### in zones 6 and 14.";
                    break;
                case 2040:
                    infoDisplay.Text = "Battle of Midway\n4-7 June 1942\n\nWin ### in zone 19.";
                    break;
                case 2041:
                    infoDisplay.Text = "Battle of Sunda Strait\n28 February-1 March 1942\n\nWin ### in zone 21.";
                    break;
                case 2042:
                    infoDisplay.Text = "Battle of the Santa Cruz Islands\n25-27 October 1942\n\nWin ### in zone 26.";
                    break;
                case 2043:
                    infoDisplay.Text = "Battle of Leyte Gulf: Sibuyan Sea\n24 October 1944\n\nWin ### in zone 28.";
                    break;
                case 2046:
                    infoDisplay.Text = "Guadalcanal\n7 August 1942 - 9 February 1943\n\nWin ### in zones 6, and 16.";
                    break;
            }
            // Same closing step; the achievement text stays visible because DismissInfo does not
            // touch infoDisplay.
            DismissInfo();
        }
        else if (buttonid < 3999)
        {
            // In-battle actions. Unlike the text branches, this one never calls DismissInfo, so
            // the HUD and panel stay as they are.
            switch (buttonid)
            {
                // Id 3000 has an empty case, so it changes nothing.
                case 3000:
                    break;
                case 3001:
                    // Explains how renown is earned. No dismissal follows, so the text appears
                    // over the current battle view.
                    infoDisplay.Text = "Action Report\n" +
                        "Renown earned equals % damage of enemy ship displacement.\n" +
                        "Light 25%, Moderate 50%, Heavy 75%, Sunk 100%.\n" +
                        "Renown lost if your ship damaged: Heavy -50%, Sunk -100%." +
                        "\n# = 33%, ## = 66%, ### = 100% of total displacement\nfor all enemy ships in zone.";
                    break;
                case 3002:
                    // Each camera action first moves the enemy roster to the same fixed local
                    // position, then asks the chosen vessel to take the camera. The first player
                    // slot and the first enemy slot are used without checks, so index 0 of each
                    // list must always be filled during a battle.
                    enemyroster.transform.localPosition = new Vector3(-69.07391f, 42.35901f, -500f);
                    GameDataManager.playervesselsonlevel[0].CameraShipSelection();
                    break;
                case 3003:
                    // An escort slot holds -1 when no escort was taken into the battle. In that
                    // case the camera switch is skipped and the roster is not moved.
                    if (GameDataManager.escort1 != -1)
                    {
                        enemyroster.transform.localPosition = new Vector3(-69.07391f, 42.35901f, -500f);
                        GameDataManager.playervesselsonlevel[1].CameraShipSelection();
                    }
                    break;
                case 3004:
                    if (GameDataManager.escort2 != -1)
                    {
                        enemyroster.transform.localPosition = new Vector3(-69.07391f, 42.35901f, -500f);
                        GameDataManager.playervesselsonlevel[2].CameraShipSelection();
                    }
                    break;
                case 3005:
                    enemyroster.transform.localPosition = new Vector3(-69.07391f, 42.35901f, -500f);
                    GameDataManager.enemyvesselsonlevel[0].CameraShipSelection();
                    break;
                case 3006:
                    // enemy1OnLevel is indexed by the current level and holds -1 or less when that
                    // level has no second enemy vessel. enemyvesselsonlevel[1] is only read when
                    // the check passes.
                    if (levelloadmanager.enemy1OnLevel[gamedatamanager.currentLevel] > -1)
                    {
                        enemyroster.transform.localPosition = new Vector3(-69.07391f, 42.35901f, -500f);
                        GameDataManager.enemyvesselsonlevel[1].CameraShipSelection();
                    }
                    break;
                case 3007:
                    // Same guard for the third enemy slot, using enemy2OnLevel for the current
                    // level.
                    if (levelloadmanager.enemy2OnLevel[gamedatamanager.currentLevel] > -1)
                    {
                        enemyroster.transform.localPosition = new Vector3(-69.07391f, 42.35901f, -500f);
                        GameDataManager.enemyvesselsonlevel[2].CameraShipSelection();
                    }
                    break;
                case 3008:
                    // Ids 3008 and 3009 pass escort slot numbers 1 and 2 to GetEscort.
                    GetEscort(1);
                    break;
                case 3009:
                    GetEscort(2);
                    break;
            }
        }
    }

    /// <summary>
    /// Opens the info panel without refilling it. It hides the HUD and moves the panel to the same
    /// position SetIslandStats uses, so whatever the panel last held is shown again.
    /// </summary>
    public void ManualGetShipStats()
    {
        // Hides the HUD before the panel is moved into view, matching the order used in
        // SetIslandStats.
        HudDisplayed(false);
        infoPanelObject.transform.position = new Vector3(-447.6f, -53.4f, -99f);
    }

    /// <summary>
    /// Fills the shared stat panel for an island, read from the first enemy vessel slot. With onoff
    /// true it also hides the HUD, moves the panel into view and places bearing labels over the
    /// island's compartments. With onoff false it only updates the widgets.
    /// </summary>
    public void SetIslandStats(bool onoff)
    {
        // Plays frame 1, then switches to frame 0 when playerNavy is 1. For navies 0 and 1 the
        // flag therefore shows the frame of the navy other than the player's.
        flag.PlayAnim(1);
        if (GameDataManager.playerNavy == 1)
            flag.PlayAnim(0);
        // Defaults kept when the switch leaves them alone. Ids 16 and 21 keep the 20,000 renown
        // title, and an id outside 16 to 25 also leaves islandDescription empty and islandDisplay
        // unchanged.
        string islandname = "Island (20,000 renown)";
        string islandDescription = string.Empty;
        // Island icon frame: 16 normally, 17 on levels 25, 37, 70 and 82.
        int aniid = 16;
        if (gamedatamanager.currentLevel == 25 || gamedatamanager.currentLevel == 37 || gamedatamanager.currentLevel == 70
            || gamedatamanager.currentLevel == 82)
            aniid++;
        shippanelicons.PlayAnim(aniid);
        // Island ids 16 to 25 each set the title, a left column stored in islandDescription and a
        // right column written straight into islandDisplay. Each left column starts with nine
        // newlines so its three lines fall below the panel header when placed in shipDisplay.
        switch (GameDataManager.enemyvesselsonlevel[0].shipID)
        {
            case 16:
                islandDescription = "\n\n\n\n\n\n\n\n\n1x  Hangar  - Armor 1\""
                    + "\n1x  Fighter Aircraft  - Armor 0\"" +
                    "\n2x  Fighter Aircraft  - Armor 0\"";
                islandDisplay.Text = "2x  Bomber Aircraft  - Armor 0\"" +
                    "\n1x  Ammo Depot  - Armor 0\"" +
                    "\n1x  Docked Freighter  - Armor 0\"";
                break;
            case 17:
                islandname = "Island (35,000 renown)";
                islandDescription = "\n\n\n\n\n\n\n\n\n1x  Ammo Dump  - Armor 0\"" +
                    "\n2x  Fighter Aircraft  - Armor 0\"" +
                    "\n1x  Bunker  - Armor 10\"";
                islandDisplay.Text = "1x  Bunker  - Armor 10\"" +
                    "\n1x  Bunker  - Armor 10\"";
                break;
            case 18:
                islandname = "Island (45,000 renown)";
                islandDescription = "\n\n\n\n\n\n\n\n\n2x  Bomber Aircraft  - Armor 0\""
                    + "\n2x  Bomber Aircraft  - Armor 0\"" +
                    "\n3x  Hangar  - Armor 1\"";
                islandDisplay.Text = "1x  Fuel Depot  - Armor 0\"" +
                    "\n2x  Fighter Aircraft  - Armor 0\"" +
                    "\n2x  Hangar  - Armor 1\"";
                break;
            case 19:
                islandname = "Island (50,000 renown)";
                islandDescription = "\n\n\n\n\n\n\n\n\n2x  Bomber Aircraft  - Armor 0\""
                    + "\n2x  Fighter Aircraft  - Armor 0\"" +
                    "\n3x  Hangar  - Armor 1\"";
                islandDisplay.Text = "1x  Large Ammo Dump  - Armor 0\"" +
                    "\n1x  Fuel Depot  - Armor 0\"" +
                    "\n1x  Fuel Depot  - Armor 0\"";
                break;
            case 20:
                islandname = "Island (60,000 renown)";
                islandDescription = "\n\n\n\n\n\n\n\n\n1x  Bunker  - Armor 10\"" +
                    "\n1x  Bunker  - Armor 10\"" +
                    "\n1x  Bunker  - Armor 10\"";
                islandDisplay.Text = "1x  Bunker  - Armor 10\"" +
                    "\n1x  Bunker  - Armor 10\"" +
                    "\n1x  Bunker  - Armor 10\"";
                break;
            case 21:
                islandDescription = "\n\n\n\n\n\n\n\n\n3x  Fighter Aircraft  - Armor 0\""
                    + "\n3x  Fighter Aircraft  - Armor 0\"" +
                    "\n3x  Fighter Aircraft  - Armor 0\"";
                islandDisplay.Text = "3x  Hangar  - Armor 1\"" +
                    "\n1x  Fuel Depot  - Armor 0\"" +
                    "\n1x  Large Ammo Dump  - Armor 0\"";
                break;
            case 22:
                islandname = "Island (35,000 renown)";
                islandDescription = "\n\n\n\n\n\n\n\n\n1x  Large Ammo Dump  - Armor 0\""
                    + "\n1x  Ammo Dump  - Armor 0\"" +
                    "\n1x  Fuel Depot  - Armor 0\"";
                islandDisplay.Text = "1x  Bunker  - Armor 10\"" +
                    "\n1x  Bunker  - Armor 10\"" +
                    "\n1x  Bunker  - Armor 10\"";
                break;
            case 23:
                islandname = "Island (45,000 renown)";
                islandDescription = "\n\n\n\n\n\n\n\n\n3x  Fighter Aircraft  - Armor 0\""
                    + "\n3x  Fighter Aircraft  - Armor 0\"" +
                    "\n1x  Hangar  - Armor 1\"";
                islandDisplay.Text = "1x  Ammo Dump  - Armor 0\"" +
                    "\n1x  Docked Freighter  - Armor 0\"" +
                    "\n1x  Docked Freighter  - Armor 0\"";
                break;
            case 24:
                islandname = "Island (50,000 renown)";
                islandDescription = "\n\n\n\n\n\n\n\n\n1x  Large Ammo Dump  - Armor 0\"" +
                    "\n1x  Fuel Depot  - Armor 0\"" +
                    "\n1x  Fuel Depot  - Armor 0\"";
                islandDisplay.Text = "1x  Bunker  - Armor 10\"" +
                    "\n1x  Bunker  - Armor 10\"" +
                    "\n1x  Bunker  - Armor 10\"";
                break;
            case 25:
                islandname = "Island (60,000 renown)";
                islandDescription = "\n\n\n\n\n\n\n\n\n1x  Bunker  - Armor 10\"" +
                    "\n1x  Bunker  - Armor 10\"" +
                    "\n1x  Bunker  - Armor 10\"";
                islandDisplay.Text = "1x  Bunker  - Armor 10\"" +
                    "\n1x  Docked Freighter  - Armor 0\"" +
                    "\n1x  Docked Freighter  - Armor 0\"";
                break;
        }
        // The XP bars 7 and 9 are hidden because the ship experience they show does not apply to
        // islands.
        shipStatBars[7].Hide(true);
        shipStatBars[9].Hide(true);



        // The title is indented with spaces. Two more newlines plus the nine inside
        // islandDescription push the target list down the panel. For an unmatched id, only the
        // title line appears.
        shipDisplay.Text = "          " + islandname + "\n\n" + islandDescription;
        // The damage report is always hidden for islands, whether or not the HUD is active.
        damagereport.SetActiveRecursively(false);
        if (onoff == true)
        {
            HudDisplayed(false);
            infoPanelObject.transform.position = new Vector3(-447.6f, -53.4f, -99f);
            // Labels are filled from index 1, so index 0 stays hidden. bearinglabels must have
            // more entries than otherCompartments has compartments, or the indexing below throws.
            int i = 1;
            // Every label is deactivated first, so labels left from an earlier target with more
            // compartments do not stay on screen.
            foreach (GameObject g in bearinglabels)
                g.active = false;
            foreach (Compartment comp in GameDataManager.enemyvesselsonlevel[0].otherCompartments)
            {
                // Each label is moved to its compartment's world position, one per compartment, in
                // the order of otherCompartments.
                bearinglabels[i].transform.position = comp.transform.position;
                bearinglabels[i].SetActive(true);
                i++;
            }
        }
    }

    // Get the selected ship's info

    public void SetShipStats(int shipIndex, float damage, float flooding, float antiaircraft, float propulsion, float currentspeed, float actualspeed, bool submerged)
    {
        // Stops the flag and icon animations so the frames chosen below replace whatever the
        // previous ship or island showed.
        flag.StopAnim();
        shippanelicons.StopAnim();
        // Closes the enemy action bar if it is open and clears the flag, so a later call does not
        // start the dismiss transition again.
        if (enemyactionbaron == true)
        {
            EnemyActionDisplay.StartTransition("Dismiss Back");
            enemyactionbaron = false;
        }
        // Per-ship values read by index. Every shipdata array must have an entry at shipIndex,
        // including index 26, which the switch below also handles.
        int shiptonnage = gamedatamanager.shipdata_tonnage[shipIndex];
        float shiparmorbelt = gamedatamanager.shipdata_beltarmor[shipIndex];
        float shiparmordeck = gamedatamanager.shipdata_deckarmor[shipIndex];
        float shipgunsize = GameDataManager.shipdata_gunsize[shipIndex];
        float shipspeed = gamedatamanager.shipdata_speed[shipIndex];
        string shipguns = gamedatamanager.shipdata_guns[shipIndex];
        float xpBonus = 0;
        // XP is computed only when the ship's navy equals the player's navy and its index is below
        // 26. Every other ship gets a bonus of 0, so bar 7 reads empty; bar 9 keeps its previous
        // value in that case.
        if (gamedatamanager.shipdata_navy[shipIndex] == GameDataManager.playerNavy)
        {
            if (shipIndex < 26)
            {
                // The icon frame equals the ship index in all three branches.
                shippanelicons.PlayAnim(shipIndex);
                // The bonus from GetShipXPBonus is fed into GetShipXPProgress together with
                // PlayerOwnedShips[shipIndex], so the bonus must be computed first.
                xpBonus = GetShipXPBonus(shipIndex, gamedatamanager.PlayerOwnedShips[shipIndex]);
                shipStatBars[9].Value = GetShipXPProgress(shipIndex,
                    gamedatamanager.PlayerOwnedShips[shipIndex], xpBonus);
            }
            else
                {
                shippanelicons.PlayAnim(shipIndex);
            }
        }
        else
        {
            xpBonus = 0;
            shippanelicons.PlayAnim(shipIndex);
        }
        shipStatBars[7].Value = xpBonus;
        // The flag frame equals the ship's navy number. SetIslandStats instead picks the frame
        // from the player's navy.
        flag.PlayAnim(gamedatamanager.shipdata_navy[shipIndex]);
        string blank = string.Empty;

        // With the HUD active, the live currentspeed replaces the per-ship rated speed, so every
        // speed text below reports live speed.
        if (GameDataManager.HUDActive)
        {
            shipspeed = currentspeed;
            if (shipspeed < 9.5f)
                blank = "  ";
        }
        string shipclass = "Submarine";
        string shipname = "Gato Class";
        string guns = "Torpedoes, Stealthy";
        string bonus = "\nFLEET BONUS: None";
        switch (shipIndex)
        {
            case 1:
                shipclass = "Destroyer";
                shipname = "Fletcher Class";
                guns = "Torpedoes";
                bonus = "\nFLEET BONUS: +Anti-Aircraft";
                break;
            case 2:
                shipclass = "Light Cruiser";
                shipname = "Cleveland Class";
                guns = "None";
                bonus = "\nFLEET BONUS: +Anti-Aircraft";
                break;
            case 3:
                shipclass = "Escort Carrier";
                shipname = "Casablanca Class";
                guns = "Aircraft";
                bonus = "\nFLEET BONUS: 1x Torpedo Air Strike";
                break;
            case 4:
                shipclass = "Heavy Cruiser";
                shipname = "Baltimore Class";
                guns = "None";
                bonus = "\nFLEET BONUS: +Anti-Aircraft";
                break;
            case 5:
                shipclass = "Battleship";
                shipname = "Iowa Class";
                guns = "None";
                bonus = "\nFLEET BONUS: +Anti-Aircraft";
                break;
            case 6:
                shipclass = "Aircraft Carrier";
                shipname = "Essex Class";
                guns = "Aircraft";
                bonus = "\nFLEET BONUS: 1x Bomber Air Strike";
                break;
            case 7:
                shipclass = "Destroyer";
                shipname = "Akizuki Class";
                guns = "Torpedoes";
                bonus = "\nFLEET BONUS: +Anti-Aircraft";
                break;
            case 8:
                shipclass = "Light Cruiser";
                shipname = "Agano Class";
                guns = "Torpedoes";
                bonus = "\nFLEET BONUS: +Anti-Aircraft";
                break;
            case 9:
                shipclass = "Escort Carrier";
                shipname = "Taiyo Class";
                guns = "Aircraft";
                bonus = "\nFLEET BONUS: 1x Torpedo Air Strike";
                break;
            case 10:
                shipclass = "Heavy Cruiser";
                shipname = "Takao Class";
                guns = "Torpedoes";
                break;
            case 11:
                shipclass = "Battleship";
                shipname = "Kongo Class";
                guns = "Torpedoes";
                bonus = "\nFLEET BONUS: +Anti-Aircraft";
                break;
            case 12:
                shipclass = "Battleship";
                shipname = "Yamato Class";
                guns = "None";
                bonus = "\nFLEET BONUS: +Anti-Aircraft";
                break;
            case 13:
                shipclass = "Aircraft Carrier";
                shipname = "Shokaku Class";
                guns = "Aircraft";
                bonus = "\nFLEET BONUS: 1x Bomber Air Strike";
                break;
            case 14:
                shipclass = "Merchant";
                shipname = "Auxiliary Transport";
                guns = "No Guns, No Anti-Aircraft";
                // Ids 14 and 15 set antiaircraft to 1, overriding the caller's value, so their
                // anti-aircraft bar (bar 3) shows full.
                antiaircraft = 1;
                bonus = string.Empty;
                break;
            case 15:
                shipclass = "Merchant";
                shipname = "Auxiliary Oiler";
                guns = "No Guns, No Anti-Aircraft";
                antiaircraft = 1;
                bonus = string.Empty;
                break;
            case 26:
                shipclass = "Merchant";
                shipname = "Auxiliary Oiler";
                guns = "No Guns";
                bonus = string.Empty;
                break;
        }


        // Armor bars are scaled by 16 for belt and 8.5 for deck, so a 12" belt gives 0.75 and a 6"
        // deck about 0.71. Nothing here clamps the result, so thicker armor gives values above 1.
        shipStatBars[1].Value = (shiparmorbelt / 16);
        shipStatBars[2].Value = (shiparmordeck / 8.5f);
        // Bar 3 takes antiaircraft as passed, except for the override above. The InfoDelegate ship
        // branch passes 0.
        shipStatBars[3].Value = antiaircraft;

        // The title line is indented with spaces, then eleven newlines drop the text below the
        // panel graphics. The lines below give guns, belt and deck armor, and grouped tonnage
        // (45000 prints as "45,000 T "). The speed text is appended after the tonnage.
        shipDisplay.Text = "           " + gamedatamanager.shipdata_designations[shipIndex].ToString() +
            " " + gamedatamanager.shipdata_class[shipIndex].ToString() +
            "\n\n\n\n\n\n\n\n\n\n\n" + gamedatamanager.shipdata_guns[shipIndex].ToString() + " Main" +
            "\n" + gamedatamanager.shipdata_beltarmor[shipIndex].ToString() + "\" Belt   " +
            gamedatamanager.shipdata_deckarmor[shipIndex].ToString() + "\" Deck" +
            "\n" + string.Format("{0:#,0}", gamedatamanager.shipdata_tonnage[shipIndex]) + " T   ";
        // While startRender is true (the backdrop) only the catalogue speed is shown.
        if (GameDataManager.startRender == true)
            shipDisplay.Text += string.Format("{0:0.0}", shipspeed) + " Kts";
        else if (GameDataManager.CurrentGameOptions[1] == 0)
        {
            // When game option 1 is 0, only one figure is shown, halved when submerged. A speed of
            // 20 prints as "10.0 Kts".
            if (submerged == true)
            {
                shipspeed = shipspeed / 2;
                actualspeed = actualspeed / 2;
            }
            shipDisplay.Text += string.Format("{0:0.0}", shipspeed) + " Kts";
        }
        else
        {
            // Otherwise live and rated speeds are both shown, and both are halved when submerged
            // before they are compared.
            if (submerged == true)
            {
                shipspeed = shipspeed / 2;
                actualspeed = actualspeed / 2;
            }
            float shipspeeddifference = 0f;
            // With a rated speed of 20 and an actual of 21.5, the difference is 1.5 and the text
            // reads "20.0(+1.5)/20.0 Kts". With an actual of 18, it reads "18.0/20.0 Kts".
            shipspeeddifference = actualspeed - shipspeed;
            // A rated speed of zero or less (live speed while stopped) prints "0.0 Kts" with no
            // comparison.
            if (shipspeed > 0)
            {
                if (shipspeeddifference >= 0)
                    shipDisplay.Text += string.Format("{0:0.0}", shipspeed) + "(+" + string.Format("{0:0.0}", shipspeeddifference) + ")/"
                        + string.Format("{0:0.0}", shipspeed) + " Kts";
                else
                    shipDisplay.Text += string.Format("{0:0.0}", actualspeed) + "/"
                        + string.Format("{0:0.0}", shipspeed) + " Kts";
            }
            else
                shipDisplay.Text += "0.0 Kts";
        }

        // The XP bars are hidden first, then shown for indices 0 to 6 when playerNavy is 0, or for
        // indices above 6 except 26 when playerNavy is 1.
        shipStatBars[7].Hide(true);
        shipStatBars[9].Hide(true);
        if (shipIndex < 7 && GameDataManager.playerNavy == 0)
        {
            shipStatBars[7].Hide(false);
            shipStatBars[9].Hide(false);
        }
        else if (shipIndex > 6 && GameDataManager.playerNavy == 1 && shipIndex != 26)
        {
            shipStatBars[7].Hide(false);
            shipStatBars[9].Hide(false);
        }

        // Damage, flooding and propulsion bars show live values only while the HUD is active.
        // Otherwise they are zeroed so values from an earlier call do not carry over.
        if (GameDataManager.HUDActive == false)
        {
            shipStatBars[4].Value = 0f;
            shipStatBars[5].Value = 0f;
            shipStatBars[6].Value = 0f;
        }
        else
        {
            shipStatBars[4].Value = damage;
            shipStatBars[5].Value = flooding;
            shipStatBars[6].Value = propulsion;
        }
        // The damage report's visibility follows HUDActive, matching the live bars above.
        if (GameDataManager.HUDActive == true)
        {
            damagereport.SetActiveRecursively(true);
        }
        else
        {
            damagereport.SetActiveRecursively(false);
        }
    }

    /// <summary>
    /// Closes the ship panel and restores the HUD. It clears islandDisplay but not infoDisplay,
    /// which is why InfoDelegate can set text and then call this.
    /// </summary>
    public void DismissInfo()
    {
        islandDisplay.Text = string.Empty;
        shipPanel.StartTransition("Dismiss Forward");
        HudDisplayed(true);
        // Hides the cancel projectile button each time the panel closes.
        cancelprojectilebutton.active = false;
        // The two nested conditions mean the HUD is refreshed only when it is active and its local
        // y is above 44.
        if (GameDataManager.HUDActive == true)
            if (HUD.transform.localPosition.y > 44)
        {
            UpdateHUD();
        }
        // The radar button is shown or hidden on every dismissal so it always matches hasradar.
        if (GameDataManager.hasradar)
        {
            radarbutton.SetActiveRecursively(true);
        }
        else
        {
            radarbutton.SetActiveRecursively(false);
        }
        // Calls the wind meter's Start method directly, so its setup runs again on every
        // dismissal.
        levelloadmanager.windmeterobject.Start();
    }

    public void DismissTutorial()
    {
        // Advances the page and then redraws it. There is no upper bound check here, so
        // TutorialDisplay must handle a page number past the last page.
        tutorialcurrentpage++;
        TutorialDisplay();
    }



}
