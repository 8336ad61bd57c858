/*
 * Copies the shared current volume into this object's audio once.
 */
using UnityEngine;

public class Mastervolume : MonoBehaviour {
   void Start () {
        audio.volume = GameDataManager.currentvolume;
	}	
}
