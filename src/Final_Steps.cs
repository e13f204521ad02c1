/*
 * A step that turns from blue to yellow when something enters its trigger and from yellow to red
 * when it leaves, activating only the GameObject for the current colour. While the static
 * resetColor is true, every instance returns to blue each frame; entering a blue step clears it.
 */
using System;

[Serializable]
public class Final_Steps : UnityEngine.MonoBehaviour
{
	public UnityEngine.GameObject blueStep;

	public UnityEngine.GameObject yellowStep;

	public UnityEngine.GameObject redStep;

	public bool isBlue;

	public bool isYellow;

	public bool isRed;

	[NonSerialized]
	public static bool resetColor;

	public virtual void Start()
	{
		isBlue = true;
		isYellow = false;
		isRed = false;
	}

	public virtual void Update()
	{
		if (resetColor)
		{
			isBlue = true;
			isYellow = false;
			isRed = false;
		}
		if (isBlue)
		{
			blueStep.SetActive(true);
		}
		else
		{
			blueStep.SetActive(false);
		}
		if (isYellow)
		{
			yellowStep.SetActive(true);
		}
		else
		{
			yellowStep.SetActive(false);
		}
		if (isRed)
		{
			redStep.SetActive(true);
		}
		else
		{
			redStep.SetActive(false);
		}
	}

	public virtual void OnTriggerEnter(UnityEngine.Collider other)
	{
		// Only a blue step advances, so a red step stays red until a reset.
		if (isBlue)
		{
			isBlue = false;
			isYellow = true;
			resetColor = false;
		}
	}

	public virtual void OnTriggerExit(UnityEngine.Collider other)
	{
		if (isYellow)
		{
			isYellow = false;
			isRed = true;
		}
	}
}
