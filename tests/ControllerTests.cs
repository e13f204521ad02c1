/*
 * Drives the first-person controller of level 3 through the test host by feeding in axes, buttons
 * and keys, advancing simulated time with Run or Frame, and reading back the motor velocity, the
 * static FPCStatusJS flags, the controller height and the GUI bar widths. Tests that must change a
 * component before the first frame call Levels.Start, make the change, then run the first second
 * themselves. The other tests use GameTest.Start, which already plays that second. Go teleports
 * the player and runs a tenth of a second, so the triggers at the new spot fire before the next
 * assert.
 */
using UnityEngine;
using Xunit;

public class ControllerTests : GameTest
{
	static FPCCharacterMotorJS Motor
	{
		get { return Get<FPCCharacterMotorJS>("Player"); }
	}

	static CharacterController Controller
	{
		get { return Get<CharacterController>("Player"); }
	}

	/// <summary>
	/// Bars are checked as pixel widths of their GUITexture inset, not as the script values behind
	/// them.
	/// </summary>
	static float BarWidth(string bar)
	{
		return Get<GUITexture>(bar).pixelInset.width;
	}

	[Fact]
	public void AxesWalkThroughTheMotorAndTheMouseTurnsPlayerAndCamera()
	{
		Start(3);
		Host.Axis("Vertical", 0.5f);
		Host.Run(1);
		// Half forward input settles at 1.5, compared to two decimal places so small physics drift
		// still passes.
		Assert.Equal(1.5f, Motor.movement.velocity.magnitude, 2);
		Assert.True(FPCStatusJS.isWalking && !FPCStatusJS.isStop);
		Host.Axis("Horizontal", 1);
		Host.Axis("Vertical", 1);
		Host.Run(1);
		// Full forward plus full sideways input gives 6, the same speed as straight walking in the
		// sprint test, so diagonal input is no faster.
		Assert.Equal(6, Motor.movement.velocity.magnitude, 2);
		Host.Axis("Horizontal", 0);
		Host.Axis("Vertical", 0);
		Host.Run(1);
		Assert.True(FPCStatusJS.isStop && !FPCStatusJS.isWalking);
		Host.Axis("Mouse X", 1);
		Host.Axis("Mouse Y", 1);
		Host.Frame();
		// One frame of Mouse X at 1 yaws the body 5 degrees, and Mouse Y at 1 pitches the camera
		// up to -5, which Unity stores as 355 because Euler angles lie in 0 to 360.
		Assert.Equal(5, Player.localEulerAngles.y, 2);
		Assert.Equal(355, Find("Main Camera").transform.localEulerAngles.x, 2);
		Host.Axis("Mouse X", 0);
		Host.Axis("Mouse Y", 0);
		// canControl is static, so clearing it freezes the motor: the position must stay exactly
		// equal while forward input is held.
		FPCCharacterMotorJS.canControl = false;
		var before = Player.position;
		Host.Axis("Vertical", 1);
		Host.Run(0.5f);
		Assert.Equal(before, Player.position);
	}

	[Fact]
	public void SprintRunsOnStaminaThenRecoversAndF8SwitchesToToggle()
	{
		Levels.Start(3);
		// sprintTime must be set before the first simulated second, which is why this test uses
		// Levels.Start.
		Get<FPCStatusJS>("Player").sprint.sprintTime = 3;
		Host.Run(1);
		Host.Axis("Vertical", 1);
		Host.Press("Run");
		Host.Run(1);
		Assert.True(FPCStatusJS.isRunning);
		Assert.Equal(8, Motor.movement.velocity.magnitude, 2);
		// Running raises the speed from 6 to 8, and one second of sprint leaves the stamina bar
		// between 125 and 145.
		Assert.InRange(BarWidth("SprintBarFront"), 125, 145);
		// The remaining 2.5 seconds use up the three-second sprint, so running stops while Run is
		// still held and the speed drops back to 6.
		Host.Run(2.5f);
		Assert.False(FPCStatusJS.isRunning);
		Assert.Equal(6, Motor.movement.velocity.magnitude, 2);
		Host.Release("Run");
		float stamina = BarWidth("SprintBarFront");
		Host.Run(1);
		// At rest the bar regains 200/3 pixels a second, compared to whole pixels.
		Assert.Equal(stamina + 200f / 3, BarWidth("SprintBarFront"), 0);
		Host.Run(3);
		// F8 switches sprint from holding to toggling, after three seconds of refill.
		Host.Key("f8");
		Assert.False(Get<FPCStatusJS>("Player").sprint.isSustained);
		Host.Key("Run");
		Host.Key("Run");
		Host.Run(0.5f);
		Assert.True(FPCStatusJS.isRunning);
		Host.Key("Run");
		Host.Frame();
		Assert.False(FPCStatusJS.isRunning);
	}

