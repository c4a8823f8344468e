/*
 * Ends the run on a hard hit by an AI car: above relative speed 1000 it shows a crash message,
 * slows time, then fades out and reloads the current level.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class ForceOnImpact : MonoBehaviour
{
	public GUIText GUI_GameCondition;

	public virtual void Start()
	{
		GUI_GameCondition = (GUIText)GameObject.Find("GUI_GameCondition").GetComponent(typeof(GUIText));
	}

	public virtual void OnCollisionEnter(Collision col)
	{
		if (col.collider.tag != "AICarCollider" && col.collider.tag != "AICar")
		{
			return;
		}
		if (!(col.relativeVelocity.magnitude <= 1000f))
		{
			GUI_GameCondition.text = "You Crashed";
			StartCoroutine(RestartLevel());
		}
	}

	public virtual IEnumerator RestartLevel()
	{
		Time.timeScale = 0.2f;
		// WaitForSeconds counts scaled time, so at 0.2 this waits about ten real seconds.
		yield return new WaitForSeconds(2f);
		LevelLoadFade.FadeAndLoadLevel(Application.loadedLevelName, Color.black, 0.5f);
	}

	public virtual void DestroyCar()
	{
		Destroy(gameObject);
	}
}
