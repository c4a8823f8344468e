using UnityEngine;

[System.Serializable]
public class InstantiateSelectedAICar : MonoBehaviour {

	/// <summary>
	/// AICar1 and Waypoint share the 1-based Track index and must list tracks in the same order.
	/// </summary>
	public GameObject[] AICar1;
	public GameObject[] Waypoint;
	/// <summary>
	/// Set only when NormalReverse is "Normal" or "Reverse".
	/// </summary>
	private GameObject InsPosition;
	private GameObject AIWaypoints;
	// Initialization function
	void  Awake (){
		// If the single player mode is selected.
		if (PlayerPrefs.GetString("Single/Multiplayer") == "Single") {
			// If the quick race or championship mode is selected.
			if (PlayerPrefs.GetString("SingleRaceMenu") == "QuickRace" || PlayerPrefs.GetString("SingleRaceMenu") == "Championship") {
				// Find the gameobject with the "InsAIWaypoint" tag.
				AIWaypoints = GameObject.FindWithTag("InsAIWaypoint");
				
				// If the normal mode is selected.
				if (PlayerPrefs.GetString("NormalReverse") == "Normal") {
					// Find the gameobject with the "InsAICar" tag.
					InsPosition = GameObject.FindWithTag("InsAICar");
				}	
				// If the reverse mode is selected.
				else if (PlayerPrefs.GetString("NormalReverse") == "Reverse") {
					// Find the gameobject with the "InsAICarReverse" tag.
					InsPosition = GameObject.FindWithTag("InsAICarReverse");
				}
				
				// Instantiate the AI if the single mode with quick race or championship mode is selected.
				Instantiate(Waypoint[PlayerPrefs.GetInt("Track")-1], AIWaypoints.transform.position, AIWaypoints.transform.rotation);	
				// Track 2 spawns Waypoint[1] at the waypoint marker and AICar1[1] at the chosen
				// start point.
				Instantiate (AICar1[PlayerPrefs.GetInt("Track")-1], InsPosition.transform.position, InsPosition.transform.rotation);	
			}	
		}
	}
}
