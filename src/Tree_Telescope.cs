/*
 * Lets the player look through a telescope. Inside the trigger, f toggles between the main
 * controller and the telescope camera, and showInteract records which view is active. The screen
 * position of the prompt is recomputed every frame while the player is in the zone.
 */
using UnityEngine;

[System.Serializable]
public class Tree_Telescope : MonoBehaviour {
	
	public GameObject mainController;
	public GameObject telescopeCamera;
	public bool telescopeActive;
	
	public bool triggerZone;
	public bool showInteract;
	public Texture[] interact;
	
	public Transform target;
	
	public Vector3 screenPos;
	
	public int language;

	// Use this for initialization
	public void  Start (){
		
		if(PlayerPrefs.GetInt("Language") == 1)
			language = 0;
		
		if(PlayerPrefs.GetInt("Language") == 2)
			language = 1;
		
		showInteract = true;
	}
	
	// Update is called once per frame
	public void  Update (){
		
		if(triggerZone)
		{
		
			screenPos = Camera.main.WorldToScreenPoint(target.position);
			
			// The else belongs to if(showInteract), so a press while the telescope is active
			// switches back: World.currentColor becomes 4 and the prompt returns.
			if(Input.GetKeyDown("f"))
				
				if(showInteract)
			{	
				showInteract = false;
				
				mainController.SetActive(false);
				telescopeCamera.SetActive(true);
				
				// Entering the telescope view turns Glasses.glasses off and sets color 2. Both
				// branches set Fade.alpha to 1 and Fade.fadeOut for the camera switch.
				Glasses.glasses = false;
				World.currentColor = 2;
				
				Fade.alpha = 1;
				Fade.fadeOut = true;
				
			}else{
				
				showInteract = true;
				
				telescopeCamera.SetActive(false);
				mainController.SetActive(true);
				
				World.currentColor = 4;
				
				Fade.alpha = 1;
				Fade.fadeOut = true;
				
			}
		}
			
		
	}	
	
	public void  OnGUI (){
		
		if(triggerZone && showInteract)
			GUI.DrawTexture(new Rect(screenPos.x,Screen.height - screenPos.y,256, 64),interact[language]);
		
	}
	
	public void   OnTriggerStay ( Collider other  ){
		
		if(!Glasses.pauseGame)
			triggerZone = true;
		
		else 
		triggerZone = false;
	}
	
	public void  OnTriggerExit ( Collider other  ) {
		
		triggerZone = false;
		
		
	}
	
}
