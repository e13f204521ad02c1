/*
 * Moves a CharacterController through water in place of the character motor, and tracks breath.
 * Trigger callbacks on objects tagged Water set the shared FPCStatusJS swim flags, turn the motor
 * off and on, and fade the breath bar. SetDivingTime, sent by message, moves the player between
 * surface swimming and diving. Each frame Update first drains or refills breath. While swimming or
 * diving it then takes health once breath is gone, builds a direction from input and the main
 * camera's facing, and applies a swinging speed plus a sink or rise step.
 */
using System;
using UnityEngine;

[Serializable]
public class SwimOptions
{
	/// <summary>
	/// minSpeed is the floor and maxSpeed the height of a PingPong swing added on top, so the
	/// defaults give speeds from 1 to 4.
	/// </summary>
	public float minSpeed;
	public float maxSpeed;
	public float accelRatio;
	public SwimOptions()
	{
		minSpeed = 1f;
		maxSpeed = 3f;
		accelRatio = 3f;
	}
}

[Serializable]
public class SwimSprintOptions
{
	/// <summary>
	/// Whether running speeds up swimming; with it off, running is stopped while in water.
	/// </summary>
	public bool canSprint;
	public float minSpeed;
	public float maxSpeed;
	public float accelRatio;
	public SwimSprintOptions()
	{
		canSprint = true;
		minSpeed = 2f;
		maxSpeed = 4f;
		accelRatio = 6f;
	}
}

[Serializable]
[RequireComponent(typeof(CharacterController))]
public class FPCSwimJS : MonoBehaviour
{
	public GameObject watersplashEffect;
	public GameObject SwimGUI;
	public EffectType SwimEffectType;
	public Boolean isSwimFadeable;
	public float guiFadeSpeed;
	public float guiWaitTimeFadeout;
	public Boolean isWaterDrop;
	public float waterDropFadeTime;
	[HideInInspector]
	public FPCDirtyLensEffectJS dirtyLensEffectScript;
	private FPCAnimatedRendererJS dirtyLensAnimatedScript;
	[HideInInspector]
	public GameObject dirtyLensPlane;
	[HideInInspector]
	public GameObject underwaterPlane;
	[HideInInspector]
	public FPCOceanTexMovementJS underwaterTexMovementScript;
	public SwimOptions swim;
	public SwimSprintOptions swimSprint;
	public float gravity;
	public float waterThresholdTime;
	public Boolean isLateralMovement;
	/// <summary>
	/// Seconds of breath; swimInternalTime counts down from this while diving.
	/// </summary>
	public float diveTime;
	/// <summary>
	/// Breath seconds regained per second while not diving.
	/// </summary>
	public float recoveryRatio;
	public int healthSubtract;
	/// <summary>
	/// Seconds between drowning hits.
	/// </summary>
	public float healthRatio;
	/// <summary>
	/// Earliest time at which the next drowning hit may land.
	/// </summary>
	private float healthInternalTime;
	private CharacterController controller;
	private FPCCharacterMotorJS motor;
	/// <summary>
	/// Remaining breath in seconds, kept between 0 and diveTime.
	/// </summary>
	private float swimInternalTime;
	private float thresholdInternalTime;
	private FPCVariableBarJS SwimScript;
	private Boolean canSprintPrev;
	private float gravityInternalTime;
	public FPCSwimJS()
	{
		SwimEffectType = EffectType.Indie;
		isSwimFadeable = true;
		guiFadeSpeed = 2f;
		guiWaitTimeFadeout = 2f;
		isWaterDrop = true;
		waterDropFadeTime = 5f;
		swim = new SwimOptions();
		swimSprint = new SwimSprintOptions();
		gravity = 2f;
		waterThresholdTime = 0.2f;
		diveTime = 20f;
		recoveryRatio = 3f;
		healthSubtract = 1;
		healthRatio = 1f;
		canSprintPrev = true;
	}
	
	/// <summary>
	/// Called by message from the underwater trigger. Surfacing opens a window of
	/// waterThresholdTime seconds in which Update keeps the upward part of the swim direction,
	/// and leaves the player swimming only if it was still diving: a body that left the water in
	/// the same step stays out of it.
	/// </summary>
	public virtual void SetDivingTime(Boolean isEnteringWater)
	{
		// isSwimming must be computed before isDiving is overwritten, because it reads the old
		// diving state.
		FPCStatusJS.isSwimming = !isEnteringWater && FPCStatusJS.isDiving;
		FPCStatusJS.isDiving = isEnteringWater;
		if (!isEnteringWater)
		{
			thresholdInternalTime = Time.time + waterThresholdTime;
		}
	}
	
