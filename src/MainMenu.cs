/*
 * Draws the main menu with immediate-mode GUI on every OnGUI pass. The flags configScreen and
 * newGameScreen choose what is shown: the main buttons, the settings screen or the new-game
 * warning. The language index (0 or 1) picks every caption and the logo texture, and it is stored
 * in PlayerPrefs under "Language" as 1 or 2. The resolution index i points into Screen.resolutions
 * and is stored as "currentResolution". The arrow buttons start ChangeResolution, which raises
 * changeResolution for 0.2 seconds so that OnGUI applies the chosen mode. StartNewGame and
 * ContinueGame switch the Fade flags, wait, then load scene 2 or 3.
 */
using UnityEngine;
using System.Collections;

public class MainMenu : MonoBehaviour 
{
	/// <summary>
	/// Indexed by language, so it needs one entry for each language value in use, 0 and 1.
	/// </summary>
	public Texture[] logo;
	public GUISkin customSkin;
	public GUISkin customSkin2;
	public Texture configBackground;
	public Texture blackBackground;
	public bool configScreen;
	public bool changeResolution;
	public bool newGameScreen;
	public Texture vignettingTexture;
	/// <summary>
	/// Read once in Start from the "canContinue" key. It decides whether CONTINUE is drawn and
	/// whether NEW GAME asks for confirmation first.
	/// </summary>
	public bool canContinue;
	/// <summary>
	/// 0 is English and 1 is Portuguese. Start only overwrites it when the saved key is 1 or 2, so
	/// otherwise the serialized value stays.
	/// </summary>
	public int language;

	/// <summary>
	/// Index into Screen.resolutions for the chosen mode. OnGUI clamps it and saves it on every
	/// pass.
	/// </summary>
	public int i;
	
	public AudioClip audioSelect;
	public AudioClip audioHover;
	/// <summary>
	/// Set on the first pass the mouse is inside any button area of the current screen, so the
	/// hover clip plays once. It is cleared as soon as the mouse is outside all of them.
	/// </summary>
	public bool hoverPlayed;

	public void Start()
	{
		Fade.alpha = 1;
		Fade.fadeIn = false;
		Fade.fadeOut = true;
		
		// The saved index may be past the end of this monitor's list; OnGUI clamps it before any
		// use.
		i = PlayerPrefs.GetInt("currentResolution");

		// Saved values 1 and 2 map to language 0 and 1. Any other value, including a missing key
		// (GetInt then returns 0), leaves language unchanged.
		if(PlayerPrefs.GetInt("Language") == 1) language = 0;
		if(PlayerPrefs.GetInt("Language") == 2) language = 1;

		// Frees the cursor, which StartNewGame, ContinueGame and ChangeResolution lock.
		Screen.lockCursor = false;

		if(PlayerPrefs.GetInt("canContinue") == 1) canContinue = true;
		else canContinue = false;
	}
	
