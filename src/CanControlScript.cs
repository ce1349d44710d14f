/*
 * Moves a vehicle by tilt on Android or by the Horizontal and Vertical axes elsewhere: the
 * vertical reading sets a target speed that currentSpeed eases toward each frame, the horizontal
 * one steers only while moving, and no throttle brakes both rear wheels.
 */
using UnityEngine;

public class CanControlScript : MonoBehaviour
{
	[HideInInspector] public float currentSpeed;
	public GameObject playerAudio;

	public WheelCollider rearLeft;
	public WheelCollider rearRight;

	public float topSpeed = 20f;
	public float reverseSpeed = -8f;
	public float turnSpeed = 40f;
	public float brakeTorque = 500f;

	private Vector3 input;

	void Start()
	{
		currentSpeed = 0;
	}

	void Update()
	{
		input = Application.platform == RuntimePlatform.Android ? AccelerometerCalibrator.CalliberatedInput : new Vector3(Input.GetAxis("Horizontal"), Input.GetAxis("Vertical"), 0);

		// A small reading counts as no throttle, so a phone held level stops the truck
		if(Mathf.Abs(input.y) > 0.1f)
		{
			// Forward scales topSpeed, backward scales reverseSpeed: input.y 0.5 aims at 10,
			// input.y -0.5 at -4.
			float target = input.y > 0 ? topSpeed * input.y : reverseSpeed * -input.y;
			currentSpeed = Mathf.Lerp(currentSpeed, target, Time.deltaTime);
			rearLeft.brakeTorque = 0;
			rearRight.brakeTorque = 0;
		}
		else
		{
			// No throttle: ease to a full stop
			if(currentSpeed <= 0.1f && currentSpeed >= -0.1f)
				currentSpeed = 0f;
			else
				currentSpeed = Mathf.Lerp(currentSpeed, 0, Time.deltaTime);
			rearLeft.brakeTorque = brakeTorque;
			rearRight.brakeTorque = brakeTorque;
		}

		if(currentSpeed != 0)
		{
			this.transform.Rotate(0, input.x * turnSpeed * Time.deltaTime, 0);
		}
		this.transform.Translate(Vector3.forward * currentSpeed * Time.deltaTime);

		// Pitch runs from 0.5 at rest to 1.5 at topSpeed.
		playerAudio.audio.pitch = 0.5f + Mathf.Abs(currentSpeed) / topSpeed;
	}
}
