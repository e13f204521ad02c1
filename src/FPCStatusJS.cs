/*
 * Tracks a first-person character's movement state in public static flags and drives an attached
 * FPCCharacterMotorJS and CharacterController from player input. Update turns axes and buttons
 * into motor input, keeps health in step with its bar, works out ground, air, water and walk
 * flags, runs sprint stamina, then handles jumps, double-tap kicks, wall side kicks and stomps on
 * enemies. FixedUpdate samples what lies below the feet, runs the prone and crouch height changes
 * and sets the motor's acceleration limits. Sounds, camera moves and damage reach other components
 * by SendMessage or BroadcastMessage with string method names. Start must run before the other
 * methods, because it caches the controller, the motor and the original speed, height,
 * acceleration and field-of-view values they restore.
 */
using System;
using UnityEngine;

[Serializable]
public class FPCStatusJS : MonoBehaviour
{
	/// <summary>
	/// These flags are static, so every instance and any other script share one set. isInLadder,
	/// isInLedge, isInLowLedge, isClimbing, isLowClimbing, isSwimming, isDiving and the
	/// jumping-from flags are only read in this class and never assigned here.
	/// </summary>
	[NonSerialized]
	public static bool isStop;

	[NonSerialized]
	public static bool isWalking;

	[NonSerialized]
	public static bool isRunning;

	[NonSerialized]
	public static bool isSliding;

	[NonSerialized]
	public static bool isInGround;

	[NonSerialized]
	public static bool isInAir;

	[NonSerialized]
	public static bool isInWater;

	[NonSerialized]
	public static bool isInLadder;

	[NonSerialized]
	public static bool isInLedge;

	[NonSerialized]
	public static bool isInLowLedge;

	/// <summary>
	/// Recomputed in each Update: true only when none of the jump, kick, crouch, prone, climb, swim
	/// or dive flags in Update's list is set.
	/// </summary>
	[NonSerialized]
	public static bool isDoingNothing;

	[NonSerialized]
	public static bool isCrouched;

	[NonSerialized]
	public static bool isPerformingCrouch;

	[NonSerialized]
	public static bool isProned;

	[NonSerialized]
	public static bool isPerformingProne;

	[NonSerialized]
	public static bool isClimbing;

	[NonSerialized]
	public static bool isLowClimbing;

	[NonSerialized]
	public static bool isSwimming;

	[NonSerialized]
	public static bool isDiving;

	[NonSerialized]
	public static bool isJumping;

	[NonSerialized]
	public static bool isJumpingFromLadder;

	[NonSerialized]
	public static bool isJumpingFromLedge;

	[NonSerialized]
	public static bool isSimpleKicking;

	[NonSerialized]
	public static bool isSideKicking;

	/// <summary>
	/// Set by a Jump press that is not a double tap and cleared when Jump is released.
	/// FPCProInputController copies it into motor.inputJump.
	/// </summary>
	[NonSerialized]
	public static bool isJumpDetected;

	/// <summary>
	/// Set when Jump is pressed again within simpleKick.tapSpeed seconds of the last press that
	/// counted as a jump.
	/// </summary>
	[NonSerialized]
	public static bool isSimpleKickDetected;

	/// <summary>
	/// True only while the Horizontal axis is at full deflection (absolute value exactly 1) and
	/// isJumpDetected is set.
	/// </summary>
	[NonSerialized]
	public static bool isSideKickDetected;

	/// <summary>
	/// Updated from controller hits: set by a collider whose tag contains "Platform", cleared by
	/// any other collider the controller hits, except those named "Floor" or tagged "EnemyBullet".
	/// </summary>
	[NonSerialized]
	public static bool isOverPlatform;

	/// <summary>
	/// When true, F8 switches sprint, prone and crouch together between hold-to-act and
	/// press-to-toggle modes.
	/// </summary>
	public bool useSustainedKey;

	public GameObject damageGUI;

	/// <summary>
	/// Sent once to damageGUI in Start as the fade duration of the damage overlay.
	/// </summary>
	public float damageFadeTime;

	/// <summary>
	/// Copied to the dirty lens component in Start before it is activated.
	/// </summary>
	public bool isDirtyLens;

	private FPCVariableBarJS HealthScript;

	public GameObject healthGUI;

	private CharacterController controller;

	private FPCCharacterMotorJS motor;

	/// <summary>
	/// Standing controller height captured in Start. Crouch and prone grow the controller back to
	/// this value when released.
	/// </summary>
	private float OriginalHeight;

	/// <summary>
	/// Forward speed captured in Start. Used as the walking limit for forward, sideways and
	/// backwards motion whenever crouch, prone or sprint ends.
	/// </summary>
	private float motorspeed;

	public KickOptions simpleKick;

	public SideKickOptions sideKick;

	public AboveKickOptions aboveKick;

	public PushOptions push;

	public ProneOptions prone;

	public CrouchOptions crouch;

	public SprintOptions sprint;

	public FallOptions fall;

	public CameraFallOptions cameraFallEffects;

	public CameraJumpOptions cameraJumpEffects;

	private bool isInAirPrev;

	/// <summary>
	/// Last health value Update has seen. A difference from the static health triggers a bar
	/// update, and a drop also triggers the damage overlay.
	/// </summary>
	private int healthPrev;

	[NonSerialized]
	public static int health = 100;

	private FPCVariableBarJS SprintScript;

	/// <summary>
	/// Sprint stamina in seconds. It starts at sprint.sprintTime, drains by one per second of
	/// running and by jumpSustractTime per jump, and refills at recoveryRatio per second. DoSprint
	/// caps it at sprintTime and sets it to 0 when running empties it.
	/// </summary>
	private float sprintInternalTime;

	/// <summary>
	/// canSprint as set at Start; ResetSprint puts it back after SetSprint changed it.
	/// </summary>
	private bool OrigCanSprint;

	/// <summary>
	/// Main camera field of view at Start. DoSprint eases back to it whenever the player is not
	/// running.
	/// </summary>
	private float CameraFovOrig;

	private FPCDirtyLensEffectJS dirtyLensPlane;

	/// <summary>
	/// Local z of the dirty lens plane, read in Start. The 0.3 default is kept when no plane is
	/// found.
	/// </summary>
	private float dirtyLensOrigPosition;

	/// <summary>
	/// OnFall ignores landings until Time.time passes this value. Each handled landing moves it one
	/// second ahead, so one impact gives at most one damage, sound and camera effect.
	/// </summary>
	private float DamageInternalTime;

	/// <summary>
	/// Shared by crouch and prone so that the down/up sound and camera cancel fire once per height
	/// change. Cleared when a change reaches its target height.
	/// </summary>
	private bool hasPlayedOnce;

	/// <summary>
	/// Time of the last Jump press that counted as a jump. A press that becomes a kick does not
	/// update it.
	/// </summary>
	private float lastTapTime;

	/// <summary>
	/// Update does not clear the jump and kick flags until Time.time passes this. Set 0.1 s ahead
	/// when a jump or kick starts, so a motor that still reports grounded in that first moment does
	/// not cancel the move at once.
	/// </summary>
	private float testJumpStateTime;

	[NonSerialized]
	public static bool isJumpReleased = true;

	private Vector3 dirWalkWall;

	private Vector3 perp;

	/// <summary>
	/// AboveKick only casts once Time.time reaches this. After a stomp it moves
	/// aboveKick.checkRatio seconds ahead. The initial 1 means no stomp checks during the first
	/// second.
	/// </summary>
	private float aboveKickInternalTime;

	/// <summary>
	/// Toggle states for press-to-toggle mode. DetectKeyboardStatus flips them on every press, but
	/// they are read only when the matching options' isSustained is false.
	/// </summary>
	private bool isSprintNotSustainedActive;

	private bool isProneNotSustainedActive;

	private bool isCrouchNotSustainedActive;

	/// <summary>
	/// The 30 defaults are replaced in Start with the motor's own values. ChangeAccelValues,
	/// OnFall, AboveKick and StartRunning restore these.
	/// </summary>
	private float motorGroundAccelOrig;

