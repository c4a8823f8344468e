using UnityEngine;
using System.Collections;

[System.Serializable]
public class WinLoseCondition : MonoBehaviour {

	private AICar_Lap 	AICar;
	private player playerCar;
	
	public int lapToEndRace;
	
	private string WinCar = string.Empty;
	private GameStatus gameStatus;
	private string startMenu;
	
	public GUIText GUI_GameCondition;
	
	private Timer timerScript;
	//multiplayer only
	private player[] 			networkCarsPlayerScript;
	private player 				thisPlayerCar;
	
	// Use this for initialization
	public void Start () {
		
		if(PlayerPrefs.GetString("Single/Multiplayer") == "Single")
		{
			if(PlayerPrefs.GetString("SingleRaceMenu") == "QuickRace" || PlayerPrefs.GetString("SingleRaceMenu") == "Championship")
				AICar = (AICar_Lap) GameObject.FindWithTag("InstantiateAICar").GetComponent("AICar_Lap");
			
			playerCar = (player) GameObject.FindWithTag("InstantiateCar").GetComponent("player");
		}
		else if(PlayerPrefs.GetString("Single/Multiplayer") == "Multiplayer")
		{
			//finding local player script so it can be compared to see if
			//local player is 1st anot
			networkCarsPlayerScript = (player[]) FindObjectsOfType(typeof(player));
			
			for(int i =0; i < networkCarsPlayerScript.Length; i++)
			{
				if(networkCarsPlayerScript[i].networkView.isMine == true)
					thisPlayerCar = networkCarsPlayerScript[i];
			}
			
		}
		
		timerScript = (Timer) transform.GetComponent(typeof(Timer));
		
		gameStatus = (GameStatus) FindObjectOfType(typeof(GameStatus));
		startMenu = gameStatus.startMenu;
	}
	
