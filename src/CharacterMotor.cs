using UnityEngine;

[System.Serializable]
public class CharacterMotor : MonoBehaviour {
	// Set by the input controller every frame
	public Vector3 inputMoveDirection;
	public bool inputJump;

	public float maxSpeed;
	public float jumpSpeed;
	public float gravity;

	float groundHeight;
	float verticalSpeed;

	public CharacterMotor()
	{
		maxSpeed = 6;
		jumpSpeed = 6;
		gravity = 20;
	}

	// There is no character collision, so the ground is the height the character starts at.
	public virtual void Start () {
		groundHeight = transform.position.y;
	}

	public virtual void Update () {
		Vector3 position = transform.position + inputMoveDirection * maxSpeed * Time.deltaTime;
		// Jump only from the ground
		if (inputJump && position.y <= groundHeight)
			verticalSpeed = jumpSpeed;
		verticalSpeed -= gravity * Time.deltaTime;
		position.y += verticalSpeed * Time.deltaTime;
		// Land back on the ground
		if (position.y <= groundHeight)
		{
			position.y = groundHeight;
			verticalSpeed = 0;
		}
		transform.position = position;
	}
}
