/*
 * Drives a rear-wheel car from two on-screen joysticks. Each frame it reapplies the centre-of-mass
 * offsets, sets speed-based drag and derives engine RPM from the rear wheels. It then picks a gear
 * and sets engine pitch. Last, it applies drive torque from moveTouchPad's vertical position and
 * steering from throtleTouchPad's horizontal position.
 */
using System;
using UnityEngine;

[Serializable]
public class PlayerCarAndroid_Script : MonoBehaviour
{
	public WheelCollider FrontLeftWheel;

	public WheelCollider FrontRightWheel;

	public WheelCollider BackLeftWheel;

	public WheelCollider BackRightWheel;

	public float[] GearRatio;

	public float DifferentialRatio = 3.21f;

	public int CurrentGear;

	public float EngineTorque = 600f;

	public float MaxEngineRPM = 7000f;

	public float MinEngineRPM = 1000f;

	public float EngineRPM;

	public Joystick moveTouchPad;

	public Joystick throtleTouchPad;

	public float COMX;

	public float COMY = -0.2f;

	public float COMZ = 0.5f;

	public virtual void Start()
	{
		Vector3 centerOfMass = rigidbody.centerOfMass;
		centerOfMass.x = COMX;
		rigidbody.centerOfMass = centerOfMass;
		centerOfMass = rigidbody.centerOfMass;
		centerOfMass.y = COMY;
		rigidbody.centerOfMass = centerOfMass;
		centerOfMass = rigidbody.centerOfMass;
		centerOfMass.z = COMZ;
		rigidbody.centerOfMass = centerOfMass;
	}

	public virtual void Update()
	{
		// The offsets are reapplied every frame, so COMX, COMY and COMZ changes made while running
		// take effect.
		Vector3 centerOfMass = rigidbody.centerOfMass;
		centerOfMass.x = COMX;
		rigidbody.centerOfMass = centerOfMass;
		centerOfMass = rigidbody.centerOfMass;
		centerOfMass.y = COMY;
		rigidbody.centerOfMass = centerOfMass;
		centerOfMass = rigidbody.centerOfMass;
		centerOfMass.z = COMZ;
		rigidbody.centerOfMass = centerOfMass;
		rigidbody.drag = (rigidbody.velocity.magnitude / 250f);
		// The magnitude of the summed rear rpm, halved, times the gear and differential ratios,
		// clamped to 0..10000; for example, 300 rpm × 2.0 × 3.21 gives 1926.
		EngineRPM = Mathf.Abs(BackLeftWheel.rpm + BackRightWheel.rpm) / 2f * GearRatio[CurrentGear] * DifferentialRatio;
		if (EngineRPM > 10000f)
		{
			EngineRPM = 10000f;
		}
		if (EngineRPM < 0f)
		{
			EngineRPM = 0f;
		}
		ShiftGears();
		audio.pitch = Mathf.Abs(EngineRPM / MaxEngineRPM) + 0.5f;
		if (audio.pitch > 1.5f)
		{
			audio.pitch = 1.5f;
		}
		// Torque grows with the gear ratio and scales with joystick deflection times 100; a
		// centred stick gives zero drive.
		BackLeftWheel.motorTorque = -EngineTorque * GearRatio[CurrentGear] * DifferentialRatio * moveTouchPad.position.y * 100f;
		BackRightWheel.motorTorque = -EngineTorque * GearRatio[CurrentGear] * DifferentialRatio * moveTouchPad.position.y * 100f;
		FrontLeftWheel.steerAngle = 35f * throtleTouchPad.position.x;
		FrontRightWheel.steerAngle = 35f * throtleTouchPad.position.x;
	}

	/// <summary>
	/// This uses the same lowest-gear-under-max and highest-gear-over-min search as the AI car, but
	/// on the averaged rear rpm magnitude; if no gear qualifies, the gear is kept.
	/// </summary>
	public virtual void ShiftGears()
	{
		int appropriateGear;
		if (EngineRPM >= MaxEngineRPM)
		{
			appropriateGear = CurrentGear;
			for (int i = 0; i < GearRatio.Length; i++)
			{
				if (Mathf.Abs(BackLeftWheel.rpm + BackRightWheel.rpm) / 2f * GearRatio[i] * DifferentialRatio < MaxEngineRPM)
				{
					appropriateGear = i;
					break;
				}
			}
			CurrentGear = appropriateGear;
		}
		if (EngineRPM <= MinEngineRPM)
		{
			appropriateGear = CurrentGear;
			for (int j = GearRatio.Length - 1; j >= 0; j--)
			{
				if (Mathf.Abs(BackLeftWheel.rpm + BackRightWheel.rpm) / 2f * GearRatio[j] * DifferentialRatio > MinEngineRPM)
				{
					appropriateGear = j;
					break;
				}
			}
			CurrentGear = appropriateGear;
		}
	}
}