	private float motorAirAccelOrig;

	/// <summary>
	/// True from the moment a crouch or prone step schedules a delayed ChangeAccelValues until that
	/// call runs. While it is set, StopRunning does not schedule another.
	/// </summary>
	private bool isChangingAccelvalues;

	[HideInInspector]
	public bool GUISustainedMode;

	/// <summary>
	/// Set by TestObjectBelow in each physics step. Null when the downward sphere cast hits
	/// nothing.
	/// </summary>
	private GameObject objectBelow;

	/// <summary>
	/// Tag of objectBelow, or an empty string when nothing is below.
	/// </summary>
	private string tagBelow;

	/// <summary>
	/// Sets field defaults. Unity then applies the serialized inspector values over the public
	/// fields, so these only hold for fields that have no saved value.
	/// </summary>
	public FPCStatusJS()
	{
		this.useSustainedKey = true;
		this.damageFadeTime = 1f;
		this.isDirtyLens = true;
		this.simpleKick = new KickOptions();
		this.sideKick = new SideKickOptions();
		this.aboveKick = new AboveKickOptions();
		this.push = new PushOptions();
		this.prone = new ProneOptions();
		this.crouch = new CrouchOptions();
		this.sprint = new SprintOptions();
		this.fall = new FallOptions();
		this.cameraFallEffects = new CameraFallOptions();
		this.cameraJumpEffects = new CameraJumpOptions();
		// Matches the initial static health of 100, so the first Update sees no change unless
		// health was altered before Start.
		this.healthPrev = 100;
		this.OrigCanSprint = true;
		this.dirtyLensOrigPosition = 0.3f;
		this.DamageInternalTime = 1f;
		this.dirWalkWall = Vector3.zero;
		this.perp = Vector3.zero;
		this.aboveKickInternalTime = 1f;
		this.motorGroundAccelOrig = 30f;
		this.motorAirAccelOrig = 30f;
		this.GUISustainedMode = true;
	}

	/// <summary>
	/// Lets other scripts switch sprinting on or off at runtime; ResetSprint undoes it.
	/// </summary>
	public virtual void SetSprint(bool _value)
	{
		this.sprint.canSprint = _value;
	}

	public virtual void ResetSprint()
	{
		this.sprint.canSprint = this.OrigCanSprint;
	}

	/// <summary>
	/// Start reads controller.height, motor.movement and Camera.main without null checks, so the
	/// object needs both components and the scene a main camera. The health bar, sprint bar, damage
	/// overlay and lens plane are optional.
	/// </summary>
	public virtual void Start()
	{
		this.healthPrev = FPCStatusJS.health;
		if (this.damageGUI != null)
		{
			this.damageGUI.SendMessage("SetDamageFadeTime", this.damageFadeTime);
		}
		if (this.healthGUI != null)
		{
			this.HealthScript = (FPCVariableBarJS)this.healthGUI.GetComponent(typeof(FPCVariableBarJS));
			// Initializes the bar with the current shared health, which may already be below 100
			// if another script changed it.
			this.HealthScript.Inicialize(FPCStatusJS.health);
		}
		this.controller = (CharacterController)this.GetComponent(typeof(CharacterController));
		this.motor = (FPCCharacterMotorJS)this.GetComponent(typeof(FPCCharacterMotorJS));
		this.OriginalHeight = this.controller.height;
		this.motorspeed = this.motor.movement.maxForwardSpeed;
		this.motorGroundAccelOrig = this.motor.movement.maxGroundAcceleration;
		this.motorAirAccelOrig = this.motor.movement.maxAirAcceleration;
		this.CameraFovOrig = Camera.main.fieldOfView;
		// Stamina starts full.
		this.sprintInternalTime = this.sprint.sprintTime;
		this.OrigCanSprint = this.sprint.canSprint;
		if (this.sprint.SprintGUI != null)
		{
			this.SprintScript = (FPCVariableBarJS)this.sprint.SprintGUI.GetComponent(typeof(FPCVariableBarJS));
			this.SprintScript.Inicialize(this.sprint.sprintTime);
		}
		// The lens plane is searched among children. When it is missing, only a warning is logged,
		// and DoSprint skips moving it.
		this.dirtyLensPlane = (FPCDirtyLensEffectJS)this.GetComponentInChildren(typeof(FPCDirtyLensEffectJS));
		if (this.dirtyLensPlane == null)
		{
			Debug.LogWarning("I can't find the DirtyLens Plane or the FPCDirtyLensEffectJS script is missing.");
		}
		else
		{
			this.dirtyLensPlane.isDirtyLens = this.isDirtyLens;
			this.dirtyLensPlane.ActivateDirtyLens();
			this.dirtyLensOrigPosition = this.dirtyLensPlane.transform.localPosition.z;
		}
	}

	/// <summary>
	/// Runs once per frame in a fixed order: the F8 mode switch, motor input, health sync, location
	/// flags, expiry of jump and kick flags, walk and stop flags, sprint, and last jump and kick
	/// input. Flags set here are read by FixedUpdate and OnFall.
	/// </summary>
	public virtual void Update()
	{
		if (Input.GetKeyDown(KeyCode.F8) && this.useSustainedKey)
		{
			this.GUISustainedMode = !this.GUISustainedMode;
			this.sprint.isSustained = this.GUISustainedMode;
			this.prone.isSustained = this.GUISustainedMode;
			this.crouch.isSustained = this.GUISustainedMode;
		}
		// Runs before DetectKeyboardStatus, so motor.inputJump gets the jump flag as it stood
		// after the previous frame's input pass.
		this.FPCProInputController();
		// Health is static, so this catches changes made by any script. Only a drop shows the
		// damage overlay, and negative values are clamped to 0 before being stored as the new
		// previous value.
		if (this.healthPrev != FPCStatusJS.health)
		{
			if (this.HealthScript)
			{
				this.HealthScript.SetCurrentValue(FPCStatusJS.health);
			}
			if (this.healthPrev > FPCStatusJS.health && this.damageGUI != null)
			{
				this.damageGUI.SendMessage("ShowGUIDamage");
			}
			if (FPCStatusJS.health < 0)
			{
				FPCStatusJS.health = 0;
			}
			this.healthPrev = FPCStatusJS.health;
		}
		// Grounding comes from the motor first. A ladder then overrides air, and swimming or
		// diving overrides both.
		if (!this.motor.IsGrounded())
		{
			FPCStatusJS.isInGround = false;
			FPCStatusJS.isInAir = true;
		}
		else
		{
			FPCStatusJS.isInGround = true;
			FPCStatusJS.isInAir = false;
		}
		if (FPCStatusJS.isInLadder)
		{
			FPCStatusJS.isInAir = false;
		}
		if (FPCStatusJS.isSwimming || FPCStatusJS.isDiving)
		{
			FPCStatusJS.isInAir = false;
			FPCStatusJS.isInWater = true;
			FPCStatusJS.isInGround = false;
		}
		// On a ladder isInAir has already been cleared, so this branch also marks the player as
		// grounded while climbing.
		if (!FPCStatusJS.isInAir && !FPCStatusJS.isSwimming && !FPCStatusJS.isDiving)
		{
			FPCStatusJS.isInWater = false;
			FPCStatusJS.isInGround = true;
		}
		// Outside the 0.1 s start window, a landed motor ends jumps and side kicks. A simple kick
		// ends on any grounded frame, even if the motor still reports a jump, and also clears its
		// detection flag.
		if (!(Time.time <= this.testJumpStateTime))
		{
			if (this.motor.IsGrounded() && !this.motor.IsJumping() && FPCStatusJS.isJumping)
			{
				FPCStatusJS.isJumping = false;
			}
			if (this.motor.IsGrounded() && FPCStatusJS.isSimpleKicking)
			{
				FPCStatusJS.isSimpleKicking = false;
				FPCStatusJS.isSimpleKickDetected = false;
			}
			if (this.motor.IsGrounded() && !this.motor.IsJumping() && FPCStatusJS.isSideKicking)
			{
				FPCStatusJS.isSideKicking = false;
			}
		}
		// Latches: the motor can set isSliding here, but only ChangeAccelValues or the FixedUpdate
		// branches clear it.
		if (!FPCStatusJS.isSliding)
		{
			FPCStatusJS.isSliding = this.motor.IsSliding();
		}
		// Running suppresses stop and walk. Otherwise speed decides: below 0.9 the player is
		// stopped, at or above it walking. On ladders, ledges or in water the previous values stay
		// untouched.
		if (FPCStatusJS.isRunning)
		{
			FPCStatusJS.isStop = false;
			FPCStatusJS.isWalking = false;
		}
		if (!FPCStatusJS.isRunning)
		{
			if (!FPCStatusJS.isInLadder)
			{
				if (!FPCStatusJS.isInLedge)
				{
					if (!FPCStatusJS.isSwimming)
					{
						if (!FPCStatusJS.isDiving)
						{
							if (!(this.motor.movement.velocity.magnitude >= 0.9f))
							{
								FPCStatusJS.isStop = true;
								FPCStatusJS.isWalking = false;
							}
							else
							{
								FPCStatusJS.isStop = false;
								FPCStatusJS.isWalking = true;
							}
						}
					}
				}
			}
		}
		if (FPCStatusJS.isJumping || FPCStatusJS.isSimpleKicking || FPCStatusJS.isSideKicking || FPCStatusJS.isCrouched || FPCStatusJS.isProned || FPCStatusJS.isClimbing || FPCStatusJS.isLowClimbing || FPCStatusJS.isSwimming || FPCStatusJS.isDiving || FPCStatusJS.isPerformingCrouch || FPCStatusJS.isPerformingProne)
		{
			FPCStatusJS.isDoingNothing = false;
		}
		else
		{
			FPCStatusJS.isDoingNothing = true;
		}
		this.DoSprint();
		// Jump, kick and side kick input, including the crouch, prone and sprint toggles, is
		// skipped while swimming or diving, unless the player is also on a ladder or ledge.
		if (!FPCStatusJS.isSwimming && !FPCStatusJS.isDiving || (FPCStatusJS.isSwimming || FPCStatusJS.isDiving) && (FPCStatusJS.isInLadder || FPCStatusJS.isInLedge))
		{
			this.DetectKeyboardStatus();
			this.UpdateJumpStates();
			this.UpdateSideKickState();
			if (this.aboveKick.canAboveKick)
			{
				this.AboveKick();
			}
		}
	}

