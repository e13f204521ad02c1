/*
 * A panel the player starts with F. While its timer runs, panelEnabled is true, the gear renderer
 * is shown, and the static panel flag matching panelNumber is set, which Final_PlatformGear1
 * reads. PlatformTimer plays the tick clip for timeCount seconds, then turns the panel off, lets
 * the prompt show again, and plays the fast tick for a time chosen by panelNumber. Update copies
 * panelEnabled into the renderer and the static flag every frame.
 */
using System;

[Serializable]
public class Final_Panel : UnityEngine.MonoBehaviour
{
	public bool triggerZone;

	public bool showInteract;

	public UnityEngine.Texture[] interact;

	public UnityEngine.Transform target;

	public UnityEngine.Vector3 screenPos;

	public UnityEngine.AudioClip ticTac;

	public UnityEngine.AudioClip ticTacFast;

	public int timeCount;

	public bool panelEnabled;

	public int panelNumber;

	public UnityEngine.GameObject gear;

	[NonSerialized]
	public static bool panel1Enabled;

	[NonSerialized]
	public static bool panel2Enabled;

	[NonSerialized]
	public static bool panel3Enabled;

	public int language;

	public virtual void Start()
	{
		showInteract = true;
		// Looping keeps the tick clip repeating through the whole timeCount wait.
		audio.loop = true;
		if (UnityEngine.PlayerPrefs.GetInt("Language") == 1)
		{
			language = 0;
		}
		if (UnityEngine.PlayerPrefs.GetInt("Language") == 2)
		{
			language = 1;
		}
	}

	public virtual void Update()
	{
		if (triggerZone)
		{
			// showInteract is false while the timer runs, so during a run both the prompt and the
			// F key are inactive.
			if (showInteract)
			{
				screenPos = UnityEngine.Camera.main.WorldToScreenPoint(target.position);
			}
			if (UnityEngine.Input.GetKeyDown("f") && showInteract)
			{
				showInteract = false;
				panelEnabled = true;
				// A restart during the fast tick ends the earlier timer, so it cannot stop the new one.
				StopAllCoroutines();
				StartCoroutine(PlatformTimer());
			}
		}
		if (panelEnabled)
		{
			gear.renderer.enabled = true;
		}
		else
		{
			gear.renderer.enabled = false;
		}
		// Only the flag for this panel's number is written; a panelNumber outside 1 to 3 writes
		// none.
		if (panelEnabled)
		{
			if (panelNumber == 1)
			{
				panel1Enabled = true;
			}
			if (panelNumber == 2)
			{
				panel2Enabled = true;
			}
			if (panelNumber == 3)
			{
				panel3Enabled = true;
			}
		}
		else
		{
			if (panelNumber == 1)
			{
				panel1Enabled = false;
			}
			if (panelNumber == 2)
			{
				panel2Enabled = false;
			}
			if (panelNumber == 3)
			{
				panel3Enabled = false;
			}
		}
	}

	public virtual void OnGUI()
	{
		if (triggerZone && showInteract)
		{
			UnityEngine.GUI.DrawTexture(new UnityEngine.Rect(screenPos.x, UnityEngine.Screen.height - screenPos.y, 256, 64), interact[language]);
		}
	}

	public virtual void OnTriggerStay(UnityEngine.Collider other)
	{
		if (!Glasses.pauseGame)
		{
			triggerZone = true;
			// Staying in the trigger after the timer has ended turns the prompt back on; during a
			// run it stays hidden.
			if (!panelEnabled)
			{
				showInteract = true;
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

	public virtual System.Collections.IEnumerator PlatformTimer()
	{
		audio.clip = ticTac;
		audio.Play();
		yield return new UnityEngine.WaitForSeconds(timeCount);
		panelEnabled = false;
		showInteract = true;
		audio.clip = ticTacFast;
		// Example: for panelNumber 2 the fast tick plays for 6.5 seconds after timeCount and is
		// then stopped.
		if (panelNumber == 1)
		{
			audio.Play();
			yield return new UnityEngine.WaitForSeconds(2.5f);
			audio.Stop();
		}
		if (panelNumber == 2)
		{
			audio.Play();
			yield return new UnityEngine.WaitForSeconds(6.5f);
			audio.Stop();
		}
		if (panelNumber == 3)
		{
			audio.Play();
			yield return new UnityEngine.WaitForSeconds(2);
			audio.Stop();
		}
	}
}
