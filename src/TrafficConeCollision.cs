using UnityEngine;

[System.Serializable]
public class TrafficConeCollision : MonoBehaviour {

	private WinLoseCondition winLoseCondition;
	
	/// <summary>
	/// The WinLoseCondition is looked up once here and must exist in the scene before a cone is
	/// hit.
	/// </summary>
	public void Start () {
		// Find the "WinLoseCondition" in the scene and reference it to this script.
		winLoseCondition = (WinLoseCondition) FindObjectOfType(typeof(WinLoseCondition));
	}

	public void OnCollisionEnter(Collision other) { 
		// Only colliders tagged "Player" fail the exam.
		if (other.collider.tag == "Player") {
			winLoseCondition.SetStringWinCar("Fail"); // Show the player loses the license on the finish screen.
			winLoseCondition.FailExam(); // Run the fail particle.
			// Run the coroutine loading the main menu after a certain delay when the player failed the exam.
			winLoseCondition.StartCoroutine("LoadMainMenu");
		}
	}
}
