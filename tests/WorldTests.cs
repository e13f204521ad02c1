/*
 * Exercises the puzzles of level 3: glasses vision, the sundial and energy field, the telescope,
 * portals, the crystal bridge, timed panels and steps, moving and falling platforms, lighting,
 * music and respawning. The results are read from static fields such as World.currentColor,
 * World.respawn and the puzzle flags, from PlayerPrefs keys saved on completion, and from which
 * objects are active. Persistence is checked with Host.Load(3) and one frame, after which a
 * finished puzzle must still appear finished. Interactions use the F key, and a second F straight
 * after the first often tests that repeats are ignored.
 */
using UnityEngine;
using Xunit;

public class WorldTests : GameTest
{
	[Fact]
	public void GlassesVisionFollowsGOnlyOnceTheGlassesAreFound()
	{
		Start(3);
		Host.Key("g");
		// G does nothing until foundGlasses is 1. Then it plays glassesSound once, shows the
		// hidden renderer, light, particles and ObjectsChild0, and raises the floating stone's
		// alpha from 0.1 to 0.6.
		Assert.False(Glasses.glasses);
		World.foundGlasses = 1;
		Host.Key("g");
		Host.Frame();
		Assert.True(Glasses.glasses);
		Assert.Equal(1, PlayedCount("glassesSound"));
		Assert.True(Get<Renderer>("Render_Objects").enabled && Get<Light>("Render_Light").enabled && Get<ParticleSystem>("Render_Particles").isPlaying);
		Assert.True(Find("ObjectsChild0").activeSelf);
		Assert.Equal(0.6f, Get<Renderer>("Tree_floatingStone").material.color.a);
		Assert.True(Drew("vignettingTexture") && Drew("glassesIcon2"));
		Host.Key("g");
		Host.Frame();
		Assert.False(Get<Renderer>("Render_Objects").enabled || Get<Light>("Render_Light").enabled || Get<ParticleSystem>("Render_Particles").isPlaying);
		Assert.False(Find("ObjectsChild0").activeSelf);
		Assert.Equal(0.1f, Get<Renderer>("Tree_floatingStone").material.color.a);
		Assert.True(Drew("glassesIcon1"));
	}

	[Fact]
	public void SundialTurnsThirtyDegreesAPressAndWrapsAfterAFullTurn()
	{
		Start(3);
		Go("Sundial");
		Assert.True(Drew("interact0"));
		Host.Key("f");
		Host.Key("f");
		// The second F is ignored while the dial turns, so one press adds 30 degrees, and the
		// prompt returns after the 1.6-second turn.
		Assert.Equal(30, Sundial.degree);
		Assert.False(Drew("interact0"));
		Host.Run(1.6f);
		Assert.Equal(30, Find("Sundial").transform.localEulerAngles.y);
		Assert.True(Drew("interact0"));
		// Four more turns reach 150 degrees, where the energy field is down. Seven more add 210,
		// giving 360, which wraps to 0 and restores the field.
		for(int i = 0; i < 4; i++)
		{
			Host.Key("f");
			Host.Run(1.6f);
		}
		Assert.False(Get<Glasses_Energy>("Glasses_Energy").energyField);
		for(int i = 0; i < 7; i++)
		{
			Host.Key("f");
			Host.Run(1.6f);
		}
		Assert.Equal(0, Sundial.degree);
		Assert.Equal(0, Find("Sundial").transform.localEulerAngles.y);
		Assert.True(Get<Glasses_Energy>("Glasses_Energy").energyField);
	}

