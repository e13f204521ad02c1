using UnityEngine;

/// <summary>
/// Shows or hides all direct children according to Glasses.glasses. enableOnGlasses picks which
/// state shows them.
/// </summary>
public class Objects : MonoBehaviour 
{	
	public bool enableOnGlasses;
	public bool childrenActive;

	
	// Use this for initialization
	void Start ()
	{
		// childrenActive is not set here. Update corrects it on the first frame.
		if(enableOnGlasses == true) DisableChildren();
		else EnableChildren ();
	}
	
	// Update is called once per frame
	void Update () 
	{
		// se os objetos forem ativados pelos óculos
		if(enableOnGlasses == true)
		{
			// childrenActive makes SetActive run only when the state changes, not every frame.
			if(Glasses.glasses == true && childrenActive == false)
			{
				childrenActive =true;
				EnableChildren();
			}
			else if(Glasses.glasses == false && childrenActive == true)
			{
				childrenActive =false;
				DisableChildren();
			}
		}
		else
		{
			// se os objetos forem desativados pelos óculos
			if(Glasses.glasses == false && childrenActive == false)
			{
				childrenActive = true;
				EnableChildren();
			}
			else if(Glasses.glasses == true && childrenActive == true)
			{
				childrenActive = false;
				DisableChildren();
			}
		}
	}
	
	// Disable game objects.
	public void DisableChildren()
	{
		// Only direct children are toggled. Deeper objects follow their parent's active state.
		foreach (Transform child in transform) 
		{			
			child.gameObject.SetActive(false);
		}
	}
	
	// Enable game objects.
	public void EnableChildren()
	{
		foreach (Transform child in transform) 
		{			
			child.gameObject.SetActive(true);			
		}
	}
}
