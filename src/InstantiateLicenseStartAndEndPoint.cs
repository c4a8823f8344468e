using UnityEngine;

[System.Serializable]
public class InstantiateLicenseStartAndEndPoint : MonoBehaviour {

	public GameObject[] Exam;
	private GameObject InsExamPosition;
	// Initialization function
	void  Awake (){
		// If the single player mode is selected.
		if (PlayerPrefs.GetString("Single/Multiplayer") == "Single") {
			// If the driver's license mode is selected.
			if (PlayerPrefs.GetString("SingleRaceMenu") == "DriversLicense") {
				// Find the gameobject with the "InsExam" tag.
				InsExamPosition = GameObject.FindWithTag("InsExam");	
				// Instantiate the selected exam check point and exam car spawn points in the driver's license mode.
				Instantiate (Exam[PlayerPrefs.GetInt("Exam")-1], InsExamPosition.transform.position, InsExamPosition.transform.rotation);	
			}
		}
	}
}
