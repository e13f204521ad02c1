/*
 * A final lift that only runs until the saved Respawn value reaches 22; from then on, Start shows
 * the moved platform and deactivates this one.
 */
using System;

[Serializable]
public class platformFinal : UnityEngine.MonoBehaviour
{
	public UnityEngine.GameObject movedPlatform;

	public virtual void Start()
	{
		if (UnityEngine.PlayerPrefs.GetInt("Respawn") >= 22)
		{
			movedPlatform.SetActive(true);
			gameObject.SetActive(false);
		}
		else
		{
			movedPlatform.SetActive(false);
		}
	}

	public virtual System.Collections.IEnumerator OnTriggerStay(UnityEngine.Collider other)
	{
		// OnTriggerStay starts a new coroutine on each physics step inside the trigger, each
		// waiting its own second. After the 8-second ride, the trigger is switched off and the
		// collider is detached.
		FPCCharacterMotorJS.canControl = false;
		if (other.gameObject.tag == "Player")
		{
			other.transform.parent = transform;
		}
		yield return new UnityEngine.WaitForSeconds(1);
		if (!FPCCharacterMotorJS.canControl)
		{
			animation.Play();
			yield return new UnityEngine.WaitForSeconds(8);
			FPCCharacterMotorJS.canControl = true;
			collider.enabled = false;
			other.transform.parent = null;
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
