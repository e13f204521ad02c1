/*
 * Plays the attached audio and moves anything that enters the trigger to teleportLocation, copying
 * its rotation as well.
 */
using UnityEngine;

[System.Serializable]
public class Teleporter : MonoBehaviour {
	
	public Transform teleportLocation;
	
	public void   OnTriggerEnter ( Collider other  ){
		
		audio.Play();
		
		other.transform.position = teleportLocation.position;
		other.transform.rotation = teleportLocation.rotation;
	}
	
}
