using System;
using UnityEngine;

/// <summary>
/// Sits on the lens plane. StartAnimation scrolls the renderer's texture for the fade time, so the
/// water drops run down the lens while they fade.
/// </summary>
[Serializable]
public class FPCAnimatedRendererJS : MonoBehaviour
{
	public Vector2 scrollSpeed;
	private float fadeTime;
	private float endTime;
	public FPCAnimatedRendererJS()
	{
		scrollSpeed = new Vector2(0f, -0.2f);
		fadeTime = 5f;
	}
	
	public virtual void SetFadeTime(float _fadeTime)
	{
		fadeTime = _fadeTime;
	}
	
	public virtual void StartAnimation()
	{
		endTime = Time.time + fadeTime;
	}
	
	public virtual void Update()
	{
		if (Time.time < endTime)
		{
			renderer.material.mainTextureOffset = renderer.material.mainTextureOffset + scrollSpeed * Time.deltaTime;
		}
	}
}
