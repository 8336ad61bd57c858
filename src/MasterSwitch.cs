/*
 * Wakes a vessel when any collider enters this trigger: it clears the sleeping flag on the vessel
 * and on each buoyancy and other compartment, resets the sleep timer to 20 and enables gravity.
 * SleepVessel sets the same flags and turns gravity off.
 */
using UnityEngine;

public class MasterSwitch : MonoBehaviour {
	public Vessel thisVessel;
	public Rigidbody thisRigidbody;
	
	void OnTriggerEnter(Collider otherObject){
		foreach(Compartment bouyCompartment in thisVessel.bouyancyCompartments){
			bouyCompartment.isSleeping = false;
		}
		
		foreach(Compartment otherCompartment in thisVessel.otherCompartments){
			otherCompartment.isSleeping = false;
		}
		
		thisVessel.isSleeping = false;
		thisVessel.sleepTimer = 20.0f;
		thisRigidbody.useGravity = true;
	}
	
	public void SleepVessel(){
		foreach(Compartment bouyCompartment in thisVessel.bouyancyCompartments){
			bouyCompartment.isSleeping = true;
		}
		
		foreach(Compartment otherCompartment in thisVessel.otherCompartments){
			otherCompartment.isSleeping = true;
		}
		
		thisVessel.isSleeping = true;
		thisRigidbody.useGravity = false;
	}
}
