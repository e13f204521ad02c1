/*
 * Shows one bridge gear's collected state. Once the crystalBridgeController flag for gearNumber is
 * set, the gear spins, its Render_Objects component is turned off, and its renderer is forced on.
 * Before that, Rotation is off and Render_Objects is on.
 */
using System;

[Serializable]
public class gearsToActivateBridge : UnityEngine.MonoBehaviour
{
	public int gearNumber;

	public virtual void Update()
	{
		if (gearNumber == 0)
		{
			if (crystalBridgeController.gotGear0)
			{
				GetComponent<Rotation>().enabled = true;
				GetComponent<Render_Objects>().enabled = false;
				renderer.enabled = true;
			}
			else
			{
				// A reset flag turns Render_Objects back on but leaves the renderer's enabled
				// state as it was.
				GetComponent<Rotation>().enabled = false;
				GetComponent<Render_Objects>().enabled = true;
			}
		}
		if (gearNumber == 1)
		{
			if (crystalBridgeController.gotGear1)
			{
				GetComponent<Rotation>().enabled = true;
				GetComponent<Render_Objects>().enabled = false;
				renderer.enabled = true;
			}
			else
			{
				GetComponent<Rotation>().enabled = false;
				GetComponent<Render_Objects>().enabled = true;
			}
		}
		if (gearNumber == 2)
		{
			if (crystalBridgeController.gotGear2)
			{
				GetComponent<Rotation>().enabled = true;
				GetComponent<Render_Objects>().enabled = false;
				renderer.enabled = true;
			}
			else
			{
				GetComponent<Rotation>().enabled = false;
				GetComponent<Render_Objects>().enabled = true;
			}
		}
	}
}
