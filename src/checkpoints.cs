/*
 * Counts checkpoints and laps when the locally owned car enters this trigger, then updates the
 * checkpoint highlight and the text under the main camera. Update finds a car by tag; the trigger
 * handler replaces it with the local car.
 */
using System;
using UnityEngine;
	
[System.Serializable]
public class checkpoints : MonoBehaviour{
private Transform playerTransform;
private player playerScript;




public void Update (){
	
	if(playerTransform == null && GameObject.FindWithTag ("InstantiateCar")) {	
	playerTransform = GameObject.FindWithTag("InstantiateCar").transform;
	playerScript = playerTransform.GetComponent<player>();
    }
	
}


public void OnTriggerEnter (Collider other){


	if(other.CompareTag("Player")){

		// The locally owned car that entered is the one counted: in multiplayer the first car
		// found by tag in Update can be the other peer's copy.
		if(other.gameObject.transform.root.networkView.isMine){ playerTransform = other.gameObject.transform.root; playerScript = playerTransform.GetComponent<player>(); }
		// Only the player's expected next checkpoint counts, so entering any other one, or the
		// same one twice, changes nothing.
		if(other.gameObject.transform.root.networkView.isMine && transform == playerTransform.GetComponent<player>().checkPointArray[playerScript.currentCheckpoint].transform){
			if(playerScript.currentCheckpoint + 1 < playerTransform.GetComponent<player>().checkPointArray.Length){
				// The lap grows on leaving checkpoint 0, so the first pass starts lap 1.
				if(playerScript.currentCheckpoint == 0){
					playerScript.currentLap = playerScript.currentLap + 1;
				}
				playerScript.currentCheckpoint = playerScript.currentCheckpoint + 1 ;
				
				
				
			}
			else {
				// The last checkpoint wraps the index to 0; with 5 checkpoints, index 4 becomes 0.
				playerScript.currentCheckpoint = 0 ;
			}
			
			
			
			// The counters are updated first, so the highlight and text show the next checkpoint
			// to reach.
			visualAid();
			Camera.main.GetComponentInChildren<TextMesh>().text = "Checkpoint: " + playerScript.currentCheckpoint + " Lap: " + playerScript.currentLap;
		}
	}


}


/// <summary>
/// Dims all checkpoints to alpha 0.2, then raises the current one to 0.8; reversing the steps would
/// dim it too.
/// </summary>
public void visualAid(){
	foreach(Component _c in playerTransform.GetComponent<player>().checkPointArray){
		Color colorAlpha = _c.renderer.material.color;
		colorAlpha.a = 0.2f;
		_c.renderer.material.color = colorAlpha;
	}
	Color colorAlphaEnabled = playerTransform.GetComponent<player>().checkPointArray[ playerScript.currentCheckpoint ].renderer.material.color;
	colorAlphaEnabled.a = 0.8f;
	playerTransform.GetComponent<player>().checkPointArray[ playerScript.currentCheckpoint ].renderer.material.color = colorAlphaEnabled;
}



}
