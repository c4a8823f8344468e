/*
 * Widens this GUI texture once, on wake, so its image keeps its own proportions on the current
 * screen.
 */
using System;
using UnityEngine;
	
[System.Serializable]
public class AspectCorrection : MonoBehaviour{


	public void Awake(){RefreshAspect();}
	public void RefreshAspect(){
		
		float VertScale = 1.0f / Camera.main.aspect;
		Texture texture = ((GUITexture)guiElement).texture;
		Vector3 scale = transform.localScale;
		// Example: aspect 1.6, y scale 0.5 and a 200x100 texture give 0.5 × 0.625 × 2 = 0.625.
		scale.x = transform.localScale.y * VertScale * texture.width / texture.height;
		transform.localScale = scale;
		transform.position = transform.localPosition;
	}




}
