/*
 * Lets the player switch on one portal (moon, sun or gear, chosen by the isMoon, isSun and isGear
 * flags) by pressing F inside its trigger. While the player stays in the trigger and that portal
 * is not yet on, Update tracks the target's screen position and OnGUI draws the interact prompt
 * there. Pressing F plays the animation and a sound, and saves the portal as on both in
 * PlayerPrefs and in the static flags that Portals_Controller reads. TeleportPlayer then fades and
 * moves the main controller to the respawn point. Start replays the animation for portals already
 * saved as on.
 */
using System;

[Serializable]
public class ActivatePortals : UnityEngine.MonoBehaviour
{
	public bool isMoon;

	public bool isSun;

	public bool isGear;

	public int moonPortal;

	public int sunPortal;

	public int gearPortal;

	public bool triggerZone;

	public UnityEngine.AudioClip audioComplete;

	public UnityEngine.Texture[] interact;

	public UnityEngine.Transform target;

	public UnityEngine.Vector3 screenPos;

	public int language;

	public UnityEngine.Transform respawnPoint;

	public UnityEngine.Transform mainController;

	public virtual void Start()
	{
		// A stored Language of 1 maps to index 0 of interact and 2 to index 1; any other value
		// leaves language at its serialized setting.
		if (UnityEngine.PlayerPrefs.GetInt("Language") == 1)
		{
			language = 0;
		}
		if (UnityEngine.PlayerPrefs.GetInt("Language") == 2)
		{
			language = 1;
		}
		moonPortal = UnityEngine.PlayerPrefs.GetInt("MoonPortal");
		sunPortal = UnityEngine.PlayerPrefs.GetInt("SunPortal");
		gearPortal = UnityEngine.PlayerPrefs.GetInt("GearPortal");
		if (isMoon && moonPortal == 1)
		{
			animation.Play();
		}
		if (isSun && sunPortal == 1)
		{
			animation.Play();
		}
		if (isGear && gearPortal == 1)
		{
			animation.Play();
		}
	}

	public virtual void Update()
	{
		if (triggerZone)
		{
			screenPos = UnityEngine.Camera.main.WorldToScreenPoint(target.position);
			if (UnityEngine.Input.GetKeyDown("f"))
			{
				// Clearing triggerZone hides the prompt and stops a second F press from rerunning
				// this block; OnTriggerStay will not set it again because the portal value becomes
				// 1 below.
				triggerZone = false;
				animation.Play();
				UnityEngine.AudioSource.PlayClipAtPoint(audioComplete, UnityEngine.Camera.main.transform.position);
				if (isMoon)
				{
					UnityEngine.PlayerPrefs.SetInt("MoonPortal", 1);
					Portals_Controller.moonPortalEnabled = true;
					moonPortal = 1;
				}
				if (isSun)
				{
					UnityEngine.PlayerPrefs.SetInt("SunPortal", 1);
					Portals_Controller.sunPortalEnabled = true;
					sunPortal = 1;
				}
				if (isGear)
				{
					UnityEngine.PlayerPrefs.SetInt("GearPortal", 1);
					Portals_Controller.gearPortalEnabled = true;
					gearPortal = 1;
				}
				StartCoroutine(TeleportPlayer());
			}
		}
	}

	public virtual void OnGUI()
	{
		if (triggerZone)
		{
			// GUI coordinates grow downward while screen coordinates grow upward, so the prompt's
			// y is Screen.height minus screenPos.y.
			UnityEngine.GUI.DrawTexture(new UnityEngine.Rect(screenPos.x, UnityEngine.Screen.height - screenPos.y, 256, 64), interact[language]);
		}
	}

	public virtual void OnTriggerStay(UnityEngine.Collider other)
	{
		// While paused, the prompt is hidden and F is ignored.
		if (!Glasses.pauseGame)
		{
			if (isMoon && moonPortal != 1)
			{
				triggerZone = true;
			}
			if (isSun && sunPortal != 1)
			{
				triggerZone = true;
			}
			if (isGear && gearPortal != 1)
			{
				triggerZone = true;
			}
		}
		else
		{
			triggerZone = false;
		}
	}

	public virtual void OnTriggerExit(UnityEngine.Collider other)
	{
		triggerZone = false;
	}

	public virtual System.Collections.IEnumerator TeleportPlayer()
	{
		FPCCharacterMotorJS.canControl = false;
		// Control stays off for 4 seconds after the press, then Fade.fadeIn is raised for 1.5
		// seconds before the move.
		yield return new UnityEngine.WaitForSeconds(4);
		Fade.fadeIn = true;
		yield return new UnityEngine.WaitForSeconds(1.5f);
		FPCCharacterMotorJS.canControl = true;
		Fade.fadeIn = false;
		Fade.fadeOut = true;
		mainController.position = respawnPoint.position;
		mainController.localRotation = respawnPoint.rotation;
		World.respawn = 7;
		World.currentColor = 0;
	}
}
