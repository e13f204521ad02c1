/*
 * Groups movement and camera-effect tuning values into plain classes: one each for kick, side
 * kick, above kick, push, acceleration, prone, crouch, sprint and fall, plus two for camera fall
 * and jump effects. None has behaviour: each constructor only assigns default values, and any
 * field it skips keeps the C# default (false, 0 or null). The Serializable attribute lets Unity
 * store and edit these objects when they are held as fields of serialized components. Prone,
 * crouch and sprint each build their own AccelOptions instance, so changing one ability's
 * acceleration leaves the others untouched.
 */
using UnityEngine;

// -- KICK
[System.SerializableAttribute]
public class KickOptions
{
	public bool canKick;	
	public float tapSpeed;				
	public float backwardsVelocity;
	public float upVelocity;
	public float minDistance;
	public float height;	
	public float heightVelMultiplier; // it keeps the same movement in each height
	
	// Players, enemies, objects 
	public bool canPush;
	public float pushPower;
	public float pushPowerEnemy;
	
	// Extras
	public float kickDamage;
	
	/// <summary>
	/// Assigns every field of the class, so a new instance relies on no C# default.
	/// </summary>
	public KickOptions () 
	{
		this.canKick = true;
		this.tapSpeed = 0.2f;
		this.backwardsVelocity = 10.0f;
		this.upVelocity = 8.0f;
		this.minDistance = 2.0f;
		this.height = 3.0f;
		this.heightVelMultiplier = 1.5f;
		// Players, enemies, objects 
		this.canPush = true;
		this.pushPower = 10;
		// The enemy push default is six times the general push power (60 against 10).
		this.pushPowerEnemy = 60;
		// Extras
		this.kickDamage = 33;
	}
} 


[System.SerializableAttribute]
public class SideKickOptions
{
	public bool canSideKick;

	public float sideVelocity;
	public float upVelocity;
	public float minDistance;
	
	// Players, enemies, objects 
	public bool canPush;
	public float pushPower;
	
	/// <summary>
	/// Defaults to a shorter minDistance (1 against 2) and a lower pushPower (6 against 10) than
	/// KickOptions.
	/// </summary>
	public SideKickOptions () 
	{
		this.canSideKick = true;

		this.sideVelocity = 12.0f;
		this.upVelocity = 8.0f;
		this.minDistance = 1.0f;
		// Players, enemies, objects 
		this.canPush = true;
		this.pushPower = 6;
	}
}


[System.SerializableAttribute]	
public class AboveKickOptions
{
	public bool canAboveKick;

	public float forwardVelocity, upVelocity;
	
	// Extras
	public float kickDamage;
	public float minDistance;
	public float checkRatio;
	
	public AboveKickOptions ()
	{
		this.canAboveKick = true;

		this.forwardVelocity = 18;
		this.upVelocity = 12;
		this.kickDamage = 33;
		this.minDistance = 2;
		this.checkRatio = 0.1f;
	}
}



[System.SerializableAttribute]	
public class PushOptions
{ 
	public bool canPush;
	public bool useKey;
	public float pushPower;
	
	/// <summary>
	/// useKey is not assigned here, so it starts false.
	/// </summary>
	public PushOptions ()
	{
		this.canPush = true;
		this.pushPower = 6;
	}
}



[System.SerializableAttribute]	
public class AccelOptions
{
	public bool defaultAccel;
	public float maxGroundAccel;
	public float maxAirAccel;
	public float delayTimeDecel;
	
	public AccelOptions ()
	{
		// Every AccelOptions starts with the same values, so a ground limit of 30 is three times
		// the air limit of 10.
		this.defaultAccel = true;
		this.maxGroundAccel = 30;
		this.maxAirAccel = 10;
		this.delayTimeDecel = 0.5f;
	}
}


[System.SerializableAttribute]	
public class ProneOptions
{
	public bool canProne;
	public bool isSustained;
	public float height;
	public float proneSpeed;
	public float walkSpeed;
	public AccelOptions proneAccelOptions;
	
	// Camera in motion
	[System.NonSerializedAttribute]
	public float cameraMovTime;
	
	public ProneOptions ()
	{
		this.canProne = true;
		this.isSustained = true;
		this.height = 1;
		this.proneSpeed = 3;
		this.walkSpeed = 2;
		this.proneAccelOptions = new AccelOptions();
		
		// cameraMovTime is marked NonSerialized, so serialization neither saves nor restores it,
		// and it takes this value of 1 on every new instance.
		this.cameraMovTime = 1;
	}
}