	[Fact]
	public void GlassesArePickedUpOnlyOnceTheFieldIsDown()
	{
		Start(3);
		Host.Key("f");
		Go("Glasses_Energy");
		Host.Key("f");
		// At angle 0 the field blocks the pickup. At 150 the field takes about two seconds to
		// fade, and F is refused until it does.
		Assert.True(Drew("energyText0"));
		Assert.True(Get<Renderer>("Glasses_Energy").enabled);
		Sundial.degree = 150;
		Go("Yard");
		Go("Glasses_Energy");
		Host.Key("f");
		Host.Key("f");
		Assert.Equal(0, World.foundGlasses);
		Host.Run(2.1f);
		Assert.False(Get<Renderer>("Glasses_Energy").enabled);
		Host.Key("f");
		Assert.Equal(1, World.foundGlasses);
		Assert.Equal(1, PlayerPrefs.GetInt("FoundGlasses"));
		Assert.True(Drew("gotGlassesText0"));
		Host.Frame();
		// Picking up the glasses swaps in the activated sundial model. After a reload the glasses
		// stay gone and G works.
		Assert.True(Find("SundialActivated").activeSelf && !Find("SundialModel").activeSelf);
		Go("Yard");
		Assert.False(Find("Glasses_Energy").activeSelf);
		Host.Load(3);
		Host.Frame();
		Assert.False(Find("Glasses_Energy").activeSelf);
		Host.Key("g");
		Assert.True(Glasses.glasses);
	}

	[Fact]
	public void TelescopeSwitchesCamerasAndTakesTheGlassesOff()
	{
		Start(3);
		Glasses.glasses = true;
		Go("Tree_Telescope");
		// F hides the player, enables the telescope camera, removes the glasses, sets colour 2 and
		// fades. A later F reverses this with colour 4.
		Host.Key("f");
		Assert.False(Find("Player").activeSelf);
		Assert.True(Find("TelescopeCamera").activeSelf);
		Assert.False(Glasses.glasses);
		Assert.Equal(2, World.currentColor);
		Assert.True(Fade.fadeOut && Fade.alpha > 0.9f);
		Host.Run(1);
		Host.Key("f");
		Assert.True(Find("Player").activeSelf);
		Assert.False(Find("TelescopeCamera").activeSelf);
		Assert.Equal(4, World.currentColor);
	}

	[Fact]
	public void ActivatingAPortalUnlocksItThenMovesThePlayerToItsRespawnPoint()
	{
		Start(3);
		Go("MoonPortal");
		Host.Key("f");
		Host.Key("f");
		// The portal activates once: audioComplete plays once, MoonPortal is saved, and control is
		// taken away.
		Assert.Equal(1, PlayedCount("audioComplete"));
		Assert.True(Portals_Controller.moonPortalEnabled);
		Assert.Equal(1, PlayerPrefs.GetInt("MoonPortal"));
		Assert.True(Get<Animation>("MoonPortal").isPlaying);
		Assert.True(Find("MoonPortalObject").activeSelf);
		Assert.False(Find("MoonPlatform").activeSelf);
		Assert.False(FPCCharacterMotorJS.canControl);
		Host.Run(5.4f);
		// After 5.4 seconds the player is at the portal, and 0.2 seconds later at RespawnPoint7
		// with control restored and respawn 7 saved.
		Assert.Equal(Find("MoonPortal").transform.position, Player.position);
		Host.Run(0.2f);
		Assert.Equal(Find("RespawnPoint7").transform.position, Player.position);
		Assert.True(FPCCharacterMotorJS.canControl);
		Assert.Equal(7, World.respawn);
		Assert.Equal(0, World.currentColor);
		Assert.Equal(7, PlayerPrefs.GetInt("Respawn"));
		Host.Load(3);
		Host.Frame();
		Assert.True(Get<Animation>("MoonPortal").isPlaying);
		Go("MoonPortal");
		// After a reload the portal still animates and no longer offers interaction.
		Assert.False(Drew("interact0"));
	}

	[Fact]
	public void GearPlatformShowsOnlyWithBothEnergies()
	{
		Start(3);
		Portals_Controller.moonComplete = true;
		Host.Frame();
		// The gear platform appears only once both moonComplete and sunComplete are set, and F at
		// its portal swaps the platform for the portal object.
		Assert.False(Find("GearPlatform").activeSelf);
		Portals_Controller.sunComplete = true;
		Host.Frame();
		Assert.True(Find("GearPlatform").activeSelf);
		Assert.False(Find("GearPortalObject").activeSelf);
		Go("GearPortal");
		Host.Key("f");
		Assert.False(Find("GearPlatform").activeSelf);
		Assert.True(Find("GearPortalObject").activeSelf);
	}

