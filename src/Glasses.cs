/*
 * Handles the pause menu and the glasses toggle. Escape sets the static pauseGame, stops character
 * control and both mouse-look components, and unlocks the cursor; the other scripts here read
 * pauseGame to hide their prompts. OnGUI draws the glasses icon and vignette when the game is not
 * paused, and otherwise draws the pause menu in English or Portuguese according to language.
 * CONTINUE undoes the pause, MAIN MENU runs ReturnMainMenu, which fades and loads scene 1, and
 * QUIT GAME exits the application.
 */
using System;

[Serializable]
public class Glasses : UnityEngine.MonoBehaviour
{
	[NonSerialized]
	public static bool glasses;

	public UnityEngine.Texture[] glassesIcon;

	public UnityEngine.AudioClip glassesSound;

	public UnityEngine.AudioClip menuSound;

	public UnityEngine.AudioClip menuHover;

	public bool hoverPlayed;

	[NonSerialized]
	public static bool pauseGame;

	public UnityEngine.Texture pauseBackground;

	public UnityEngine.Texture pauseLogo;

	public UnityEngine.Texture pauseSymbol;

	public bool vignettingEffect;

	public UnityEngine.Texture vignettingTexture;

	public int language;

	public UnityEngine.GUISkin customSkin;

	public UnityEngine.GameObject mainController;

	public virtual void Start()
	{
		if (UnityEngine.PlayerPrefs.GetInt("Language") == 1)
		{
			language = 0;
		}
		if (UnityEngine.PlayerPrefs.GetInt("Language") == 2)
		{
			language = 1;
		}
		// Clears fadeIn and sets fadeOut on scene start, the same pair the teleport scripts set
		// after each move.
		Fade.fadeIn = false;
		Fade.fadeOut = true;
	}

	/// <summary>
	/// Escape pauses: control and both mouse looks stop until the pause menu's CONTINUE. Once the
	/// glasses are found, G puts them on or takes them off while not paused.
	/// </summary>
	public virtual void Update()
	{
		if (UnityEngine.Input.GetKeyDown("escape"))
		{
			pauseGame = true;
			FPCCharacterMotorJS.canControl = false;
			(GetComponent(typeof(FPCMouseLookJS)) as FPCMouseLookJS).enabled = false;
			(mainController.GetComponent(typeof(FPCMouseLookJS)) as FPCMouseLookJS).enabled = false;
			UnityEngine.Screen.lockCursor = false;
		}
		if (World.foundGlasses == 1 && !pauseGame && UnityEngine.Input.GetKeyDown("g"))
		{
			glasses = !glasses;
			UnityEngine.AudioSource.PlayClipAtPoint(glassesSound, transform.position);
		}
	}

