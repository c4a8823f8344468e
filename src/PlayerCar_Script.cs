/*
 * Drives the player's rear-wheel car from keyboard axes. Start captures the WheelFriction_Script
 * slip values that Brake restores later, so Start must run before any braking. Each Update handles
 * resets, reapplies the centre of mass and drag, then derives RPM, gear and pitch. It then reduces
 * steering at high speed using the static Speedo.speed and applies torque or brakes. Braking
 * zeroes the friction slip extremes and applies heavy brake torque. ResetCarPosiotion uses the
 * player component's checkpoint array and counters to put the car back at the last passed
 * checkpoint.
 */
using System;
using UnityEngine;

[Serializable]
public class PlayerCar_Script : MonoBehaviour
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

	public float COMX;

	public float COMY = -0.2f;

	public float COMZ = 0.5f;

	public float minSterring;

	public float maxSterring = 35f;

	public float highSpeed;

	public float sterring;

	private Speedo spedo;

	private player playerScript;

	private WheelFriction_Script wheelFriction_Script;

	/// <summary>
	/// Original slip values, restored whenever the brakes are released.
	/// </summary>
	private float forwardExtremumSlipTemp;

	private float sidewaysExtremumSlipTemp;

	private float resetTime = 2.5f;

	/// <summary>
	/// Seconds with at least one wheel off the ground; being grounded zeroes it.
	/// </summary>
	private float timeToReset;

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
		spedo = (Speedo)FindObjectOfType(typeof(Speedo));
		wheelFriction_Script = (WheelFriction_Script)gameObject.GetComponent(typeof(WheelFriction_Script));
		playerScript = (player)gameObject.GetComponent(typeof(player));
		forwardExtremumSlipTemp = wheelFriction_Script.ForwardExtremumSlip;
		sidewaysExtremumSlipTemp = wheelFriction_Script.SidewaysExtremumSlip;
	}

	public virtual void Update()
	{
		if (!FrontLeftWheel.isGrounded || !FrontRightWheel.isGrounded || !BackLeftWheel.isGrounded || !BackRightWheel.isGrounded)
		{
			timeToReset += Time.deltaTime;
			if (timeToReset > resetTime)
			{
				// After 2.5 s of any wheel being airborne, the car returns to the last checkpoint.
				ResetCarPosiotion();
				timeToReset = 0f;
			}
			else if (Input.GetKeyDown(KeyCode.R))
			{
				ResetCarPosiotion();
				timeToReset = 0f;
			}
		}
		else
		{
			timeToReset = 0f;
		}
		// The R key resets even when all wheels are grounded.
		if (Input.GetKeyDown(KeyCode.R))
		{
			ResetCarPosiotion();
			timeToReset = 0f;
		}
		// Overwrites the inspector default every frame; GetInt returns 0 when the key is absent,
		// which gives zero maximum steering.
		maxSterring = PlayerPrefs.GetInt("steeringSensitivity");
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
		// Clamped to 0..MaxEngineRPM, so at the cap the upshift test in ShiftGears (>=
		// MaxEngineRPM) fires.
		EngineRPM = Mathf.Abs(BackLeftWheel.rpm + BackRightWheel.rpm) / 2f * GearRatio[CurrentGear] * DifferentialRatio;
		if (EngineRPM > MaxEngineRPM)
		{
			EngineRPM = MaxEngineRPM;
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
		// Above highSpeed, steering lerps toward minSterring as speed rises. For example,
		// highSpeed 50 at speed 100 gives t = 0.5, the midpoint. A negative speed makes t
		// negative, which clamps to 0 and gives minSterring.
		sterring = Mathf.Abs(Speedo.speed) > highSpeed ? Mathf.Lerp(minSterring, maxSterring, highSpeed / Speedo.speed) : maxSterring;
		// Drive torque is applied only with all wheels grounded and throttle input. Otherwise the
		// engine drives no more: the car brakes at speed 20 or below, and above 20 it rolls on
		// with the previous brake state.
		BackLeftWheel.motorTorque = 0f;
		BackRightWheel.motorTorque = 0f;
		if (FrontLeftWheel.isGrounded && FrontRightWheel.isGrounded && BackLeftWheel.isGrounded && BackRightWheel.isGrounded && Input.GetAxis("Vertical") != 0f)
		{
			Brake(false);
			// Torque is -EngineTorque × gear ratio × differential × axis × 100, so it rises in
			// higher gears and reverses with negative input.
			BackLeftWheel.motorTorque = -EngineTorque * GearRatio[CurrentGear] * DifferentialRatio * Input.GetAxis("Vertical") * 100f;
			BackRightWheel.motorTorque = -EngineTorque * GearRatio[CurrentGear] * DifferentialRatio * Input.GetAxis("Vertical") * 100f;
		}
		else if (!(Speedo.speed > 20f))
		{
			Brake(true);
		}
		if (Input.GetButton("Horizontal"))
		{
			// The angle is divided by speed/15, clamped to 1..20. Below 15 there is no reduction;
			// at 45 it is a third. With the button released, the decaying axis steers at half
			// strength.
			FrontLeftWheel.steerAngle = sterring * Input.GetAxis("Horizontal") / Mathf.Clamp(rigidbody.velocity.magnitude / 15f, 1f, 20f);
			FrontRightWheel.steerAngle = sterring * Input.GetAxis("Horizontal") / Mathf.Clamp(rigidbody.velocity.magnitude / 15f, 1f, 20f);
		}
		else
		{
			FrontLeftWheel.steerAngle = sterring * Input.GetAxis("Horizontal") * 0.5f / Mathf.Clamp(rigidbody.velocity.magnitude / 15f, 1f, 20f);
			FrontRightWheel.steerAngle = sterring * Input.GetAxis("Horizontal") * 0.5f / Mathf.Clamp(rigidbody.velocity.magnitude / 15f, 1f, 20f);
		}
	}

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

	/// <summary>
	/// Releasing restores the saved slip values and zeroes all brake torque. Braking zeroes both
	/// slip extremes and applies 50000 per wheel, or 10000 while steering input is non-zero.
	/// </summary>
	public virtual void Brake(bool brake)
	{
		if (!brake)
		{
			wheelFriction_Script.ForwardExtremumSlip = forwardExtremumSlipTemp;
			wheelFriction_Script.SidewaysExtremumSlip = sidewaysExtremumSlipTemp;
			FrontLeftWheel.brakeTorque = 0f;
			FrontRightWheel.brakeTorque = 0f;
			BackLeftWheel.brakeTorque = 0f;
			BackRightWheel.brakeTorque = 0f;
		}
		else if (brake)
		{
			wheelFriction_Script.ForwardExtremumSlip = 0f;
			wheelFriction_Script.SidewaysExtremumSlip = 0f;
			if (Input.GetAxis("Horizontal") == 0f)
			{
				FrontLeftWheel.brakeTorque = 50000f;
				FrontRightWheel.brakeTorque = 50000f;
				BackLeftWheel.brakeTorque = 50000f;
				BackRightWheel.brakeTorque = 50000f;
			}
			else
			{
				FrontLeftWheel.brakeTorque = 10000f;
				FrontRightWheel.brakeTorque = 10000f;
				BackLeftWheel.brakeTorque = 10000f;
				BackRightWheel.brakeTorque = 10000f;
			}
		}
	}

	/// <summary>
	/// Picks the checkpoint before the current one: the first at the race start (checkpoint 0, lap
	/// 0), the last array element at checkpoint 0 on later laps, otherwise the previous index. The
	/// car goes 0.8 below that point, facing the checkpoint's forward direction.
	/// </summary>
	public virtual void ResetCarPosiotion()
	{
		Transform checkpoint = null;
		if (playerScript.currentCheckpoint == 0 && playerScript.currentLap == 0)
		{
			checkpoint = playerScript.checkPointArray[0].transform;
		}
		else if (playerScript.currentCheckpoint == 0)
		{
			checkpoint = playerScript.checkPointArray[playerScript.checkPointArray.Length - 1].transform;
		}
		else if (playerScript.currentCheckpoint > 0)
		{
			checkpoint = playerScript.checkPointArray[playerScript.currentCheckpoint - 1].transform;
		}
		Vector3 position = gameObject.transform.position;
		position.x = checkpoint.position.x;
		gameObject.transform.position = position;
		position = gameObject.transform.position;
		position.y = checkpoint.position.y - 0.8f;
		gameObject.transform.position = position;
		position = gameObject.transform.position;
		position.z = checkpoint.position.z;
		gameObject.transform.position = position;
		transform.rotation = Quaternion.LookRotation(checkpoint.forward);
	}
}
