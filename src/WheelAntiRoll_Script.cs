/*
 * Each physics step, this pushes an axle's two wheels in opposite directions in proportion to
 * their difference in suspension travel, which resists body roll.
 */
using UnityEngine;

[System.Serializable]
public partial class WheelAntiRoll_Script : MonoBehaviour {

	public WheelCollider 	WheelL;
	public WheelCollider 	WheelR;
	public float 			AntiRoll = 5000;

	public virtual void FixedUpdate () {
		WheelHit	hit = default(WheelHit);
		float 		travelL = 1;
		float 		travelR = 1;
		bool 		groundedL = WheelL.GetGroundHit(out hit);
		// Travel is the fraction of suspension extended, where 0 means fully compressed, and a
		// wheel that is not grounded keeps 1.
		if (groundedL) travelL = (-WheelL.transform.InverseTransformPoint(hit.point).y - WheelL.radius) / WheelL.suspensionDistance;
		bool 		groundedR = WheelR.GetGroundHit(out hit);
		if (groundedR) travelR = (-WheelR.transform.InverseTransformPoint(hit.point).y - WheelR.radius) / WheelR.suspensionDistance;
		float 		antiRollForce = (travelL - travelR) * AntiRoll;
		if (groundedL) rigidbody.AddForceAtPosition(WheelL.transform.up * -antiRollForce, WheelL.transform.position);
		if (groundedR) rigidbody.AddForceAtPosition(WheelR.transform.up * antiRollForce, WheelR.transform.position);
	}
	
}
