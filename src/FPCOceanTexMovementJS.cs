using System;
using UnityEngine;

/// <summary>
/// Sits on the underwater plane and scrolls its material's texture every frame.
/// </summary>
[Serializable]
public class FPCOceanTexMovementJS : MonoBehaviour
{
	public Vector2 scrollSpeed;
	public FPCOceanTexMovementJS()
	{
		scrollSpeed = new Vector2(0.05f, 0.05f);
	}
	
	public virtual void Update()
	{
		renderer.material.mainTextureOffset = renderer.material.mainTextureOffset + scrollSpeed * Time.deltaTime;
	}
}