	// Update is called once per frame
	public void Update () {
		
		// A null AICar marks a licence exam, because AICar is only found for quick races and
		// championships.
		if(PlayerPrefs.GetString("Single/Multiplayer") == "Single" && AICar!= null)
		{
		
			// If the AI car finishes first, set the WinCar string to "AICar". If the min amount of laps is done by palyer first,
			// set the WinCars string to "PlayverCar" and display "You Win" on the GUI
			if(AICar.lap == lapToEndRace && WinCar == string.Empty)
			{
				// Single race by player only
				if(PlayerPrefs.GetString("SingleRaceMenu") == "QuickRace")
					WinCar = "AICar";
				
				// championship race... when player didnt complete the championship and player lose... add point to AI score
				else if(PlayerPrefs.GetString("SingleRaceMenu") == "Championship")
				{
					WinCar = "AICar";
					// The AI gets 3 points for a win.
					int AIScore = PlayerPrefs.GetInt("AIChampionshipScore")+3;
					PlayerPrefs.SetInt("AIChampionshipScore", AIScore);
				}
				GUI_GameCondition.text = "AiWin";
				StartCoroutine(LoadMainMenu());
			}
			
			// If the player car finishes first, set the WinCar string to "PlayerCar"
			else if(playerCar.currentLap == lapToEndRace && WinCar == string.Empty)
			{
				WinCar = "PlayerCar";
				GUI_GameCondition.text = "You Win";
				// Marks the track as completed for the current player slot, under the key that the
				// menu's Track Info and the achievements read.
				PlayerPrefs.SetString("Player"+PlayerPrefs.GetInt("Player")+"Track"+PlayerPrefs.GetInt("Track"), "Complete");
				//assess minute, seconds fractions
				CheckTime();
				
				//quick race
				if(PlayerPrefs.GetString("SingleRaceMenu") == "QuickRace")
				{	
					//include money earned from quick race
					int temp = 0;
					
					// The pending reward is paid out, then cleared so it cannot be paid out twice.
					temp = (PlayerPrefs.GetInt("Player"+PlayerPrefs.GetInt("Player")+"Money") + PlayerPrefs.GetInt("PossibleReward"));
					PlayerPrefs.SetInt("Player"+PlayerPrefs.GetInt("Player")+"Money", temp);
					
					//set possible reward to 0
					PlayerPrefs.SetInt("PossibleReward", 0);
					
					//go back to main menu
					StartCoroutine(LoadMainMenu());
				}
				//championship race
				else if(PlayerPrefs.GetString("SingleRaceMenu") == "Championship")
				{
					//add championship score
					int tempChampionshipScore;
					
					// The player gets 3 points for every championship win; on the last track they
					// count before the reward check, so a championship won there is paid.
					tempChampionshipScore = PlayerPrefs.GetInt("Player"+PlayerPrefs.GetInt("Player")+"ChampionshipScore") +3;
					PlayerPrefs.SetInt("Player"+PlayerPrefs.GetInt("Player")+"ChampionshipScore", tempChampionshipScore);
					
					//if reach last track, claim reward
					if(gameStatus.nextTrack.Length == gameStatus.trackNumber +1)
					{	
							if( PlayerPrefs.GetInt("Player"+PlayerPrefs.GetInt("Player")+"ChampionshipScore") 
								> PlayerPrefs.GetInt("AIChampionshipScore")
							){
							//add possible reward after claim to money
							int temp2 = 0;
							
							temp2 = (PlayerPrefs.GetInt("Player"+PlayerPrefs.GetInt("Player")+"Money") + PlayerPrefs.GetInt("PossibleReward"));
							PlayerPrefs.SetInt("Player"+PlayerPrefs.GetInt("Player")+"Money", temp2);
							
							PlayerPrefs.SetInt("ChampionshipEarned", PlayerPrefs.GetInt("PossibleReward"));
							//set possible reward to 0
							PlayerPrefs.SetInt("PossibleReward", 0);
							
							
						}
					}
					//go back to main menu
					StartCoroutine(LoadMainMenu());
				}
			}
		}
		//drivers licence
		else if(PlayerPrefs.GetString("Single/Multiplayer") == "Single" && AICar == null)
		{
			// If the player car passes, set the WinCar string to "PlayerCar"
			if(playerCar.currentCheckpoint == 0 && playerCar.currentLap ==1 && WinCar == string.Empty)
			{
				// The grade is set before the best time is stored; both use the same timer values.
				CheckExamAccivementTime();
				CheckExamTime();
				StartCoroutine(LoadMainMenu());
				WinCar = "Pass";
			}
		}
		
		// multiplayer
		else if(PlayerPrefs.GetString("Single/Multiplayer") == "Multiplayer")
		{
			// Only the local car is checked; the first peer to finish tells the other, through
			// NetworkOpponentLose, to set its own WinCar so it stops checking.
			if(thisPlayerCar.currentLap == lapToEndRace && WinCar == string.Empty)
			{
				WinCar = "PlayerCar";
				GUI_GameCondition.text = "You Win";
				
				//assess minute, seconds fractions
				CheckTime();
				
				//add possible reward after claim to money
				int temp = 0;
						
				temp = (PlayerPrefs.GetInt("Player"+PlayerPrefs.GetInt("Player")+"Money") + PlayerPrefs.GetInt("PossibleReward"));
				PlayerPrefs.SetInt("Player"+PlayerPrefs.GetInt("Player")+"Money", temp);
				
				//set possible reward to 0
				PlayerPrefs.SetInt("PossibleReward", 0);
				
				networkView.RPC("NetworkOpponentLose", RPCMode.Others);
				//go back to main menu
				StartCoroutine(LoadMainMenu());
			}
		}
	}
	
	public IEnumerator LoadMainMenu()
	{
		yield return new WaitForSeconds(2.0f);
		
		// Slow motion during the fade; the 2 s wait before it runs in real time scale.
		Time.timeScale = 0.1f;
		// Load the main manu scene
		LevelLoadFade.FadeAndLoadLevel(startMenu, Color.black, 0.2f);
	}
	
