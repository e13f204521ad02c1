/*
 * Marks gear gearNumber (0 to 2) as collected in crystalBridgeController when any collider leaves
 * this trigger; other numbers do nothing.
 */
using System;

[Serializable]
public class crystalBridge : UnityEngine.MonoBehaviour
{
	public int gearNumber;

	public virtual void OnTriggerExit(UnityEngine.Collider other)
	{
		if (gearNumber == 0)
		{
			crystalBridgeController.gotGear0 = true;
		}
		if (gearNumber == 1)
		{
			crystalBridgeController.gotGear1 = true;
		}
		if (gearNumber == 2)
		{
			crystalBridgeController.gotGear2 = true;
		}
	}
}