	[Fact]
	public void JumpCostsStaminaAndIsRefusedBelowTheMinimum()
	{
		Levels.Start(3);
		Get<FPCStatusJS>("Player").sprint.sprintTime = 3;
		Host.Run(1);
		// A jump takes stamina at once and leaves the bar between 66 and 69.
		Host.Key("Jump");
		Assert.InRange(BarWidth("SprintBarFront"), 66, 69);
		Host.Run(0.2f);
		Assert.True(FPCStatusJS.isJumping && Motor.IsJumping());
		// The player stands at height 1, so a y above 1.5 shows that the jump left the ground.
		Assert.True(Player.position.y > 1.5f);
		Host.Run(0.7f);
		Assert.False(FPCStatusJS.isJumping);
		// Only 0.9 seconds of refill have passed, so this jump is refused: jumping is disabled and
		// y stays at 1.
		Host.Key("Jump");
		Host.Run(0.2f);
		Assert.False(Motor.jumping.enabled);
		Assert.Equal(1, Player.position.y, 2);
	}

	[Fact]
	public void SecondQuickJumpKicksTheCrateAndBouncesBack()
	{
		Start(3);
		Go("Yard");
		Host.Key("Jump");
		// Two jump taps in a row beside the crate make a simple kick that sets the crate velocity
		// to exactly 10 along z, and then throw the player back along -z.
		Host.Key("Jump");
		Assert.True(FPCStatusJS.isSimpleKicking);
		Assert.Equal(new Vector3(0, 0, 10), Get<Rigidbody>("Crate").velocity);
		Host.Run(0.1f);
		Assert.True(Motor.movement.velocity.z < -5);
		Go("EnemyDrop");
		Assert.True(Motor.movement.velocity.y > 5);
		Assert.True(Motor.movement.velocity.z > 5);
	}

	[Fact]
	public void FullSidewaysJumpBesideAWallIsASideKick()
	{
		Start(3);
		Go("Yard");
		// A full left input with a jump next to the yard wall is a side kick, which pushes the
		// player toward +x. A half input a second later does not qualify.
		Host.Axis("Horizontal", -1);
		Host.Press("Jump");
		Host.Frame();
		Assert.True(FPCStatusJS.isSideKicking);
		Host.Run(0.1f);
		Assert.True(Motor.movement.velocity.x > 5);
		Host.Release("Jump");
		Host.Axis("Horizontal", -0.5f);
		Host.Run(1);
		Host.Press("Jump");
		Host.Frame();
		Assert.False(FPCStatusJS.isSideKicking);
	}

	[Fact]
	public void CrouchAndProneLowerAndSlowThePlayerAndWaitUnderACeiling()
	{
		Start(3);
		Host.Press("Crouch");
		Host.Run(0.5f);
		Assert.True(FPCStatusJS.isCrouched);
		// Crouching shrinks the controller from the standing height of 2 to 0.1 and limits forward
		// speed to 1.
		Assert.Equal(0.1f, Controller.height);
		Host.Axis("Vertical", 1);
		Host.Run(0.5f);
		Assert.Equal(1, Motor.movement.velocity.magnitude, 2);
		Host.Axis("Vertical", 0);
		Go("Tunnel");
		// Under the tunnel ceiling, letting go of Crouch keeps the player crouched below height 2.
		// The player stands back up to 2 only in the open yard.
		Host.Release("Crouch");
		Host.Run(1);
		Assert.True(FPCStatusJS.isCrouched && Controller.height < 2);
		Go("Yard");
		Host.Run(1);
		Assert.False(FPCStatusJS.isCrouched);
		Assert.Equal(2, Controller.height);
		Host.Press("Prone");
		Host.Run(1);
		Assert.True(FPCStatusJS.isProned);
		Assert.Equal(1, Controller.height);
		// Prone sets the height to 1 and caps forward speed at 2.
		Assert.Equal(2, Motor.movement.maxForwardSpeed);
		Host.Release("Prone");
		Host.Run(1);
		Assert.False(FPCStatusJS.isProned);
	}

