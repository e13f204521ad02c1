/*
 * Each frame shows the renderer only while Glasses.glasses is true, or, with hideOnGlasses set,
 * only while it is false.
 */
using UnityEngine;

public class Render_Objects : MonoBehaviour 
{
	public bool hideOnGlasses;
	
	// Update is called once per frame
	void Update () 
	{
		if(hideOnGlasses == false)
		{
			if(Glasses.glasses == true)
			{
				renderer.enabled =true;
			}
			else
			{
				renderer.enabled =false;
			}
		}
		else
		{
			if(Glasses.glasses == true)
			{
				renderer.enabled =false;
			}
			else
			{
				renderer.enabled =true;
			}
		}
	}
}
