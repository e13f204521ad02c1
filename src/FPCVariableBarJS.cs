/*
 * Drives a horizontal GUI bar whose width shows a current value against a maximum, together with a
 * sibling bar drawn behind it. Awake records the bar's original inset and alpha and finds the
 * other GUITexture under the same parent. Inicialize and SetCurrentValue rescale the width.
 * StartFadeIn and the StartFadeOut coroutine set flags that Update turns into a gradual alpha
 * change on both bars.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class FPCVariableBarJS : MonoBehaviour
{
	private float MaximunValue;
	private float CurrentValue;
	private Rect OrigPixelInset;
	private float speed;
	private Boolean fadeIn;
	private Boolean fadeOut;
	private GUITexture behindBar;
	private float barOrigAlpha;
	private float behindBarOrigAlpha;
	public FPCVariableBarJS()
	{
		MaximunValue = 100f;
		CurrentValue = 100f;
		OrigPixelInset = new Rect(0f, 0f, 0f, 0f);
		speed = 1f;
		barOrigAlpha = 0.5f;
		behindBarOrigAlpha = 0.5f;
	}
	
	public virtual void Awake()
	{
		OrigPixelInset = guiTexture.pixelInset;
		barOrigAlpha = guiTexture.color.a;
		Component[] barTextures = transform.parent.GetComponentsInChildren(typeof(GUITexture));
		// Expects exactly two GUITextures under the parent, this one included, and keeps whichever
		// is not its own.
		if (barTextures.Length != 2)
		{
			Debug.LogWarning("Something its' wrong with some GUI Bar Inset. Not getting the two bars inside the GUI");
		}
		else
		{
			behindBar = (barTextures[0] != guiTexture) ? barTextures[0].guiTexture : barTextures[1].guiTexture;
		}
		if (behindBar)
		{
			behindBarOrigAlpha = behindBar.color.a;
		}
	}
	
	public virtual void Update()
	{
		// Each frame, alpha moves a fraction speed * deltaTime of the remaining gap, so the fade
		// slows as it nears its target. With speed 2 at 60 frames per second, about 3.3 percent of
		// the gap closes per frame.
		if (fadeIn)
		{
			if (behindBar)
			{
				Color behindColor = behindBar.color;
				behindColor.a = Mathf.Lerp(behindBar.color.a, behindBarOrigAlpha, speed * Time.deltaTime);
				behindBar.color = behindColor;
			}
			Color barColor = guiTexture.color;
			barColor.a = Mathf.Lerp(guiTexture.color.a, barOrigAlpha, speed * Time.deltaTime);
			guiTexture.color = barColor;
			// Only the main bar's gap is tested. Once it is under 0.05, both bars snap to their
			// targets and the fade ends.
			if (Mathf.Abs(guiTexture.color.a - barOrigAlpha) < 0.05f)
			{
				barColor = guiTexture.color;
				barColor.a = barOrigAlpha;
				guiTexture.color = barColor;
				if (behindBar)
				{
					Color behindColor = behindBar.color;
					behindColor.a = behindBarOrigAlpha;
					behindBar.color = behindColor;
				}
				fadeIn = false;
			}
		}
		if (fadeOut)
		{
			if (behindBar)
			{
				Color behindColor = behindBar.color;
				behindColor.a = Mathf.Lerp(behindBar.color.a, 0f, speed * Time.deltaTime);
				behindBar.color = behindColor;
			}
			Color barColor = guiTexture.color;
			barColor.a = Mathf.Lerp(guiTexture.color.a, 0f, speed * Time.deltaTime);
			guiTexture.color = barColor;
			if (guiTexture.color.a < 0.05f)
			{
				barColor = guiTexture.color;
				barColor.a = 0f;
				guiTexture.color = barColor;
				if (behindBar)
				{
					Color behindColor = behindBar.color;
					behindColor.a = 0f;
					behindBar.color = behindColor;
				}
				fadeOut = false;
			}
		}
	}
	
	public virtual void Inicialize(float _value)
	{
		CurrentValue = _value;
		MaximunValue = _value;
		// Setting both values to the same number draws the bar at its full original width.
		guiTexture.pixelInset = new Rect(OrigPixelInset.x, OrigPixelInset.y, CurrentValue * OrigPixelInset.width / MaximunValue, OrigPixelInset.height);
	}
	
	public virtual void SetCurrentValue(float _value)
	{
		CurrentValue = _value;
		// Width scales linearly: maximum 20, value 5 and original width 200 give 50 pixels.
		guiTexture.pixelInset = new Rect(OrigPixelInset.x, OrigPixelInset.y, CurrentValue * OrigPixelInset.width / MaximunValue, OrigPixelInset.height);
	}
	
	public virtual void StartFadeIn(float _speed)
	{
		speed = _speed;
		fadeIn = true;
		fadeOut = false;
	}
	
	public virtual IEnumerator StartFadeOut(float _speed, float _timeToWait)
	{
		speed = _speed;
		fadeIn = false;
		// Must be run with StartCoroutine. A StartFadeIn during the wait is overridden when the
		// wait ends, because fadeIn is then cleared and fadeOut set.
		yield return new WaitForSeconds(_timeToWait);
		fadeIn = false;
		fadeOut = true;
	}
}