	/// <summary>
	/// A new time is written only if it is strictly faster, comparing whole minutes, then whole
	/// seconds, then fractions. Select and Reset seed every profile's times with 99:61:11, so the
	/// first time is stored.
	/// </summary>
	public void CheckTime()
	{
		if(PlayerPrefs.GetFloat("Player"+PlayerPrefs.GetInt("Player")+"Track"+PlayerPrefs.GetInt("Track")+"Minutes") > Mathf.Floor(timerScript.minutes))
		{
				WriteTime();
		}
		else if(PlayerPrefs.GetFloat("Player"+PlayerPrefs.GetInt("Player")+"Track"+PlayerPrefs.GetInt("Track")+"Minutes") == Mathf.Floor(timerScript.minutes))
		{
			if(PlayerPrefs.GetFloat("Player"+PlayerPrefs.GetInt("Player")+"Track"+PlayerPrefs.GetInt("Track")+"Seconds") > Mathf.Floor(timerScript.seconds))
			{
				WriteTime();
			}
			else if(PlayerPrefs.GetFloat("Player"+PlayerPrefs.GetInt("Player")+"Track"+PlayerPrefs.GetInt("Track")+"Seconds") == Mathf.Floor(timerScript.seconds))
			{
				if(PlayerPrefs.GetFloat("Player"+PlayerPrefs.GetInt("Player")+"Track"+PlayerPrefs.GetInt("Track")+"Fractions") > Mathf.Floor(timerScript.fractions))
				{
					WriteTime();
				}
			}
		}
	}
	
	public void WriteTime()
	{
			PlayerPrefs.SetFloat("Player"+PlayerPrefs.GetInt("Player")+"Track"+PlayerPrefs.GetInt("Track")+"Minutes", Mathf.Floor(timerScript.minutes));
			PlayerPrefs.SetFloat("Player"+PlayerPrefs.GetInt("Player")+"Track"+PlayerPrefs.GetInt("Track")+"Seconds", Mathf.Floor(timerScript.seconds));
			PlayerPrefs.SetFloat("Player"+PlayerPrefs.GetInt("Player")+"Track"+PlayerPrefs.GetInt("Track")+"Fractions", Mathf.Floor(timerScript.fractions));
	}
	
	public void CheckExamAccivementTime()
	{
		//if times play is less than accivement time
		if(gameStatus.examMinutes[PlayerPrefs.GetInt("Exam")-1] > Mathf.Floor(timerScript.minutes))
		{
				AccivementExam();
		}
		else if(gameStatus.examMinutes[PlayerPrefs.GetInt("Exam")-1] == Mathf.Floor(timerScript.minutes))
		{
			// The achievement target is 2 seconds under the exam's pass time, e.g. a pass time of
			// 1:30 gives an achievement time of 1:28. Other cases fall back to the normal pass
			// check.
			if(gameStatus.examSeconds[PlayerPrefs.GetInt("Exam")-1]-2 > Mathf.Floor(timerScript.seconds))
			{
				AccivementExam();
			}
			else if(gameStatus.examSeconds[PlayerPrefs.GetInt("Exam")-1]-2 == Mathf.Floor(timerScript.seconds))
			{
				// A tie in fractions counts as passing, unlike the best-time check.
				if(gameStatus.examFractions[PlayerPrefs.GetInt("Exam")-1] >= Mathf.Floor(timerScript.fractions))
				{
					AccivementExam();
				}
				else
				{
					CheckExamPassTime();
				}
			}
			else
			{
				CheckExamPassTime();
			}
		}
		else
		{
			CheckExamPassTime();
		}
	}
	
	//called if not accivement
	public void CheckExamPassTime()
	{
		//if times play is less than pass time
		if(gameStatus.examMinutes[PlayerPrefs.GetInt("Exam")-1] > Mathf.Floor(timerScript.minutes))
		{
				PassExam();
		}
		else if(gameStatus.examMinutes[PlayerPrefs.GetInt("Exam")-1] == Mathf.Floor(timerScript.minutes))
		{
			if(gameStatus.examSeconds[PlayerPrefs.GetInt("Exam")-1] > Mathf.Floor(timerScript.seconds))
			{
				PassExam();
			}
			else if(gameStatus.examSeconds[PlayerPrefs.GetInt("Exam")-1] == Mathf.Floor(timerScript.seconds))
			{
				if(gameStatus.examFractions[PlayerPrefs.GetInt("Exam")-1] >= Mathf.Floor(timerScript.fractions))
				{
					PassExam();
				}
				//if times thats play is greater than pass time
				else
				{
					FailExam();
				}
			}
			else
			{
				FailExam();
			}
		}
		else
		{
			FailExam();
		}
	}
	