	[Fact]
	public void PortalsAndTheTeleporterMoveWhatEntersThem()
	{
		Start(3);
		Go("PortalTeleport");
		// The portal holds control during the move to PortalTarget, the teleporter moves the
		// player instantly and plays its sound once, and finalPortal loads level 4.
		Assert.False(FPCCharacterMotorJS.canControl);
		Host.Run(1.5f);
		Assert.Equal(Find("PortalTarget").transform.position, Player.position);
		Assert.True(FPCCharacterMotorJS.canControl);
		Go("Teleporter");
		Assert.Equal(Find("TeleportLocation").transform.position, Player.position);
		Assert.Equal(1, PlayedCount("teleporterSound"));
		Go("finalPortal");
		Host.Run(1.5f);
		Assert.Equal(4, Application.loadedLevel);
	}

	[Fact]
	public void SunEnergyPlaysItsCutsceneOnceAndStaysActivated()
	{
		Start(3);
		Go("sunEnergy");
		Host.Key("f");
		// The cutscene sets colour 5 and hides the player, saving SunEnergy at once. After 6.6
		// seconds colour 4 returns and the collider is off, so the cutscene cannot start again.
		Assert.False(FPCCharacterMotorJS.canControl);
		Assert.Equal(5, World.currentColor);
		Assert.False(Find("Player").activeSelf);
		Assert.True(Get<Animation>("EnergyCamera").isPlaying);
		Assert.Equal(1, PlayerPrefs.GetInt("SunEnergy"));
		Assert.True(Portals_Controller.sunComplete);
		Host.Run(6.6f);
		Assert.True(FPCCharacterMotorJS.canControl && Find("Player").activeSelf);
		Assert.Equal(4, World.currentColor);
		Assert.True(Get<Rotation>("sunEnergy").enabled && Find("fg").activeSelf);
		Assert.False(Get<Collider>("sunEnergy").enabled);
	}

	[Fact]
	public void CrystalBridgeNeedsAllThreeGearsWithoutARespawnBetween()
	{
		Start(3);
		Go("crystalBridge0");
		Go("Yard");
		// Each trigger collects one gear, shown by the gear rotating and becoming visible.
		// Entering RespawnZone clears the collected gears, so all three must be gathered between
		// respawns.
		Assert.True(crystalBridgeController.gotGear0);
		Assert.True(Get<Rotation>("gearsToActivateBridge0").enabled && Get<Renderer>("gearsToActivateBridge0").enabled);
		Assert.False(Get<Render_Objects>("gearsToActivateBridge0").enabled);
		Go("RespawnZone");
		Assert.False(crystalBridgeController.gotGear0);
		Assert.False(Get<Rotation>("gearsToActivateBridge0").enabled);
		Host.Run(2);
		for(int i = 0; i < 3; i++)
		{
			Go("crystalBridge" + i);
			Go("Yard");
		}
		// The third gear plays the bridge animation, saves CrystalBridge and plays audioComplete
		// once, and a reload restores both the animation and the gear flags.
		Assert.True(Get<Animation>("crystalBridge2").isPlaying);
		Assert.Equal(1, PlayerPrefs.GetInt("CrystalBridge"));
		Assert.Equal(1, PlayedCount("audioComplete"));
		Host.Load(3);
		Host.Frame();
		Assert.True(Get<Animation>("crystalBridge0").isPlaying && crystalBridgeController.gotGear1);
	}

	[Fact]
	public void FinalPanelShowsItsPlatformsForItsTime()
	{
		Start(3);
		Go("Final_Panel2");
		Host.Key("f");
		Host.Key("f");
		// Panel 2 ticks and shows its gear, and 0.6 seconds later only its platform piece is
		// active. It turns off with ticTacFast around 5 seconds, and the piece hides 0.6 seconds
		// after that.
		Assert.Equal(1, PlayedCount("ticTac"));
		Assert.True(Final_Panel.panel2Enabled && Get<Renderer>("Final_Panel2Gear").enabled);
		Assert.False(Final_Panel.panel1Enabled);
		Host.Run(0.6f);
		Assert.True(Find("Final_PlatformGear1_2Piece").activeSelf);
		Assert.False(Find("Final_PlatformGear1_1Piece").activeSelf);
		Host.Run(4.5f);
		Assert.False(Final_Panel.panel2Enabled || Get<Renderer>("Final_Panel2Gear").enabled);
		Assert.Equal(1, PlayedCount("ticTacFast"));
		Host.Run(0.6f);
		Assert.False(Find("Final_PlatformGear1_2Piece").activeSelf);
	}

