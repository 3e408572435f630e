using UnityEngine;

/// <summary>
/// Feeds the player's axis and jump button to the CharacterMotor and turns him the way he moves:
/// y rotation 90 for +x, 270 for -x.
/// </summary>
[RequireComponent(typeof(CharacterMotor))]
public class VariablePlatformInputController : MonoBehaviour {

	public string horizontalAxis = "Horizontal";
	public string jumpButton = "Jump";
	private CharacterMotor motor;

	// Use this for initialization
	void Start () {
		motor = GetComponent<CharacterMotor>();
	}

	// Update is called once per frame
	void Update () {
		float direction = Input.GetAxis(horizontalAxis);
		motor.inputMoveDirection = new Vector3(direction, 0, 0);
		motor.inputJump = Input.GetButton(jumpButton);
		if (motor.canControl && direction != 0) {
			transform.rotation = Quaternion.Euler(0, direction > 0 ? 90 : 270, 0);
		}
	}
}