	public virtual void Start()
	{
		controller = (CharacterController)GetComponent(typeof(CharacterController));
		motor = (FPCCharacterMotorJS)GetComponent(typeof(FPCCharacterMotorJS));
		// Breath starts full, and the bar gets diveTime as its maximum, so its width tracks the
		// remaining seconds.
		swimInternalTime = diveTime;
		canSprintPrev = swimSprint.canSprint;
		if (SwimGUI)
		{
			SwimScript = (FPCVariableBarJS)SwimGUI.GetComponent(typeof(FPCVariableBarJS));
			if (SwimScript)
			{
				SwimScript.Inicialize(diveTime);
			}
			if (isSwimFadeable && SwimScript)
			{
				// Hides the bar from the start with a fast fade and no wait; entering water fades
				// it back in.
				StartCoroutine(SwimScript.StartFadeOut(15f, 0f));
			}
		}
		dirtyLensEffectScript = (FPCDirtyLensEffectJS)GetComponentInChildren(typeof(FPCDirtyLensEffectJS));
		if (dirtyLensEffectScript == null)
		{
			Debug.LogWarning("I can't find the DirtyLens Plane or the FPCDirtyLensEffectJS script is missing.");
		}
		else
		{
			dirtyLensPlane = dirtyLensEffectScript.gameObject;
		}
		dirtyLensAnimatedScript = (FPCAnimatedRendererJS)GetComponentInChildren(typeof(FPCAnimatedRendererJS));
		if (dirtyLensAnimatedScript == null)
		{
			Debug.LogWarning("I can't find the FPCAnimatedRenderer script, is missing.");
		}
		underwaterTexMovementScript = (FPCOceanTexMovementJS)GetComponentInChildren(typeof(FPCOceanTexMovementJS));
		if (underwaterTexMovementScript == null)
		{
			Debug.LogWarning("I can't find the UnderWater Plane or the FPCUnderwaterTexMovementJS script is missing.");
		}
		else
		{
			underwaterPlane = underwaterTexMovementScript.gameObject;
		}
		if (dirtyLensEffectScript != null)
		{
			dirtyLensEffectScript.isWaterDrop = isWaterDrop;
			dirtyLensEffectScript.SetFadeTime(waterDropFadeTime);
			if (dirtyLensAnimatedScript != null)
			{
				dirtyLensAnimatedScript.SetFadeTime(waterDropFadeTime);
			}
		}
		// Each effect type loads its own pair of materials from Resources, one for the lens drops
		// and one for the underwater plane.
		if (SwimEffectType == EffectType.Indie)
		{
			dirtyLensEffectScript.WaterDropsMaterial = (Material)Resources.Load("waterdrop Basic", typeof(Material));
			underwaterPlane.renderer.sharedMaterial = (Material)Resources.Load("underwater Basic", typeof(Material));
		}
		else if (SwimEffectType == EffectType.Pro)
		{
			dirtyLensEffectScript.WaterDropsMaterial = (Material)Resources.Load("waterdrop Pro", typeof(Material));
			underwaterPlane.renderer.sharedMaterial = (Material)Resources.Load("underwater Pro", typeof(Material));
		}
		else if (SwimEffectType == EffectType.Pro_Indie)
		{
			// Pro_Indie also adds a distortion component to the main camera and fills its first
			// two renderer slots with the lens plane and the underwater plane.
			FPCBumpDistortPreCull bump = (FPCBumpDistortPreCull)Camera.main.gameObject.AddComponent("FPCBumpDistortPreCull");
			bump.renderers[0] = dirtyLensPlane.renderer;
			bump.renderers[1] = underwaterPlane.renderer;
			dirtyLensEffectScript.WaterDropsMaterial = (Material)Resources.Load("waterdrop Pro Indie", typeof(Material));
			underwaterPlane.renderer.sharedMaterial = (Material)Resources.Load("underwater Pro Indie", typeof(Material));
		}
	}
	
