/*
 * Resizes the listed GUI textures every frame, scaling a base size by how much the screen exceeds
 * or falls short of a native resolution.
 */
using System;
using UnityEngine;
	
[System.Serializable]
public class GUIResize : MonoBehaviour{

public GUITexture[] gameGUITextures;
public Vector2 TexturesNativeResolution = new Vector2(800, 600);
public float scaleImage;
public int scaleFactorX;
public int scaleFactorY;

	public void Start () {

	}

	public void Update () {
		// The smaller ratio keeps the image inside both dimensions; e.g. 1600x900 against 800x600
		// gives min(2, 1.5) = 1.5.
		scaleImage = Mathf.Min(Screen.width/TexturesNativeResolution.x, Screen.height/TexturesNativeResolution.y);
		foreach(GUITexture _gui in gameGUITextures)
			_gui.pixelInset = new Rect(0,0,scaleFactorX*scaleImage,scaleFactorY*scaleImage); 	
	}
	
	

}
