/*
 * F5 toggles this object's GUI texture; the flag starts false, so the first press shows it.
 */
using System;
using UnityEngine;

[Serializable]
public class FPCKeyboardGUI : MonoBehaviour
{
	private Boolean isActive;
	public FPCKeyboardGUI()
	{
	}
	
	public virtual void Update()
	{
		if (Input.GetKeyDown(KeyCode.F5))
		{
			isActive = !isActive;
			guiTexture.enabled = isActive;
		}
	}
}