	public virtual void OnTriggerEnter(Collider other)
	{
		if (other.tag == "Water")
		{
			gameObject.SendMessage("SetSprint", swimSprint.canSprint);
			gameObject.BroadcastMessage("PlayWaterInOut", true);
			// For the next second Update pulls the body down at 5 units per second, so it sinks in
			// after entry.
			gravityInternalTime = Time.time + 1f;
			// The motor is turned off so that only Update's controller.Move moves the body in
			// water.
			motor.enabled = false;
			motor.jumping.jumping = false;
			FPCStatusJS.isSwimming = true;
			FPCStatusJS.isDiving = false;
			if (isSwimFadeable && SwimScript)
			{
				SwimScript.StartFadeIn(guiFadeSpeed);
			}
		}
	}
	
	public virtual void OnTriggerStay(Collider other)
	{
		if (other.tag == "Water")
		{
			// Runs on each physics step inside the water, so sprint rules are re-sent and the
			// motor is turned off again every step.
			gameObject.SendMessage("SetSprint", swimSprint.canSprint);
			if (!swimSprint.canSprint)
			{
				gameObject.SendMessage("StopRunning");
			}
			motor.enabled = false;
			motor.jumping.jumping = false;
			// A diver is left as it is; only when not diving is the surface-swimming flag forced
			// on.
			if (!FPCStatusJS.isDiving)
			{
				FPCStatusJS.isSwimming = true;
			}
		}
	}
	
	public virtual void OnTriggerExit(Collider other)
	{
		if (other.tag == "Water")
		{
			gameObject.SendMessage("ResetSprint");
			gameObject.BroadcastMessage("PlayWaterInOut", false);
			// The motor stays off while the status says ladder or ledge.
			if (!FPCStatusJS.isInLadder && !FPCStatusJS.isInLedge)
			{
				motor.enabled = true;
			}
			// The motor restarts with zero velocity.
			motor.SetVelocity(Vector3.zero);
			FPCStatusJS.isSwimming = false;
			FPCStatusJS.isDiving = false;
			if (isSwimFadeable && SwimScript)
			{
				StartCoroutine(SwimScript.StartFadeOut(guiFadeSpeed, guiWaitTimeFadeout));
			}
		}
	}
	
	private void SubstractHealth()
	{
		// Fires only once breath is exactly zero, which UpdateOxygen's clamp produces, and then at
		// most once per healthRatio seconds. With the defaults that is 1 health per second.
		if (swimInternalTime == 0f && !(Time.time < healthInternalTime))
		{
			// Each tick costs healthSubtract points.
			FPCStatusJS.health = FPCStatusJS.health - healthSubtract;
			gameObject.BroadcastMessage("DrownHurt");
			// The broadcast goes out before this clamp, so at that moment health may be below
			// zero.
			if (FPCStatusJS.health < 0)
			{
				FPCStatusJS.health = 0;
			}
			healthInternalTime = Time.time + healthRatio;
		}
	}
	
	private void UpdateOxygen()
	{
		// Refill runs whenever the player is not diving, in or out of water. With diveTime 20 and
		// recoveryRatio 3, an empty bar refills in about 6.7 seconds. Without a bar script neither
		// refill nor drain runs, so breath stays full.
		if (!FPCStatusJS.isDiving && SwimScript && !(swimInternalTime >= diveTime))
		{
			swimInternalTime += recoveryRatio * Time.deltaTime;
			if (!(swimInternalTime < diveTime))
			{
				swimInternalTime = diveTime;
			}
			SwimScript.SetCurrentValue(swimInternalTime);
		}
		// Out of the water there is nothing to drain.
		if (!FPCStatusJS.isSwimming && !FPCStatusJS.isDiving)
		{
			return;
		}
		// Drain is one breath second per real second, clamped at 0, so a 20-second dive empties
		// it.
		if (FPCStatusJS.isDiving && SwimScript && !(swimInternalTime <= 0f))
		{
			swimInternalTime -= Time.deltaTime;
			if (!(swimInternalTime > 0f))
			{
				swimInternalTime = 0f;
			}
			SwimScript.SetCurrentValue(swimInternalTime);
		}
	}
	
