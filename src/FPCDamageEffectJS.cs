/*
 * Shows a full-screen damage overlay that fades out. Start hides the texture and stretches its
 * pixel inset to the screen size. Each ShowGUIDamage call restores the starting alpha and shows
 * the texture. Update then lowers alpha to zero over fadeTime seconds and hides it again.
 */
using System;
using UnityEngine;

[Serializable]
public class FPCDamageEffectJS : MonoBehaviour
{
	private float fadeTime;
	private float OrigAlpha;
	private float rate;
	private float i;
	private int OrigHealth;
	public FPCDamageEffectJS()
	{
		fadeTime = 1f;
	}
	
	public virtual void Start()
	{
		if (guiTexture.enabled)
		{
			guiTexture.enabled = false;
		}
		Rect inset = guiTexture.pixelInset;
		inset.width = Screen.width;
		guiTexture.pixelInset = inset;
		inset = guiTexture.pixelInset;
		inset.height = Screen.height;
		guiTexture.pixelInset = inset;
		OrigAlpha = guiTexture.color.a;
		rate = 1f / fadeTime;
		OrigHealth = FPCStatusJS.health;
	}
	
	public virtual void Update()
	{
		if (guiTexture.enabled)
		{
			if (i < 1f)
			{
				// i runs from 0 to 1 in fadeTime seconds. With fadeTime 2, rate is 0.5, so after
				// one second alpha is half of OrigAlpha.
				i += Time.deltaTime * rate;
				Color color = guiTexture.color;
				color.a = Mathf.Lerp(OrigAlpha, 0f, i);
				guiTexture.color = color;
			}
			else
			{
				guiTexture.enabled = false;
			}
		}
	}

	public virtual void SetDamageFadeTime(float _fadeTime)
	{
		fadeTime = _fadeTime;
		rate = 1f / fadeTime;
	}
	
	public virtual void ShowGUIDamage()
	{
		OrigHealth = FPCStatusJS.health;
		i = 0f;
		Color color = guiTexture.color;
		color.a = OrigAlpha;
		guiTexture.color = color;
		guiTexture.enabled = true;
	}
}
