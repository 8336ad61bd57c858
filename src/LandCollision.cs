/*
 * Reacts to objects entering the land trigger by matching their names exactly, including the
 * "(Clone)" suffix Unity gives instantiated copies and a digit after some projectile names.
 * Bomb-carrying aircraft are destroyed with an explosion, listed shells, bombs and torpedoes are
 * flagged as having hit land, and the player's "Select Handle" runs the active player vessel
 * aground, wrecking it and ending the player's turn. The first two branches return, so a collider
 * is handled by one branch only.
 */
using UnityEngine;

public class LandCollision : MonoBehaviour
{
	void OnTriggerEnter(Collider otherObject)
	{
		if(otherObject.name == "usn_aircraft bomb(Clone)"
		|| otherObject.name == "usn_aircraft2 bomb(Clone)"
		|| otherObject.name == "ijn_aircraft bomb(Clone)")
		{
			// Both counters on the aircraft's projectile are incremented before its first
			// explosion prefab is spawned at the aircraft's position.
			Aircraft thiscoll = otherObject.GetComponent<Aircraft>();
				thiscoll.KillAircraft();
				thiscoll.projectile.alreadyHit++;
				thiscoll.projectile.explodeSprite++;
				ObjectPoolManager.CreatePooled(thiscoll.projectile.Explosion[0], thiscoll.transform.position, Quaternion.identity);
				return;
		}
		
		if(otherObject.name == "usn_projectile(Clone)0"
		|| otherObject.name == "usn_bomb(Clone)"
		|| otherObject.name == "usn_heavy_bomb(Clone)"
		|| otherObject.name == "usn_torpedo(Clone)"
		|| otherObject.name == "usn_aerial_torpedo(Clone)"
		
		|| otherObject.name == "ijn_projectile(Clone)0"
		|| otherObject.name == "ijn_bomb(Clone)"
		|| otherObject.name == "ijn_heavy_bomb(Clone)"
		
		|| otherObject.name == "usn_projectile(Clone)1"		
		|| otherObject.name == "ijn_projectile(Clone)1"
		|| otherObject.name == "usn_projectile(Clone)2"
		|| otherObject.name == "ijn_projectile(Clone)2"
		|| otherObject.name == "usn_projectile(Clone)3"
		|| otherObject.name == "ijn_projectile(Clone)3"
		|| otherObject.name == "usn_projectile(Clone)4"
		|| otherObject.name == "ijn_projectile(Clone)4"
		|| otherObject.name == "usn_projectile(Clone)5"
		|| otherObject.name == "ijn_projectile(Clone)5")
		{
			Projectile thiscoll = otherObject.GetComponent<Projectile>();
				thiscoll.landhit = true;
				return;
		}
		
				
		// Grounds the vessel in the active player slot: movement and the player's turn end,
		// compartments 8 and 9 are filled to maximum damage, and a submerged vessel starts
		// surfacing.
		if (otherObject.name == "Select Handle")
		{
			Vessel thechosenone = GameDataManager.playervesselsonlevel[GameDataManager.activePlayerSlot];
			thechosenone.moveForward = false;
			GameDataManager.PlayersTurn = false;
			
			thechosenone.shipSpeed.y = 0;
			thechosenone.grounded = true;
			thechosenone.aheadtimer =  0;
			thechosenone.moveAhead = false;
			thechosenone.bouyancyCompartments[8].compartmentCurrentDamage = thechosenone.bouyancyCompartments[8].compartmentMaximumDamage;
			thechosenone.bouyancyCompartments[9].compartmentCurrentDamage = thechosenone.bouyancyCompartments[9].compartmentMaximumDamage;
			thechosenone.WakeVessel(20);
			
			if(thechosenone.submerged)
			thechosenone.surfacing = true;	
			
			// Checked before isSinking is set below, so playersunk counts each vessel once even if
			// it grounds again.
			if(!thechosenone.isSinking)
			GameDataManager.playersunk++;
			
			thechosenone.isSinking = true;
			thechosenone.takenaction = 2;
			thechosenone.vesselTotalDamage = 5;
			
			thechosenone.gameObject.audio.PlayOneShot(thechosenone.screech1);
			
			thechosenone.vesselTotalFlooding = 2;
			
			GameDataManager.freeLookMode = 2;
			UIFunctions UIFunctionsObject = GameObject.FindWithTag("UIFunctionsObject").GetComponent <UIFunctions>();
			UIFunctionsObject.CompleteActionButton.StartTransition("Bring In Forward");
		}
	}	
}