	[Fact]
	public void ToggleModeHoldsCrouchAndProneWithoutTheButtons()
	{
		Start(3);
		// In toggle mode one tap of Crouch holds the crouch without the button, and a second tap
		// ends it.
		Host.Key("f8");
		Host.Key("Crouch");
		Host.Run(1);
		Assert.True(FPCStatusJS.isCrouched);
		Host.Key("Crouch");
		Host.Run(1);
		Assert.False(FPCStatusJS.isCrouched);
		Host.Key("Prone");
		Host.Run(1);
		Assert.True(FPCStatusJS.isProned);
	}

	[Fact]
	public void WalkingIntoTheCratePushesItUnlessCrouchedOrStandingOnIt()
	{
		Start(3);
		Go("Yard");
		Host.Axis("Vertical", 1);
		Host.Run(0.5f);
		Assert.Equal(new Vector3(0, 0, 4), Get<Rigidbody>("Crate").velocity);
		var options = Get<FPCObjectPushOptionsJS>("Crate");
		// With useKey on, contact alone no longer moves the crate. The velocity is zeroed first so
		// that leftover push cannot mask this.
		options.useKey = true;
		Get<Rigidbody>("Crate").velocity = Vector3.zero;
		Host.Run(0.2f);
		Assert.Equal(Vector3.zero, Get<Rigidbody>("Crate").velocity);
		Host.Press("Push");
		Host.Run(0.2f);
		Assert.Equal(new Vector3(0, 0, 4), Get<Rigidbody>("Crate").velocity);
		Get<Rigidbody>("Crate").velocity = Vector3.zero;
		Host.Press("Crouch");
		Go("Yard");
		Host.Run(1);
		Assert.Equal(Vector3.zero, Get<Rigidbody>("Crate").velocity);
		Host.Release("Crouch");
		Host.Axis("Vertical", 0);
		// Placing the player 1.5 above the crate origin puts them on top of it, and standing there
		// must not push it.
		Player.position = Find("Crate").transform.position + new Vector3(0, 1.5f, 0);
		Host.Run(0.5f);
		Assert.Equal(Vector3.zero, Get<Rigidbody>("Crate").velocity);
	}

	[Fact]
	public void HardLandingsHurtAndFlashTheDamageOverlay()
	{
		Levels.Start(3);
		// Setting the fade time before the first frame fixes the timing of the overlay checks
		// below.
		Get<FPCStatusJS>("Player").damageFadeTime = 2;
		Host.Run(1);
		Go("LowDrop");
		Host.Run(1.5f);
		Assert.Equal(100, FPCStatusJS.health);
		// The high fall is stepped frame by frame until the motor reports ground, so the health is
		// read on the landing frame. The low drop costs nothing.
		Go("HighDrop");
		while(!Motor.IsGrounded()) Host.Frame();
		Assert.InRange(FPCStatusJS.health, 90, 94);
		// The health bar is twice the health in pixels: for example, 92 health draws 184 wide.
		Assert.Equal(FPCStatusJS.health * 2, BarWidth("HealthBarFront"));
		Host.Frame();
		Assert.True(Get<GUITexture>("DamageOverlay").enabled);
		Host.Run(1);
		// One second into the two-second fade the alpha lies in 0.2 to 0.3, and by 2.1 seconds the
		// overlay is disabled.
		Assert.InRange(Get<GUITexture>("DamageOverlay").color.a, 0.2f, 0.3f);
		Host.Run(1.1f);
		Assert.False(Get<GUITexture>("DamageOverlay").enabled);
	}