	/// <summary>
	/// Normalizes the raw axes, clamps the length to 1 and squares it. Small stick deflections
	/// therefore move slowly, and diagonals are not faster. Example: axes (0.5, 0) give length 0.5,
	/// direction (1,0,0) scaled by 0.25; axes (1, 1) give length 1.41, clamped to 1, so a unit
	/// diagonal.
	/// </summary>
	private void FPCProInputController()
	{
		Vector3 direction = new Vector3(Input.GetAxis("Horizontal"), 0f, Input.GetAxis("Vertical"));
		if (direction != Vector3.zero)
		{
			float length = direction.magnitude;
			direction /= length;
			length = Mathf.Min(1f, length);
			length *= length;
			direction *= length;
		}
		// Rotates the local input by the character's facing so the motor receives a world-space
		// direction.
		this.motor.inputMoveDirection = this.transform.rotation * direction;
		this.motor.inputJump = FPCStatusJS.isJumpDetected;
	}

	/// <summary>
	/// Sphere-casts straight down 0.4 units from a point 0.3 of the controller height below its
	/// center, using the controller radius. The mask includes every layer except "Player", so the
	/// character's own colliders on that layer are not reported.
	/// </summary>
	private void TestObjectBelow()
	{
		int playerLayer = LayerMask.NameToLayer("Player");
		RaycastHit hit = default(RaycastHit);
		int layerMask = 1 << playerLayer;
		layerMask = ~layerMask;
		Vector3 origin = this.transform.position + this.controller.center + Vector3.up * (-this.controller.height * 0.3f);
		if (Physics.SphereCast(origin, this.controller.radius, -this.transform.up, out hit, 0.4f, layerMask))
		{
			if (this.objectBelow != hit.collider.gameObject)
			{
				this.objectBelow = hit.collider.gameObject;
			}
			if (this.tagBelow != hit.collider.tag)
			{
				this.tagBelow = hit.collider.tag;
			}
		}
		else
		{
			this.objectBelow = null;
			this.tagBelow = string.Empty;
		}
	}

	public virtual GameObject GetObjectBelow()
	{
		return this.objectBelow;
	}

	public virtual string GetTagBelow()
	{
		return this.tagBelow;
	}

