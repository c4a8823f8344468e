/*
 * Steers an AI car around the children of the object tagged AIWaypoints. Start lowers the centre
 * of mass and loads the waypoint list, reversed when the NormalReverse preference is Reverse. Each
 * Update, NavigateTowardsWaypoint turns the current waypoint's local position into steer and
 * throttle, reads that waypoint's WaypointBrake value, and moves to the next waypoint once within
 * 30 units. Engine RPM from the rear wheels then drives ShiftGears, sound pitch and rear motor
 * torque. If five seconds pass without reaching a waypoint, ResetAICarPosition puts the car on the
 * current waypoint, facing the next.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class AICar_Script : MonoBehaviour
{
	public WheelCollider FrontLeftWheel;

	public WheelCollider FrontRightWheel;

	public WheelCollider BackLeftWheel;

	public WheelCollider BackRightWheel;

	public GameObject FrontLeftWheelObj;

	public GameObject FrontRightWheelObj;

	public GameObject BackLeftWheelObj;

	public GameObject BackRightWheelObj;

	public float[] GearRatio;

	public float DifferentialRatio = 3.1f;

	public int CurrentGear;

	public float EngineTorque = 600f;

	public float MaxEngineRPM = 3000f;

	public float MinEngineRPM = 1000f;

	private float EngineRPM;

	public GameObject waypointContainer;

	/// <summary>
	/// Ordered waypoint transforms with the container left out; currentWaypoint indexes this list
	/// and wraps to 0.
	/// </summary>
	private UnityScript.Lang.Array waypoints;

	private int currentWaypoint;

	private float inputSteer;

	private float inputTorque;

	private int brake;

	private float speed;

	private float resetTime = 5f;

	/// <summary>
	/// Seconds since the last waypoint was reached or the last reset; going over resetTime triggers
	/// a reset.
	/// </summary>
	private float timeToReset;

	public virtual void Start()
	{
		Vector3 centerOfMass = rigidbody.centerOfMass;
		centerOfMass.y = -0.45f;
		rigidbody.centerOfMass = centerOfMass;
		centerOfMass = rigidbody.centerOfMass;
		centerOfMass.z = -0.15f;
		rigidbody.centerOfMass = centerOfMass;
		waypointContainer = GameObject.FindWithTag("AIWaypoints");
		GetWaypoints();
	}

	public virtual void Update()
	{
		speed = ForwardSpeed();
		timeToReset += Time.deltaTime;
		if (timeToReset > resetTime)
		{
			// The coroutine zeroes timeToReset before its first yield, so one timeout starts only
			// one reset.
			StartCoroutine(ResetAICarPosition());
		}
		// Drag grows with speed: for example, 50 units/s gives a drag of 0.2.
		rigidbody.drag = rigidbody.velocity.magnitude / 250f;
		NavigateTowardsWaypoint();
		// The mean rear-wheel rpm magnitude times the gear and differential ratios; for example,
		// 200 rpm with ratio 2.0 and 3.1 gives 1240.
		EngineRPM = (Mathf.Abs(BackLeftWheel.rpm) + Mathf.Abs(BackRightWheel.rpm)) / 2f * GearRatio[CurrentGear] * DifferentialRatio;
		ShiftGears();
		// Pitch runs from 0.5 at rest up to a cap of 1.5; for example, 1500 of 3000 RPM gives 1.0.
		audio.pitch = Mathf.Abs(EngineRPM / MaxEngineRPM) + 0.5f;
		if (audio.pitch > 1.5f)
		{
			audio.pitch = 1.5f;
		}
		BackLeftWheel.motorTorque = -EngineTorque / GearRatio[CurrentGear] * DifferentialRatio * inputTorque;
		BackRightWheel.motorTorque = -EngineTorque / GearRatio[CurrentGear] * DifferentialRatio * inputTorque;
		BackLeftWheel.brakeTorque = brake;
		BackRightWheel.brakeTorque = brake;
		FrontLeftWheel.brakeTorque = brake;
		FrontRightWheel.brakeTorque = brake;
		FrontLeftWheel.steerAngle = 35f * inputSteer;
		FrontRightWheel.steerAngle = 35f * inputSteer;
	}

	/// <summary>
	/// At or above MaxEngineRPM it picks the lowest gear that brings the left rear wheel's rpm
	/// under the maximum. At or below MinEngineRPM it picks the highest gear that brings it over
	/// the minimum. If no gear qualifies, the current gear stays.
	/// </summary>
	public virtual void ShiftGears()
	{
		int appropriateGear;
		if (EngineRPM >= MaxEngineRPM)
		{
			appropriateGear = CurrentGear;
			for (int i = 0; i < GearRatio.Length; i++)
			{
				if (BackLeftWheel.rpm * GearRatio[i] * DifferentialRatio < MaxEngineRPM)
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
				if (BackLeftWheel.rpm * GearRatio[j] * DifferentialRatio > MinEngineRPM)
				{
					appropriateGear = j;
					break;
				}
			}
			CurrentGear = appropriateGear;
		}
	}

	public virtual void GetWaypoints()
	{
		// GetComponentsInChildren also returns the container's own Transform, which the loop
		// skips; reversing the array first reverses the driving order.
		UnityScript.Lang.Array array = waypointContainer.GetComponentsInChildren(typeof(Transform));
		if (PlayerPrefs.GetString("NormalReverse") == "Reverse")
		{
			array.Reverse();
		}
		waypoints = new UnityScript.Lang.Array();
		foreach (Transform waypoint in array)
		{
			if (waypoint != waypointContainer.transform)
			{
				waypoints[waypoints.length] = waypoint;
			}
		}
	}

	public virtual void NavigateTowardsWaypoint()
	{
		Transform waypoint = waypoints[currentWaypoint] as Transform;
		brake = ((WaypointBrake)waypoint.GetComponent(typeof(WaypointBrake))).brake;
		// The waypoint is flattened to the car's height, so only the horizontal offset affects
		// steering and the 30-unit check.
		Vector3 relativeWaypointPosition = transform.InverseTransformPoint(new Vector3(waypoint.position.x, transform.position.y, waypoint.position.z));
		inputSteer = relativeWaypointPosition.x / relativeWaypointPosition.magnitude;
		// Steer is the sine of the angle to the waypoint, and throttle is its cosine minus the
		// steer magnitude. A waypoint dead ahead gives steer 0 and throttle 1; at 45° right, steer
		// is 0.707 and throttle 0; a waypoint behind gives negative throttle.
		inputTorque = Mathf.Abs(inputSteer) < 1f ? relativeWaypointPosition.z / relativeWaypointPosition.magnitude - Mathf.Abs(inputSteer) : 0f;
		if (relativeWaypointPosition.magnitude < 30f)
		{
			currentWaypoint++;
			if (currentWaypoint >= waypoints.length)
			{
				currentWaypoint = 0;
			}
			timeToReset = 0f;
		}
	}

	public virtual float ForwardSpeed()
	{
		return Vector3.Dot(gameObject.rigidbody.velocity, gameObject.transform.forward);
	}

	/// <summary>
	/// Disables wheel alignment on the four wheel objects and zeroes inputs, gear, drag, velocity
	/// and motor torque. It then moves the car onto the current waypoint and faces the next one,
	/// wrapping to the first, and re-enables alignment after 0.5 s.
	/// </summary>
	public virtual IEnumerator ResetAICarPosition()
	{
		Transform resetPosition = waypoints[currentWaypoint] as Transform;
		((WheelAlignment_Script)BackLeftWheelObj.GetComponent(typeof(WheelAlignment_Script))).enabled = false;
		((WheelAlignment_Script)BackRightWheelObj.GetComponent(typeof(WheelAlignment_Script))).enabled = false;
		((WheelAlignment_Script)FrontLeftWheelObj.GetComponent(typeof(WheelAlignment_Script))).enabled = false;
		((WheelAlignment_Script)FrontRightWheelObj.GetComponent(typeof(WheelAlignment_Script))).enabled = false;
		inputTorque = 0f;
		CurrentGear = 0;
		EngineRPM = 0f;
		inputSteer = 0f;
		rigidbody.drag = 0f;
		rigidbody.velocity = new Vector3(0f, 0f, 0f);
		BackLeftWheel.motorTorque = 0f;
		BackRightWheel.motorTorque = 0f;
		FrontLeftWheel.motorTorque = 0f;
		FrontRightWheel.motorTorque = 0f;
		timeToReset = 0f;
		Vector3 position = gameObject.transform.position;
		position.x = resetPosition.position.x;
		gameObject.transform.position = position;
		position = gameObject.transform.position;
		position.y = resetPosition.position.y;
		gameObject.transform.position = position;
		position = gameObject.transform.position;
		position.z = resetPosition.position.z;
		gameObject.transform.position = position;
		transform.LookAt((Transform)waypoints[(currentWaypoint + 1) % waypoints.length]);
		yield return new WaitForSeconds(0.5f);
		((WheelAlignment_Script)BackLeftWheelObj.GetComponent(typeof(WheelAlignment_Script))).enabled = true;
		((WheelAlignment_Script)BackRightWheelObj.GetComponent(typeof(WheelAlignment_Script))).enabled = true;
		((WheelAlignment_Script)FrontLeftWheelObj.GetComponent(typeof(WheelAlignment_Script))).enabled = true;
		((WheelAlignment_Script)FrontRightWheelObj.GetComponent(typeof(WheelAlignment_Script))).enabled = true;
	}
}
