/*
 * Each physics step, this places and spins a visible wheel to follow its WheelCollider, and spawns
 * a slip prefab when sideways slip is large.
 */
using UnityEngine;

[System.Serializable]
public partial class WheelAlignment_Script : MonoBehaviour {

	public WheelCollider 	CorrespondingCollider;
	public GameObject 		SlipPrefab;
	private float 			RotationValue = 0f;

	public virtual void FixedUpdate () {
		RaycastHit	hit = default(RaycastHit);
		Vector3 	lp = CorrespondingCollider.transform.TransformPoint(CorrespondingCollider.center);
		// The ray probes down the full suspension travel plus the radius, so a hit puts the wheel
		// centre one radius above the ground.
		if (Physics.Raycast(lp, -CorrespondingCollider.transform.up, out hit, CorrespondingCollider.suspensionDistance + CorrespondingCollider.radius)) {
			transform.position = hit.point + CorrespondingCollider.transform.up * CorrespondingCollider.radius;
		}
		else {
			transform.position = lp - CorrespondingCollider.transform.up * CorrespondingCollider.suspensionDistance;
		}
		transform.rotation = CorrespondingCollider.transform.rotation * Quaternion.Euler(RotationValue, CorrespondingCollider.steerAngle, 0f);
		// Multiplying rpm by 6 gives degrees per second, since 360 degrees per revolution divided
		// by 60 seconds is 6.
		RotationValue += CorrespondingCollider.rpm * 6 * Time.deltaTime;
		WheelHit	CorrespondingGroundHit = default(WheelHit);
		CorrespondingCollider.GetGroundHit(out CorrespondingGroundHit);
		if ((Mathf.Abs(CorrespondingGroundHit.sidewaysSlip) > 2) && SlipPrefab) {
			Object.Instantiate(SlipPrefab, CorrespondingGroundHit.point, Quaternion.identity);
		}
	}
	
}
