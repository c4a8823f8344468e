using UnityEngine;

[System.Serializable]
public class InstantiateSelectedPlayerCar : MonoBehaviour {

	private bool serverIsLoading = false;
	private bool clientIsLoading = false;
	private bool isIns = false;
	
	private GameStatus gameStatus;
	
	public GameObject[] Cars;
	
	private GameObject InsPosition;
	
	public void Awake () {
		//single player
		if(PlayerPrefs.GetString("Single/Multiplayer") == "Single" && (PlayerPrefs.GetString("SingleRaceMenu") == "QuickRace" ||
		   PlayerPrefs.GetString("SingleRaceMenu") == "Championship") || PlayerPrefs.GetString("Single/Multiplayer") == "Multiplayer")
		{
			// InsPosition stays null when NormalReverse is neither "Normal" nor "Reverse", and the
			// spawn calls below then throw.
			if(PlayerPrefs.GetString("NormalReverse") == "Normal")
				InsPosition = GameObject.FindWithTag("InsPlayerCar");
			else if(PlayerPrefs.GetString("NormalReverse") == "Reverse")
				InsPosition = GameObject.FindWithTag("InsPlayerCarReverse");
		}
		
		if(PlayerPrefs.GetString("Single/Multiplayer") == "Single")
		{
			
			if(PlayerPrefs.GetString("SingleRaceMenu") == "QuickRace" || PlayerPrefs.GetString("SingleRaceMenu") == "Championship")
			{
				// The stored car choice is 1-based, so 1 selects Cars[0]; a stored value of 0 or
				// one above Cars.Length throws.
				Instantiate(Cars[PlayerPrefs.GetInt("CarSelectedPlayer"+PlayerPrefs.GetInt("Player"))-1], InsPosition.transform.position, InsPosition.transform.rotation);
				EnableScriptTimerAndWinLoseCondition();
			}
		}
		
		gameStatus = (GameStatus) FindObjectOfType(typeof(GameStatus));
	}
	
		public void Update()
		{
			
			// A licence exam finds its spawn point here rather than in Awake; the null check makes
			// this run only on the first frame, because InsPosition is set right away.
			if(PlayerPrefs.GetString("Single/Multiplayer") == "Single" && PlayerPrefs.GetString("SingleRaceMenu") == "DriversLicense" && InsPosition == null)
			{
				InsPosition = GameObject.FindWithTag("InsExamPlayerCar");
				// Both indices are 1-based: Exam 1 reads examCars[0], and that entry is itself a
				// 1-based index into Cars.
				Instantiate(Cars[gameStatus.examCars[PlayerPrefs.GetInt("Exam")-1]-1], InsPosition.transform.position, InsPosition.transform.rotation);
				EnableScriptTimerAndWinLoseCondition();
			}
			
		if(PlayerPrefs.GetString("Single/Multiplayer") == "Multiplayer")
		{
			if(Network.isServer && !isIns)
			{	
				//check if client finish loading
				//clientIsLoading will be changed to true if when the call back to
				//IsLevelLoadedServer when level is loaded
				networkView.RPC("IsLevelLoadedServer", RPCMode.Others);
				
				if(clientIsLoading)
				{			//GameObject... GameObject..., Vector..., Quaternion
					//spwan car when player is newly connecter
					Network.Instantiate(Cars[PlayerPrefs.GetInt("CarSelectedPlayer"+PlayerPrefs.GetInt("Player"))-1], InsPosition.transform.position, 
							InsPosition.transform.rotation, 0);
					// Set straight after spawning so that each peer network-instantiates exactly
					// one car.
					isIns = true;
					
					EnableScriptTimerAndWinLoseCondition();
				}
			}
			
			else if(Network.isClient && !isIns)
			{
				//check if server finish loading
				//serverIsLoading will be changed to true if when the call back to
				//IsLevelLoadedClient when level is loaded
				networkView.RPC("IsLevelLoadedClient", RPCMode.Others);
				
				if(serverIsLoading)
				{
					//spwan car when player is newly connecter
					Network.Instantiate(Cars[PlayerPrefs.GetInt("CarSelectedPlayer"+PlayerPrefs.GetInt("Player"))-1], InsPosition.transform.position+
									new Vector3(0f, 0f, 10f), InsPosition.transform.rotation, 0);
					isIns = true;
					EnableScriptTimerAndWinLoseCondition();
				}
			}
			
		}
	}
	
	/// <summary>
	/// Called from every spawn path, so the countdown and result checks only start once a car
	/// exists.
	/// </summary>
	public void EnableScriptTimerAndWinLoseCondition()
	{
		//if stuff loaded instantiate, enable timer and win/lose condition scripts
		//called for single player, multiplayer client and server, and drivers licence
		((Timer) FindObjectOfType(typeof(Timer))).enabled = true;
		((WinLoseCondition) FindObjectOfType(typeof(WinLoseCondition))).enabled = true;
	}
	
	[RPC]
	public void IsLevelLoadedServer()
	{
		if(Application.isLoadingLevel == false)
		{
			networkView.RPC("ReturnTrueClient", RPCMode.Others);
		}
	}
	
	[RPC]
	public void IsLevelLoadedClient()
	{
		if(Application.isLoadingLevel == false)
		{
			networkView.RPC("ReturnTrueServer", RPCMode.Others);
		}
	}
	
	[RPC]
	public void ReturnTrueServer()
	{
		serverIsLoading = true;
	}
	
	[RPC]
	public void ReturnTrueClient()
	{
		clientIsLoading = true;
	}
}
