using System;
using UnityEngine;

#pragma warning disable 1591
#pragma warning disable 0108
#pragma warning disable 0165
#pragma warning disable 0219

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
			// isActive starts false, so the first F5 press shows the texture whatever its initial
			// state.
			isActive = !isActive;
			guiTexture.enabled = isActive;
		}
	}
}
