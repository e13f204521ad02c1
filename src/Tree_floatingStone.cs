using UnityEngine;

[System.Serializable]
public class Tree_floatingStone : MonoBehaviour {
	
	public bool enableOnGlasses;
	
	// Update is called once per frame
	public void  Update (){
		
		// The alpha is set every frame without fading. These stones show 0.6 with glasses and 0.1
		// without.
		if(enableOnGlasses)
		{	
			
			if(Glasses.glasses){
			
			var alphaFade = 0.6f;
			
			var alphaFade2 = GetComponent<Renderer>().material.color;
				
				alphaFade2.a = alphaFade;
			GetComponent<Renderer>().material.color = alphaFade2;
			
			}
			
			else
			{
				var alphaFade = 0.1f;
			
			var alphaFade2 = GetComponent<Renderer>().material.color;
				
				alphaFade2.a = alphaFade;
			GetComponent<Renderer>().material.color = alphaFade2;
			}
		
		}
		
		
		// The other stones are reversed: 0.8 without glasses and 0.2 with them.
		if(!enableOnGlasses){
			
			if(!Glasses.glasses){
			
			var alphaFade = 0.8f;
			
			var alphaFade2 = GetComponent<Renderer>().material.color;
				
				alphaFade2.a = alphaFade;
			GetComponent<Renderer>().material.color = alphaFade2;
			
			}
			
			else
			{
				var alphaFade = 0.2f;
			
			var alphaFade2 = GetComponent<Renderer>().material.color;
				
				alphaFade2.a = alphaFade;
			GetComponent<Renderer>().material.color = alphaFade2;
			}
			
		}
		
	}
	
}
