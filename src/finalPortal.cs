/*
 * On any trigger entry, removes control and raises Fade.fadeIn; after 1.5 seconds it restores
 * control and loads scene 4.
 */
using System;

[Serializable]
public class finalPortal : UnityEngine.MonoBehaviour
{
	public virtual System.Collections.IEnumerator OnTriggerEnter(UnityEngine.Collider other)
	{
		FPCCharacterMotorJS.canControl = false;
		Fade.fadeIn = true;
		yield return new UnityEngine.WaitForSeconds(1.5f);
		FPCCharacterMotorJS.canControl = true;
		UnityEngine.Application.LoadLevel(4);
	}
}
