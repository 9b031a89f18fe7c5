using UnityEngine;

[RequireComponent (typeof(CharacterMotor))]
[AddComponentMenu ("Character/FPS Input Controller")]
[System.Serializable()]
public class FPSInputController : MonoBehaviour {
	
	private CharacterMotor motor;
public FPSInputController () {}

	// Use this for initialization
	public virtual void  Awake () {
		motor = (CharacterMotor)GetComponent(typeof(CharacterMotor));
	}
	
	// Update is called once per frame
	public virtual void  Update () {
		// Get the input vector from kayboard or analog stick
		var directionVector = new Vector3(Input.GetAxis("Horizontal"), 0, Input.GetAxis("Vertical"));
		
		// A zero vector is skipped because dividing it by its zero length would give NaN.
		if (directionVector != Vector3.zero) {
			// Get the length of the directon vector and then normalize it
			// Dividing by the length is cheaper than normalizing when we already have the length anyway
			var directionLength = directionVector.magnitude;
			directionVector = directionVector / directionLength;
			
			// Make sure the length is no bigger than 1
			directionLength = Mathf.Min(1, directionLength);
			
			// Make the input vector more sensitive towards the extremes and less sensitive in the middle
			// This makes it easier to control slow speeds when using analog sticks
			directionLength = directionLength * directionLength;
			
			// Multiply the normalized direction vector by the modified length
			directionVector = directionVector * directionLength;
		}
		
		// Apply the direction to the CharacterMotor
		motor.inputMoveDirection = transform.rotation * directionVector;
		// Held state is sent every frame, so jumping follows the button while it stays down.
		motor.inputJump = Input.GetButton("Jump");
	}
}
