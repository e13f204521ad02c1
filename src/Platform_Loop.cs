/*
 * Carries the player with this object by making the Player-tagged collider a child while it is
 * inside the trigger and detaching it on exit.
 */
using System;

[Serializable]
public class Platform_Loop : UnityEngine.MonoBehaviour
{
	public virtual void OnTriggerEnter(UnityEngine.Collider other)
	{
		if (other.gameObject.tag == "Player")
		{
			other.transform.parent = transform;
		}
	}

	public virtual void OnTriggerExit(UnityEngine.Collider other)
	{
		if (other.gameObject.tag == "Player")
		{
			other.transform.parent = null;
		}
	}
}
