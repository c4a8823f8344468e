using UnityEngine;

/// <summary>
/// Puts the two extremum slip values into all four wheels every frame, so a script that changes
/// them (PlayerCar_Script's Brake) changes the wheels' grip.
/// </summary>
[System.Serializable]
public class WheelFriction_Script : MonoBehaviour {

	public WheelCollider FrontLeftWheel;
	public WheelCollider FrontRightWheel;
	public WheelCollider BackLeftWheel;
	public WheelCollider BackRightWheel;
	public float ForwardExtremumSlip = 1;
	public float SidewaysExtremumSlip = 1;
	
	// Update is called once per frame
	void Update ()
	{
		SetSlip(FrontLeftWheel);
		SetSlip(FrontRightWheel);
		SetSlip(BackLeftWheel);
		SetSlip(BackRightWheel);
	}
	
	void SetSlip (WheelCollider wheel)
	{
		// WheelFrictionCurve is a struct, so the getter returns a copy that must be assigned back.
		WheelFrictionCurve forwardFriction = wheel.forwardFriction;
		forwardFriction.extremumSlip = ForwardExtremumSlip;
		wheel.forwardFriction = forwardFriction;
		
		WheelFrictionCurve sidewaysFriction = wheel.sidewaysFriction;
		sidewaysFriction.extremumSlip = SidewaysExtremumSlip;
		wheel.sidewaysFriction = sidewaysFriction;
	}
}
