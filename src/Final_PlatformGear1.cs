/*
 * Shows or hides every child of this object waitTime seconds after the Final_Panel flag for
 * panelNumber changes. Start begins with them hidden.
 */
using System;

[Serializable]
public class Final_PlatformGear1 : UnityEngine.MonoBehaviour
{
	public int panelNumber;

	public float waitTime;

	public bool canActivate;

	public virtual void Start()
	{
		StartCoroutine(DisableChildren());
	}

	public virtual void Update()
	{
		if (panelNumber == 1)
		{
			if (Final_Panel.panel1Enabled && canActivate)
			{
				StartCoroutine(EnableChildren());
			}
			if (!Final_Panel.panel1Enabled && !canActivate)
			{
				StartCoroutine(DisableChildren());
			}
		}
		if (panelNumber == 2)
		{
			if (Final_Panel.panel2Enabled)
			{
				StartCoroutine(EnableChildren());
			}
			else
			{
				StartCoroutine(DisableChildren());
			}
		}
		if (panelNumber == 3)
		{
			if (Final_Panel.panel3Enabled)
			{
				StartCoroutine(EnableChildren());
			}
			else
			{
				StartCoroutine(DisableChildren());
			}
		}
	}

	public virtual System.Collections.IEnumerator DisableChildren()
	{
		// canActivate records the last direction started. For panel 1 this lets each change of the
		// flag start a single coroutine, while panels 2 and 3 start a new one every frame.
		canActivate = true;
		yield return new UnityEngine.WaitForSeconds(waitTime);
		// Iterating a Transform visits only its direct children.
		foreach (UnityEngine.Transform child in transform)
		{
			child.gameObject.SetActive(false);
		}
	}

	public virtual System.Collections.IEnumerator EnableChildren()
	{
		canActivate = false;
		yield return new UnityEngine.WaitForSeconds(waitTime);
		foreach (UnityEngine.Transform child in transform)
		{
			child.gameObject.SetActive(true);
		}
	}
}
