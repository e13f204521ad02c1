using UnityEngine;

public class Render_Light : MonoBehaviour 
{
	// Update is called once per frame
	void Update () 
	{
		// The light is on only while the glasses are on. It is set every frame.
		if(Glasses.glasses == true)
		{
			light.enabled = true;
		}
		else
		{
			light.enabled = false;
		}
	
	}
}
