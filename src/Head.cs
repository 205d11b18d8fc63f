/*
 * Turns the head from WASD keys and right-button mouse drags, keeps pitch between 0 and 60 degrees
 * and yaw between -60 and 60, and eases the actual rotation toward that target.
 */
using UnityEngine;


public class Head: MonoBehaviour
{
	const float sensitivity = 120;
	
	Vector3 rotation;
	Vector3 targetRotation;
	Vector3 rotationVelocity;
	Vector3 lastMousePosition;
	
	void Start ()
	{
		rotation = transform.eulerAngles;
		targetRotation = rotation;
		lastMousePosition = Input.mousePosition;
	}
	
	void Update ()
	{
		// Keys turn pitch at 60 degrees per second and yaw at 120.
		if (Input.GetKey(KeyCode.W))
			targetRotation.x -= Time.deltaTime * sensitivity * 0.5f;
		if (Input.GetKey(KeyCode.S))
			targetRotation.x += Time.deltaTime * sensitivity * 0.5f;
		if (Input.GetKey(KeyCode.A))
			targetRotation.y -= Time.deltaTime * sensitivity;
		if (Input.GetKey(KeyCode.D))
			targetRotation.y += Time.deltaTime * sensitivity;
		if (Input.GetMouseButton(1))
		{
			Vector3 deltaMousePosition = Input.mousePosition - lastMousePosition;
			// Both axes divide by screen height, so a drag the full height of the screen turns 60
			// degrees.
			targetRotation.x += deltaMousePosition.y / Screen.height * 60;
			targetRotation.y -= deltaMousePosition.x / Screen.height * 60;
		}
		targetRotation.x = Mathf.Clamp(targetRotation.x, 0, 60);
		targetRotation.y = Mathf.Clamp(targetRotation.y, -60, 60);
		rotation = Vector3.SmoothDamp(rotation, targetRotation, ref rotationVelocity, 0.05f);
		transform.eulerAngles = rotation;
		// The position is recorded every frame, even with the button up, so a new drag starts from
		// a zero delta.
		lastMousePosition = Input.mousePosition;
	}
}
