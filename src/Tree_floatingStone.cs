/*
 * Each frame, sets the stone's alpha from Glasses.glasses. Stones with enableOnGlasses show at 0.6
 * with glasses and 0.1 without. The others show at 0.8 without glasses and 0.2 with them, so the
 * two groups trade visibility when the glasses toggle.
 */
using UnityEngine;

[System.Serializable]
public class Tree_floatingStone : MonoBehaviour {
	
	public bool enableOnGlasses;
	
	// Update is called once per frame
	public void  Update (){
		
		if(enableOnGlasses)
		{	
			
			if(Glasses.glasses){
			
			var alphaFade = GetComponent<Renderer>().material.color;
				
				alphaFade.a = 0.6f;
			GetComponent<Renderer>().material.color = alphaFade;
			
			}
			
			else
			{
			var alphaFade = GetComponent<Renderer>().material.color;
				
				alphaFade.a = 0.1f;
			GetComponent<Renderer>().material.color = alphaFade;
			}
		
		}
		
		
		if(!enableOnGlasses){
			
			if(!Glasses.glasses){
			
			var alphaFade = GetComponent<Renderer>().material.color;
				
				alphaFade.a = 0.8f;
			GetComponent<Renderer>().material.color = alphaFade;
			
			}
			
			else
			{
			var alphaFade = GetComponent<Renderer>().material.color;
				
				alphaFade.a = 0.2f;
			GetComponent<Renderer>().material.color = alphaFade;
			}
			
		}
		
	}
	
}
