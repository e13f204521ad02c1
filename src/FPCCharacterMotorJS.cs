using System;
using UnityEngine;

[Serializable]
public class FPCCharacterMotorMovement
{
	public float maxForwardSpeed;
	public float maxSidewaysSpeed;
	public float maxBackwardsSpeed;
	public float maxGroundAcceleration;
	public float maxAirAcceleration;
	public float gravity;
	[NonSerialized]
	public Vector3 velocity;
	[NonSerialized]
	public CollisionFlags collisionFlags;
	public FPCCharacterMotorMovement()
	{
		maxForwardSpeed = 6f;
		maxSidewaysSpeed = 6f;
		maxBackwardsSpeed = 6f;
		maxGroundAcceleration = 30f;
		maxAirAcceleration = 20f;
		gravity = 20f;
	}
}

/// <summary>
/// The height is what a jump reaches above the point it starts from.
/// </summary>
[Serializable]
public class FPCCharacterMotorJumping
{
	public bool enabled;
	public float height;
	[NonSerialized]
	public bool jumping;
	public FPCCharacterMotorJumping()
	{
		enabled = true;
		height = 1f;
	}
}

/// <summary>
/// Moves the player's CharacterController from inputMoveDirection and inputJump, which
/// FPCStatusJS sets each frame. OnFall is sent when the player leaves the ground and OnLand when
/// it lands, with velocity still holding the landing speed.
/// </summary>
[Serializable]
[RequireComponent(typeof(CharacterController))]
public class FPCCharacterMotorJS : MonoBehaviour
{
	[NonSerialized]
	public static bool canControl = true;
	public FPCCharacterMotorMovement movement;
	public FPCCharacterMotorJumping jumping;
	[NonSerialized]
	public Vector3 inputMoveDirection;
	[NonSerialized]
	public bool inputJump;
	private CharacterController controller;
	private bool grounded;
	private bool jumpUsed;
	private Vector3 groundNormal;
	public FPCCharacterMotorJS()
	{
		movement = new FPCCharacterMotorMovement();
		jumping = new FPCCharacterMotorJumping();
		groundNormal = Vector3.up;
	}
	
	public virtual void Awake()
	{
		controller = (CharacterController)GetComponent(typeof(CharacterController));
	}
	
	public virtual void FixedUpdate()
	{
		Vector3 input = canControl ? inputMoveDirection : Vector3.zero;
		bool jump = canControl && inputJump;
		// One press gives one jump: holding the button does not jump again on landing.
		if (!jump)
		{
			jumpUsed = false;
		}
		Vector3 local = transform.InverseTransformDirection(input);
		local = new Vector3(local.x * movement.maxSidewaysSpeed, 0f, local.z * (local.z > 0f ? movement.maxForwardSpeed : movement.maxBackwardsSpeed));
		Vector3 velocity = movement.velocity;
		Vector3 change = transform.TransformDirection(local) - new Vector3(velocity.x, 0f, velocity.z);
		float maxChange = (grounded ? movement.maxGroundAcceleration : movement.maxAirAcceleration) * Time.deltaTime;
		if (change.magnitude > maxChange)
		{
			change = change.normalized * maxChange;
		}
		velocity += change;
		velocity.y -= movement.gravity * Time.deltaTime;
		bool wasGrounded = grounded;
		if (grounded && jump && !jumpUsed && jumping.enabled)
		{
			velocity.y = Mathf.Sqrt(2f * jumping.height * movement.gravity);
			jumping.jumping = true;
			jumpUsed = true;
		}
		Vector3 before = transform.position;
		movement.collisionFlags = controller.Move(velocity * Time.deltaTime);
		grounded = controller.isGrounded;
		Vector3 moved = (transform.position - before) / Time.deltaTime;
		if (grounded && !wasGrounded)
		{
			movement.velocity = velocity;
			jumping.jumping = false;
			SendMessage("OnLand");
		}
		else if (!grounded && wasGrounded)
		{
			SendMessage("OnFall");
		}
		movement.velocity = new Vector3(moved.x, grounded ? 0f : moved.y, moved.z);
	}
	
	public virtual void OnControllerColliderHit(ControllerColliderHit hit)
	{
		if (hit.normal.y > 0f && hit.moveDirection.y < 0f)
		{
			groundNormal = hit.normal;
		}
	}
	
	public virtual bool IsGrounded()
	{
		return grounded;
	}
	
	public virtual bool IsJumping()
	{
		return jumping.jumping;
	}
	
	public virtual bool IsSliding()
	{
		return grounded && groundNormal.y < (float)Math.Cos(controller.slopeLimit * Math.PI / 180);
	}
	
	/// <summary>
	/// An upward velocity lifts the player off the ground, as kicks and bounces need.
	/// </summary>
	public virtual void SetVelocity(Vector3 _velocity)
	{
		movement.velocity = _velocity;
		if (_velocity.y > 0f)
		{
			grounded = false;
		}
	}
}
