/*
 * Checks the start-up screens and main menu of levels 0 and 1 and the pause menu of level 3:
 * language choice, PlayerPrefs keys, resolution stepping, continue, new game and quitting. Click
 * presses the most recently drawn button with the given caption and then runs two frames, so the
 * captions asserted afterwards also show which language the menu uses.
 */
using UnityEngine;
using Xunit;

public class MenuTests : GameTest
{
	[Fact]
	public void FirstRunOffersLanguageThenSavesItAndReachesTheMenu()
	{
		Start(0);
		Host.Run(1.5f);
		Assert.True(Drew("studioLogo"));
		Host.Run(6);
		// Choosing Portuguese saves Language 2 and a currentResolution of 4, and the menu later
		// loads with Portuguese captions.
		Click("PORTUGUÊS");
		Assert.Equal(2, PlayerPrefs.GetInt("Language"));
		Assert.Equal(4, PlayerPrefs.GetInt("currentResolution"));
		Host.Run(2);
		Assert.True(Drew("saveTexture1"));
		Host.Run(8.1f);
		Assert.Equal(1, Application.loadedLevel);
		Assert.True(Drew("NOVO JOGO"));
	}

	[Fact]
	public void SavedLanguageSkipsTheChoice()
	{
		PlayerPrefs.SetInt("Language", 1);
		Start(0);
		Host.Run(7.1f);
		Assert.False(Drew("ENGLISH"));
		Host.Run(2);
		// In these tests Language 1 pairs with saveTexture0 and Language 2 with saveTexture1.
		Assert.True(Drew("saveTexture0"));
		Host.Run(8);
		Assert.Equal(1, Application.loadedLevel);
	}

	[Fact]
	public void ContinueIsOfferedOnlyOnceTheWorldWasReachedAndLoadsIt()
	{
		Start(1);
		Assert.False(Drew("CONTINUE"));
		Start(3);
		// Reaching level 3 saves canContinue, which makes CONTINUE appear. The player stays in
		// level 1 for at least 1.4 seconds before level 3 loads.
		Assert.Equal(1, PlayerPrefs.GetInt("canContinue"));
		Start(1);
		Click("CONTINUE");
		Host.Run(1.4f);
		Assert.Equal(1, Application.loadedLevel);
		Host.Run(0.2f);
		Assert.Equal(3, Application.loadedLevel);
	}

	[Fact]
	public void NewGameWithNoSaveStartsTheCutscene()
	{
		Start(1);
		Click("NEW GAME");
		Host.Run(4.1f);
		Assert.Equal(2, Application.loadedLevel);
	}

	[Fact]
	public void NewGameOverASaveWarnsThenErasesAllButResolutionAndLanguage()
	{
		PlayerPrefs.SetInt("Language", 1);
		PlayerPrefs.SetInt("canContinue", 1);
		PlayerPrefs.SetInt("FoundGlasses", 1);
		PlayerPrefs.SetInt("currentResolution", 3);
		Start(1);
		Click("NEW GAME");
		// Over a save, NEW GAME first warns. BACK keeps every key, while confirming keeps only
		// currentResolution and Language and adds cutsceneStart.
		Assert.True(Drew("Starting a new game will erase all previous data and save states."));
		Click("BACK");
		Assert.True(Drew("NEW GAME"));
		Assert.Equal(1, PlayerPrefs.GetInt("FoundGlasses"));
		Click("NEW GAME");
		Click("CONTINUE");
		Assert.Equal(new[] { "currentResolution", "cutsceneStart", "Language" }, Host.Prefs.Keys);
		Assert.Equal(3, PlayerPrefs.GetInt("currentResolution"));
		Assert.Equal(1, PlayerPrefs.GetInt("Language"));
		Host.Run(4.1f);
		Assert.Equal(2, Application.loadedLevel);
	}