	[Fact]
	public void FinalStepsTurnYellowOnEntryAndRedOnExitUntilARespawn()
	{
		Start(3);
		Assert.True(Find("BlueStep").activeSelf);
		Go("Final_Steps");
		// The steps go from blue to yellow on entry and red on exit, stay red on re-entry, and
		// turn blue again only after a respawn.
		Assert.True(Find("YellowStep").activeSelf && !Find("BlueStep").activeSelf);
		Go("Yard");
		Assert.True(Find("RedStep").activeSelf && !Find("YellowStep").activeSelf);
		Go("Final_Steps");
		Assert.True(Find("RedStep").activeSelf);
		Go("RespawnZone");
		Host.Run(1);
		Assert.True(Find("BlueStep").activeSelf && !Find("RedStep").activeSelf);
	}

	[Fact]
	public void PlatformsCarryThePlayerAndPlayTheirRide()
	{
		Start(3);
		Go("Platform_Loop");
		Assert.Equal(Find("Platform_Loop").transform, Player.parent);
		// The player is parented to the loop platform and carried with it: z plus 20 reading 2
		// means a move from -20 to -18.
		Find("Platform_Loop").transform.position += new Vector3(0, 0, 2);
		Assert.Equal(2, Player.position.z + 20, 3);
		Go("Yard");
		Assert.Null(Player.parent);
		Go("Platform_Move");
		Host.Run(1);
		Assert.True(Get<Animation>("Platform_Move").isPlaying);
		Go("Platform_Lift");
		// The lift holds control only while ridden. A brief visit does not start it, a full second
		// on it does, and control returns about six seconds later.
		Assert.False(FPCCharacterMotorJS.canControl);
		Go("Yard");
		Assert.True(FPCCharacterMotorJS.canControl);
		Host.Run(1);
		Assert.False(Get<Animation>("Platform_Lift").isPlaying);
		Go("Platform_Lift");
		Host.Run(1);
		Assert.True(Get<Animation>("Platform_Lift").isPlaying);
		Assert.False(FPCCharacterMotorJS.canControl);
		Host.Run(6);
		Assert.True(FPCCharacterMotorJS.canControl);
	}

	[Fact]
	public void FinalPlatformRidesOnceOrShowsItsMovedCopy()
	{
		Start(3);
		Assert.False(Find("platformFinalMoved").activeSelf);
		Go("platformFinal");
		Host.Run(1);
		Assert.True(Get<Animation>("platformFinal").isPlaying);
		Assert.Equal(Find("platformFinal").transform, Player.parent);
		// After about 8 seconds the ride ends with control back, the player unparented and the
		// collider off. With Respawn saved as 22, a reload shows the moved copy instead.
		Host.Run(8.1f);
		Assert.True(FPCCharacterMotorJS.canControl);
		Assert.False(Get<Collider>("platformFinal").enabled);
		Assert.Null(Player.parent);
		PlayerPrefs.SetInt("Respawn", 22);
		Host.Load(3);
		Host.Frame();
		Assert.True(Find("platformFinalMoved").activeSelf);
		Assert.False(Find("platformFinal").activeSelf);
	}

	[Fact]
	public void FallingPlatformFadesDropsThePlayerAndComesBack()
	{
		Start(3);
		Go("Tree_fallingPlatform");
		Host.Run(1);
		var platform = Find("Tree_fallingPlatform");
		// The platform fades to 0.4 to 0.5 in one second, loses its collider in the next so the
		// player drops below 4, regains it in the third, and is opaque by the fourth.
		Assert.InRange(platform.renderer.material.color.a, 0.4f, 0.5f);
		Assert.True(platform.collider.enabled);
		Host.Run(1);
		Assert.False(platform.collider.enabled);
		Host.Run(1);
		Assert.True(Player.position.y < 4);
		Assert.True(platform.collider.enabled);
		Host.Run(1);
		Assert.True(platform.renderer.material.color.a >= 1);
	}

