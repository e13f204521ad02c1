/*
 * Moves the light's intensity back and forth between minIntensity and maxIntensity at
 * variationSpeed per second. With the defaults, one sweep from 1 to 2 takes about a second.
 */
using UnityEngine;

[System.Serializable]
public class Light_Variation : MonoBehaviour {
	
	public float minIntensity = 1f;
	public float maxIntensity = 2f;
	public float variationSpeed = 1f;
	
	public bool enableVariation = true;
	
	private bool increase = true;
	private bool decrease;
	
	// Update is called once per frame
	public void  Update (){
		
		if(increase)
				
			decrease = false;
			
		else
			decrease = true;
		
		
		
		
		if(enableVariation)
		{
			 if(increase)
			 	light.intensity = light.intensity + variationSpeed * Time.deltaTime;
			
			 if(decrease)
			 	light.intensity = light.intensity - variationSpeed * Time.deltaTime;
			
		}	
		
		// The direction flips after the step, so intensity can pass a limit by one frame's change
		// before it turns. With enableVariation off, the flags still update but intensity stays
		// put.
		if(!(light.intensity < maxIntensity))
			increase = false;
		
		if(!(light.intensity > minIntensity))
			increase = true;
		
		
	}
	
}
