/*
 * Shows a hover image and a tooltip box while the mouse is over this GUI texture. The mouse enter
 * and exit handlers swap the texture and set the tooltip flag. Update stores the flipped mouse
 * position, which OnGUI reads to place the box.
 */
using System;
using UnityEngine;
	
[System.Serializable]
public class GUITextureAsButton : MonoBehaviour{
public Texture normalTexture;
public Texture howerTexture;

private Vector2 mousePos;

private bool toolTip = false;

public GUISkin guiSkin;

public string textNoAchievement; 
public string textAchievement;  
public bool achievements = true;

/// <summary>
/// Cached here for use in OnGUI, with y turned from the screen's (up from the bottom) to the
/// GUI's (down from the top).
/// </summary>
public void Update () {
	mousePos = Input.mousePosition;
	mousePos.y = Screen.height - mousePos.y;
}

 public void OnMouseEnter(){
	guiTexture.texture = howerTexture;
	toolTip = true;
 }	
 
public void OnMouseExit(){
	guiTexture.texture = normalTexture;
	toolTip = false;
}

 public void OnGUI (){
 	GUI.skin = guiSkin;
 	if(toolTip){
 		// The flag only chooses which of the two texts is shown; placement is the same in both
 		// branches.
 		if(achievements == true){
		 	// The box goes right of the cursor on the left half of the screen and left of it on
		 	// the right half; exactly at the middle, none is drawn.
		 	if(mousePos.x < Screen.width/2)
				GUI.Box (new Rect (mousePos.x + 30, mousePos.y -100 , 570, 24), textAchievement);
			 else if(mousePos.x > Screen.width/2) 
				GUI.Box (new Rect (mousePos.x - 600, mousePos.y -100 , 570, 24), textAchievement);	
		}else{
			if(mousePos.x < Screen.width/2){
				GUI.Box (new Rect (mousePos.x + 30, mousePos.y -100 , 570, 24), textNoAchievement);
			}else if(mousePos.x > Screen.width/2){
				GUI.Box (new Rect (mousePos.x - 600, mousePos.y -100 , 570, 24), textNoAchievement);	
			}
		}
	}
 }



}
