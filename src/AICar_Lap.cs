/*
 * Counts a lap on each entry into a PlayerWaypoints-tagged trigger, ignoring repeats within five
 * seconds.
 */
using System;
using UnityEngine;

[Serializable]
public class AICar_Lap : MonoBehaviour
{
	public int lap;

	private float timeTemp;

	public virtual void OnTriggerEnter(Collider other)
	{
		if (other.tag == "PlayerWaypoints" && Time.time > timeTemp)
		{
			timeTemp = Time.time + 5f;
			lap++;
		}
	}
}
