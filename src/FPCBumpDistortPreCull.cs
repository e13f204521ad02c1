using System;
using UnityEngine;

/// <summary>
/// Added by name to the main camera for the Pro_Indie water effect. FPCSwimJS hands it the lens
/// renderer and the underwater renderer, so the array exists from the start.
/// </summary>
[Serializable]
public class FPCBumpDistortPreCull : MonoBehaviour
{
	public Renderer[] renderers;
	public FPCBumpDistortPreCull()
	{
		renderers = new Renderer[2];
	}
}