	[Fact]
	public void SettingsSwitchLanguageAndStepResolutionsWithinBounds()
	{
		PlayerPrefs.SetInt("currentResolution", 0);
		Start(1);
		// A saved index of 0 is raised to 1, where < is not drawn. Three > steps reach index 4,
		// 1920 x 1080, where > disappears, and one < returns to 3, 1280 wide.
		Assert.Equal(1, PlayerPrefs.GetInt("currentResolution"));
		Click("SETTINGS");
		Assert.False(Drew("<"));
		Click("PORTUGUESE");
		Assert.Equal(2, PlayerPrefs.GetInt("Language"));
		Assert.True(Drew("INGLÊS") && Drew("VOLTAR"));
		for(int i = 0; i < 3; i++) Click(">");
		Assert.Equal(1920, Screen.width);
		Assert.True(Drew("1920 X 1080"));
		Assert.False(Drew(">"));
		Click("<");
		Assert.Equal(1280, Screen.width);
		Assert.Equal(3, PlayerPrefs.GetInt("currentResolution"));
		Click("VOLTAR");
		Assert.True(Drew("NOVO JOGO"));
	}

	[Fact]
	public void MenuKeepsTheResolutionInsideTheMonitorsList()
	{
		PlayerPrefs.SetInt("currentResolution", 9);
		Start(1);
		Assert.True(Drew("NEW GAME"));
		// Index 9 is clamped to 4, and with only two monitor resolutions listed, index 0 still
		// becomes 1.
		Assert.Equal(4, PlayerPrefs.GetInt("currentResolution"));
		PlayerPrefs.SetInt("currentResolution", 0);
		Levels.Start(1);
		Host.SetResolutions(new Resolution { width = 640, height = 480 }, new Resolution { width = 720, height = 400 });
		Host.Run(1);
		Assert.True(Drew("NEW GAME"));
		Assert.Equal(1, PlayerPrefs.GetInt("currentResolution"));
	}

	[Fact]
	public void QuitStopsTheGameFromTheMenuAndFromThePause()
	{
		Start(1);
		Click("QUIT");
		Assert.True(Host.QuitRequested);
		// Resetting between the two quits means the second assert cannot pass on the first
		// request.
		Host.Reset(typeof(World).Assembly);
		Start(3);
		Host.Key("escape");
		Host.Frame();
		Click("QUIT GAME");
		Assert.True(Host.QuitRequested);
	}

	[Fact]
	public void PauseMenuFreezesAndResumesOrReturnsToTheMenu()
	{
		Start(3);
		Assert.True(Drew("glassesIcon0"));
		World.foundGlasses = 1;
		Host.Frame();
		Assert.True(Drew("glassesIcon1"));
		Host.Key("g");
		Assert.True(Drew("glassesIcon2") && Drew("vignettingTexture"));
		Host.Key("escape");
		Host.Frame();
		Assert.True(Glasses.pauseGame && Drew("pauseBackground"));
		// Paused, control and both mouse looks stop. G still toggles the glasses, but F at the
		// sundial leaves it at 0.
		Assert.False(FPCCharacterMotorJS.canControl || Get<FPCMouseLookJS>("Player").enabled || Get<FPCMouseLookJS>("Main Camera").enabled);
		Host.Key("g");
		Assert.True(Glasses.glasses);
		Go("Sundial");
		Host.Key("f");
		Assert.Equal(0, Sundial.degree);
		Click("CONTINUE");
		Assert.True(FPCCharacterMotorJS.canControl && Get<FPCMouseLookJS>("Player").enabled && Get<FPCMouseLookJS>("Main Camera").enabled);
		Assert.False(Glasses.pauseGame);
		Host.Key("escape");
		Host.Frame();
		// MAIN MENU goes back to level 1 after the same 1.4 to 1.6 second delay.
		Click("MAIN MENU");
		Host.Run(1.4f);
		Assert.Equal(3, Application.loadedLevel);
		Host.Run(0.2f);
		Assert.Equal(1, Application.loadedLevel);
	}
}
