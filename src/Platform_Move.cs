/*
 * Parents any entering collider, without a tag check, and one second after the first entry plays
 * the animation once; moved blocks replays and leaving detaches the collider.
 */
using System;

[Serializable]
public class Platform_Move : UnityEngine.MonoBehaviour
{
	public bool moved;

	public virtual System.Collections.IEnumerator OnTriggerEnter(UnityEngine.Collider other)
	{
		other.transform.parent = transform;
		if (!moved)
		{
			yield return new UnityEngine.WaitForSeconds(1);
			animation.Play();
			moved = true;
		}
	}

	public virtual void OnTriggerExit(UnityEngine.Collider other)
	{
		other.transform.parent = null;
	}
}
