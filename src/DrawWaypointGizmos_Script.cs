/*
 * Draws a radius-1 sphere gizmo at every active child Transform to show waypoints in the editor.
 */
using UnityEngine;

[System.Serializable]
public class DrawWaypointGizmos_Script : MonoBehaviour {

	public DrawWaypointGizmos_Script () {
		
	}
	
	public void OnDrawGizmos () {		
		// The result includes this object's own Transform, so the parent also gets a sphere.
		Component[] waypoints = this.gameObject.GetComponentsInChildren(typeof(Transform));
				
		foreach(Transform waypoint in waypoints) {
			Gizmos.DrawSphere(waypoint.position, 1.0f);
		}
	}
}