	public void OnGUI()
	{
		// Draw the vignetting texture, always.
		GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), vignettingTexture);
		
		// Calling the resolutions available in the current monitor.
		Resolution[] resolutions = Screen.resolutions;
		
		// A saved index past this monitor's list falls back to its last entry. Moves up one entry per
		// OnGUI call while the current entry is below 800x600 and a larger one is left. The index is
		// saved back on every call.
		if(i > resolutions.Length - 1)
		{
			i = resolutions.Length - 1;
		}
		// Example with entries 640x480, 800x600 and 1280x720 and i = 0: on the first pass 640 <
		// 800, so i becomes 1. On the next pass 800x600 passes the test and i stays at 1.
		if(i < resolutions.Length - 1 && (resolutions[i].width < 800 || resolutions[i].height < 600))
		{
			i++;
		}
		
		// Saving which resolution we currently have.
		PlayerPrefs.SetInt("currentResolution", i);

		GUI.skin = customSkin;
		
		// Logo, always.
		GUI.DrawTexture(new Rect((Screen.width / 2) - 256, (Screen.height / 2) - 256, 512, 512), logo[language]);
		
		// Config screen.
		if(configScreen == true)
		{
			// Background behind the settings.
			GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), configBackground);
			
			// Detectando se o mouse está sobre botões.
			Rect englishDetection = new Rect((Screen.width / 2) - 276, 100, 256, 64);
			Rect portugueseDetection = new Rect((Screen.width / 2) + 20, 100, 256, 64);
			Rect backDetection = new Rect(0, Screen.height - 80, 256, 64);
			
			// These rectangles repeat the button rectangles drawn below. If a button moves, its
			// matching rectangle must move too, or the hover sound plays in the wrong place.
			if (englishDetection.Contains(Event.current.mousePosition) || portugueseDetection.Contains(Event.current.mousePosition) || backDetection.Contains(Event.current.mousePosition))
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
			
			// Both language branches draw their buttons at the same rectangles, so only the
			// captions differ. Each click writes the same 1/2 encoding that Start reads back.
			if(language == 0)
			{
				if(GUI.Button (new Rect((Screen.width / 2) - 276, 100, 256, 64), "ENGLISH"))
				{
					language = 0;
					PlayerPrefs.SetInt ("Language", 1);

					AudioSource.PlayClipAtPoint(audioSelect, Camera.main.transform.position);
				}
				
				if(GUI.Button (new Rect((Screen.width / 2) + 20, 100, 256, 64), "PORTUGUESE"))
				{
					language = 1;
					PlayerPrefs.SetInt ("Language", 2);

					AudioSource.PlayClipAtPoint(audioSelect, Camera.main.transform.position);
				}
			}
			if(language == 1)
			{
				if(GUI.Button (new Rect((Screen.width / 2) - 276, 100, 256, 64), "INGLÊS"))
				{
					language = 0;
					PlayerPrefs.SetInt ("Language", 1);

					AudioSource.PlayClipAtPoint(audioSelect, Camera.main.transform.position);
				}
				
				if(GUI.Button (new Rect((Screen.width / 2) + 20, 100, 256, 64), "PORTUGUÊS"))
				{
					language = 1;
					PlayerPrefs.SetInt ("Language", 2);

					AudioSource.PlayClipAtPoint(audioSelect, Camera.main.transform.position);
				}
			}
			
			// Resolution selector.
			GUI.Box(new Rect((Screen.width / 2) - 128, 300, 256, 64), resolutions[i].width + " X " + resolutions[i].height);
			// customSkin2 is used for the arrow buttons and the small help text. customSkin is
			// restored before the next full-size control.
			GUI.skin = customSkin2;
			// Resolution changer buttons.
			// If we haven't reached maximum resolution, show the button >.
			if(i < resolutions.Length - 1 && resolutions[i].width < 1920)
			{
				if(GUI.Button (new Rect((Screen.width / 2) + 148, 300, 64, 64), ">"))
				{
					// i changes before the coroutine starts, so the mode applied while
					// changeResolution is up is the new entry. The next OnGUI pass saves it to
					// PlayerPrefs.
					i++;
					StartCoroutine (ChangeResolution ());
				}
			}
			// If we can lower the game resolution, show the button <.
			if(i > 0 && resolutions[i].width > 800)
			{
				if(GUI.Button (new Rect((Screen.width / 2) - 212, 300, 64, 64), "<"))
				{
					i--;
					StartCoroutine (ChangeResolution ());
				}
			}
			
			GUI.skin = customSkin;
			
			if(language == 0)
			{
				if(GUI.Button(new Rect(0, Screen.height - 80, 256, 64), "BACK"))
				{
					configScreen = false;
					AudioSource.PlayClipAtPoint(audioSelect, Camera.main.transform.position);
				}
				
				GUI.Label (new Rect((Screen.width / 2) - 128, 20, 256, 64), "LANGUAGE");
				GUI.Label (new Rect((Screen.width / 2) - 256, 220, 512, 64), "SCREEN RESOLUTION");
				
				GUI.skin = customSkin2;
				GUI.Label (new Rect((Screen.width / 2) - 290, 320, 580, 256), "Click the arrows to change the game resolution. The changes are automatically applied.");
				GUI.skin = customSkin;
			}
			if(language == 1)
			{
				if(GUI.Button(new Rect(0, Screen.height - 80, 256, 64), "VOLTAR"))
				{
					configScreen = false;
					AudioSource.PlayClipAtPoint(audioSelect, Camera.main.transform.position);
				}
				
				GUI.Label (new Rect((Screen.width / 2) - 128, 20, 256, 64), "IDIOMA");
				GUI.Label (new Rect((Screen.width / 2) - 256, 220, 512, 64), "RESOLUÇÃO DA TELA");
				
				GUI.skin = customSkin2;
				GUI.Label (new Rect((Screen.width / 2) - 290, 320, 580, 256), "Clique nas setas para mudar a resolução do jogo. As mudanças são aplicadas automaticamente.");
				GUI.skin = customSkin;
			}
		}
	
		// The main screen is drawn only when neither other screen is open. A click here can open
		// one of them within the same pass.
		if(configScreen == false && newGameScreen == false)
		{		
			// Detectando se o mouse está sobre botões.
			Rect continueDetection = new Rect(0, Screen.height - 320, 256, 64);
			Rect newGameDetection = new Rect(0, Screen.height - 240, 256, 64);
			Rect configDetection = new Rect(0, Screen.height - 160, 256, 64);
			Rect quitDetection = new Rect(0, Screen.height - 80, 256, 64);
			
			// There are two hover tests because the CONTINUE area only counts while that button is
			// drawn.
			if(canContinue == true)
				if (continueDetection.Contains(Event.current.mousePosition) || newGameDetection.Contains(Event.current.mousePosition) || configDetection.Contains(Event.current.mousePosition) || quitDetection.Contains(Event.current.mousePosition))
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
			
			if(canContinue == false)
				if (newGameDetection.Contains(Event.current.mousePosition) || configDetection.Contains(Event.current.mousePosition) || quitDetection.Contains(Event.current.mousePosition))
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
			
			if(canContinue == true)
			{
				if(language == 0)
				{
					if(GUI.Button(new Rect(0, Screen.height - 320, 256, 64), "CONTINUE"))
					{
						StartCoroutine(ContinueGame());
					}
				}
				if(language == 1)
				{
					if(GUI.Button(new Rect(0, Screen.height - 320, 256, 64), "CONTINUAR"))
					{
						StartCoroutine(ContinueGame());
					}
				}
			}
			if(language == 0)
			{
				if(GUI.Button(new Rect(0, Screen.height - 240, 256, 64), "NEW GAME"))
				{
					// With no save to continue there is nothing to erase, so the game starts at
					// once. Otherwise the warning screen asks first.
					if(canContinue == false)
					{
						StartCoroutine(StartNewGame());
					}
					if (canContinue == true)
					{
						AudioSource.PlayClipAtPoint(audioSelect, Camera.main.transform.position);
						newGameScreen = true;
					}
				}
				
				if(GUI.Button(new Rect(0, Screen.height - 160, 256, 64), "SETTINGS"))
				{
					configScreen = true;
					AudioSource.PlayClipAtPoint(audioSelect, Camera.main.transform.position);
				}
				
				if(GUI.Button(new Rect(0, Screen.height - 80, 256, 64), "QUIT"))
				{
					Application.Quit();
				}
			}
			if(language == 1)
			{
				if(GUI.Button(new Rect(0, Screen.height - 240, 256, 64), "NOVO JOGO"))
				{
					if(canContinue == false)
					{
						StartCoroutine(StartNewGame());
					}
					if (canContinue == true)
					{
						AudioSource.PlayClipAtPoint(audioSelect, Camera.main.transform.position);
						newGameScreen = true;
					}
				}
				
				if(GUI.Button(new Rect(0, Screen.height - 160, 256, 64), "OPÇÕES"))
				{
					configScreen = true;
					AudioSource.PlayClipAtPoint(audioSelect, Camera.main.transform.position);
				}
				
				if(GUI.Button(new Rect(0, Screen.height - 80, 256, 64), "SAIR"))
				{
					Application.Quit();
				}
			}
		}

		if(newGameScreen == true)
		{
			// Background behind the warning.
			GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), configBackground);
			
			GUI.skin = customSkin2;
			if(language == 0) GUI.Label (new Rect((Screen.width / 2) - 256, 30, 512, 256), "Starting a new game will erase all previous data and save states.");
			if(language == 1) GUI.Label (new Rect((Screen.width / 2) - 256, 30, 512, 256), "Iniciar um novo jogo irá apagar todos os dados salvos anteriormente.");
			GUI.skin = customSkin;
			
			// Detectando se o mouse está sobre botões.
			Rect detection1 = new Rect((Screen.width / 2) - 128, 256, 256, 64);
			Rect detection2 = new Rect((Screen.width / 2) - 128, 340, 256, 64);
			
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
			
			if(language == 0)
			{
				if(GUI.Button (new Rect((Screen.width / 2) - 128, 256, 256, 64), "CONTINUE"))
				{
					// DeleteAll also removes the resolution and language keys, so both are written
					// back at once. The "canContinue" key is not restored here.
					PlayerPrefs.DeleteAll ();
					PlayerPrefs.SetInt ("currentResolution", i);
					if(language == 0) PlayerPrefs.SetInt ("Language", 1);
					if(language == 1) PlayerPrefs.SetInt ("Language", 2);
					StartCoroutine(StartNewGame());
				}
				if(GUI.Button (new Rect((Screen.width / 2) - 128, 340, 256, 64), "BACK"))
				{
					newGameScreen = false;
					AudioSource.PlayClipAtPoint(audioSelect, Camera.main.transform.position);
				}
			}
			
			if(language == 1)
			{
				if(GUI.Button (new Rect((Screen.width / 2) - 128, 256, 256, 64), "CONTINUAR"))
				{
					PlayerPrefs.DeleteAll ();
					PlayerPrefs.SetInt ("currentResolution", i);
					if(language == 0) PlayerPrefs.SetInt ("Language", 1);
					if(language == 1) PlayerPrefs.SetInt ("Language", 2);
					StartCoroutine(StartNewGame());
				}
				if(GUI.Button (new Rect((Screen.width / 2) - 128, 340, 256, 64), "VOLTAR"))
				{
					newGameScreen = false;
					AudioSource.PlayClipAtPoint(audioSelect, Camera.main.transform.position);
				}
			}
		}
		
		
		// changeResolution is up only during ChangeResolution's 0.2-second window. OnGUI can run
		// several times per frame, and each pass in that window repeats the full-screen
		// SetResolution call with the current i.
		if(changeResolution)
		{
			// Black background while the resolution changes.
			GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), blackBackground);
			Screen.SetResolution(resolutions[i].width, resolutions[i].height, true);
		}
	}
	
	public IEnumerator StartNewGame()
	{
		// Resets the shared World.currentColor and the "cutsceneStart" key. In the confirm path
		// these writes land after DeleteAll, so they survive it.
		World.currentColor = 0;
		
		PlayerPrefs.SetInt ("cutsceneStart", 0);
		
		AudioSource.PlayClipAtPoint(audioSelect, Camera.main.transform.position);
		
		// Locks the cursor and sets the Fade flags opposite to Start; the level load waits 4
		// seconds after this.
		Screen.lockCursor = true;
		Fade.fadeOut = false;
		Fade.fadeIn = true;
		
		yield return new WaitForSeconds (4);
		// Load Cutscene.
		Application.LoadLevel (2);
	}
	
	public IEnumerator ContinueGame()
	{
		AudioSource.PlayClipAtPoint(audioSelect, Camera.main.transform.position);
		
		Screen.lockCursor = true;
		Fade.fadeOut = false;
		Fade.fadeIn = true;
		
		// This wait is shorter than StartNewGame's before scene 3 loads.
		yield return new WaitForSeconds (1.5f);
		Application.LoadLevel (3);
	}
	
	public IEnumerator ChangeResolution()
	{
		AudioSource.PlayClipAtPoint(audioSelect, Camera.main.transform.position);

		Screen.lockCursor = true;
		// The arrow button has already changed i. This only holds changeResolution up, with the
		// cursor locked, for 0.2 seconds and then releases both.
		changeResolution = true;
		
		yield return new WaitForSeconds (0.2f);
		
		Screen.lockCursor = false;
		changeResolution = false;
	}
}
