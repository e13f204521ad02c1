/*
 * A one-time lift. On any entry, control is taken and a Player-tagged collider is parented to the
 * lift; leaving unparents the player and restores control.
 */
using System;

[Serializable]
public class Platform_Lift : UnityEngine.MonoBehaviour
{
	public bool moved;

	public virtual System.Collections.IEnumerator OnTriggerEnter(UnityEngine.Collider other)
	{
		if (!moved)
		{
			FPCCharacterMotorJS.canControl = false;
			if (other.gameObject.tag == "Player")
			{
				other.transform.parent = transform;
			}
			yield return new UnityEngine.WaitForSeconds(1);
			// Leaving within the first second sets canControl back to true through OnTriggerExit,
			// so the lift does not start; otherwise it moves and control returns after 6 seconds.
			if (!FPCCharacterMotorJS.canControl)
			{
				animation.Play();
				moved = true;
				yield return new UnityEngine.WaitForSeconds(6);
				FPCCharacterMotorJS.canControl = true;
			}
		}
	}

	public virtual void OnTriggerExit(UnityEngine.Collider other)
	{
		if (other.gameObject.tag == "Player")
		{
			other.transform.parent = null;
		}
		FPCCharacterMotorJS.canControl = true;
	}
}
