/*
 * Fades platforms out while something stays in a trigger and fades them back in when it leaves.
 * The collider is switched off while alpha is at or below 0.
 */
using UnityEngine;

[System.Serializable]
public class Tree_fallingPlatform : MonoBehaviour 
{
	/// <summary>
	/// This field is static, so a trigger on any one platform makes every platform dissolve or
	/// reappear together.
	/// </summary>
	public static bool dissolve;
	
	public void  FixedUpdate (){
		
		if(dissolve)
			
			{
				
				if(!(GetComponent<Renderer>().material.color.a < 0))
				{
					var alphaFade = GetComponent<Renderer>().material.color;
				
					// Losing 0.55 alpha per second, a fully opaque platform reaches 0 in about 1.8
					// seconds. Refilling at 1 per second takes about one second.
					alphaFade.a = alphaFade.a - .55f * Time.deltaTime;
					GetComponent<Renderer>().material.color = alphaFade;
				}
						
				
			}
			
		else
		{
			
			if(!(GetComponent<Renderer>().material.color.a >= 1)){
				var alphaFade = GetComponent<Renderer>().material.color;
				
				alphaFade.a = alphaFade.a + 1 * Time.deltaTime;
				GetComponent<Renderer>().material.color = alphaFade;
			}
						
			
		}
		
		if(!(GetComponent<Renderer>().material.color.a > 0))
			GetComponent<Collider>().enabled = false;
		
		else
			GetComponent<Collider>().enabled = true;
		
	}
	
	public void   OnTriggerStay ( Collider other  ){
		dissolve = true;
		
	}
	
	public void  OnTriggerExit ( Collider other  ){
		dissolve = false;
		
	}
	
}