	public virtual void OnGUI()
	{
		UnityEngine.GUI.skin = customSkin;
		if (!pauseGame)
		{
			// glassesIcon index: 0 before the glasses are found, 1 when found but off, and 2 when
			// worn, so the array needs at least three entries.
			if (World.foundGlasses == 1)
			{
				if (glasses)
				{
					UnityEngine.GUI.DrawTexture(new UnityEngine.Rect(0, 0, UnityEngine.Screen.width, UnityEngine.Screen.height), vignettingTexture);
					// The icon sits 50 pixels from the left, with its bottom edge 50 pixels above
					// the screen bottom: height minus 178 plus 128.
					UnityEngine.GUI.DrawTexture(new UnityEngine.Rect(50, UnityEngine.Screen.height - 178, 128, 128), glassesIcon[2]);
				}
				else
				{
					UnityEngine.GUI.DrawTexture(new UnityEngine.Rect(50, UnityEngine.Screen.height - 178, 128, 128), glassesIcon[1]);
				}
			}
			else
			{
				UnityEngine.GUI.DrawTexture(new UnityEngine.Rect(50, UnityEngine.Screen.height - 178, 128, 128), glassesIcon[0]);
			}
		}
		if (pauseGame)
		{
			UnityEngine.GUI.DrawTexture(new UnityEngine.Rect(0, 0, UnityEngine.Screen.width, UnityEngine.Screen.height), pauseBackground);
			UnityEngine.GUI.DrawTexture(new UnityEngine.Rect(UnityEngine.Screen.width / 2 - 256, 100, 512, 256), pauseLogo);
			UnityEngine.GUI.DrawTexture(new UnityEngine.Rect(UnityEngine.Screen.width - 256, UnityEngine.Screen.height - 256, 256, 256), pauseSymbol);
			// These rects repeat the three button rects below so the hover sound covers the same
			// areas; moving a button means changing its rect here too.
			UnityEngine.Rect continueRect = new UnityEngine.Rect(0, UnityEngine.Screen.height / 2 - 126, 256, 64);
			UnityEngine.Rect menuRect = new UnityEngine.Rect(0, UnityEngine.Screen.height / 2 - 32, 256, 64);
			UnityEngine.Rect quitRect = new UnityEngine.Rect(0, UnityEngine.Screen.height / 2 + 64, 256, 64);
			if (continueRect.Contains(UnityEngine.Event.current.mousePosition) || menuRect.Contains(UnityEngine.Event.current.mousePosition) || quitRect.Contains(UnityEngine.Event.current.mousePosition))
			{
				// hoverPlayed plays the sound once when the pointer reaches any button and resets
				// only when it leaves all three, so moving straight from one button to another
				// plays nothing.
				if (!hoverPlayed)
				{
					hoverPlayed = true;
					UnityEngine.AudioSource.PlayClipAtPoint(menuHover, UnityEngine.Camera.main.transform.position);
				}
			}
			else
			{
				hoverPlayed = false;
			}
			// Only one of the two blocks runs, choosing the labels; both carry out the same
			// actions.
			if (language == 0)
			{
				// Example with a 1080-pixel screen: the buttons start at y 414, 508 and 604, each
				// 64 pixels high, leaving gaps of 30 and 32 pixels.
				if (UnityEngine.GUI.Button(new UnityEngine.Rect(0, UnityEngine.Screen.height / 2 - 126, 256, 64), "CONTINUE"))
				{
					pauseGame = false;
					FPCCharacterMotorJS.canControl = true;
					(GetComponent(typeof(FPCMouseLookJS)) as FPCMouseLookJS).enabled = true;
					(mainController.GetComponent(typeof(FPCMouseLookJS)) as FPCMouseLookJS).enabled = true;
					UnityEngine.AudioSource.PlayClipAtPoint(menuSound, transform.position);
				}
				if (UnityEngine.GUI.Button(new UnityEngine.Rect(0, UnityEngine.Screen.height / 2 - 32, 256, 64), "MAIN MENU"))
				{
					StartCoroutine(ReturnMainMenu());
				}
				if (UnityEngine.GUI.Button(new UnityEngine.Rect(0, UnityEngine.Screen.height / 2 + 64, 256, 64), "QUIT GAME"))
				{
					UnityEngine.Application.Quit();
				}
			}
			if (language == 1)
			{
				if (UnityEngine.GUI.Button(new UnityEngine.Rect(0, UnityEngine.Screen.height / 2 - 126, 256, 64), "CONTINUAR"))
				{
					pauseGame = false;
					FPCCharacterMotorJS.canControl = true;
					(GetComponent(typeof(FPCMouseLookJS)) as FPCMouseLookJS).enabled = true;
					(mainController.GetComponent(typeof(FPCMouseLookJS)) as FPCMouseLookJS).enabled = true;
					UnityEngine.AudioSource.PlayClipAtPoint(menuSound, transform.position);
				}
				if (UnityEngine.GUI.Button(new UnityEngine.Rect(0, UnityEngine.Screen.height / 2 - 32, 256, 64), "MENU PRINCIPAL"))
				{
					StartCoroutine(ReturnMainMenu());
				}
				if (UnityEngine.GUI.Button(new UnityEngine.Rect(0, UnityEngine.Screen.height / 2 + 64, 256, 64), "SAIR DO JOGO"))
				{
					UnityEngine.Application.Quit();
				}
			}
		}
	}

	public virtual System.Collections.IEnumerator ReturnMainMenu()
	{
		FPCCharacterMotorJS.canControl = false;
		(GetComponent(typeof(FPCMouseLookJS)) as FPCMouseLookJS).enabled = false;
		(mainController.GetComponent(typeof(FPCMouseLookJS)) as FPCMouseLookJS).enabled = false;
		// Clearing pauseGame stops the pause menu from drawing during the 1.5-second fade, while
		// mouse look stays off and the cursor is locked again.
		pauseGame = false;
		Fade.fadeOut = true;
		Fade.fadeIn = true;
		UnityEngine.Screen.lockCursor = true;
		UnityEngine.AudioSource.PlayClipAtPoint(menuSound, transform.position);
		yield return new UnityEngine.WaitForSeconds(1.5f);
		// canControl is static, so it is set back to true before loading scene 1; otherwise it
		// would stay false there.
		FPCCharacterMotorJS.canControl = true;
		UnityEngine.Application.LoadLevel(1);
	}
}
