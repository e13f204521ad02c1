using System;
using UnityEngine;

/// <summary>
/// Sits on the lens plane under the camera. The plane shows the dirty lens when isDirtyLens is
/// set; on surfacing it shows WaterDropsMaterial at full alpha and fades it out over the fade
/// time, then goes back to the lens.
/// </summary>
[Serializable]
public class FPCDirtyLensEffectJS : MonoBehaviour
{
	public bool isDirtyLens;
	public bool isWaterDrop;
	public Material WaterDropsMaterial;
	private Material lensMaterial;
	private float fadeTime;
	private float dropAlpha;
	public FPCDirtyLensEffectJS()
	{
		isDirtyLens = true;
		isWaterDrop = true;
		fadeTime = 5f;
	}
	
	public virtual void SetFadeTime(float _fadeTime)
	{
		fadeTime = _fadeTime;
	}
	
	public virtual void ActivateDirtyLens()
	{
		lensMaterial = renderer.sharedMaterial;
		renderer.enabled = isDirtyLens;
	}
	
	public virtual void ShowGUIWaterDrop()
	{
		if (isWaterDrop)
		{
			renderer.material = WaterDropsMaterial;
			SetDropAlpha(1f);
			renderer.enabled = true;
		}
	}
	
	public virtual void HideGUIWaterDrop()
	{
		dropAlpha = 0f;
		renderer.material = lensMaterial;
		renderer.enabled = isDirtyLens;
	}
	
	public virtual void Update()
	{
		if (dropAlpha > 0f)
		{
			SetDropAlpha(dropAlpha - Time.deltaTime / fadeTime);
			if (dropAlpha <= 0f)
			{
				HideGUIWaterDrop();
			}
		}
	}
	
	private void SetDropAlpha(float _alpha)
	{
		dropAlpha = _alpha;
		Color color = renderer.material.color;
		color.a = _alpha;
		renderer.material.color = color;
	}
}
