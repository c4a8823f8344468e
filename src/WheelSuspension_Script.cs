/*
 * Each frame, pushes the inspector values onto four wheel colliders: one radius, suspension travel
 * and damper for all, with a separate spring force for the front and rear pairs. JointSpring is a
 * struct, so each change is made on a copy read from the collider and then written back.
 */
using UnityEngine;

[System.Serializable]
public class WheelSuspension_Script : MonoBehaviour {

	public WheelCollider FrontLeftWheel;
	public WheelCollider FrontRightWheel;
	public WheelCollider BackLeftWheel;
	public WheelCollider BackRightWheel;
	public float wheelRadius = 0.33f;
	public float springLength = 0.1f;
	public float damperForce = 50;
	/// <summary>
	/// The defaults make the front springs stiffer than the rear, 8500 against 5500.
	/// </summary>
	public float springForceFront = 8500;
	public float springForceRear = 5500;
	
	// Update is called once per frame
	void Update ()
	{
	
		// Because this runs in Update, inspector edits take effect on the next frame and overwrite
		// any values set on the collider itself.
		FrontLeftWheel.radius = wheelRadius;
		FrontLeftWheel.suspensionDistance = springLength;
		
		JointSpring suspensionSpringFL1 = FrontLeftWheel.suspensionSpring;
		suspensionSpringFL1.spring = springForceFront;
		FrontLeftWheel.suspensionSpring = suspensionSpringFL1;
		
		// Rereads the spring written just above, so setting the damper keeps the new spring force.
		JointSpring suspensionSpringFL2 = FrontLeftWheel.suspensionSpring;
		suspensionSpringFL2.damper = damperForce;
		FrontLeftWheel.suspensionSpring = suspensionSpringFL2;
	
		FrontRightWheel.radius = wheelRadius;
		FrontRightWheel.suspensionDistance = springLength;
		
		JointSpring suspensionSpringFR1 = FrontRightWheel.suspensionSpring;
		suspensionSpringFR1.spring = springForceFront;
		FrontRightWheel.suspensionSpring = suspensionSpringFR1;
		
		JointSpring suspensionSpringFR2 = FrontRightWheel.suspensionSpring;
		suspensionSpringFR2.damper = damperForce;
		FrontRightWheel.suspensionSpring = suspensionSpringFR2;
	

		BackLeftWheel.radius = wheelRadius;
		BackLeftWheel.suspensionDistance = springLength;
		
		JointSpring suspensionSpringBL1 = BackLeftWheel.suspensionSpring;
		suspensionSpringBL1.spring = springForceRear;
		BackLeftWheel.suspensionSpring = suspensionSpringBL1;
		
		JointSpring suspensionSpringBL2 = BackLeftWheel.suspensionSpring;
		suspensionSpringBL2.damper = damperForce;
		BackLeftWheel.suspensionSpring = suspensionSpringBL2;
		
		
		BackRightWheel.radius = wheelRadius;
		BackRightWheel.suspensionDistance = springLength;
		
		JointSpring suspensionSpringBR1 = BackRightWheel.suspensionSpring;
		suspensionSpringBR1.spring = springForceRear;
		BackRightWheel.suspensionSpring = suspensionSpringBR1;
		
		JointSpring suspensionSpringBR2 = BackRightWheel.suspensionSpring;
		suspensionSpringBR2.damper = damperForce;
		BackRightWheel.suspensionSpring = suspensionSpringBR2;
	}
}
