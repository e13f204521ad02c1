using System;
using UnityEngine;

/// <summary>
/// Turns its transform from the mouse. On the player it yaws from "Mouse X"; with verticalLook, on
/// the camera, it pitches from "Mouse Y" within the limits. Glasses switches both off while paused.
/// </summary>
[Serializable]
public class FPCMouseLookJS : MonoBehaviour
{
	public bool verticalLook;
	public float sensitivity;
	public float minimumY;
	public float maximumY;
	private float rotationY;
	public FPCMouseLookJS()
	{
		sensitivity = 5f;
		minimumY = -60f;
		maximumY = 60f;
	}
	
	public virtual void Update()
	{
		if (verticalLook)
		{
			rotationY = Mathf.Clamp(rotationY + Input.GetAxis("Mouse Y") * sensitivity, minimumY, maximumY);
			transform.localEulerAngles = new Vector3(-rotationY, transform.localEulerAngles.y, 0f);
		}
		else
		{
			transform.Rotate(new Vector3(0f, Input.GetAxis("Mouse X") * sensitivity, 0f));
		}
	}
}
