/*
 * Turns the sundial in 30-degree steps. Each f press inside the trigger raises the shared static
 * degree. Update decides whether the object still lags behind that angle, and FixedUpdate turns it
 * at 20 degrees per second until it catches up. Other scripts read degree, and the prompt stays
 * hidden while a turn is in progress.
 */
using UnityEngine;

[System.Serializable]
public class Sundial : MonoBehaviour {
	
	public bool triggerZone;
	public bool showInteract;
	public Texture[] interact;
	
	public Transform target;
	public Vector3 screenPos;
	
	public bool rotateSundial;
	public static float degree;

	public AudioClip audioEffect;

	public int language;
	
	public GameObject sundial;
	public GameObject sundialActivated;

	// Use this for initialization
	public void  Start (){
		
		showInteract = true;
		// degree is static, so it is reset here each time the scene loads.
		degree = 0;
		
		if(PlayerPrefs.GetInt("Language") == 1)
			language = 0;
		
		if(PlayerPrefs.GetInt("Language") == 2)
			language = 1;
		
	}

	public void  FixedUpdate (){
		
		if (rotateSundial) {
			
			transform.Rotate(new Vector3(0,1,0) * 20 *  Time.deltaTime);
		}
	
	}
	
	
	public void  Update (){
		
		// Once the glasses are found, the plain sundial is swapped for the activated one; this is
		// repeated every frame.
		if(World.foundGlasses == 1)
		{
			sundialActivated.SetActive(true);
			sundial.SetActive(false);
		}
		
		// localEulerAngles.y stays below 360, so when degree reaches 360 the first test never
		// passes and the y > 359 check stops the turn instead. A 30-degree step at 20 per second
		// takes about 1.5 seconds.
		if(transform.localEulerAngles.y >= degree)
			rotateSundial = false;

			
		else
			if(transform.localEulerAngles.y > 359){
			
			rotateSundial = false;
		}
		else {
			
			rotateSundial = true;
		}
			
		if(rotateSundial == false){
			var angles = transform.localEulerAngles;
			angles.y = degree;
			transform.localEulerAngles = angles;	
		
			showInteract = true;
		}
					
		
		// After the snap to 360, which reads back as 0, degree wraps to 0 so the next press starts
		// a new circle.
		if(degree == 360 && !rotateSundial)
			degree = 0;

		if(triggerZone)
		{
			if(showInteract)
				screenPos = Camera.main.WorldToScreenPoint(target.position);
			
			if(Input.GetKeyDown("f") && showInteract){
				
				degree += 30;
				
				showInteract = false;
				
				audio.PlayOneShot(audioEffect);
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
	
	public void   OnTriggerExit ( Collider other  )
	 {
		triggerZone = false;
		
		showInteract = true;
	}
	
}
