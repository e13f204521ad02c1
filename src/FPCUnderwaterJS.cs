/*
 * Sits on a water surface trigger and switches the scene between above water and underwater when
 * an object tagged MainCamera crosses it. On entry it applies underwater fog and sends
 * SetDivingTime(true) and PlayDrown to the camera's root. It also shows the underwater plane with
 * its sound, hides the lens drops, and swaps this object's renderer for the reversed water plane.
 * On exit it undoes each of these and restores the fog read in Start, then shows the drops again
 * and spawns a splash on the player.
 */
using System;
using UnityEngine;

[Serializable]
public class FPCUnderwaterJS : MonoBehaviour
{
	public Color fogColor;
	public float fogDensity;
	private GameObject underwaterPlane;
	private GameObject waterdropPlane;
	private GameObject watersplashEffect;
	private GameObject waterPlane;
	private GameObject ReversewaterPlane;
	private Boolean defaultFog;
	private Color defaultFogColor;
	private float defaultFogDensity;
	private Transform FPCPro;
	public FPCUnderwaterJS()
	{
		fogColor = new Color(0f, 0.4f, 0.7f, 1f);
		fogDensity = 0.04f;
	}
	
	public virtual void Start()
	{
		// Fog is saved once at start, so exit restores the scene's own settings rather than the
		// water's.
		defaultFog = RenderSettings.fog;
		defaultFogColor = RenderSettings.fogColor;
		defaultFogDensity = RenderSettings.fogDensity;
		waterPlane = gameObject;
		ReversewaterPlane = FindInChildren(gameObject, "ReverseWater");
		if (ReversewaterPlane == null)
		{
			Debug.LogError("The Reverse Water Plane is missing. It's needed to achieve the underwater effect.");
		}
		else
		{
			ReversewaterPlane.renderer.enabled = false;
		}
	}
	
	public virtual void OnTriggerEnter(Collider other)
	{
		if (other.tag == "MainCamera")
		{
			// The root is cached because exit sends its messages to it; an exit therefore needs a
			// prior entry.
			FPCPro = other.transform.root;
			RenderSettings.fog = true;
			RenderSettings.fogColor = fogColor;
			RenderSettings.fogDensity = fogDensity;
			FPCPro.SendMessage("SetDivingTime", true);
			FPCPro.BroadcastMessage("PlayDrown");
			// Looked up again on every entry by a name match under the player root.
			underwaterPlane = FindInChildren(FPCPro.gameObject, "UnderWaterPlane");
			if (underwaterPlane == null)
			{
				Debug.LogError("The UnderWater Plane is missing. It's needed to achieve the underwater distortion effect." + "It should be as a child of the Main Camera.");
			}
			else
			{
				underwaterPlane.renderer.enabled = true;
				AudioSource underwaterSound = (AudioSource)underwaterPlane.GetComponentInChildren(typeof(AudioSource));
				underwaterSound.Play();
			}
			// The lens plane and splash prefab are read from the player's swim script when it has
			// one.
			if (FPCPro.GetComponent(typeof(FPCSwimJS)) != null)
			{
				waterdropPlane = ((FPCSwimJS)FPCPro.GetComponent(typeof(FPCSwimJS))).dirtyLensPlane.gameObject;
				watersplashEffect = ((FPCSwimJS)FPCPro.GetComponent(typeof(FPCSwimJS))).watersplashEffect;
			}
			// Drops are hidden only if the lens plane is active at that moment.
			if (waterdropPlane != null && waterdropPlane.activeSelf)
			{
				waterdropPlane.SendMessage("HideGUIWaterDrop");
			}
			waterPlane.renderer.enabled = false;
			ReversewaterPlane.renderer.enabled = true;
		}
	}
	
	public virtual void OnTriggerExit(Collider other)
	{
		if (other.tag == "MainCamera")
		{
			RenderSettings.fog = defaultFog;
			RenderSettings.fogColor = defaultFogColor;
			RenderSettings.fogDensity = defaultFogDensity;
			FPCPro.SendMessage("SetDivingTime", false);
			FPCPro.BroadcastMessage("PlayBreath");
			if (underwaterPlane != null)
			{
				underwaterPlane.renderer.enabled = false;
				AudioSource underwaterSound = (AudioSource)underwaterPlane.GetComponentInChildren(typeof(AudioSource));
				underwaterSound.Stop();
			}
			if (waterdropPlane != null)
			{
				// The lens plane is reactivated before any message is sent to it.
				waterdropPlane.gameObject.SetActive(true);
				waterdropPlane.SendMessage("ShowGUIWaterDrop");
				waterdropPlane.SendMessage("StartAnimation");
			}
			if (watersplashEffect != null)
			{
				// The splash copy is parented to the player root, so it follows the player.
				GameObject waterEffect = (GameObject)UnityEngine.Object.Instantiate(watersplashEffect);
				waterEffect.transform.parent = FPCPro.transform;
				waterEffect.transform.position = FPCPro.transform.position;
			}
			waterPlane.renderer.enabled = true;
			ReversewaterPlane.renderer.enabled = false;
			// Cleared so the next entry reads the lens plane again.
			waterdropPlane = null;
		}
	}
	
	/// <summary>
	/// Walks this object and every descendant, since GetComponentsInChildren includes the root. A
	/// name that contains _name anywhere counts as a match, the last match in the walk wins, and
	/// null is returned when nothing matches.
	/// </summary>
	public virtual GameObject FindInChildren(GameObject _go, String _name)
	{
		GameObject resultado = null;
		int counter = 0;
		Component[] _ts = _go.GetComponentsInChildren(typeof(Transform));
		for (int length = _ts.Length; counter < length; counter++)
		{
			if (((Transform)_ts[counter]).gameObject.name.Contains(_name))
			{
				resultado = ((Transform)_ts[counter]).gameObject;
			}
		}
		return resultado;
	}
}
