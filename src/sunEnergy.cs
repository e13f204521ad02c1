/*
 * Handles a one-time activation. Pressing f inside the trigger saves SunEnergy, sets
 * Portals_Controller.sunComplete and runs a cutscene. Every frame, Update keeps the Rotation
 * component and the fg object in step with sunEnergyActivated. Start restores that flag from
 * PlayerPrefs, so the activated state survives reloads.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class sunEnergy : MonoBehaviour {
	
	public GameObject mainController;
	public GameObject energyCamera;
	
	public GameObject fg;
	
	public bool triggerZone;
	public bool showInteract;
	public Texture[] interact;
	
	public Transform target;
	
	public Vector3 screenPos;
	
	public int language;
	
	public bool sunEnergyActivated;
	
	// Use this for initialization
	public void  Start (){
		
		if(PlayerPrefs.GetInt("Language") == 1)
			language = 0;
		
		if(PlayerPrefs.GetInt("Language") == 2)
			language = 1;
		
		if(PlayerPrefs.GetInt("SunEnergy") == 1)
			sunEnergyActivated = true;
	}
	
	public void  Update (){
		
		if(!sunEnergyActivated)
		{
			
			((Rotation) GetComponent(typeof(Rotation))).enabled = false;
		
			fg.SetActive(false);
		}	
		
		
		else
		{
			
			((Rotation) GetComponent(typeof(Rotation))).enabled = true;
		
			fg.SetActive(true);
			// Once activated, the collider is turned off so no further trigger calls arrive;
			// OnTriggerStay also refuses to open the zone then.
			GetComponent<Collider>().enabled = false;
		}
			
		if(triggerZone)
		{
			screenPos = Camera.main.WorldToScreenPoint(target.position);
			
			
			if(Input.GetKeyDown("f")){
				
				// Clearing triggerZone at once hides the prompt and blocks a second press before
				// the collider is disabled on the next frame.
				triggerZone = false;
				
				sunEnergyActivated = true;
				PlayerPrefs.SetInt("SunEnergy",1);
				
				Portals_Controller.sunComplete = true;
				
				StartCoroutine(Cutscene());
				
				
			}
				
		}
			
		
		
	}
	
	public void  OnGUI (){
		
		if(triggerZone)
			GUI.DrawTexture(new Rect(screenPos.x,Screen.height - screenPos.y,256, 64),interact[language]);
		
	}
	
	public void   OnTriggerStay (){
		
		if(!Glasses.pauseGame)
			{
				if(!sunEnergyActivated)
					triggerZone = true;
			}	
		
		else 
		triggerZone = false;
		
	}
	
	public void  OnTriggerExit (){
		
		triggerZone = false;
		
	}
	
	/// <summary>
	/// Locks player control for the whole sequence. The energy camera runs with color 5 for 5
	/// seconds, then Fade.fadeIn is set. After another 1.5 seconds, the main controller, color 4
	/// and control return, about 6.5 seconds in total.
	/// </summary>
	public IEnumerator  Cutscene (){
		
		FPCCharacterMotorJS.canControl = false;	

		Fade.alpha = 1;
		mainController.SetActive(false);
		World.currentColor = 5;
		energyCamera.SetActive(true);
		energyCamera.animation.Play();
		
		Fade.fadeOut = true;
		
		yield return new WaitForSeconds(5);
		
		Fade.fadeIn = true;
	
		yield return new WaitForSeconds(1.5f);
		
		World.currentColor = 4;
		energyCamera.SetActive(false);
		mainController.SetActive(true);
		
		
		Fade.fadeIn = false;
		Fade.fadeOut = true;
		
		FPCCharacterMotorJS.canControl = true;	
		
	}
	
}
