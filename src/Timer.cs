using UnityEngine;

[System.Serializable]
public class Timer : MonoBehaviour {
	
	public float playTime;
	
	public float countDownDelay;
	
	public float	countDownAmount;
	
	public float		days = 0;
    public float	hours = 0;
    public float	minutes = 0;
    public float	seconds = 0;
    public float	fractions = 0;

	public float 				startTime;
	public AICar_Script 		AICar;
	public PlayerCar_Script 	playerCar;
	public PlayerCar_Script[] 	playerCars;

	public bool timeActive = true;
		
	// Used to control when the race starts. Changes to GameTimer when the race is in progress.
	public GameTimer gameTimer;

	public TextMesh timeTextMesh;
	
	public void Start ()
	{
		gameTimer = GameTimer.CountDown;
		countDownDelay  = Time.time;
		playTime = Time.time;
	}
		
	public void Update () {
		switch(gameTimer)
		{
		// The first state is the countdown to the start of the race.
		case GameTimer.CountDown:
			CountDown();
                break;
		// The second state is a timer that records the time taken to complete the race.
		case GameTimer.GameTimer:
			TimerForGame();
    		break;
		}
	}
	
	public void CountDown()
	{
		if(timeActive == true)
		{
			// Counts down from countDownAmount, e.g. with countDownAmount 4, one second after
			// Start playTime is 3.
			playTime = countDownDelay - Time.time + countDownAmount;				
		}					
		
		// The bounds are strict, so at exactly 2 or 1 the text keeps its previous value for that
		// frame.
		if(playTime < 3 && playTime > 2)
		{
			timeTextMesh.text = "Ready";
		}
		
		else if(playTime < 2 && playTime > 1)
		{
			timeTextMesh.text = "Set";
		}
		
		else if(playTime < 1)
		{
			timeTextMesh.text = "Go";
		}
			
		if(playTime < 0)
		{
			// The state changes on the first frame below zero, and startTime is set then, so the
			// race clock starts at 0.
			gameTimer = GameTimer.GameTimer;
			startTime = Time.time;
			//single
			if(PlayerPrefs.GetString("Single/Multiplayer") == "Single")
			{
				if(PlayerPrefs.GetString("SingleRaceMenu") == "QuickRace" || PlayerPrefs.GetString("SingleRaceMenu") == "Championship")
				{
					AICar = (AICar_Script) GameObject.FindWithTag("InstantiateAICar").GetComponent("AICar_Script");
					AICar.enabled = true;
				}
				
					// This runs outside the race-type check, so licence exams also enable the
					// player's car here.
					playerCar = (PlayerCar_Script) GameObject.FindWithTag("InstantiateCar").GetComponent("PlayerCar_Script");
					playerCar.enabled = true;
				
			}
			
			//multiplayer
			else if(PlayerPrefs.GetString("Single/Multiplayer") == "Multiplayer")
			{
				//enable local player scrpt
				//so user could only drive their own player
				playerCars = (PlayerCar_Script[]) FindObjectsOfType(typeof(PlayerCar_Script));
				for(int i =0; i < playerCars.Length; i++)
				{
					//enable car script that are owned by player only
					if(playerCars[i].networkView.isMine)
						playerCars[i].enabled = true;
				}
			}
		}
	}
	
	public void TimerForGame()
	{
		playTime = Time.time - startTime;
		
		// The values are float remainders, not whole units; e.g. playTime 75.25 gives minutes
		// 1.254, seconds 15.25, fractions 2.5.
		days = (playTime / 86400) % 365;
        hours = (playTime / 3600) % 24;
        minutes = (playTime / 60) % 60;
        seconds = playTime % 60;
        fractions = (playTime * 10) % 10;
        // Shows 01:15:50 for 75.25 s; fractions*10 yields hundredths-style digits from tenths.
        timeTextMesh.text = Mathf.Floor(minutes).ToString("00") +":" + Mathf.Floor(seconds).ToString("00") +":"+ Mathf.Floor(fractions * 10).ToString("00");
	}
}
