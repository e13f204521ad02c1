/*
 * Runs the startup sequence. ShowLogo shows the studio logo while switching the shared Fade flags
 * over 8 seconds. If a language is already saved, it goes on to ShowSave. Otherwise it opens the
 * language chooser and stores the last index of Screen.resolutions as "currentResolution". Picking
 * a language stores "Language" as 1 or 2 and starts ShowSave, which shows saveTexture[language]
 * and then loads scene 1. Update keeps the cursor locked except while the chooser is open.
 */
using UnityEngine;
using System.Collections;

public class StudioLogo : MonoBehaviour 
{
	public Texture studioLogo;
	public bool showLogo;
	public GUISkin customSkin;
	public bool choseLanguage;
	public bool showSave;
	public Texture[] saveTexture;
	public AudioClip audioSelect;
	public AudioClip audioHover;
	public bool hoverPlayed;
	
	/// <summary>
	/// 0 is English and 1 is Portuguese; it indexes saveTexture, so that array needs two entries.
	/// </summary>
	public int language;
	
	public void Start()
	{
		if(PlayerPrefs.GetInt("Language") == 1) language = 0;
		if(PlayerPrefs.GetInt("Language") == 2) language = 1;
		
		StartCoroutine(ShowLogo());
	}
	
	public void Update()
	{
		// Runs every frame, so the cursor stays locked through the logo and save screens and is
		// free only while the language buttons are shown.
		if(choseLanguage == false) Screen.lockCursor = true;
		else Screen.lockCursor = false;
	}
	
	public void OnGUI()
	{
		if(showLogo == true) GUI.DrawTexture(new Rect((Screen.width / 2) - 256, (Screen.height / 2) - 128, 512, 256), studioLogo);
		if(showSave == true) GUI.DrawTexture(new Rect((Screen.width / 2) - 256, (Screen.height / 2) - 32, 512, 64), saveTexture[language]);
		
		GUI.skin = customSkin;
		
		if(choseLanguage == true)
		{
			// Alpha is forced to 1 on every pass while the buttons are shown; ShowLogo has already
			// turned both fade flags off.
			Fade.alpha = 1;
			Screen.lockCursor = false;

			Rect detection1 = new Rect((Screen.width / 2) - 128, (Screen.height / 2) - 128, 256, 64);
			Rect detection2 = new Rect((Screen.width / 2) - 128, (Screen.height / 2) + 64, 256, 64);

			if (detection1.Contains(Event.current.mousePosition) || detection2.Contains(Event.current.mousePosition))
			{
				if(hoverPlayed == false)
				{
					hoverPlayed = true;
					AudioSource.PlayClipAtPoint(audioHover, Camera.main.transform.position);
				}
			}
			else
			{
				hoverPlayed = false;
			}

			if(GUI.Button(new Rect((Screen.width / 2) - 128, (Screen.height / 2) - 128, 256, 64), "ENGLISH")) 
			{
				PlayerPrefs.SetInt ("Language", 1);
				
				language = 0;
				
				AudioSource.PlayClipAtPoint(audioSelect, Camera.main.transform.position);
				// ShowSave clears choseLanguage before its first wait, so the buttons vanish on
				// the next pass and cannot be clicked twice.
				StartCoroutine(ShowSave());
			}
			
			if(GUI.Button(new Rect((Screen.width / 2) - 128, (Screen.height / 2) + 64, 256, 64), "PORTUGUÊS"))
			{
				PlayerPrefs.SetInt ("Language", 2);

				language = 1;

				AudioSource.PlayClipAtPoint(audioSelect, Camera.main.transform.position);
				StartCoroutine(ShowSave());
			}
		}
	}
	
	public IEnumerator ShowLogo()
	{
		Fade.alpha = 0;
		yield return new WaitForSeconds(2);
		
		showLogo = true;
		Fade.fadeOut = true;
		yield return new WaitForSeconds(3);
		
		Fade.fadeIn = true;
		Fade.fadeOut = false;
		yield return new WaitForSeconds(3);
		
		showLogo = false;
		
		if(PlayerPrefs.GetInt("Language") == 1 || PlayerPrefs.GetInt("Language") == 2)
		{
			StartCoroutine(ShowSave());
		}
		else 
		{
			choseLanguage = true;
			Fade.fadeIn = false;
			Fade.fadeOut = false;
			
			Resolution[] resolutions = Screen.resolutions;
			// This first-run index is what MainMenu later reads and clamps.
			PlayerPrefs.SetInt("currentResolution", resolutions.Length-1);
		}
	}
	
	public IEnumerator ShowSave()
	{
		Fade.fadeIn = false;
		choseLanguage = false;
		
		yield return new WaitForSeconds(1);
		
		showSave = true;
		Fade.fadeOut = true;
		yield return new WaitForSeconds(5);
		
		Fade.fadeIn = true;
		Fade.fadeOut = false;
		yield return new WaitForSeconds(3);

		showSave = false;
		Fade.fadeOut = false;
		Fade.fadeIn = false;
		
		
		yield return new WaitForSeconds(1);
		// This load comes 10 seconds after ShowSave starts.
		Application.LoadLevel(1);
	}
}
