/*
 * Each frame, switches this object's light on only while World.currentColor is 0 or 4, and off for
 * every other value.
 */
using UnityEngine;

[System.Serializable]
public class Light_Support : MonoBehaviour {
	
	public int currentLight;

	// Update is called once per frame
	public void  Update (){
		
		currentLight = World.currentColor;
		
		if(currentLight == 0 || currentLight == 4)
			light.enabled = true;
		
		else
			light.enabled = false;
		 
	}
	
}
