/*
 * Runs the energy field that guards the glasses. While the player is inside the trigger, pressing
 * f either shows a blocking message or starts fading the field out, depending on the static
 * Sundial.degree. Once the field is fully faded, a second press takes the glasses. That press sets
 * World.foundGlasses and saves FoundGlasses so the pickup lasts across sessions. OnGUI draws
 * prompts and messages from the same flags Update changes.
 */
using UnityEngine;

[System.Serializable]
public class Glasses_Energy : MonoBehaviour {

	public bool energyField;
	public bool disableField;

	public GameObject glasses;
	public bool gotGlasses;
	public string[] gotGlassesText;

	public bool triggerZone;
	public Texture[] interact;
	public string[] energyText;

	public bool showText;

	public AudioClip[] audioEffect;

	public Transform target;

	public Vector3 screenPos;

	public GUISkin customSkin;

	public int language;
	
	// Use this for initialization
	public void  Start (){
		
		// A saved FoundGlasses of 1 means the glasses were taken in an earlier session, so the
		// whole object is switched off at load.
		if(PlayerPrefs.GetInt("FoundGlasses") == 1)
			this.gameObject.SetActive(false);
		
		// Maps the saved Language values 1 and 2 to array index 0 and 1; any other value keeps the
		// language set in the Inspector.
		if(PlayerPrefs.GetInt("Language") == 1)
			language = 0;
		
		if(PlayerPrefs.GetInt("Language") == 2)
			language = 1;
		
	}
	
	// Update is called once per frame
	public void  Update (){
		
		// Sundial adds 30 per press, so the field drops only when degree is exactly 150, which is
		// five presses from 0.
		if(Sundial.degree != 150)
			energyField = true;
			
		else
			energyField = false;
		
		if(disableField)
			{
				var alphaFade = GetComponent<Renderer>().material.color;
				
				// At 0.5 alpha per second, a fully opaque field is gone in about two seconds, and
				// then its renderer is turned off.
				alphaFade.a = alphaFade.a - .5f * Time.deltaTime;
				GetComponent<Renderer>().material.color = alphaFade;
				
				if(!(GetComponent<Renderer>().material.color.a > 0)){
				
					GetComponent<Renderer>().enabled = false;
				}
				
			}
		
		if(triggerZone)
		{
			
			if(!showText)
				screenPos = Camera.main.WorldToScreenPoint(target.position);	
			
			if(Input.GetKeyDown("f") && !showText)
			{
				
				if(energyField){
					AudioSource.PlayClipAtPoint(audioEffect[0],Camera.main.gameObject.transform.position);
					showText = true;
				}
					
				
				if(!energyField){
					disableField = true;
				}
					
			}
			
		
			// Pickup is a separate check. It needs the field fully faded and happens only once,
			// because gotGlasses stays true afterwards.
			if(Input.GetKeyDown("f"))
				
				if(!(GetComponent<Renderer>().material.color.a > 0) && !gotGlasses){
				gotGlasses = true;
				glasses.GetComponent<Renderer>().enabled = false;
				AudioSource.PlayClipAtPoint(audioEffect[2],Camera.main.gameObject.transform.position);
				World.foundGlasses = 1;
				PlayerPrefs.SetInt("FoundGlasses",1);
			}
			
		}
			
			
	}
	
	
	public void  OnGUI (){
		
		GUI.skin = customSkin;
		
		if(triggerZone){
			
			if(!showText && !disableField)
				GUI.DrawTexture(new Rect(screenPos.x,Screen.height - screenPos.y,256, 64),interact[language]);
				
			if(showText && energyField)
				GUI.Box(new Rect(Screen.width/2 - 256,Screen.height - 180,512,128),energyText[language]);
		
			// Shows the prompt again after the fade, so the player can press f a second time to
			// take the glasses.
			if(!GetComponent<Renderer>().enabled && !gotGlasses)
				GUI.DrawTexture(new Rect(screenPos.x,Screen.height - screenPos.y,256, 64),interact[language]);
			
			if(gotGlasses)
			{
				
				if(language == 0)			
					GUI.Box(new Rect(Screen.width/2 - 256,Screen.height - 180,512,128),gotGlassesText[0]);
				
				if(language == 1)			
					GUI.Box(new Rect(Screen.width/2 - 256,Screen.height - 180,512,128),gotGlassesText[1]);
			}
		
		}
		
	}
	
	
	public void  OnTriggerStay ( Collider other  ){
		if(!Glasses.pauseGame)
			triggerZone = true;
		
		else 
		triggerZone = false;
		
	}
	
	/// <summary>
	/// Plays clip 1 only if the message was open, clears the message, and removes the object once
	/// the glasses have been taken.
	/// </summary>
	public void  OnTriggerExit ( Collider other  ){
		
		if(showText) 
				AudioSource.PlayClipAtPoint(audioEffect[1],Camera.main.gameObject.transform.position);
			
		
		showText = true;
		triggerZone = false;
		showText = false;
		
		if(gotGlasses)
			this.gameObject.SetActive(false);
	}
	
}
