// Stand-in for the engine's character-controller standard asset: only what the game's scripts call.
using UnityEngine;

public class CharacterMotorMovement {
	public float speed = 10f;
	public float jumpSpeed = 15f;
	public float gravity = 20f;
	public Vector3 velocity = Vector3.zero;
}

/// <summary>
/// Each frame, with control, it takes the input direction and jump; it then applies gravity and
/// moves the CharacterController by the velocity. The input is used up by the frame that reads it.
/// </summary>
[RequireComponent(typeof(CharacterController))]
public class CharacterMotor : MonoBehaviour {

	public bool canControl = true;
	public Vector3 inputMoveDirection = Vector3.zero;
	public bool inputJump = false;
	public CharacterMotorMovement movement = new CharacterMotorMovement();
	private bool jumping;

	void Update () {
		CharacterController controller = GetComponent<CharacterController>();
		if (canControl) {
			movement.velocity.x = inputMoveDirection.x * movement.speed;
			if (inputJump && controller.isGrounded) {
				movement.velocity.y = movement.jumpSpeed;
				jumping = true;
			}
		}
		inputMoveDirection = Vector3.zero;
		inputJump = false;
		movement.velocity.y -= movement.gravity * Time.deltaTime;
		controller.Move(movement.velocity * Time.deltaTime);
		if (controller.isGrounded) {
			movement.velocity.y = Mathf.Max(movement.velocity.y, 0);
			jumping = false;
		}
	}

	public void SetControllable (bool controllable) {
		canControl = controllable;
	}

	public void SetVelocity (Vector3 velocity) {
		movement.velocity = velocity;
	}

	public bool IsJumping () {
		return jumping;
	}
}
