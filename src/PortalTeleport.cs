/*
 * On any trigger entry, disables control and raises Fade.fadeIn for 1.5 seconds, then restores
 * control, switches to fadeOut, and moves the main controller to targetPlace's position and
 * rotation.
 */
using System;

[Serializable]
public class PortalTeleport : UnityEngine.MonoBehaviour
{
	public UnityEngine.Transform targetPlace;

	public UnityEngine.Transform mainController;

	public virtual System.Collections.IEnumerator OnTriggerEnter(UnityEngine.Collider other)
	{
		FPCCharacterMotorJS.canControl = false;
		Fade.fadeIn = true;
		yield return new UnityEngine.WaitForSeconds(1.5f);
		FPCCharacterMotorJS.canControl = true;
		Fade.fadeIn = false;
		Fade.fadeOut = true;
		mainController.position = targetPlace.position;
		mainController.localRotation = targetPlace.rotation;
	}
}