	[Fact]
	public void SwimmingDivingAndSurfacing()
	{
		Start(3);
		Assert.Equal(0, Get<GUITexture>("SwimBarBack").color.a);
		Go("Water");
		// Water hands movement from the motor to swimming, and after 1.5 seconds the dive turns on
		// fog, the underwater plane and one play of the underwater sound.
		Assert.True(FPCStatusJS.isSwimming && !Motor.enabled);
		Host.Run(1.5f);
		Assert.True(FPCStatusJS.isDiving && RenderSettings.fog);
		Assert.True(Get<Renderer>("UnderWaterPlane").enabled);
		Assert.Equal(1, PlayedCount("underwaterSound"));
		float air = BarWidth("SwimBarFront");
		Host.Run(1);
		// Underwater the air bar loses 10 pixels a second.
		Assert.Equal(air - 10, BarWidth("SwimBarFront"), 0);
		Host.Axis("Mouse Y", 1);
		Host.Run(0.3f);
		Host.Axis("Mouse Y", 0);
		// Looking up and swimming forward ends the dive, and the loop steps frames so the checks
		// run on the surfacing frame.
		Host.Axis("Vertical", 1);
		while(FPCStatusJS.isDiving) Host.Frame();
		Assert.False(RenderSettings.fog || Get<Renderer>("UnderWaterPlane").enabled);
		Assert.Equal("waterdrop Basic", Get<Renderer>("DirtyLensPlane").material.name);
		air = BarWidth("SwimBarFront");
		Host.Run(0.5f);
		Assert.InRange(Get<Renderer>("DirtyLensPlane").material.color.a, 0.85f, 0.95f);
		// On the surface the air refills 15 pixels in half a second, and the lens has the
		// water-drop material at alpha 0.85 to 0.95.
		Assert.Equal(air + 15, BarWidth("SwimBarFront"), 0);
		Host.Axis("Vertical", 0);
		Go("Shore");
		Assert.True(Motor.enabled);
		Assert.False(FPCStatusJS.isSwimming);
		// On shore the motor is enabled again with zero velocity.
		Assert.Equal(Vector3.zero, Motor.movement.velocity);
	}

	[Fact]
	public void ProIndieWaterHandsBothPlanesToTheCameraEffect()
	{
		Levels.Start(3);
		Get<FPCSwimJS>("Player").SwimEffectType = EffectType.Pro_Indie;
		Host.Frame();
		// With Pro_Indie set before the first frame, the camera effect receives the lens plane and
		// then the underwater plane, and the underwater plane takes the Pro Indie material.
		Assert.Equal(new[] { Get<Renderer>("DirtyLensPlane"), Get<Renderer>("UnderWaterPlane") }, Get<FPCBumpDistortPreCull>("Main Camera").renderers);
		Assert.Equal("underwater Pro Indie", Get<Renderer>("UnderWaterPlane").sharedMaterial.name);
	}

	[Fact]
	public void WaterEffectsLoadWithoutTheLensAnimation()
	{
		Levels.Start(3);
		// The lens plane is detached and replaced by a bare renderer with a lens component, and
		// the water setup still loads its Basic material.
		Find("DirtyLensPlane").transform.parent = null;
		var lens = new GameObject("Lens");
		lens.transform.parent = Find("Main Camera").transform;
		lens.AddComponent<Renderer>();
		lens.AddComponent<FPCDirtyLensEffectJS>();
		Host.Frame();
		Assert.Equal("underwater Basic", Get<Renderer>("UnderWaterPlane").sharedMaterial.name);
	}

	[Fact]
	public void DrowningTakesHealthOnceTheAirIsGoneThenRespawnsOnLand()
	{
		Levels.Start(3);
		// A diveTime of 1 lets three seconds in water empty the air bar.
		Get<FPCSwimJS>("Player").diveTime = 1;
		Host.Run(1);
		Go("Water");
		Host.Run(3);
		Assert.True(FPCStatusJS.isDiving);
		Assert.Equal(0, BarWidth("SwimBarFront"));
		int health = FPCStatusJS.health;
		Host.Run(2);
		// With no air left, health falls by 1 a second, so 2 over two seconds.
		Assert.Equal(health - 2, FPCStatusJS.health);
		// From health 1 the player dies, respawns at RespawnPoint0 out of the water within four
		// seconds, and can jump again.
		FPCStatusJS.health = 1;
		Host.Run(4);
		Assert.Equal(Find("RespawnPoint0").transform.position, Player.position);
		Assert.False(FPCStatusJS.isSwimming || FPCStatusJS.isInWater);
		Host.Key("Jump");
		Host.Run(0.3f);
		Assert.True(Player.position.y > 1.5f);
	}

	[Fact]
	public void F5ShowsAndHidesTheKeyHelp()
	{
		Start(3);
		// The help starts disabled, and each F5 toggles whether it is drawn. Drew searches the
		// host's draw list.
		Assert.False(Get<GUITexture>("KeyboardHelp").enabled);
		Host.Key("f5");
		Assert.True(Drew("KeyboardHelp"));
		Host.Key("f5");
		Assert.False(Drew("KeyboardHelp"));
	}
}