	public void AccivementExam()
	{
		GUI_GameCondition.text = "Accivement Time";
		// An achievement also marks the exam as complete, the same as a pass.
		PlayerPrefs.SetString("Player"+PlayerPrefs.GetInt("Player")+"Exam"+PlayerPrefs.GetInt("Exam")+"AccivementStatus", "Yes");
		PlayerPrefs.SetString("Player"+PlayerPrefs.GetInt("Player")+"Exam"+PlayerPrefs.GetInt("Exam")+"Status", "Complete");
	}
	
	public void PassExam()
	{
		GUI_GameCondition.text = "You Pass Exam";
		PlayerPrefs.SetString("Player"+PlayerPrefs.GetInt("Player")+"Exam"+PlayerPrefs.GetInt("Exam")+"Status", "Complete");
	}
	
	public void FailExam()
	{
		GUI_GameCondition.text = "You Fail Exam";
	}
	
	/// <summary>
	/// Same rule as CheckTime but with exam keys, which Select and Reset seed the same way.
	/// </summary>
	public void CheckExamTime()
	{
		if(PlayerPrefs.GetFloat("Player"+PlayerPrefs.GetInt("Player")+"Exam"+PlayerPrefs.GetInt("Exam")+"Minutes") > Mathf.Floor(timerScript.minutes))
		{
				WriteExamTime();
		}
		else if(PlayerPrefs.GetFloat("Player"+PlayerPrefs.GetInt("Player")+"Exam"+PlayerPrefs.GetInt("Exam")+"Minutes") == Mathf.Floor(timerScript.minutes))
		{
			if(PlayerPrefs.GetFloat("Player"+PlayerPrefs.GetInt("Player")+"Exam"+PlayerPrefs.GetInt("Exam")+"Seconds") > Mathf.Floor(timerScript.seconds))
			{
				WriteExamTime();
			}
			else if(PlayerPrefs.GetFloat("Player"+PlayerPrefs.GetInt("Player")+"Exam"+PlayerPrefs.GetInt("Exam")+"Seconds") == Mathf.Floor(timerScript.seconds))
			{
				if(PlayerPrefs.GetFloat("Player"+PlayerPrefs.GetInt("Player")+"Exam"+PlayerPrefs.GetInt("Exam")+"Fractions") > Mathf.Floor(timerScript.fractions))
				{
					WriteExamTime();
				}
			}
		}
	}
	
	public void WriteExamTime()
	{
			PlayerPrefs.SetFloat("Player"+PlayerPrefs.GetInt("Player")+"Exam"+PlayerPrefs.GetInt("Exam")+"Minutes", Mathf.Floor(timerScript.minutes));
			PlayerPrefs.SetFloat("Player"+PlayerPrefs.GetInt("Player")+"Exam"+PlayerPrefs.GetInt("Exam")+"Seconds", Mathf.Floor(timerScript.seconds));
			PlayerPrefs.SetFloat("Player"+PlayerPrefs.GetInt("Player")+"Exam"+PlayerPrefs.GetInt("Exam")+"Fractions", Mathf.Floor(timerScript.fractions));
	}

	
	public void SetStringWinCar(string wc)
	{
		WinCar = wc;
	}
	
	[RPC]
	public void NetworkOpponentLose()
	{
		// Runs on the losing peer; setting WinCar stops its own win check.
		WinCar = "OpponentCarWin";
		GUI_GameCondition.text = "Opponent Car Win";
		StartCoroutine(LoadMainMenu());
	}
}