	/// <summary>
	/// Runs prone before crouch so that prone flags set this step are visible to DoCrouch. Then it
	/// sets the acceleration limits for the standing state.
	/// </summary>
	public virtual void FixedUpdate()
	{
		this.TestObjectBelow();
		if (this.prone.canProne)
		{
			this.DoProne();
			// Applies the prone acceleration only once per transition, because the inequality test
			// fails after the first assignment. ChangeAccelValues is scheduled to restore the
			// originals after delayTimeDecel. The slide flag survives only when the player was
			// moving but not walking (that is, running) and Prone is physically held.
			if (FPCStatusJS.isPerformingProne)
			{
				if (!this.prone.proneAccelOptions.defaultAccel)
				{
					if (this.motor.movement.maxGroundAcceleration != this.prone.proneAccelOptions.maxGroundAccel)
					{
						this.motor.movement.maxGroundAcceleration = this.prone.proneAccelOptions.maxGroundAccel;
						this.motor.movement.maxAirAcceleration = this.prone.proneAccelOptions.maxAirAccel;
						this.Invoke("ChangeAccelValues", this.prone.proneAccelOptions.delayTimeDecel);
						this.isChangingAccelvalues = true;
						FPCStatusJS.isSliding = true;
						if (FPCStatusJS.isStop)
						{
							FPCStatusJS.isSliding = false;
						}
						if (!Input.GetButton("Prone") || FPCStatusJS.isWalking || FPCStatusJS.isStop)
						{
							FPCStatusJS.isSliding = false;
						}
					}
				}
			}
		}
		if (this.crouch.canCrouch)
		{
			this.DoCrouch();
			if (FPCStatusJS.isPerformingCrouch)
			{
				if (!this.crouch.crouchAccelOptions.defaultAccel)
				{
					// Same pattern as prone: apply the crouch acceleration once, schedule the
					// restore, and keep isSliding only when running into a crouch while the Crouch
					// button is held.
					if (this.motor.movement.maxGroundAcceleration != this.crouch.crouchAccelOptions.maxGroundAccel)
					{
						this.motor.movement.maxGroundAcceleration = this.crouch.crouchAccelOptions.maxGroundAccel;
						this.motor.movement.maxAirAcceleration = this.crouch.crouchAccelOptions.maxAirAccel;
						this.Invoke("ChangeAccelValues", this.crouch.crouchAccelOptions.delayTimeDecel);
						this.isChangingAccelvalues = true;
						FPCStatusJS.isSliding = true;
						if (!Input.GetButton("Crouch") || FPCStatusJS.isWalking || FPCStatusJS.isStop)
						{
							FPCStatusJS.isSliding = false;
						}
					}
				}
			}
		}
		// Only when fully standing: running applies the sprint acceleration on every step and ends
		// any slide; otherwise the original accelerations are restored on every step through
		// ChangeAccelValues.
		if (!FPCStatusJS.isPerformingProne)
		{
			if (!FPCStatusJS.isProned)
			{
				if (!FPCStatusJS.isPerformingCrouch)
				{
					if (!FPCStatusJS.isCrouched)
					{
						if (FPCStatusJS.isRunning)
						{
							this.motor.movement.maxGroundAcceleration = this.sprint.sprintAccelOptions.maxGroundAccel;
							this.motor.movement.maxAirAcceleration = this.sprint.sprintAccelOptions.maxAirAccel;
							this.isChangingAccelvalues = false;
							FPCStatusJS.isSliding = false;
						}
						else
						{
							this.ChangeAccelValues();
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// OnLand forwards here. The motor's accelerations are restored on every call. The landing
	/// logic runs only after the one-second cooldown, out of water, when the motor is not sliding,
	/// when isInAirPrev differs from isInAir, and when the collision flags are not exactly Sides or
	/// exactly Above. Combined flags such as Below plus Sides still pass.
	/// </summary>
	public virtual void OnFall()
	{
		this.motor.movement.maxGroundAcceleration = this.motorGroundAccelOrig;
		this.motor.movement.maxAirAcceleration = this.motorAirAccelOrig;
		if (!(Time.time <= this.DamageInternalTime) && this.isInAirPrev != FPCStatusJS.isInAir && !FPCStatusJS.isInWater && this.motor.movement.collisionFlags != CollisionFlags.Sides && this.motor.movement.collisionFlags != CollisionFlags.Above && !this.motor.IsSliding())
		{
			if (!FPCStatusJS.isInLadder && !FPCStatusJS.isInLedge && !FPCStatusJS.isInLowLedge)
			{
				// The tiers are tested in order: below -fallDamageSpeed is damage, then below
				// -fallHighSpeed is a high fall, then below -fallMinimunSpeed is a normal fall.
				// Slower landings do nothing. Example: a vertical velocity of -24 with
				// fallDamageSpeed 20 and damagePercent 1.5 gives 36 damage, so health goes from
				// 100 to 64.
				if (!(this.motor.movement.velocity.y >= -this.fall.fallDamageSpeed))
				{
					float fallSpeed = Mathf.Abs(this.motor.movement.velocity.y);
					if (this.fall.canGetDamage)
					{
						float damage = fallSpeed * this.fall.damagePercent;
						// Truncates toward zero: 100 minus a damage of 36.6 stores 63.
						FPCStatusJS.health = (int)(FPCStatusJS.health - damage);
						if (FPCStatusJS.health < 0)
						{
							FPCStatusJS.health = 0;
						}
						this.gameObject.BroadcastMessage("PlayFallHurt");
					}
					else
					{
						this.gameObject.BroadcastMessage("PlayFallHigh");
					}
					// Camera dip and roll are skipped while crouched or prone, or while changing
					// into either.
					if (this.cameraFallEffects.enableEffects && !FPCStatusJS.isCrouched && !FPCStatusJS.isPerformingCrouch && !FPCStatusJS.isProned && !FPCStatusJS.isPerformingProne)
					{
						this.gameObject.SendMessage("SetCameraPingPongMoveTime", this.cameraFallEffects.DamageTime);
						this.gameObject.SendMessage("SetCameraDestPosition", this.cameraFallEffects.DamagePos);
						Camera.main.gameObject.SendMessage("SetRotationCameraFallTime", this.cameraFallEffects.DamageRotTime);
						Camera.main.gameObject.SendMessage("RotateFall", this.cameraFallEffects.DamageRotAngle);
					}
				}
				else if (!(this.motor.movement.velocity.y >= -this.fall.fallHighSpeed))
				{
					this.gameObject.BroadcastMessage("PlayFallHigh");
					if (this.cameraFallEffects.enableEffects && !FPCStatusJS.isCrouched && !FPCStatusJS.isPerformingCrouch && !FPCStatusJS.isProned && !FPCStatusJS.isPerformingProne)
					{
						this.gameObject.SendMessage("SetCameraPingPongMoveTime", this.cameraFallEffects.HighTime);
						this.gameObject.SendMessage("SetCameraDestPosition", this.cameraFallEffects.HighPos);
						Camera.main.gameObject.SendMessage("SetRotationCameraFallTime", this.cameraFallEffects.HighRotTime);
						Camera.main.gameObject.SendMessage("RotateFall", this.cameraFallEffects.HighRotAngle);
					}
				}
				else if (!(this.motor.movement.velocity.y >= -this.fall.fallMinimunSpeed))
				{
					this.gameObject.BroadcastMessage("PlayFallNormal");
					if (this.cameraFallEffects.enableEffects && !FPCStatusJS.isCrouched && !FPCStatusJS.isPerformingCrouch && !FPCStatusJS.isProned && !FPCStatusJS.isPerformingProne)
					{
						this.gameObject.SendMessage("SetCameraPingPongMoveTime", this.cameraFallEffects.NormalTime);
						this.gameObject.SendMessage("SetCameraDestPosition", this.cameraFallEffects.NormalPos);
						Camera.main.gameObject.SendMessage("SetRotationCameraFallTime", this.cameraFallEffects.NormalRotTime);
						Camera.main.gameObject.SendMessage("RotateFall", this.cameraFallEffects.NormalRotAngle);
					}
				}
			}
			// Runs even when a ladder or ledge skipped the tiers, so those landings also start the
			// cooldown and clear isInAir.
			this.DamageInternalTime = Time.time + 1f;
			FPCStatusJS.isInAir = false;
		}
	}

	public virtual void OnLand()
	{
		this.OnFall();
	}

	/// <summary>
	/// Hits on objects named "Floor" or tagged "EnemyBullet" end the method before the platform
	/// flag or any pushing. Any other hit updates isOverPlatform, including side hits on walls.
	/// </summary>
	public virtual void OnControllerColliderHit(ControllerColliderHit hit)
	{
		if (hit.transform.name == "Floor")
		{
			return;
		}
		if (hit.transform.tag == "EnemyBullet")
		{
			return;
		}
		if (hit.collider.tag.Contains("Platform") && !FPCStatusJS.isOverPlatform)
		{
			FPCStatusJS.isOverPlatform = true;
		}
		else if (!hit.collider.tag.Contains("Platform") && FPCStatusJS.isOverPlatform)
		{
			FPCStatusJS.isOverPlatform = false;
		}
		// Pushing is off while crouched or prone. An FPCObjectPushOptionsJS on the hit object
		// replaces this component's key requirement and push power with its own.
		if (this.push.canPush)
		{
			if (!FPCStatusJS.isCrouched)
			{
				if (!FPCStatusJS.isProned)
				{
					FPCObjectPushOptionsJS pushOptions = (FPCObjectPushOptionsJS)hit.gameObject.GetComponent(typeof(FPCObjectPushOptionsJS));
					Rigidbody body;
					Vector3 pushDir;
					if (pushOptions == null)
					{
						if (!this.push.useKey || this.push.useKey && Input.GetButton("Push"))
						{
							body = hit.collider.attachedRigidbody;
							if (!(body == null || body.isKinematic))
							{
								// Hits whose movement points mostly down (y below -0.3), such as
								// standing on a box, push nothing.
								if (!(hit.moveDirection.y >= -0.3f))
								{
									return;
								}
								// Only the horizontal part of the move direction is used, and the
								// body's velocity is set directly. Example: moveDirection (0.6,
								// -0.2, 0.8) with pushPower 2 gives velocity (1.2, 0, 1.6).
								pushDir = new Vector3(hit.moveDirection.x, 0f, hit.moveDirection.z);
								body.velocity = pushDir * this.push.pushPower;
							}
						}
					}
					else if (!pushOptions.useKey || pushOptions.useKey && Input.GetButton("Push"))
					{
						body = hit.collider.attachedRigidbody;
						if (!(body == null || body.isKinematic))
						{
							if (!(hit.moveDirection.y >= -0.3f))
							{
								return;
							}
							pushDir = new Vector3(hit.moveDirection.x, 0f, hit.moveDirection.z);
							body.velocity = pushDir * pushOptions.pushPower;
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// Reads button edges once per frame. The toggle flags flip on every press, whatever the
	/// current mode. A Jump press while crouched or prone is ignored, but its release still clears
	/// the jump flag.
	/// </summary>
	private void DetectKeyboardStatus()
	{
		if (Input.GetButtonDown("Run"))
		{
			this.isSprintNotSustainedActive = !this.isSprintNotSustainedActive;
		}
		if (Input.GetButtonDown("Crouch"))
		{
			this.isCrouchNotSustainedActive = !this.isCrouchNotSustainedActive;
		}
		if (Input.GetButtonDown("Prone"))
		{
			this.isProneNotSustainedActive = !this.isProneNotSustainedActive;
		}
		if (Input.GetButtonDown("Jump"))
		{
			if (!FPCStatusJS.isCrouched)
			{
				if (!FPCStatusJS.isProned)
				{
					// Double-tap test. Example with tapSpeed 0.3: a press at 1.0 jumps and records
					// 1.0; a press at 1.2 is within 0.3, so it becomes a kick; a press at 1.4 is
					// 0.4 after the recorded jump, so it jumps again.
					if (!(Time.time - this.lastTapTime >= this.simpleKick.tapSpeed))
					{
						FPCStatusJS.isSimpleKickDetected = true;
						FPCStatusJS.isJumpDetected = false;
					}
					else
					{
						this.lastTapTime = Time.time;
						FPCStatusJS.isSimpleKickDetected = false;
						FPCStatusJS.isJumpDetected = true;
					}
				}
			}
		}
		else if (Input.GetButtonUp("Jump"))
		{
			FPCStatusJS.isJumpDetected = false;
			FPCStatusJS.isJumpReleased = true;
		}
		// isJumpDetected stays set while Jump is held, so a side kick is requested by holding Jump
		// while the Horizontal axis is at full deflection.
		if (Mathf.Abs(Input.GetAxis("Horizontal")) == 1 && FPCStatusJS.isJumpDetected)
		{
			FPCStatusJS.isSideKickDetected = true;
		}
		else
		{
			FPCStatusJS.isSideKickDetected = false;
		}
		if (Mathf.Abs(Input.GetAxis("Horizontal")) != 1)
		{
			FPCStatusJS.isSideKickDetected = false;
		}
	}

	/// <summary>
	/// During a jump with a side kick requested, capsule-casts toward the strafe side up to
	/// sideKick.minDistance. The capsule runs from 0.3 of the height below the controller's center
	/// to one full height above that point. A hit launches the player away from the wall.
	/// </summary>
	private void UpdateSideKickState()
	{
		RaycastHit hit = default(RaycastHit);
		Vector3 sideDir = default(Vector3);
		Vector3 bottom = default(Vector3);
		Vector3 top = default(Vector3);
		if (this.sideKick.canSideKick)
		{
			if (!FPCStatusJS.isSideKicking)
			{
				if (FPCStatusJS.isJumping)
				{
					if (FPCStatusJS.isSideKickDetected)
					{
						// The axis sign picks the side: positive casts to the character's right,
						// negative to its left. Zero drops the request.
						float horizontal = Input.GetAxis("Horizontal");
						if (horizontal == 0)
						{
							FPCStatusJS.isSideKickDetected = false;
						}
						else
						{
							sideDir = this.transform.TransformDirection(Vector3.right);
							bottom = this.transform.position + this.controller.center + Vector3.up * (-this.controller.height * 0.3f);
							top = bottom + Vector3.up * this.controller.height;
							sideDir = horizontal >= 0 ? sideDir : -sideDir;
							if (Physics.CapsuleCast(bottom, top, this.controller.radius, sideDir, out hit, this.sideKick.minDistance))
							{
								FPCStatusJS.isSideKickDetected = false;
								FPCStatusJS.isSideKicking = true;
								FPCStatusJS.isJumping = false;
								this.testJumpStateTime = Time.time + 0.1f;
								// Away from the wall plus straight up. Horizontal parts are scaled
								// by sideVelocity, the vertical part by upVelocity. Example: a
								// wall on the right gives kickDir (-1, 1, 0) and velocity
								// (-sideVelocity, upVelocity, 0).
								Vector3 kickDir = -sideDir;
								kickDir.Normalize();
								kickDir += Vector3.up;
								this.motor.SetVelocity(new Vector3(kickDir.x * this.sideKick.sideVelocity, kickDir.y * this.sideKick.upVelocity, kickDir.z * this.sideKick.sideVelocity));
								this.gameObject.BroadcastMessage("PlaySideKick");
								if (this.sideKick.canPush)
								{
									Rigidbody body = hit.collider.attachedRigidbody;
									if (!(body == null || body.isKinematic))
									{
										FPCObjectPushOptionsJS pushOptions = (FPCObjectPushOptionsJS)hit.collider.gameObject.GetComponent(typeof(FPCObjectPushOptionsJS));
										if (pushOptions == null)
										{
											// -kickDir points into the wall and downward, so a
											// movable body behind the wall is pushed along that
											// direction.
											body.velocity = -kickDir * this.sideKick.pushPower;
										}
										else
										{
											body.velocity = -kickDir * pushOptions.kickPushPower;
										}
									}
								}
							}
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// Starts a jump only when Jump was released since the last jump, a jump is detected and no
	/// jump is active. With a sprint bar present, the jump costs stamina and needs more than
	/// minJumpValue. Example: stamina 2, minJumpValue 1, jumpSustractTime 1.5 jumps and leaves 0.5;
	/// the next attempt fails until stamina recovers.
	/// </summary>
	private void UpdateJumpStates()
	{
		if (FPCStatusJS.isJumpReleased && FPCStatusJS.isJumpDetected)
		{
			if (!FPCStatusJS.isJumping)
			{
				if (this.SprintScript && !(this.sprintInternalTime <= this.sprint.minJumpValue))
				{
					FPCStatusJS.isJumpReleased = false;
					FPCStatusJS.isJumping = true;
					this.testJumpStateTime = Time.time + 0.1f;
					if (!this.motor.jumping.enabled)
					{
						this.motor.jumping.enabled = true;
					}
					this.sprintInternalTime -= this.sprint.jumpSustractTime;
					this.SprintScript.SetCurrentValue(this.sprintInternalTime);
					if (this.cameraJumpEffects.enableEffects && !FPCStatusJS.isInLowLedge)
					{
						this.gameObject.SendMessage("SetCameraPingPongMoveTime", this.cameraJumpEffects.JumpTime);
						this.gameObject.SendMessage("SetCameraDestPosition", this.cameraJumpEffects.JumpPos);
						Camera.main.gameObject.SendMessage("SetRotationCameraFallTime", this.cameraJumpEffects.JumpRotTime);
						Camera.main.gameObject.SendMessage("RotateJump", this.cameraJumpEffects.JumpRotAngle);
					}
				}
				else if (!this.SprintScript)
				{
					FPCStatusJS.isJumpReleased = false;
					FPCStatusJS.isJumping = true;
					this.testJumpStateTime = Time.time + 0.1f;
					if (!this.motor.jumping.enabled)
					{
						this.motor.jumping.enabled = true;
					}
					if (this.cameraJumpEffects.enableEffects && !FPCStatusJS.isInLowLedge)
					{
						this.gameObject.SendMessage("SetCameraPingPongMoveTime", this.cameraJumpEffects.JumpTime);
						this.gameObject.SendMessage("SetCameraDestPosition", this.cameraJumpEffects.JumpPos);
						Camera.main.gameObject.SendMessage("SetRotationCameraFallTime", this.cameraJumpEffects.JumpRotTime);
						Camera.main.gameObject.SendMessage("RotateJump", this.cameraJumpEffects.JumpRotAngle);
					}
				}
				else if (this.motor.jumping.enabled)
				{
					FPCStatusJS.isJumping = false;
					this.motor.jumping.enabled = false;
				}
			}
		}
		// Simple kicks are cancelled on ladders and ledges or while jumping off them.
		if (this.simpleKick.canKick)
		{
			if (FPCStatusJS.isInLadder || FPCStatusJS.isInLedge || FPCStatusJS.isJumpingFromLadder || FPCStatusJS.isJumpingFromLedge)
			{
				FPCStatusJS.isSimpleKickDetected = false;
			}
			if (!FPCStatusJS.isSimpleKicking)
			{
				if (FPCStatusJS.isSimpleKickDetected)
				{
					RaycastHit hit = default(RaycastHit);
					int bulletLayer = LayerMask.NameToLayer("EnemyBullet");
					int layerMask = 1 << bulletLayer;
					layerMask = ~layerMask;
					Vector3 forward = this.transform.TransformDirection(Vector3.forward);
					// The capsule spans from the controller's bottom (half the height below its
					// center) to one height above that. It is cast forward up to
					// simpleKick.minDistance on every layer except "EnemyBullet".
					Vector3 bottom = this.transform.position + this.controller.center + Vector3.up * (-this.controller.height * 0.5f);
					Vector3 top = bottom + Vector3.up * this.controller.height;
					if (Physics.CapsuleCast(bottom, top, this.controller.radius, forward, out hit, this.simpleKick.minDistance, layerMask))
					{
						FPCStatusJS.isSimpleKickDetected = false;
						FPCStatusJS.isSimpleKicking = true;
						FPCStatusJS.isJumping = false;
						this.testJumpStateTime = Time.time + 0.1f;
						// Back and up from the facing direction. Before applying it, a ray
						// starting 0.5 below the character looks for ground within twice
						// simpleKick.height. When that ground is farther than simpleKick.height
						// from the character's position, the horizontal speed is also scaled by
						// heightVelMultiplier. Example: height 1 and ground 1.5 away applies the
						// multiplier; ground 0.8 away does not.
						Vector3 kickDir = this.transform.TransformDirection(-Vector3.forward);
						kickDir.Normalize();
						kickDir += Vector3.up;
						Vector3 down = this.transform.TransformDirection(-Vector3.up);
						RaycastHit groundHit = default(RaycastHit);
						if (Physics.Raycast(this.transform.position - new Vector3(0f, 0.5f, 0f), down, out groundHit, this.simpleKick.height * 2f))
						{
							if (!(Vector3.Distance(groundHit.point, this.transform.position) < this.simpleKick.height))
							{
								this.motor.SetVelocity(new Vector3(kickDir.x * this.simpleKick.backwardsVelocity * this.simpleKick.heightVelMultiplier, kickDir.y * this.simpleKick.upVelocity, kickDir.z * this.simpleKick.backwardsVelocity * this.simpleKick.heightVelMultiplier));
							}
							else
							{
								this.motor.SetVelocity(new Vector3(kickDir.x * this.simpleKick.backwardsVelocity, kickDir.y * this.simpleKick.upVelocity, kickDir.z * this.simpleKick.backwardsVelocity));
							}
						}
						else
						{
							this.motor.SetVelocity(new Vector3(kickDir.x * this.simpleKick.backwardsVelocity, kickDir.y * this.simpleKick.upVelocity, kickDir.z * this.simpleKick.backwardsVelocity));
						}
						this.gameObject.BroadcastMessage("PlaySimpleKick");
						// A non-kinematic rigidbody is thrown forward. An object without a
						// rigidbody but with a CharacterController gets ApplyDamage and
						// AddKickForce messages. A kinematic rigidbody receives nothing.
						if (this.simpleKick.canPush)
						{
							Rigidbody body = hit.collider.attachedRigidbody;
							CharacterController enemyController = (CharacterController)hit.collider.gameObject.GetComponent(typeof(CharacterController));
							if (body != null)
							{
								if (!body.isKinematic)
								{
									FPCObjectPushOptionsJS pushOptions = (FPCObjectPushOptionsJS)hit.collider.gameObject.GetComponent(typeof(FPCObjectPushOptionsJS));
									if (pushOptions == null)
									{
										body.velocity = forward * this.simpleKick.pushPower;
									}
									else
									{
										body.velocity = forward * pushOptions.kickPushPower;
									}
								}
							}
							else if (enemyController != null)
							{
								hit.collider.gameObject.SendMessage("ApplyDamage", this.simpleKick.kickDamage);
								hit.collider.gameObject.SendMessage("AddKickForce", forward * this.simpleKick.pushPowerEnemy);
							}
						}
					}
					else
					{
						// Nothing in front: the request is dropped. The second tap set no jump
						// flag, so that press has no further effect.
						FPCStatusJS.isSimpleKickDetected = false;
					}
				}
			}
		}
	}

	/// <summary>
	/// Stomp check, rate-limited by aboveKickInternalTime. Casts the controller capsule downward up
	/// to aboveKick.minDistance on the "Enemy" layer only. Only hit objects that carry a
	/// CharacterController take damage and bounce the player forward and up.
	/// </summary>
	private void AboveKick()
	{
		if (!(Time.time < this.aboveKickInternalTime))
		{
			RaycastHit hit = default(RaycastHit);
			int enemyLayer = LayerMask.NameToLayer("Enemy");
			int layerMask = 1 << enemyLayer;
			Vector3 down = this.transform.TransformDirection(-Vector3.up);
			Vector3 bottom = this.transform.position + this.controller.center + Vector3.up * (-this.controller.height * 0.5f);
			Vector3 top = bottom + Vector3.up * this.controller.height;
			if (Physics.CapsuleCast(bottom, top, this.controller.radius, down, out hit, this.aboveKick.minDistance, layerMask))
			{
				CharacterController enemyController = (CharacterController)hit.collider.gameObject.GetComponent(typeof(CharacterController));
				if (enemyController != null)
				{
					hit.collider.gameObject.SendMessage("ApplyDamage", this.aboveKick.kickDamage);
					this.gameObject.BroadcastMessage("PlayAboveKick");
					Vector3 bounceDir = this.transform.TransformDirection(Vector3.forward);
					bounceDir.Normalize();
					bounceDir += Vector3.up;
					this.motor.SetVelocity(new Vector3(bounceDir.x * this.aboveKick.forwardVelocity, bounceDir.y * this.aboveKick.upVelocity, bounceDir.z * this.aboveKick.forwardVelocity));
					// Blocks further stomps for checkRatio seconds, so one contact does not deal
					// damage on every frame.
					this.aboveKickInternalTime = Time.time + this.aboveKick.checkRatio;
					this.motor.movement.maxGroundAcceleration = this.motorGroundAccelOrig;
					this.motor.movement.maxAirAcceleration = this.motorAirAccelOrig;
				}
			}
		}
	}

	/// <summary>
	/// Three paths: crouch requested lowers the controller; crouch released with no prone request
	/// grows it back to standing; crouch released while prone is requested takes the prone path.
	/// Request means held in hold mode or toggled on in toggle mode. Ladders, ledges and water
	/// block lowering.
	/// </summary>
	private void DoCrouch()
	{
		if (this.crouch.isSustained && Input.GetButton("Crouch") || !this.crouch.isSustained && this.isCrouchNotSustainedActive)
		{
			if (!FPCStatusJS.isInLadder)
			{
				if (!FPCStatusJS.isInLedge)
				{
					if (!FPCStatusJS.isInWater)
					{
						this.gameObject.SendMessage("SetCameraMoveTime", this.crouch.cameraMovTime);
						// Crouching from prone drops the prone flags, which hands control of the
						// height to this method.
						if (FPCStatusJS.isPerformingProne || FPCStatusJS.isProned)
						{
							if (FPCStatusJS.isProned)
							{
								FPCStatusJS.isProned = false;
							}
							if (FPCStatusJS.isPerformingProne)
							{
								FPCStatusJS.isPerformingProne = false;
							}
						}
						if (!FPCStatusJS.isCrouched || FPCStatusJS.isPerformingCrouch)
						{
							this.motor.movement.maxForwardSpeed = this.crouch.walkSpeed;
							this.motor.movement.maxSidewaysSpeed = this.crouch.walkSpeed;
							this.motor.movement.maxBackwardsSpeed = this.crouch.walkSpeed;
							this.gameObject.SendMessage("SetMidpoint", this.crouch.height + 0.1f);
							if (!this.hasPlayedOnce)
							{
								this.gameObject.SendMessage("CancelAnyCameraMovement");
								this.gameObject.BroadcastMessage("CrouchGoingDownUP");
								this.hasPlayedOnce = true;
							}
							// Shrinks by crouchSpeed per second. Once the height is below
							// crouch.height, it is snapped to that value and the crouch is
							// complete.
							if (!(this.controller.height <= this.crouch.height))
							{
								FPCStatusJS.isPerformingCrouch = true;
								this.controller.height = this.controller.height - this.crouch.crouchSpeed * Time.deltaTime;
							}
							else if (!(this.controller.height >= this.crouch.height))
							{
								this.controller.height = this.crouch.height;
								this.hasPlayedOnce = false;
								FPCStatusJS.isCrouched = true;
								FPCStatusJS.isPerformingCrouch = false;
							}
						}
					}
				}
			}
		}
		else if (this.crouch.isSustained && !Input.GetButton("Crouch") || !this.crouch.isSustained && !this.isCrouchNotSustainedActive)
		{
			RaycastHit hit;
			float checkDistance;
			if (this.prone.isSustained && !Input.GetButton("Prone") || !this.prone.isSustained && !this.isProneNotSustainedActive)
			{
				if (FPCStatusJS.isCrouched || FPCStatusJS.isPerformingCrouch)
				{
					if (!(this.controller.height >= this.OriginalHeight))
					{
						if (!this.hasPlayedOnce)
						{
							this.gameObject.BroadcastMessage("CrouchGoingDownUP");
							this.hasPlayedOnce = true;
						}
						this.gameObject.SendMessage("SetMidpoint", this.crouch.height + 0.1f);
						FPCStatusJS.isPerformingCrouch = true;
						// Only grows while a ray straight up from the character's position, 0.6 of
						// the current height long, hits nothing, so a low ceiling holds the
						// crouch. The floor of 0.1 keeps the ray length positive.
						checkDistance = this.controller.height * 0.6f;
						if (!(checkDistance > 0f))
						{
							checkDistance = 0.1f;
						}
						if (!Physics.Raycast(this.transform.position, Vector3.up, out hit, checkDistance))
						{
							this.controller.height = this.controller.height + this.crouch.crouchSpeed * Time.deltaTime;
							// Raises the transform by the same step as the height so the character
							// grows upward instead of sinking into the ground.
							float newY = this.transform.position.y + this.crouch.crouchSpeed * Time.deltaTime;
							Vector3 position = this.transform.position;
							position.y = newY;
							this.transform.position = position;
						}
					}
					else
					{
						// Standing height reached: restore the camera midpoint and the walking
						// speed captured in Start.
						this.controller.height = this.OriginalHeight;
						this.gameObject.SendMessage("ResetMidpoint");
						this.motor.movement.maxForwardSpeed = this.motorspeed;
						this.motor.movement.maxSidewaysSpeed = this.motorspeed;
						this.motor.movement.maxBackwardsSpeed = this.motorspeed;
						this.hasPlayedOnce = false;
						FPCStatusJS.isCrouched = false;
						FPCStatusJS.isPerformingCrouch = false;
					}
				}
			}
			else if (this.prone.isSustained && Input.GetButton("Prone") || !this.prone.isSustained && this.isProneNotSustainedActive)
			{
				// Prone requested while crouched: the height grows by crouchSpeed while it is
				// below prone.height. At or above it, the height is set to prone.height and the
				// state switches from crouched to proned with prone walking speed.
				if (FPCStatusJS.isCrouched || !FPCStatusJS.isCrouched && FPCStatusJS.isPerformingCrouch)
				{
					if (!(this.controller.height >= this.prone.height))
					{
						if (!this.hasPlayedOnce)
						{
							this.gameObject.BroadcastMessage("CrouchGoingDownUP");
							this.hasPlayedOnce = true;
						}
						this.gameObject.SendMessage("SetMidpoint", this.prone.height * 0.4f);
						FPCStatusJS.isPerformingCrouch = true;
						checkDistance = this.controller.height * 0.6f;
						if (!(checkDistance > 0f))
						{
							checkDistance = 0.1f;
						}
						if (!Physics.Raycast(this.transform.position, Vector3.up, out hit, checkDistance))
						{
							this.controller.height = this.controller.height + this.crouch.crouchSpeed * Time.deltaTime;
							float newY = this.transform.position.y + this.crouch.crouchSpeed * Time.deltaTime;
							Vector3 position = this.transform.position;
							position.y = newY;
							this.transform.position = position;
						}
					}
					else
					{
						this.controller.height = this.prone.height;
						this.gameObject.SendMessage("SetMidpoint", this.prone.height * 0.4f);
						this.motor.movement.maxForwardSpeed = this.prone.walkSpeed;
						this.motor.movement.maxSidewaysSpeed = this.prone.walkSpeed;
						this.motor.movement.maxBackwardsSpeed = this.prone.walkSpeed;
						this.hasPlayedOnce = false;
						FPCStatusJS.isCrouched = false;
						FPCStatusJS.isPerformingCrouch = false;
						FPCStatusJS.isProned = true;
						FPCStatusJS.isPerformingProne = false;
					}
				}
			}
		}
	}

	/// <summary>
	/// Acts only when no crouch is active or in progress, so crouch takes priority. The request
	/// test matches DoCrouch: held in hold mode or toggled on in toggle mode. Lowering is blocked
	/// on ladders, ledges and in water.
	/// </summary>
	private void DoProne()
	{
		if (!FPCStatusJS.isPerformingCrouch)
		{
			if (!FPCStatusJS.isCrouched)
			{
				if (this.prone.isSustained && Input.GetButton("Prone") || !this.prone.isSustained && this.isProneNotSustainedActive)
				{
					if (!FPCStatusJS.isInLadder)
					{
						if (!FPCStatusJS.isInLedge)
						{
							if (!FPCStatusJS.isInWater)
							{
								this.gameObject.SendMessage("SetCameraMoveTime", this.prone.cameraMovTime);
								if (!FPCStatusJS.isProned || FPCStatusJS.isPerformingProne)
								{
									if (FPCStatusJS.isPerformingCrouch)
									{
										FPCStatusJS.isPerformingCrouch = false;
									}
									this.motor.movement.maxForwardSpeed = this.prone.walkSpeed;
									this.motor.movement.maxSidewaysSpeed = this.prone.walkSpeed;
									this.motor.movement.maxBackwardsSpeed = this.prone.walkSpeed;
									if (!this.hasPlayedOnce)
									{
										this.gameObject.SendMessage("CancelAnyCameraMovement");
										this.gameObject.BroadcastMessage("ProneGoingDownUP");
										this.gameObject.SendMessage("SetMidpoint", this.prone.height * 0.4f);
										this.hasPlayedOnce = true;
									}
									// Shrinks by proneSpeed per second until the height drops
									// below prone.height, then snaps to it and marks the player as
									// proned.
									if (!(this.controller.height <= this.prone.height))
									{
										this.controller.height = this.controller.height - this.prone.proneSpeed * Time.deltaTime;
										FPCStatusJS.isPerformingProne = true;
									}
									else if (!(this.controller.height >= this.prone.height))
									{
										this.controller.height = this.prone.height;
										this.hasPlayedOnce = false;
										FPCStatusJS.isProned = true;
										FPCStatusJS.isPerformingProne = false;
									}
								}
							}
						}
					}
				}
				else if (this.prone.isSustained && !Input.GetButton("Prone") || !this.prone.isSustained && !this.isProneNotSustainedActive)
				{
					// Equivalent to proned or in the middle of a prone change: releasing prone
					// reverses either.
					if (FPCStatusJS.isProned && !FPCStatusJS.isPerformingProne || FPCStatusJS.isProned && FPCStatusJS.isPerformingProne || !FPCStatusJS.isProned && FPCStatusJS.isPerformingProne)
					{
						if (!(this.controller.height >= this.OriginalHeight))
						{
							if (!this.hasPlayedOnce)
							{
								this.gameObject.BroadcastMessage("ProneGoingDownUP");
								this.hasPlayedOnce = true;
								FPCStatusJS.isPerformingProne = true;
							}
							RaycastHit hit = default(RaycastHit);
							// Same ceiling test as crouch release, without the 0.1 minimum ray
							// length. Growth pauses while something is directly overhead.
							if (!Physics.Raycast(this.transform.position, Vector3.up, out hit, this.controller.height * 0.6f))
							{
								this.controller.height = this.controller.height + this.prone.proneSpeed * Time.deltaTime;
								float newY = this.transform.position.y + this.prone.proneSpeed * Time.deltaTime;
								Vector3 position = this.transform.position;
								position.y = newY;
								this.transform.position = position;
							}
						}
						else
						{
							this.gameObject.SendMessage("ResetMidpoint");
							this.controller.height = this.OriginalHeight;
							this.motor.movement.maxForwardSpeed = this.motorspeed;
							this.motor.movement.maxSidewaysSpeed = this.motorspeed;
							this.motor.movement.maxBackwardsSpeed = this.motorspeed;
							this.hasPlayedOnce = false;
							FPCStatusJS.isProned = false;
							FPCStatusJS.isPerformingProne = false;
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// Called from Update. Sprint starts only when it is requested and allowed, no crouch, prone,
	/// ladder or ledge is active, the player is not jumping (unless canSprintInAir is set), speed
	/// is above 0.3 and stamina is above minSprintValue. It stops on release, on those states, when
	/// speed drops below 0.3 while requested, or when stamina runs out.
	/// </summary>
	private void DoSprint()
	{
		if (this.sprint.isSustained && Input.GetButton("Run") || !this.sprint.isSustained && this.isSprintNotSustainedActive)
		{
			if (this.sprint.canSprint && !FPCStatusJS.isRunning && !FPCStatusJS.isCrouched && !FPCStatusJS.isProned && !FPCStatusJS.isInLadder && !FPCStatusJS.isInLedge && !FPCStatusJS.isInLowLedge)
			{
				if (!FPCStatusJS.isJumping || FPCStatusJS.isJumping && this.sprint.canSprintInAir)
				{
					if (!(this.motor.movement.velocity.magnitude <= 0.3f) && !(this.sprintInternalTime <= this.sprint.minSprintValue))
					{
						this.StartRunning(this.sprint.sprintAccelOptions.defaultAccel);
					}
				}
			}
			else if (FPCStatusJS.isRunning)
			{
				if (!(this.motor.movement.velocity.magnitude >= 0.3f))
				{
					this.StopRunning();
				}
			}
		}
		else if (this.sprint.isSustained && Input.GetButtonUp("Run") || !this.sprint.isSustained && !this.isSprintNotSustainedActive)
		{
			if (FPCStatusJS.isRunning)
			{
				if (FPCStatusJS.isJumping)
				{
					this.StopRunning();
				}
				else
				{
					this.StopRunning();
				}
			}
		}
		// Runs every frame in these states, so a sprint cannot last through a crouch, prone,
		// ladder or ledge.
		if (FPCStatusJS.isInLadder || FPCStatusJS.isInLedge || FPCStatusJS.isInLowLedge || FPCStatusJS.isCrouched || FPCStatusJS.isProned)
		{
			this.StopRunning();
		}
		if (FPCStatusJS.isRunning)
		{
			if (this.sprint.cameraFovChange)
			{
				// Lerp with t = cameraFovSpeed × deltaTime moves a fixed fraction of the remaining
				// gap each frame, so the field of view eases toward the sprint value without
				// overshooting while t stays below 1.
				Camera.main.fieldOfView = Mathf.Lerp(Camera.main.fieldOfView, this.sprint.cameraFovValue, this.sprint.cameraFovSpeed * Time.deltaTime);
				if (this.dirtyLensPlane != null)
				{
					this.dirtyLensPlane.transform.localPosition = Vector3.Lerp(this.dirtyLensPlane.transform.localPosition, new Vector3(0f, 0f, this.sprint.dirtyLensFovCompensation), this.sprint.cameraFovSpeed * Time.deltaTime);
				}
			}
			this.sprintInternalTime -= Time.deltaTime;
			// Empty stamina ends the run and clamps to 0, so recovery starts from zero.
			if (!(this.sprintInternalTime > 0f))
			{
				this.StopRunning();
				this.sprintInternalTime = 0f;
			}
			if (this.SprintScript)
			{
				this.SprintScript.SetCurrentValue(this.sprintInternalTime);
			}
		}
		else
		{
			if (this.sprint.cameraFovChange)
			{
				// Returns to the start field of view at twice the sprint easing rate.
				Camera.main.fieldOfView = Mathf.Lerp(Camera.main.fieldOfView, this.CameraFovOrig, this.sprint.cameraFovSpeed * Time.deltaTime * 2);
				if (this.dirtyLensPlane != null)
				{
					this.dirtyLensPlane.transform.localPosition = Vector3.Lerp(this.dirtyLensPlane.transform.localPosition, new Vector3(0f, 0f, this.dirtyLensOrigPosition), this.sprint.cameraFovSpeed * Time.deltaTime);
				}
			}
			// The breathing sound is broadcast on every non-running frame while stamina is below
			// minSprintValue, except while diving.
			if (!(this.sprintInternalTime >= this.sprint.minSprintValue))
			{
				if (!FPCStatusJS.isDiving)
				{
					this.gameObject.BroadcastMessage("PlaySprintBreath");
				}
			}
			// Refills at recoveryRatio per second, capped at sprintTime. Example: sprintTime 5 and
			// recoveryRatio 0.5 take 10 seconds to refill from empty.
			if (!(this.sprintInternalTime >= this.sprint.sprintTime))
			{
				this.sprintInternalTime += this.sprint.recoveryRatio * Time.deltaTime;
			}
			if (!(this.sprintInternalTime < this.sprint.sprintTime))
			{
				this.sprintInternalTime = this.sprint.sprintTime;
			}
			if (this.SprintScript)
			{
				this.SprintScript.SetCurrentValue(this.sprintInternalTime);
			}
		}
	}

	/// <summary>
	/// _defaultAccel keeps the motor's original accelerations; otherwise the sprint acceleration
	/// options apply. All three direction limits are set to runSpeed.
	/// </summary>
	private void StartRunning(bool _defaultAccel)
	{
		if (_defaultAccel)
		{
			this.motor.movement.maxGroundAcceleration = this.motorGroundAccelOrig;
			this.motor.movement.maxAirAcceleration = this.motorAirAccelOrig;
		}
		else
		{
			this.motor.movement.maxGroundAcceleration = this.sprint.sprintAccelOptions.maxGroundAccel;
			this.motor.movement.maxAirAcceleration = this.sprint.sprintAccelOptions.maxAirAccel;
		}
		this.motor.movement.maxForwardSpeed = this.sprint.runSpeed;
		this.motor.movement.maxSidewaysSpeed = this.sprint.runSpeed;
		this.motor.movement.maxBackwardsSpeed = this.sprint.runSpeed;
		FPCStatusJS.isRunning = true;
	}

	/// <summary>
	/// Public so other scripts can end a sprint. The speed limit falls back to crouch or prone
	/// walking speed when those states are active, so stopping a run does not undo their slower
	/// limits.
	/// </summary>
	public virtual void StopRunning()
	{
		float speed = this.motorspeed;
		if (FPCStatusJS.isCrouched)
		{
			speed = this.crouch.walkSpeed;
		}
		else if (FPCStatusJS.isProned)
		{
			speed = this.prone.walkSpeed;
		}
		this.motor.movement.maxForwardSpeed = speed;
		this.motor.movement.maxSidewaysSpeed = speed;
		this.motor.movement.maxBackwardsSpeed = speed;
		// Schedules the acceleration restore after delayTimeDecel, so the player decelerates under
		// sprint acceleration for that time. It is skipped while a crouch or prone restore is
		// already pending.
		if (!this.isChangingAccelvalues)
		{
			this.Invoke("ChangeAccelValues", this.sprint.sprintAccelOptions.delayTimeDecel);
		}
		FPCStatusJS.isRunning = false;
	}

	/// <summary>
	/// Called directly or by Invoke using its name as a string. Restores the motor's original
	/// accelerations, clears the pending-restore flag and ends any slide.
	/// </summary>
	private void ChangeAccelValues()
	{
		this.motor.movement.maxGroundAcceleration = this.motorGroundAccelOrig;
		this.motor.movement.maxAirAcceleration = this.motorAirAccelOrig;
		this.isChangingAccelvalues = false;
		FPCStatusJS.isSliding = false;
	}
}
