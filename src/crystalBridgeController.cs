/*
 * Tracks the three bridge gears through static flags set by crystalBridge. Until the bridge is
 * complete, a Respawn game over or respawnBack clears all three flags. Once all three are set, it
 * plays the three bridge animations, saves CrystalBridge as 1, and plays the completion sound.
 * Every frame, each gear's Rotation component follows its flag.
 */
using System;

[Serializable]
public class crystalBridgeController : UnityEngine.MonoBehaviour
{
	[NonSerialized]
	public static bool gotGear0;

	[NonSerialized]
	public static bool gotGear1;

	[NonSerialized]
	public static bool gotGear2;

	public UnityEngine.GameObject[] bridgeGear;

	public UnityEngine.GameObject[] crystalBridge;

	public bool complete;

	public UnityEngine.AudioClip audioComplete;

	public virtual void Start()
	{
		// A saved bridge replays its animations and marks every gear as collected, so
		// gearsToActivateBridge shows them as well.
		if (UnityEngine.PlayerPrefs.GetInt("CrystalBridge") == 1)
		{
			complete = true;
			this.crystalBridge[0].animation.Play();
			this.crystalBridge[1].animation.Play();
			this.crystalBridge[2].animation.Play();
			gotGear0 = true;
			gotGear1 = true;
			gotGear2 = true;
		}
	}

	public virtual void Update()
	{
		if (!complete)
		{
			// The clear runs before the completion check, so a frame that has both a reset and the
			// last gear does not complete.
			if (Respawn.gameOver || Respawn.respawnBack)
			{
				gotGear0 = false;
				gotGear1 = false;
				gotGear2 = false;
			}
			if (gotGear0 && gotGear1 && gotGear2)
			{
				complete = true;
				// crystalBridge and bridgeGear each need at least three entries.
				this.crystalBridge[0].animation.Play();
				this.crystalBridge[1].animation.Play();
				this.crystalBridge[2].animation.Play();
				UnityEngine.PlayerPrefs.SetInt("CrystalBridge", 1);
				UnityEngine.AudioSource.PlayClipAtPoint(audioComplete, UnityEngine.Camera.main.transform.position);
			}
		}
		if (gotGear0)
		{
			bridgeGear[0].GetComponent<Rotation>().enabled = true;
		}
		else
		{
			bridgeGear[0].GetComponent<Rotation>().enabled = false;
		}
		if (gotGear1)
		{
			bridgeGear[1].GetComponent<Rotation>().enabled = true;
		}
		else
		{
			bridgeGear[1].GetComponent<Rotation>().enabled = false;
		}
		if (gotGear2)
		{
			bridgeGear[2].GetComponent<Rotation>().enabled = true;
		}
		else
		{
			bridgeGear[2].GetComponent<Rotation>().enabled = false;
		}
	}
}