[System.SerializableAttribute]	
public class CrouchOptions
{
	public bool canCrouch;
	public bool isSustained;
	public float height;
	public float crouchSpeed;
	public float walkSpeed;
	public AccelOptions crouchAccelOptions;
	
	// Camera in motion
	[System.NonSerializedAttribute]
	public float cameraMovTime;
	
	public CrouchOptions ()
	{
		this.canCrouch = true;
		this.isSustained = true;
		this.height = 0.1f;
		this.crouchSpeed = 10;
		this.walkSpeed = 1;
		this.crouchAccelOptions = new AccelOptions();
		
		// As in ProneOptions, this non-serialized camera time is not saved and is set to 1 on each
		// construction.
		this.cameraMovTime = 1;
	}
}


[System.SerializableAttribute]	
public class SprintOptions
{
	public bool canSprint;		
	public bool isSustained;
	public float runSpeed;
	public AccelOptions sprintAccelOptions;
	public float sprintTime;
	public float recoveryRatio;
	public float minSprintValue;
	/// <summary>
	/// The constructor leaves SprintGUI null until something assigns a scene object to it.
	/// </summary>
	public GameObject SprintGUI;
	public float jumpSustractTime;
	public float minJumpValue;
	public bool canSprintInAir;
	/// <summary>
	/// cameraFovChange is not set by the constructor, so it starts false even though cameraFovValue
	/// and cameraFovSpeed get defaults.
	/// </summary>
	public bool cameraFovChange;
	public float cameraFovValue;
	public float cameraFovSpeed;
	public float dirtyLensFovCompensation;
	
	public SprintOptions ()
	{
		this.canSprint = true;		
		this.isSustained = true;
		this.runSpeed = 8;
		this.sprintAccelOptions = new AccelOptions();
		this.sprintTime = 50;
		this.recoveryRatio = 1;
		this.minSprintValue = 2;
		this.jumpSustractTime = 2;
		this.minJumpValue = 2;
		this.canSprintInAir = true;
		this.cameraFovValue = 68;
		this.cameraFovSpeed = 2;
		this.dirtyLensFovCompensation = 0.25f;
	}
}


[System.SerializableAttribute]	
public class FallOptions
{
	public bool canGetDamage;
	/// <summary>
	/// The three speed thresholds default in ascending order: 1, then 10, then 18.
	/// </summary>
	public int fallMinimunSpeed;
	public int fallHighSpeed;
	public int fallDamageSpeed;
	public float damagePercent;
	
	public FallOptions ()
	{
		this.canGetDamage = true;
		this.fallMinimunSpeed = 1;
		this.fallHighSpeed = 10;
		this.fallDamageSpeed = 18;
		this.damagePercent = 0.25f;
	}
}


// -- CAMERA OPTIONS

[System.SerializableAttribute]	
public class CameraFallOptions
{
	public bool enableEffects;
	
	public float NormalTime;
	public float NormalPos;
	public float NormalRotTime;
	/// <summary>
	/// NormalRotAngle is not assigned, so the normal tier starts with an angle of 0, while High and
	/// Damage default to 9 and 18.
	/// </summary>
	public int NormalRotAngle;
	
	public float HighTime;
	public float HighPos;
	public float HighRotTime;
	public int HighRotAngle;
	
	public float DamageTime;
	public float DamagePos;
	public float DamageRotTime;
	public int DamageRotAngle;
	
	public CameraFallOptions ()
	{
		this.enableEffects = true;
		
		// Across the Normal, High and Damage tiers the times grow (1, 1.2, 1.6) while the
		// positions shrink (0.6, 0.4, 0.2).
		this.NormalTime = 1;
		this.NormalPos = 0.6f;
		this.NormalRotTime = 1;
		
		this.HighTime = 1.2f;
		this.HighPos = 0.4f;
		this.HighRotTime = 1.2f;
		this.HighRotAngle = 9;
		
		this.DamageTime = 1.6f;
		this.DamagePos = 0.2f;
		this.DamageRotTime = 1.6f;
		this.DamageRotAngle = 18;
	}
}


[System.SerializableAttribute]	
public class CameraJumpOptions
{
	public bool enableEffects;
	
	public float JumpTime;
	public float JumpPos;
	public float JumpRotTime;
	public int JumpRotAngle;
	
	/// <summary>
	/// Assigns every field, so no jump value relies on a C# default.
	/// </summary>
	public CameraJumpOptions ()
	{
		this.enableEffects = true;
		
		this.JumpTime = 2;
		this.JumpPos = 1.2f;
		this.JumpRotTime = 2;
		this.JumpRotAngle = 2;
	}
}
