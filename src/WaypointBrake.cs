/*
 * Holds one integer brake value; Start and Update are empty.
 */
using UnityEngine;

[System.Serializable]
public partial class WaypointBrake : MonoBehaviour {

	public int	brake;
	
	public virtual void Start () {
	
	}
	
	public virtual void Update () {
	
	}
	
}
