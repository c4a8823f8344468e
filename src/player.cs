/*
 * Resets lap and checkpoint counters at start and picks a waypoint group by tag from saved race
 * settings. The group's transforms become the checkpoint list that checkpoint triggers read and
 * advance.
 */
using System;
using UnityEngine;
	
[System.Serializable]
public class player : MonoBehaviour{

public Component[] checkPointArray;
public int currentCheckpoint;
public int currentLap;
public Vector3 startPos;
public GameObject waypointsLap;




public void Start (){
	
	//reset the properties to start the level
	currentCheckpoint = 0;
	currentLap = 0;
	
	//Program checkpoints
	if(PlayerPrefs.GetString("SingleRaceMenu") != "DriversLicense"){
	
	
		// Any other NormalReverse value leaves waypointsLap unchanged.
		if(PlayerPrefs.GetString("NormalReverse") == "Normal")
			 waypointsLap = GameObject.FindWithTag("PlayerWaypoints");
		 else if(PlayerPrefs.GetString("NormalReverse") == "Reverse")
			 waypointsLap = GameObject.FindWithTag("PlayerWaypointsReverse");
		
	}else if(PlayerPrefs.GetString("Single/Multiplayer") == "Single") {
		if(PlayerPrefs.GetString("SingleRaceMenu") == "DriversLicense")
			waypointsLap = GameObject.FindWithTag("PlayerWaypointsLicense");
	}
	
	// GetComponentsInChildren also returns the group's own transform, so the parent is in the list
	// too.
	checkPointArray = waypointsLap.GetComponentsInChildren(typeof(Transform));
	
	

	// The same dimming and highlight as visualAid, here for index 0.
	foreach(Component _c in checkPointArray){
		Color colorAlpha = _c.renderer.material.color;
		colorAlpha.a = 0.2f;
		_c.renderer.material.color = colorAlpha;
	}
	Color colorAlphaEnabled = checkPointArray[ 0 ].renderer.material.color;
	colorAlphaEnabled.a = 0.8f;
	checkPointArray[ 0 ].renderer.material.color = colorAlphaEnabled;
	
	// Kept as the car's position when the level starts.
	startPos = transform.position;
	
}




}