	public virtual void Update()
	{
		UpdateOxygen();
		// Out of the water the motor moves the body, so nothing below runs.
		if (!FPCStatusJS.isSwimming && !FPCStatusJS.isDiving)
		{
			return;
		}
		SubstractHealth();
		// Re-sends the sprint rule when canSprint has changed since the last frame, and stops
		// running if sprint was just turned off.
		if (canSprintPrev != swimSprint.canSprint)
		{
			gameObject.SendMessage("SetSprint", swimSprint.canSprint);
			if (!swimSprint.canSprint)
			{
				gameObject.SendMessage("StopRunning");
			}
			canSprintPrev = swimSprint.canSprint;
		}
		Vector3 lateralMove = Vector3.zero;
		if (isLateralMovement)
		{
			// Side movement, when enabled, follows the body's own right axis and ignores where the
			// camera looks up or down.
			lateralMove = new Vector3(Input.GetAxis("Horizontal"), 0f, 0f);
			lateralMove = transform.TransformDirection(lateralMove);
		}
		// Forward movement follows the camera, so looking up or down swims up or down. Backward
		// input gives no movement at all.
		Vector3 verticalMove = Camera.main.transform.TransformDirection(Vector3.forward);
		if (!(Input.GetAxis("Vertical") <= 0f))
		{
			verticalMove *= Input.GetAxis("Vertical");
		}
		else
		{
			verticalMove = Vector3.zero;
		}
		// At the surface, a level or upward direction loses its height when gravity is negative,
		// or when gravity is positive and the surfacing window has passed. With gravity 0, or
		// inside the window with positive gravity, the upward part is kept.
		if (!FPCStatusJS.isDiving && !(Vector3.Dot(Vector3.up, verticalMove) < 0f))
		{
			if (gravity < 0f || (!(gravity <= 0f) && !(Time.time <= thresholdInternalTime)))
			{
				verticalMove.y = 0f;
			}
		}
		// finalDir is not normalised: full forward plus full side input gives a length of about
		// 1.41, so diagonal swimming is faster.
		Vector3 finalDir = lateralMove + verticalMove;
		float finalSpeed = 0f;
		if (FPCStatusJS.isRunning && swimSprint.canSprint)
		{
			// Speed swings with time rather than input. The sprint defaults give 2 + PingPong(t *
			// 6, 4), rising from 2 to 6 in about 0.67 seconds and falling back.
			finalSpeed = swimSprint.minSpeed + Mathf.PingPong(Time.time * swimSprint.accelRatio, swimSprint.maxSpeed);
		}
		else
		{
			finalSpeed = swim.minSpeed + Mathf.PingPong(Time.time * swim.accelRatio, swim.maxSpeed);
		}
		// Per-frame step: with finalDir of length 1 and speed 3 at 60 frames per second, the body
		// moves about 0.05 units.
		Vector3 motion = finalDir * finalSpeed * Time.deltaTime;
		FPCStatusJS.isStop = false;
		FPCStatusJS.isWalking = false;
		FPCStatusJS.isJumping = false;
		// Status reads stopped when there is no input direction and walking otherwise; jumping is
		// always cleared in water.
		if (finalDir == Vector3.zero)
		{
			FPCStatusJS.isStop = true;
		}
		else
		{
			FPCStatusJS.isWalking = true;
		}
		// The entry pull overrides every gravity rule below for its one second.
		if (!(Time.time >= gravityInternalTime))
		{
			motion.y -= 5f * Time.deltaTime;
		}
		else if (FPCStatusJS.isDiving)
		{
			// A still diver sinks at full gravity and a moving one at 30 percent, so with gravity
			// 2 a swimming diver drops 0.6 units per second.
			if (motion == Vector3.zero)
			{
				motion.y -= gravity * Time.deltaTime;
			}
			else
			{
				motion.y -= gravity * 0.3f * Time.deltaTime;
			}
		}
		else if (!FPCStatusJS.isDiving && !(gravity <= 0f))
		{
			// At the surface with positive gravity, only a still body sinks; a moving one keeps
			// the level path set above.
			if (motion == Vector3.zero)
			{
				motion.y -= gravity * Time.deltaTime;
			}
		}
		else if (!FPCStatusJS.isDiving && !(Time.time >= thresholdInternalTime) && !(gravity >= 0f))
		{
			// With negative gravity the surface body rises only during the surfacing window. When
			// still, the two steps add up to twice gravity, so gravity -2 lifts it 4 units per
			// second. When moving, the steps add up to 1.3 times gravity, or 2.6 units per second.
			if (motion == Vector3.zero)
			{
				motion.y -= gravity * Time.deltaTime;
			}
			else
			{
				motion.y -= gravity * 0.3f * Time.deltaTime;
			}
			if (!FPCStatusJS.isDiving && !(Time.time >= thresholdInternalTime) && !(gravity >= 0f))
			{
				motion.y -= gravity * Time.deltaTime;
			}
		}
		// The CharacterController applies the step and resolves collisions.
		controller.Move(motion);
	}
}
