/*
 * Entering the trigger sets World.currentColor to targetLightning. Only when the color actually
 * changes does it clear the main camera to a solid color for two seconds before restoring the
 * skybox.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class Lightning : MonoBehaviour 
{
	public int targetLightning;
	
	public void   OnTriggerEnter ( Collider other  ) {
		
		if(World.currentColor != targetLightning)
		{
			World.currentColor = targetLightning;
			StartCoroutine(SkyboxChange());
		}
		
	}
	
	public IEnumerator  SkyboxChange (){
		
		Camera.main.clearFlags = CameraClearFlags.SolidColor;
		yield return new WaitForSeconds(2);
		Camera.main.clearFlags = CameraClearFlags.Skybox;
		
	}
	
}
