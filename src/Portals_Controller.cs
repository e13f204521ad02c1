/*
 * Drives the hub's portal objects from static flags. Start loads them from PlayerPrefs: a portal
 * counts as enabled when it is saved on and its energy key is not 1, and an energy key of 1 marks
 * it complete. Update shows each moon or sun portal only while it is enabled and not complete, and
 * hides its platform once either holds.
 */
using System;

[Serializable]
public class Portals_Controller : UnityEngine.MonoBehaviour
{
	[NonSerialized]
	public static bool moonPortalEnabled;

	[NonSerialized]
	public static bool sunPortalEnabled;

	[NonSerialized]
	public static bool gearPortalEnabled;

	[NonSerialized]
	public static bool moonComplete;

	[NonSerialized]
	public static bool sunComplete;

	public UnityEngine.GameObject moonPortalObject;

	public UnityEngine.GameObject sunPortalObject;

	public UnityEngine.GameObject gearPortalObject;

	public UnityEngine.GameObject monumentSymbols;

	public UnityEngine.GameObject monumentLight;

	public UnityEngine.GameObject gearPlatform;

	public UnityEngine.GameObject sunPlatform;

	public UnityEngine.GameObject moonPlatform;

	public virtual void Start()
	{
		if (UnityEngine.PlayerPrefs.GetInt("MoonPortal") == 1 && UnityEngine.PlayerPrefs.GetInt("MoonEnergy") != 1)
		{
			moonPortalEnabled = true;
		}
		if (UnityEngine.PlayerPrefs.GetInt("SunPortal") == 1 && UnityEngine.PlayerPrefs.GetInt("SunEnergy") != 1)
		{
			sunPortalEnabled = true;
		}
		if (UnityEngine.PlayerPrefs.GetInt("GearPortal") == 1)
		{
			gearPortalEnabled = true;
		}
		if (UnityEngine.PlayerPrefs.GetInt("MoonEnergy") == 1)
		{
			moonComplete = true;
		}
		if (UnityEngine.PlayerPrefs.GetInt("SunEnergy") == 1)
		{
			sunComplete = true;
		}
	}

	public virtual void Update()
	{
		if (moonPortalEnabled && !moonComplete)
		{
			moonPortalObject.SetActive(true);
		}
		else
		{
			moonPortalObject.SetActive(false);
		}
		if (sunPortalEnabled && !sunComplete)
		{
			sunPortalObject.SetActive(true);
		}
		else
		{
			sunPortalObject.SetActive(false);
		}
		if (moonPortalEnabled || moonComplete)
		{
			moonPlatform.SetActive(false);
		}
		else
		{
			moonPlatform.SetActive(true);
		}
		if (sunPortalEnabled || sunComplete)
		{
			sunPlatform.SetActive(false);
		}
		else
		{
			sunPlatform.SetActive(true);
		}
		// Example: with moon and sun complete and the gear portal not yet on, the gear platform
		// shows; once ActivatePortals sets gearPortalEnabled, the platform is hidden.
		if (moonComplete && sunComplete && !gearPortalEnabled)
		{
			gearPlatform.SetActive(true);
		}
		else
		{
			gearPlatform.SetActive(false);
		}
		// The gear portal is only switched on here; Update never hides it again.
		if (gearPortalEnabled)
		{
			gearPortalObject.SetActive(true);
		}
		// With the glasses off the symbols are always hidden. With them on, the symbols appear
		// while a moon or sun portal is enabled, and are not hidden again if both flags later
		// clear while the glasses stay on.
		if (Glasses.glasses)
		{
			if (moonPortalEnabled || sunPortalEnabled)
			{
				monumentSymbols.SetActive(true);
			}
		}
		else
		{
			monumentSymbols.SetActive(false);
		}
		if (gearPortalEnabled && Glasses.glasses)
		{
			monumentLight.SetActive(true);
		}
		else
		{
			monumentLight.SetActive(false);
		}
	}
}