	[Fact]
	public void LightningChangesColourAndFlashesTheSkyOnlyOnAChange()
	{
		Start(3);
		Assert.True(Get<Light>("Light_Support").enabled);
		Go("Lightning");
		// A colour change to 1 flashes with a solid-colour clear and turns the support light off,
		// returning to the skybox after 2 seconds. Re-entering with the same colour does not
		// flash, and colour 4 restores the light.
		Assert.Equal(1, World.currentColor);
		Assert.Equal(CameraClearFlags.SolidColor, Camera.main.clearFlags);
		Assert.False(Get<Light>("Light_Support").enabled);
		Host.Run(2);
		Assert.Equal(CameraClearFlags.Skybox, Camera.main.clearFlags);
		Go("Yard");
		Go("Lightning");
		Assert.Equal(CameraClearFlags.Skybox, Camera.main.clearFlags);
		World.currentColor = 4;
		Host.Frame();
		Assert.True(Get<Light>("Light_Support").enabled);
	}

	[Fact]
	public void LightVariationSwingsBetweenItsBounds()
	{
		Start(3);
		var light = Get<Light>("Light_Variation");
		float low = 9, high = 0;
		// Starting low at 9 and high at 0 lets the first frame replace both, and over 180 frames
		// the intensity must reach about 1 and about 2.
		for(int i = 0; i < 180; i++)
		{
			Host.Frame();
			low = Mathf.Min(low, light.intensity);
			high = Mathf.Max(high, light.intensity);
		}
		Assert.InRange(low, 0.95f, 1.05f);
		Assert.InRange(high, 1.95f, 2.05f);
	}

	[Fact]
	public void MusicStartsAfterFifteenSecondsThenRepeatsWithinItsInterval()
	{
		Start(3);
		var music = Get<Music>("Music");
		// With one track the clip is known. Nothing plays at 14.9 seconds of level time, music0
		// starts by 15.1, and the second play falls between 69.9 and 94.1.
		music.music = new[] { music.music[0] };
		Host.Run(13.9f);
		Assert.False(Get<AudioSource>("Music").isPlaying);
		Host.Run(0.2f);
		Assert.Equal("music0", Get<AudioSource>("Music").clip.name);
		Assert.Single(Host.Played);
		Host.Run(54.8f);
		Assert.Single(Host.Played);
		Host.Run(24.2f);
		Assert.Equal(2, Host.Played.Count);
		Host.Run(80);
		Assert.Equal(3, Host.Played.Count);
	}

	[Fact]
	public void GameOverAndTheRespawnZoneBringThePlayerBack()
	{
		Start(3);
		Go("Yard");
		FPCStatusJS.health = 0;
		Host.Frame();
		// Health 0 starts game over with a fade and no control. Within 1.1 seconds the player is
		// at RespawnPoint0 with 100 health, and a second later the fade is clear and control is
		// back.
		Assert.True(Respawn.gameOver && Fade.fadeIn);
		Assert.False(FPCCharacterMotorJS.canControl);
		Host.Run(1.1f);
		Assert.Equal(Find("RespawnPoint0").transform.position, Player.position);
		Assert.Equal(100, FPCStatusJS.health);
		Host.Run(1);
		Assert.False(Respawn.gameOver);
		Assert.True(FPCCharacterMotorJS.canControl);
		Assert.Equal(0, Fade.alpha);
		World.respawn = 3;
		FPCStatusJS.health = 50;
		Go("RespawnZone");
		// The respawn zone sends the player to the point numbered by World.respawn, here 3, and
		// keeps the health of 50.
		Assert.True(Respawn.respawnBack);
		Host.Run(2.1f);
		Assert.Equal(Find("RespawnPoint3").transform.position, Player.position);
		Assert.Equal(50, FPCStatusJS.health);
		Assert.False(Respawn.respawnBack);
	}
}
