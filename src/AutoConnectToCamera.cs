/*
 * Points the main camera's SmoothFollow at this object on start: always in single-player, and in
 * multiplayer only when this instance's network view is locally owned.
 */
using System;
using UnityEngine;

[Serializable]
public class AutoConnectToCamera : MonoBehaviour
{
	private SmoothFollow smoothFollow;

	public virtual void Start()
	{
		if (PlayerPrefs.GetString("Single/Multiplayer") == "Single")
		{
			smoothFollow = (SmoothFollow)Camera.main.GetComponent(typeof(SmoothFollow));
			smoothFollow.target = gameObject.transform;
		}
		else if (PlayerPrefs.GetString("Single/Multiplayer") == "Multiplayer" && networkView.isMine)
		{
			smoothFollow = (SmoothFollow)Camera.main.GetComponent(typeof(SmoothFollow));
			smoothFollow.target = gameObject.transform;
		}
	}
}
