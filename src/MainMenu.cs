/*
 * Draws the game's immediate-mode menu, which serves both as the start menu and as the in-game
 * pause menu. It keeps a current Page and, from OnGUI each frame, calls the one method that draws
 * that page. Player progress lives in PlayerPrefs under keys built from the active profile number:
 * money, bought cars, track and exam best times, and completion flags. A GameStatus object, found
 * or created in Awake, carries race order, settings and screen resolution between scenes. Pausing
 * freezes time and audio, and unpausing picks the next page from stored mode strings. In
 * multiplayer the same page changes, track choice and race start go through networkView RPCs so
 * every peer follows.
 */
using UnityEngine;

[System.Serializable]
public class MainMenu : MonoBehaviour
{
	/// <summary>
	/// When true the component acts as the start menu. Start shows it at once, time scale is never
	/// set to 0, and IsGamePaused always reports true, so the pages keep drawing while nothing is
	/// being played.
	/// </summary>
	public bool asStartMenu;
	/// <summary>
	/// Component name looked up on the main camera. If it is missing and alternateBackground is
	/// set, OnGUI draws that texture behind the "Paused" title instead.
	/// </summary>
	public string pauseFilterEffect = "BlurEffect";
	public Texture2D alternateBackground;
	/// <summary>
	/// Shown only while a level streams in a browser. Its inset is stretched from the rectangle
	/// saved in Start in proportion to load progress.
	/// </summary>
	public GUITexture progressBarGUI;
	
	/// <summary>
	/// Each string is drawn as one label on the credits page, and each texture in crediticons
	/// follows as its own label.
	/// </summary>
	public string[] credits = new string[]{ "Upsati neki kredit" };
	public Texture[] crediticons;
	
	public AudioClip buttonAudioClip;
	
	/// <summary>
	/// Found in Start after Awake has made sure one exists. Many pages read its championship arrays
	/// and trackNumber.
	/// </summary>
	private GameStatus gameStatus;
	/// <summary>
	/// startMenu is the scene GoToMainMenu loads. startLevel is the scene streamed and loaded once
	/// isLoading is set; null means no affordable track is chosen, and the Start Game button then
	/// does nothing.
	/// </summary>
	private string startMenu;
	private string startLevel;
	private Color guiColor;
	private float savedTimeScale;
	public GUISkin guiSkin;
	
	public GUITexture guiTextureCar;
	public GUITexture guiTextureTrack;
	
	public GUITexture[] guiAchievementComponents;
	
	public Texture[] guiAchievementTexture;
	public Texture[] guiNoAchievementTexture;
	
	/// <summary>
	/// Chooses what OnGUI draws. Page.None and Page.DirectConnectGUI draw nothing from this
	/// component, and Page.None is the state while a race runs.
	/// </summary>
	private Page currentPage;
	/// <summary>
	/// Index into toolbarStrings picking the Options tab: 0 audio, 1 graphics, 2 game settings, 3
	/// device info.
	/// </summary>
	private int toolbarInt;
	private string[] toolbarStrings = new string[]{"Audio", "Graphics", "Game", "System"};
	
	/// <summary>
	/// One scroll offset shared by every scroll view here: license exams, cars, tracks and
	/// resolutions. A scrolled list carries its offset over to the next page that scrolls.
	/// </summary>
	public Vector2 scrollPosition;
	
	private GameObject[] gos;
	
	/// <summary>
	/// Progress bar inset captured in Start, before the bar is first resized. It stays the base
	/// that each progress value is measured against.
	/// </summary>
	private Rect originalPixelRect;
	
	/// <summary>
	/// Cursor-lock state seen on the previous LateUpdate. Comparing it with Screen.lockCursor finds
	/// the frame where the lock changes.
	/// </summary>
	private bool wasLocked;
	/// <summary>
	/// Set by the Start Game paths. While true no page is drawn, and OnGUI polls the stream
	/// progress of startLevel until it can fade and load.
	/// </summary>
	private bool isLoading;
	
	/// <summary>
	/// Profile slot 1 to 3 picked on the PrefsPlayer page. The active "Player" pref changes only
	/// when Select or Reset is pressed on EditPlayer.
	/// </summary>
	private int playerInt = 0;
	
	/// <summary>
	/// One-based quick-race track number, or 0 when none or an unaffordable track was clicked.
	/// ShowStartGameButton reads trackPrice and trackAward at trackInt - 1.
	/// </summary>
	private int trackInt= 0;
	
	/// <summary>
	/// Zero-based price index of the last affordable track selection. NetworkStartGame charges and
	/// rewards with it, because multiplayer track numbers do not match price positions.
	/// </summary>
	private int trackPriceInt= 0;
	
	/// <summary>
	/// One-based exam number chosen on the license page. A value of 0 keeps Start Game from
	/// loading.
	/// </summary>
	private int examInt= 0;
	
	/// <summary>
	/// One-based number of the locked car last clicked. BuyCar reads carPrice[carYouWantToBuy - 1],
	/// so car 3 costs carPrice[2].
	/// </summary>
	private int carYouWantToBuy= 0;
	
	/// <summary>
	/// carTexture is indexed by car number minus one. trackTexture is indexed by track group 0 to
	/// 3, and each group covers six single-player tracks.
	/// </summary>
	public Texture2D[] carTexture;
	public Texture2D[] trackTexture;
	
	//Car Price
	public int[] carPrice;
	/// <summary>
	/// carPrice and carName are parallel arrays indexed by car number minus one. SelectCar reads
	/// entries 0 to 10, so both need at least eleven entries.
	/// </summary>
	public string[] carName;
	
	//Track Price
	public int[] trackPrice;
	/// <summary>
	/// trackPrice and trackAward are parallel arrays indexed by track number minus one.
	/// Single-player selection reads entries 0 to 23; multiplayer reads every third entry, from 0
	/// to 21.
	/// </summary>
	public int[] trackAward;
	
	//championship
	public int[] championshipPrice;
	/// <summary>
	/// Indexed by championship difficulty 0 to 2 (Easy, Normal, Hard). The price decides whether a
	/// difficulty can be entered, and both values are used when the first race starts.
	/// </summary>
	public int[] championshipAward;
	
	//Names
	public string[] nameOfTrack;
	/// <summary>
	/// nameOfTrack is indexed by track number minus one. nameOfTrackMultiplayer holds eight
	/// entries, 0 to 7, for the multiplayer list. The unnumbered nameOfTrackFile below holds scene
	/// names indexed by track group.
	/// </summary>
	public string[] nameOfTrackMultiplayer;
	
	//Names
	public string[] nameOfTrackFile;
	
	//Network
	private bool networkGameReady;
	/// <summary>
	/// networkGameReady turns true in LateUpdate on the first frame a multiplayer connection
	/// exists, and each DestroyConnectGui path clears it. networkCarSelected holds the car number
	/// last reported by another peer; 0 blocks the Next button.
	/// </summary>
	private int networkCarSelected;
	
	/// <summary>
	/// tempx and tempy place every page area (BeginPage). tempz shifts the information panel to the
	/// right of that area.
	/// </summary>
	public int tempx;
	public int tempy;
	public int tempz;
	
	/// <summary>
	/// Position of the title label drawn by OnGUI.
	/// </summary>
	public int temp1x;
	public int temp1y;
	
	/// <summary>
	/// Width and height of the alternate pause background label.
	/// </summary>
	public int temp2x;
	public int temp2y;
	
	/// <summary>
	/// oldMatrix keeps GUI.matrix as it was when OnGUI began; tMatrix holds the scaling matrix
	/// built from it each frame.
	/// </summary>
	public Matrix4x4 oldMatrix;
	public Matrix4x4 tMatrix;
	/// <summary>
	/// Reference layout resolution. OnGUI scales all GUI coordinates by the real screen size
	/// divided by these, so every rectangle here is written in 1024x768 space.
	/// </summary>
	public int width = 1024;
	public int height = 768;
	
	/// <summary>
	/// Prefab created when a multiplayer game still needs a connection and no ConnectGui exists
	/// yet.
	/// </summary>
	public GameObject DirectConnectGUI;
	
	public GameObject gameStatusPref;
	
	/// <summary>
	/// Creates GameStatus from its prefab only when none is found, so one is not duplicated when
	/// this scene loads again. The page is set to Main before Start runs.
	/// </summary>
	public virtual void Awake()
	{
		if( !FindObjectOfType(typeof(GameStatus)) )
		{
			Instantiate(this.gameStatusPref, this.transform.position, this.transform.rotation);
		}
		
		currentPage = Page.Main;
	}
	
	public virtual void Start()
	{
		// Time scale is reset so the scene never starts frozen from an earlier pause.
		Time.timeScale = 1;
		// Fullscreen state and the current size are stored in GameStatus statics, which
		// UnPauseGame later uses to restore the resolution.
		if (Screen.fullScreen){ GameStatus.fullscreenMode = true;}
		GameStatus.savedRes.width=Screen.width;
		GameStatus.savedRes.height=Screen.height;
		gameStatus = (GameStatus)FindObjectOfType(typeof(GameStatus));
		
		//jump to little more complex track
		if (Application.loadedLevelName=="MainMenu")
		{
			// On the menu scene the championship index moves forward one race, and -1 is also
			// raised to 0. For example, a trackNumber of 0 becomes 1 after the first championship
			// race, so ChampionshipMenu shows the second track.
			if (PlayerPrefs.GetString("SingleRaceMenu") == "Championship" || gameStatus.trackNumber == -1)
			{
				gameStatus.trackNumber++;
			}
		}
		
		
		
		// Menu scene, default level, skin and colour are copied from GameStatus. startLevel may be
		// replaced later by a track or exam choice.
		startMenu = gameStatus.startMenu;
		startLevel = gameStatus.startLevel;
		guiSkin = gameStatus.guiSkin;
		guiColor = gameStatus.guiColor;
		// The inset is captured before the bar is hidden, so the full width is known when loading
		// begins.
		if( this.progressBarGUI != null )
		{
			originalPixelRect = this.progressBarGUI.pixelInset;
			progressBarGUI.enabled = false;
		}
		// The start menu opens at once. In a level, locking the cursor here lets LateUpdate see
		// the lock change on the first frame (wasLocked starts false) and call UnPauseGame.
		if( this.asStartMenu )
		{
			PauseGame();
		}
		else
		{
			Screen.lockCursor = true;
		}
	}
	
	/// <summary>
	/// Handles Escape, cursor-lock changes, championship routing and first connection detection,
	/// each frame after updates.
	/// </summary>
	public virtual void LateUpdate()
	{
		if( Input.GetKeyDown("escape") )
		{
			// Escape during play pauses. Singleplayer pauses locally, and multiplayer sends the
			// pause to all peers, but only while a connection exists.
			if( currentPage == Page.None )
			{
				//go back to the pause menu
				if( PlayerPrefs.GetString("Single/Multiplayer") == "Single" ) PauseGame();
				else if( PlayerPrefs.GetString("Single/Multiplayer") == "Multiplayer" && Network.connections.Length > 0) 
				{ 
					networkView.RPC("NetworkPauseGame", RPCMode.All); 
				}
			}
			//hardcode back button INMAINMENU
			else if( currentPage == Page.Main )
			{
				// Escape on the main page resumes play in a level. On the start menu there is
				// nothing to resume, so it does nothing.
				if( !this.asStartMenu ) 
				{
					if( PlayerPrefs.GetString("Single/Multiplayer") == "Single" ) UnPauseGame();
					else if( PlayerPrefs.GetString("Single/Multiplayer") == "Multiplayer" ) networkView.RPC("NetworkUnPauseGame", RPCMode.All);
				}
			}
			else
			{
				//back from settings to main menu
				this.currentPage = Page.Main;
				// Escape on any other page returns to Main. In multiplayer DestroyConnectGui also
				// runs, and it may disconnect from the session.
				if( PlayerPrefs.GetString("Single/Multiplayer") == "Multiplayer" ) DestroyConnectGui();
			}
		}
		// Clicking while the game runs re-captures the cursor.
		if( Input.GetMouseButton(0) && !this.IsGamePaused() )
		{
			Screen.lockCursor = true;
		}
		
		// The lock changing is what pauses or resumes: losing the lock pauses and gaining it
		// resumes. PauseGame unlocks and UnPauseGame locks, so calls made earlier this frame are
		// also seen here; wasLocked is updated so each change fires once.
		if( !Screen.lockCursor && this.wasLocked )
		{
			this.wasLocked = false;
			PauseGame();
		}
		else if( Screen.lockCursor && !this.wasLocked )
		{
			this.wasLocked = true;
			UnPauseGame();
		}
		
		// CHAMPIONSHIP
		if(PlayerPrefs.GetString("Single/Multiplayer") == "Single" && PlayerPrefs.GetString("SingleRaceMenu") == "Championship" && asStartMenu && currentPage == Page.Main)
		{
			// On the start menu in singleplayer championship mode, a championship past its first
			// race skips straight to its race page. Before the first race, both the player's and
			// the AI's championship scores are held at 0.
			if (gameStatus.trackNumber > 0)
			{
				currentPage = Page.ChampionshipMenu;
			}
			else
			{
				PlayerPrefs.SetInt("Player" + PlayerPrefs.GetInt("Player") + "ChampionshipScore", 0);
				PlayerPrefs.SetInt("AIChampionshipScore", 0);
			}
		}
		
		//Network
		if(PlayerPrefs.GetString("Single/Multiplayer") == "Multiplayer" && Network.connections.Length > 0 && networkGameReady == false)
		{
			// Runs once per connection: the peer address is logged, the game is marked ready and
			// UnPauseGame runs. On the start menu that now leads to SelectCar.
			print (Network.connections[0].ipAddress + ":" + Network.connections[0].port);
			networkGameReady = true;
			UnPauseGame();
		}
	}
	
	/// <summary>
	/// Draws the title, the current page, the loading progress and the site notice, all in scaled
	/// reference coordinates.
	/// </summary>
	public virtual void OnGUI()
	{
		oldMatrix = GUI.matrix;
		
		// Scale from reference to real pixels. For example a 1280x720 screen gives factors 1.25
		// and 0.9375, so a 305-wide page area spans about 381 pixels.
		tMatrix = Matrix4x4.TRS (new Vector3 (0, 0, 0), Quaternion.identity, new Vector3 (1.0f * Screen.width / width, 1.0f * Screen.height / height, 1));
		GUI.matrix = this.tMatrix;
		
		// Car and track previews are cleared on pages that do not own them. Pages that set a
		// preview do so later in this same call, so the preview only lasts while such a page
		// shows, and ChampionshipMenu sets its preview again every frame.
		if( Page.SelectCar != currentPage && Page.BuyCar != currentPage && guiTextureCar != null )
		{
			guiTextureCar.texture = null;
		}
		if( currentPage != Page.SelectTrack && currentPage != Page.DriversLicense && guiTextureTrack != null )
		{
			guiTextureTrack.texture = null;
		}
		
		
		if( guiSkin != null ) GUI.skin = guiSkin;
		
		GUI.color = guiColor;
		
		// Used to show the level name for the first five seconds of play.
		float timeSinceLevelStart = Time.time - GameStatus.timeOnLevelStart;
		
		// Show title text
		if( asStartMenu )
		{
			// Start menu title. Otherwise the "Paused" title, or the level name early in a level,
			// is drawn at the same spot.
			GUI.Label(new Rect(temp1x, temp1y, 500f, 100f), "Bet Race", "mainMenuTitle");
		}
		else if( IsGamePaused() )
		{
			// The plain background replaces the camera effect when the main camera has no
			// component with that name.
			if(Camera.main.GetComponent(pauseFilterEffect) == null && alternateBackground != null)
			{
				GUIStyle labelStyle = new GUIStyle();
				labelStyle.normal.background = alternateBackground;
				GUI.Label(new Rect(0f, 0f, temp2x, temp2y), string.Empty, labelStyle);
			}
			GUI.Label(new Rect(temp1x, temp1y, 500f, 100f), "Paused", "mainMenuTitle");
		}
		else if( timeSinceLevelStart < 5f )
		{
			GUI.Label(new Rect(temp1x, temp1y, 500f, 100f), GameStatus.currentLevelName, "mainMenuTitle");
		}
		
		// Pages draw only while paused and not loading.
		if( this.IsGamePaused() && !this.isLoading )
		{
			if( currentPage == Page.Main ) this.PauseMenu();
			else if( currentPage == Page.PrefsPlayer ) this.PrefsPlayer();
			else if( currentPage == Page.EditPlayer ) this.EditPlayer();
			else if( currentPage == Page.Achievements ) this.Achievements();
			else if( currentPage == Page.SingleRaceMenu ) this.SingleRaceMenu();
			else if( currentPage == Page.DriversLicense ) this.DriversLicense();
			else if( currentPage == Page.Championship ) this.Championship();
			else if( currentPage == Page.ChampionshipMenu ) this.ChampionshipMenu();
			else if( currentPage == Page.ChampionshipEndScreen ) this.ChampionshipEndScreen();
			else if( currentPage == Page.SelectCar ) this.SelectCar();
			else if( currentPage == Page.BuyCar ) this.BuyCar();
			else if( currentPage == Page.SelectTrack ) this.SelectTrack();
			else if( currentPage == Page.Options ) this.ShowToolbar();
			else if( currentPage == Page.Credits ) this.ShowCredits();
		}
		
		if( this.isLoading )
		{
			// Progress runs from 0 to 1. For example, a saved inset starting at x 100 with width
			// 400, at progress 0.5, gets xMax 300 and the label reads "Loaded 50%".
			float progress = Application.GetStreamProgressForLevel(startLevel);
			if( IsBrowser() && progressBarGUI != null )
			{
				progressBarGUI.enabled = true;
				Rect inset = progressBarGUI.pixelInset;
				inset.xMax = originalPixelRect.xMin + (progress * originalPixelRect.width);
				progressBarGUI.pixelInset = inset;
				
				int progressPercent = Mathf.RoundToInt(progress * 100f);
				GUI.Label(new Rect((Screen.width - 300) / 2, Screen.height / 2, 300f, 20f), "Loaded " + progressPercent + "%", "loadingText");
			}
			// Once the level is fully streamed and loadable, it fades in. isLoading is cleared so
			// the load is requested only once.
			if( progress == 1 && Application.CanStreamedLevelBeLoaded(startLevel) )
			{
				LevelLoadFade.FadeAndLoadLevel(startLevel, Color.black, 2f);
				isLoading = false;
			}
		}
		
		this.ShowLegal();
	}
	
	
	/// <summary>
	/// Unpausing first restores time scale, cursor and audio in a level. The game status is then
	/// reset and the menu scene fades in.
	/// </summary>
	public virtual void GoToMainMenu()
	{
		this.UnPauseGame();
		gameStatus.ResetGame();
		LevelLoadFade.FadeAndLoadLevel(this.startMenu, Color.black, 2f);
	}

	/// <summary>
	/// The buttons depend on whether a profile 1 to 3 is active and on start menu versus pause
	/// menu. Without a profile only the Player button shows on the start menu.
	/// </summary>
	public virtual void PauseMenu()
	{
		this.BeginPage(305, 300);
		
		if( currentPage == Page.Main && Application.loadedLevelName == "MainMenu")
		{
			// On the menu scene, each frame the main page is drawn the current quick-race track is
			// written back to the "Track" pref.
			PlayerPrefs.SetInt("Track", trackInt);
		}

		
		// Play and resume buttons appear only once a profile is active.
		if( PlayerPrefs.GetInt("Player") == 1 || PlayerPrefs.GetInt("Player") == 2 || PlayerPrefs.GetInt("Player") == 3)
		{
			if( this.asStartMenu )
			{
				// Stores the mode, then UnPauseGame moves on from the start menu to the race type
				// page or, for multiplayer, to the connection prefab.
				if( GUILayout.Button("New Game") )
				{
					PlayAudioForMenuButton(buttonAudioClip);
					PlayerPrefs.SetString("Single/Multiplayer", "Single");
					UnPauseGame();
				}
				
				if( GUILayout.Button("New Multiplayer Game") )
				{
					PlayAudioForMenuButton(buttonAudioClip);
					PlayerPrefs.SetString("Single/Multiplayer", "Multiplayer");
					UnPauseGame();
				}
			}
			else
			{
				// Resumes locally in singleplayer, or on every peer through an RPC in multiplayer.
				if( GUILayout.Button("Continue") )
				{
					PlayAudioForMenuButton(buttonAudioClip);
					if( PlayerPrefs.GetString("Single/Multiplayer") == "Single" ) UnPauseGame();
					if( PlayerPrefs.GetString("Single/Multiplayer") == "Multiplayer" ) networkView.RPC("NetworkUnPauseGame", RPCMode.All);
				}
			}
			
			if( !this.asStartMenu )
			{
				// Singleplayer reloads the current scene after unpausing. Multiplayer asks every
				// peer to run LoadMultiplayerLevel.
				if( GUILayout.Button("Restart Level") )
				{
					PlayAudioForMenuButton(buttonAudioClip);
					if( PlayerPrefs.GetString("Single/Multiplayer") == "Single" )
					{
						UnPauseGame();
						LevelLoadFade.FadeAndLoadLevel(Application.loadedLevelName, Color.black, 2f);
					}
					else if( PlayerPrefs.GetString("Single/Multiplayer") == "Multiplayer" ) networkView.RPC("LoadMultiplayerLevel", RPCMode.All);
				}
				// Returns to the menu scene, through an RPC on every peer in multiplayer.
				if( GUILayout.Button("Main Menu") )
				{
					PlayAudioForMenuButton(buttonAudioClip);
					if( PlayerPrefs.GetString("Single/Multiplayer") == "Single" ) GoToMainMenu();
					if( PlayerPrefs.GetString("Single/Multiplayer") == "Multiplayer" ) networkView.RPC("NetworkMainMenu", RPCMode.All);
				}
			}
		}
		
		if( this.asStartMenu )
		{
			if( GUILayout.Button("Player") )
			{
				PlayAudioForMenuButton(buttonAudioClip);
				currentPage = Page.PrefsPlayer;
			}
		}
		
		if( PlayerPrefs.GetInt("Player") == 1 || PlayerPrefs.GetInt("Player") == 2 || PlayerPrefs.GetInt("Player") == 3)
		{
			if( this.asStartMenu )
			{
				if( GUILayout.Button("Achievements") )
				{
					PlayAudioForMenuButton(buttonAudioClip);
					currentPage = Page.Achievements;
				}
			}
			
			if( GUILayout.Button("Options") )
			{
				PlayAudioForMenuButton(buttonAudioClip);
				currentPage = Page.Options;
			}
			
			if( GUILayout.Button("Credits") )
			{
				PlayAudioForMenuButton(buttonAudioClip);
				currentPage = Page.Credits;
			}
			
			// Quitting is not offered in a browser.
			if( !IsBrowser() )
			{
				if( GUILayout.Button("Quit") )
				{
					PlayAudioForMenuButton(buttonAudioClip);
					Application.Quit();
				}
			}
		}
		this.EndPage();
	}

	/// <summary>
	/// Shows the main page and frees the cursor. In a level it also freezes time, drops held input
	/// axes so keys held at pause time do not carry over, and pauses audio.
	/// </summary>
	public virtual void PauseGame()
	{
		savedTimeScale = Time.timeScale;
		Screen.lockCursor = false;
		currentPage = Page.Main;
		if( !this.asStartMenu )
		{
			Time.timeScale = 0;
			Input.ResetInputAxes();
			AudioListener.pause = true;
			if( Camera.main.GetComponent(pauseFilterEffect) != null )
			{
				gos = (GameObject[])FindObjectsOfType(typeof(GameObject));
			}
		}
	}

	/// <summary>
	/// Hides the menu. In a level it restarts time, relocks the cursor and resumes audio. On the
	/// start menu there is no level to resume, so the next page is chosen from the stored mode
	/// instead.
	/// </summary>
	public virtual void UnPauseGame()
	{
		// A fullscreen resolution saved in GameStatus is applied again on every unpause.
		if (GameStatus.fullscreenMode==true)
		{
			Screen.SetResolution(GameStatus.savedRes.width, GameStatus.savedRes.height, true);
		}
		currentPage = Page.None;
		if( !this.asStartMenu )
		{
			Time.timeScale = 1;
			Screen.lockCursor = true;
			AudioListener.pause = false;
			if( Camera.main.GetComponent(pauseFilterEffect) != null )
			{
				gos = (GameObject[])FindObjectsOfType(typeof(GameObject));
			}
		}
		else if( PlayerPrefs.GetString("Single/Multiplayer") == "Single" )
		{
			// Quick race, license and unknown single modes all open the race type page. A
			// championship opens its race page unless trackNumber is 0.
			if( PlayerPrefs.GetString("SingleRaceMenu") == "QuickRace" )
			{
				currentPage = Page.SingleRaceMenu;
			}
			else if( PlayerPrefs.GetString("SingleRaceMenu") == "DriversLicense" )
			{
				currentPage = Page.SingleRaceMenu;
			}
			else if( PlayerPrefs.GetString("SingleRaceMenu") == "Championship" )
			{
				if (gameStatus.trackNumber == 0)
				{
					currentPage = Page.SingleRaceMenu;
				}
				else
				{
					currentPage = Page.ChampionshipMenu;
				}
			}
			else
			{
				currentPage = Page.SingleRaceMenu;
			}
		}
		else if( PlayerPrefs.GetString("Single/Multiplayer") == "Multiplayer" && !networkGameReady )
		{
			// The connection prefab is created once. This component draws nothing on
			// Page.DirectConnectGUI, so the prefab owns the screen until LateUpdate sees a
			// connection.
			if( !FindObjectOfType(typeof(ConnectGui)) )
			{
				Instantiate(DirectConnectGUI, new Vector3(0, 0, 0), Quaternion.identity);
			}
			currentPage = Page.DirectConnectGUI;
		}
		else if(PlayerPrefs.GetString("Single/Multiplayer") == "Multiplayer" && networkGameReady)
		{
			// Once connected, multiplayer starts at car selection. If the mode pref is neither
			// Single nor Multiplayer, the page stays None.
			currentPage = Page.SelectCar;
		}
	}

	/// <summary>
	/// Records the chosen slot and opens its edit page. The active profile is not changed here.
	/// </summary>
	public virtual void PrefsPlayer()
	{
		this.BeginPage(305, 300);
		
		if( GUILayout.Button("Player1") )
		{
			PlayAudioForMenuButton(buttonAudioClip);
			playerInt = 1;
			currentPage = Page.EditPlayer;
		}
		
		if( GUILayout.Button("Player2") )
		{
			PlayAudioForMenuButton(buttonAudioClip);
			playerInt = 2;
			currentPage = Page.EditPlayer;
		}
		
		if( GUILayout.Button("Player3") )
		{
			PlayAudioForMenuButton(buttonAudioClip);
			playerInt = 3;
			currentPage = Page.EditPlayer;
		}
		
		EndPage();
	}

	/// <summary>
	/// Panel beside the page showing the active profile, car, track, best time, money and
	/// championship scores. Each value is read from PlayerPrefs keys built from the active "Player"
	/// number.
	/// </summary>
	public virtual void GameInformation()
	{
		GUILayout.BeginArea(new Rect(tempx + tempz, tempy, 200f, 300f));
		GUILayout.Label("Player Selected: " + PlayerPrefs.GetInt("Player"));
		
		// Car numbers are one-based and 0 means none, so car 3 shows carName[2].
		if (PlayerPrefs.GetInt("CarSelectedPlayer" + PlayerPrefs.GetInt("Player")) > 0)
		{
			GUILayout.Label (("Car Selected: " + carName[PlayerPrefs.GetInt("CarSelectedPlayer" + PlayerPrefs.GetInt("Player")) - 1]));
		}
		else
		{
			GUILayout.Label ("Car Selected: No car selected");
		}
		
		
		if (PlayerPrefs.GetString("Single/Multiplayer") == "Single" && PlayerPrefs.GetString("SingleRaceMenu") == "QuickRace")
		{
			if(PlayerPrefs.GetInt("Track") != 0)
			{
				GUILayout.Label (("Track Selected: " + nameOfTrack[PlayerPrefs.GetInt("Track") - 1]));
			}
			else
			{
				GUILayout.Label ("Track Selected: No track selected");
			}
		}
		else if (PlayerPrefs.GetString("Single/Multiplayer") == "Single" && PlayerPrefs.GetString("SingleRaceMenu") == "Championship")
		{
			// The championship track number is nextTrackNumber[trackNumber] plus difficulty 1 to
			// 3, and its name sits at that number minus one. For example, Normal with a next track
			// of 6 is track 8, named by nameOfTrack[7] (6 + i where i is 1).
			int i = 0;
			if (PlayerPrefs.GetString("EasyNormalHardChampionship") == "Easy") i = 0;
			if (PlayerPrefs.GetString("EasyNormalHardChampionship") == "Normal") i = 1;
			if (PlayerPrefs.GetString("EasyNormalHardChampionship") == "Hard") i = 2;
			
			// True unless trackNumber is -1.
			if(gameStatus.trackNumber+1 != 0)
			{
				GUILayout.Label(("Next Track: " + nameOfTrack[gameStatus.nextTrackNumber[gameStatus.trackNumber] + i]));
			}
			else
			{
				GUILayout.Label(("Track : " + nameOfTrack[gameStatus.nextTrackNumber[gameStatus.trackNumber] + i]));
			}
		}
		else if (PlayerPrefs.GetString("Single/Multiplayer") == "Multiplayer")
		{
			if(PlayerPrefs.GetInt("Track") != 0)
			{
				GUILayout.Label (("Track Selected: " + nameOfTrackMultiplayer[PlayerPrefs.GetInt("Track") - 1]));
			}
			else
			{
				GUILayout.Label ("Track Selected: No track selected");
			}
		}
		
		
		if (PlayerPrefs.GetString("Single/Multiplayer") == "Single" && PlayerPrefs.GetString("SingleRaceMenu") == "QuickRace")
		{
			if(PlayerPrefs.GetInt("Track") != 0)
			{
				GUILayout.Label (("Track Info: " + PlayerPrefs.GetString("Player" + PlayerPrefs.GetInt("Player") + "Track" + PlayerPrefs.GetInt("Track"))));
			}
			else
			{
				GUILayout.Label ("Track Info: ");
			}
		}
		else if (PlayerPrefs.GetString("Single/Multiplayer") == "Single" && PlayerPrefs.GetString("SingleRaceMenu") == "Championship")
		{
			// Here the difficulty offset is 1 to 3, so the key is the full track number, e.g.
			// "Player2Track8" for the case above.
			int i = 0;
			if (PlayerPrefs.GetString("EasyNormalHardChampionship") == "Easy") i = 1;
			if (PlayerPrefs.GetString("EasyNormalHardChampionship") == "Normal") i = 2;
			if (PlayerPrefs.GetString("EasyNormalHardChampionship") == "Hard") i = 3;
			GUILayout.Label (("Track Info: " + PlayerPrefs.GetString("Player" + PlayerPrefs.GetInt("Player") + "Track" + (gameStatus.nextTrackNumber[gameStatus.trackNumber] + i))));
		}
		
		
		if (PlayerPrefs.GetString("Single/Multiplayer") == "Single" && PlayerPrefs.GetString("SingleRaceMenu") == "QuickRace")
		{
			// Best times start at 99 minutes, meaning no record. Each part is floored and written
			// as two digits: 1.7 min, 5.2 s and 33.9 fractions show as "01:05:33".
			if (PlayerPrefs.GetFloat("Player"+PlayerPrefs.GetInt("Player")+"Track" + PlayerPrefs.GetInt("Track") + "Minutes") != 99)
			{
				GUILayout.Label (("Time: " + Mathf.Floor(PlayerPrefs.GetFloat("Player"+PlayerPrefs.GetInt("Player")+"Track" + trackInt + "Minutes")).ToString("00")) + ":" + Mathf.Floor(PlayerPrefs.GetFloat("Player"+PlayerPrefs.GetInt("Player")+"Track" + trackInt + "Seconds")).ToString("00") + ":" + Mathf.Floor(PlayerPrefs.GetFloat("Player"+PlayerPrefs.GetInt("Player")+"Track" + trackInt + "Fractions")).ToString("00"));
			}
			else
			{
				GUILayout.Label ("Time: No time record");
			}
		}
		
		if (PlayerPrefs.GetString("Single/Multiplayer") == "Single" && PlayerPrefs.GetString("SingleRaceMenu") == "DriversLicense")
		{
			if (PlayerPrefs.GetInt("Exam") > 0)
			{
				// Exam times come from GameStatus arrays indexed by exam number minus one. The
				// achievement time is the pass time with two seconds taken off, e.g. 00:45:00
				// shows as 00:43:00.
				GUILayout.Label ("Pass time: " + Mathf.Floor(gameStatus.examMinutes[PlayerPrefs.GetInt("Exam") - 1]).ToString("00") + ":" + Mathf.Floor(gameStatus.examSeconds[PlayerPrefs.GetInt("Exam") - 1]).ToString("00") + ":" + Mathf.Floor(gameStatus.examFractions[PlayerPrefs.GetInt("Exam") - 1]).ToString("00"));
				GUILayout.Label ("Accivement time: " + Mathf.Floor(gameStatus.examMinutes[PlayerPrefs.GetInt("Exam") - 1]).ToString("00") + ":" + Mathf.Floor(gameStatus.examSeconds[PlayerPrefs.GetInt("Exam") - 1]-2).ToString("00") + ":" + Mathf.Floor(gameStatus.examFractions[PlayerPrefs.GetInt("Exam") - 1]).ToString("00"));
			}
			
			if (PlayerPrefs.GetFloat("Player"+PlayerPrefs.GetInt("Player")+"Exam" + PlayerPrefs.GetInt("Exam") + "Minutes") != 99)
			{
				GUILayout.Label (("Time: " + Mathf.Floor(PlayerPrefs.GetFloat("Player"+PlayerPrefs.GetInt("Player")+"Exam" + PlayerPrefs.GetInt("Exam") + "Minutes")).ToString("00")) + ":" + Mathf.Floor(PlayerPrefs.GetFloat("Player"+PlayerPrefs.GetInt("Player")+"Exam" + PlayerPrefs.GetInt("Exam") + "Seconds")).ToString("00") + ":" + Mathf.Floor(PlayerPrefs.GetFloat("Player"+PlayerPrefs.GetInt("Player")+"Exam" + PlayerPrefs.GetInt("Exam") + "Fractions")).ToString("00"));
			}
			else
			{
				GUILayout.Label ("Time: No time record");
			}
		}
		
		if (PlayerPrefs.GetString("Single/Multiplayer") == "Single" && PlayerPrefs.GetString("SingleRaceMenu") == "Championship")
		{
			// Same track number as the Track Info line above, so the time shown belongs to the
			// upcoming championship race.
			int i = 0;
			if (PlayerPrefs.GetString("EasyNormalHardChampionship") == "Easy") i = 1;
			if (PlayerPrefs.GetString("EasyNormalHardChampionship") == "Normal") i = 2;
			if (PlayerPrefs.GetString("EasyNormalHardChampionship") == "Hard") i = 3;
		
			if (PlayerPrefs.GetFloat("Player"+PlayerPrefs.GetInt("Player")+"Track" + (gameStatus.nextTrackNumber[gameStatus.trackNumber] + i) + "Minutes") != 99)
			{
				GUILayout.Label (("Time: " + Mathf.Floor(PlayerPrefs.GetFloat("Player"+PlayerPrefs.GetInt("Player")+"Track" + (gameStatus.nextTrackNumber[gameStatus.trackNumber] + i) + "Minutes")).ToString("00")) + ":" + Mathf.Floor(PlayerPrefs.GetFloat("Player"+PlayerPrefs.GetInt("Player")+"Track" + (gameStatus.nextTrackNumber[gameStatus.trackNumber] + i) + "Seconds")).ToString("00") + ":" + Mathf.Floor(PlayerPrefs.GetFloat("Player"+PlayerPrefs.GetInt("Player")+"Track" + (gameStatus.nextTrackNumber[gameStatus.trackNumber] + i) + "Fractions")).ToString("00"));
			}
			else
			{
				GUILayout.Label ("Time: No time record");
			}
		}
		
		
		GUILayout.Label (("Money " + PlayerPrefs.GetInt("Player" + PlayerPrefs.GetInt("Player") + "Money")));
		
		
		if (PlayerPrefs.GetString("Single/Multiplayer") == "Single" && PlayerPrefs.GetString("SingleRaceMenu") == "Championship")
		{
			GUILayout.Label (("Your Championship Score " + PlayerPrefs.GetInt("Player"+PlayerPrefs.GetInt("Player")+"ChampionshipScore")));
			GUILayout.Label (("AI Championship Score " + PlayerPrefs.GetInt("AIChampionshipScore")));
		}
		
		GUILayout.EndArea();
	}
	
	/// <summary>
	/// Shows one profile's car and money, with Select to make it active and Reset to wipe its
	/// progress.
	/// </summary>
	public virtual void EditPlayer()
	{
		// Money and FirstMoney both reading 0 means the profile never got its starting money. It
		// gets 1000, and FirstMoney blocks a second grant once the money is spent to 0.
		if(PlayerPrefs.GetInt("Player" + playerInt + "Money") == 0 && PlayerPrefs.GetInt("Player" + playerInt + "FirstMoney") == 0) //if key dont exist
		{
			PlayerPrefs.SetInt("Player" + playerInt + "Money", 1000);
			PlayerPrefs.SetInt("Player" + playerInt + "FirstMoney", 1);
		}
		
		
		GUILayout.BeginArea(new Rect(tempx + tempz, tempy, 300f, 300f));
		
		GUILayout.Label (("Car Selected " + PlayerPrefs.GetInt("CarSelectedPlayer" + playerInt)));
		GUILayout.Label (("Money " + PlayerPrefs.GetInt("Player" + playerInt + "Money")));
		
		GUILayout.EndArea();
		
		
		
		
		
		this.BeginPage(305, 300);
		// The active profile becomes playerInt. Track statuses 0 to 99 are seeded when Track1 has
		// no status yet, and best times and exam times when Track0 minutes read 0.
		if( GUILayout.Button("Select") )
		{
			PlayAudioForMenuButton(buttonAudioClip);
			PlayerPrefs.SetInt("Player", playerInt);
			
			if( PlayerPrefs.GetString("Player" + PlayerPrefs.GetInt("Player") + "Track1") == System.String.Empty )
			{
				for (int i = 0; i < 100; i++) PlayerPrefs.SetString("Player"+PlayerPrefs.GetInt("Player")+"Track" + i, "Not Complete");
				currentPage = Page.Main;
			}
			// Best track and exam times are seeded with 99:61:11. The 99 minutes is the value
			// checked elsewhere to mean "no time record". Track 0 is never raced, so its minutes
			// read 0 only on a profile never seeded, not after a best time under a minute.
			if( PlayerPrefs.GetFloat("Player" + PlayerPrefs.GetInt("Player") + "Track0" + "Minutes") == 0 )
			{
				for (int i = 0; i < 100; i++) 
				{
					PlayerPrefs.SetFloat("Player"+PlayerPrefs.GetInt("Player")+"Track" + i + "Minutes", 99);
					PlayerPrefs.SetFloat("Player"+PlayerPrefs.GetInt("Player")+"Track" + i + "Seconds", 61);
					PlayerPrefs.SetFloat("Player"+PlayerPrefs.GetInt("Player")+"Track" + i + "Fractions", 11);
					PlayerPrefs.SetFloat("Player"+PlayerPrefs.GetInt("Player")+"Exam" + i + "Minutes", 99);
					PlayerPrefs.SetFloat("Player"+PlayerPrefs.GetInt("Player")+"Exam" + i + "Seconds", 61);
					PlayerPrefs.SetFloat("Player"+PlayerPrefs.GetInt("Player")+"Exam" + i + "Fractions", 11);
				}
			}
			
			currentPage = Page.Main;
		}
		// Returns the profile to a new-game state: no car, 1000 money, no bought cars, and every
		// track and exam time and status seeded again. The profile also becomes active.
		if( GUILayout.Button("Reset") )
		{
			PlayAudioForMenuButton(buttonAudioClip);
			PlayerPrefs.SetInt("CarSelectedPlayer" + playerInt, 0);
			PlayerPrefs.SetInt("Player" + playerInt + "Money", 1000);
			// FirstMoney stays 1: the 1000 is given here, so the new-profile check does not give
			// it again when the money reaches 0.
			PlayerPrefs.SetInt("Player" + playerInt + "FirstMoney", 1);
			
			
			
			// Cars 1 to 11 match the eleven buttons on the SelectCar page.
			PlayerPrefs.SetInt("Player" + playerInt + "Car1Buyed", 0);
			PlayerPrefs.SetInt("Player" + playerInt + "Car2Buyed", 0);
			PlayerPrefs.SetInt("Player" + playerInt + "Car3Buyed", 0);
			PlayerPrefs.SetInt("Player" + playerInt + "Car4Buyed", 0);
			PlayerPrefs.SetInt("Player" + playerInt + "Car5Buyed", 0);
			PlayerPrefs.SetInt("Player" + playerInt + "Car6Buyed", 0);
			PlayerPrefs.SetInt("Player" + playerInt + "Car7Buyed", 0);
			PlayerPrefs.SetInt("Player" + playerInt + "Car8Buyed", 0);
			PlayerPrefs.SetInt("Player" + playerInt + "Car9Buyed", 0);
			PlayerPrefs.SetInt("Player" + playerInt + "Car10Buyed", 0);
			PlayerPrefs.SetInt("Player" + playerInt + "Car11Buyed", 0);
			PlayerPrefs.SetInt("Player", playerInt);
			
			for (int i = 0; i < 100; i++) PlayerPrefs.SetString("Player"+PlayerPrefs.GetInt("Player")+"Track" + i, "Not Complete");
			for (int i = 0; i < 100; i++) 
			{
				PlayerPrefs.SetFloat("Player"+PlayerPrefs.GetInt("Player")+"Track" + i + "Minutes", 99);
				PlayerPrefs.SetFloat("Player"+PlayerPrefs.GetInt("Player")+"Track" + i + "Seconds", 61);
				PlayerPrefs.SetFloat("Player"+PlayerPrefs.GetInt("Player")+"Track" + i + "Fractions", 11);
			}
			
			for (int i = 0; i < 100; i++) 
			{
				PlayerPrefs.SetFloat("Player"+PlayerPrefs.GetInt("Player")+"Exam" + i + "Minutes", 99);
				PlayerPrefs.SetFloat("Player"+PlayerPrefs.GetInt("Player")+"Exam" + i + "Seconds", 61);
				PlayerPrefs.SetFloat("Player"+PlayerPrefs.GetInt("Player")+"Exam" + i + "Fractions", 11);
			}
			for (int i = 0; i < 100; i++) PlayerPrefs.SetString("Player"+PlayerPrefs.GetInt("Player")+"Exam" + i + "Status", System.String.Empty);
			for (int i = 0; i < 100; i++) PlayerPrefs.SetString("Player"+PlayerPrefs.GetInt("Player")+"Exam" + i + "AccivementStatus", System.String.Empty);
			
			PlayerPrefs.SetInt("Exam", 0);
			
			
			PlayerPrefs.SetString("Player" + PlayerPrefs.GetInt("Player") + "ChampionshipStatus", System.String.Empty);
			
			// The first twelve achievement textures are cleared because the achievement checks
			// only assign a texture when it is empty. The next visit then shows the reset state.
			for (int i = 0; i < 12; i++) ((GUITexture)guiAchievementComponents[i].GetComponent(typeof(GUITexture))).texture = null;
			
			
			currentPage = Page.Main;
		}
		EndPage();
	}

	/// <summary>
	/// An achievement slot is earned when six tracks in a row, offsetTrack + 1 to offsetTrack + 6,
	/// are all "Complete". For offset 6 these are Track7 to Track12. The button's normal texture
	/// and flag always follow the result; the displayed texture is set only when empty.
	/// </summary>
	public virtual void CheckAchievementsQuickRace(int offsetTrack, int achievementsNumber)
	{
		if( PlayerPrefs.GetString("Player" + PlayerPrefs.GetInt("Player") + "Track" + (1 + offsetTrack)) == "Complete" && PlayerPrefs.GetString("Player" + PlayerPrefs.GetInt("Player") + "Track" + (2 + offsetTrack)) == "Complete" && PlayerPrefs.GetString("Player" + PlayerPrefs.GetInt("Player") + "Track" + (3 + offsetTrack)) == "Complete" && PlayerPrefs.GetString("Player" + PlayerPrefs.GetInt("Player") + "Track" + (4 + offsetTrack)) == "Complete" && PlayerPrefs.GetString("Player" + PlayerPrefs.GetInt("Player") + "Track" + (5 + offsetTrack)) == "Complete" && PlayerPrefs.GetString("Player" + PlayerPrefs.GetInt("Player") + "Track" + (6 + offsetTrack)) == "Complete")
		{
			((GUITextureAsButton)guiAchievementComponents[achievementsNumber].GetComponent(typeof(GUITextureAsButton))).normalTexture = guiAchievementTexture[achievementsNumber];
			((GUITextureAsButton)guiAchievementComponents[achievementsNumber].GetComponent(typeof(GUITextureAsButton))).achievements = true;
			// Only an empty texture is filled, so a texture already on screen stays until
			// something else changes it.
			if( ((GUITexture)guiAchievementComponents[achievementsNumber].GetComponent(typeof(GUITexture))).texture == null )
			{
				((GUITexture)guiAchievementComponents[achievementsNumber].GetComponent(typeof(GUITexture))).texture = guiAchievementTexture[achievementsNumber];
			}
		}
		else
		{
			((GUITextureAsButton)guiAchievementComponents[achievementsNumber].GetComponent(typeof(GUITextureAsButton))).normalTexture = guiNoAchievementTexture[achievementsNumber];
			((GUITextureAsButton)guiAchievementComponents[achievementsNumber].GetComponent(typeof(GUITextureAsButton))).achievements = false;
			if( ((GUITexture)guiAchievementComponents[achievementsNumber].GetComponent(typeof(GUITexture))).texture == null )
			{
				((GUITexture)guiAchievementComponents[achievementsNumber].GetComponent(typeof(GUITexture))).texture = guiNoAchievementTexture[achievementsNumber];
			}
		}
	}

	/// <summary>
	/// Updates every achievement slot each frame. Slots 0 to 3 cover track groups 1-6, 7-12, 13-18
	/// and 19-24; slot 4 covers all exam achievements; slot 5 the championship; slots 6 to 17 each
	/// exam 1 to 12. So at least eighteen components and textures are needed.
	/// </summary>
	public virtual void Achievements()
	{
		CheckAchievementsQuickRace(0, 0);
		CheckAchievementsQuickRace(6, 1);
		CheckAchievementsQuickRace(12, 2);
		CheckAchievementsQuickRace(18, 3);
		
		if( PlayerPrefs.GetString("Player" + PlayerPrefs.GetInt("Player") + "Exam1AccivementStatus") == "Yes" &&
			PlayerPrefs.GetString("Player" + PlayerPrefs.GetInt("Player") + "Exam2AccivementStatus") == "Yes" &&
			PlayerPrefs.GetString("Player" + PlayerPrefs.GetInt("Player") + "Exam3AccivementStatus") == "Yes" &&
			PlayerPrefs.GetString("Player" + PlayerPrefs.GetInt("Player") + "Exam4AccivementStatus") == "Yes" &&
			PlayerPrefs.GetString("Player" + PlayerPrefs.GetInt("Player") + "Exam4AccivementStatus") == "Yes" &&
			PlayerPrefs.GetString("Player" + PlayerPrefs.GetInt("Player") + "Exam5AccivementStatus") == "Yes" &&
			PlayerPrefs.GetString("Player" + PlayerPrefs.GetInt("Player") + "Exam6AccivementStatus") == "Yes" &&
			PlayerPrefs.GetString("Player" + PlayerPrefs.GetInt("Player") + "Exam7AccivementStatus") == "Yes" &&
			PlayerPrefs.GetString("Player" + PlayerPrefs.GetInt("Player") + "Exam8AccivementStatus") == "Yes" &&
			PlayerPrefs.GetString("Player" + PlayerPrefs.GetInt("Player") + "Exam9AccivementStatus") == "Yes" &&
			PlayerPrefs.GetString("Player" + PlayerPrefs.GetInt("Player") + "Exam10AccivementStatus") == "Yes" &&
			PlayerPrefs.GetString("Player" + PlayerPrefs.GetInt("Player") + "Exam11AccivementStatus") == "Yes" &&
			PlayerPrefs.GetString("Player" + PlayerPrefs.GetInt("Player") + "Exam12AccivementStatus") == "Yes")
		{
			((GUITextureAsButton)guiAchievementComponents[4].GetComponent(typeof(GUITextureAsButton))).normalTexture = guiAchievementTexture[4];
			((GUITextureAsButton)guiAchievementComponents[4].GetComponent(typeof(GUITextureAsButton))).achievements = true;
			// Same texture rule as CheckAchievementsQuickRace: the displayed texture is filled
			// only when empty.
			if( ((GUITexture)guiAchievementComponents[4].GetComponent(typeof(GUITexture))).texture == null )
			{
				((GUITexture)guiAchievementComponents[4].GetComponent(typeof(GUITexture))).texture = guiAchievementTexture[4];
			}
		}
		else
		{
			((GUITextureAsButton)guiAchievementComponents[4].GetComponent(typeof(GUITextureAsButton))).normalTexture = guiNoAchievementTexture[4];
			((GUITextureAsButton)guiAchievementComponents[4].GetComponent(typeof(GUITextureAsButton))).achievements = false;
			if( ((GUITexture)guiAchievementComponents[4].GetComponent(typeof(GUITexture))).texture == null )
			{
				((GUITexture)guiAchievementComponents[4].GetComponent(typeof(GUITexture))).texture = guiNoAchievementTexture[4];
			}
		}
		
		
		if(PlayerPrefs.GetString("Player" + PlayerPrefs.GetInt("Player") + "ChampionshipStatus") == "Complete")
		{
			((GUITextureAsButton)guiAchievementComponents[5].GetComponent(typeof(GUITextureAsButton))).normalTexture = guiAchievementTexture[5];
			((GUITextureAsButton)guiAchievementComponents[5].GetComponent(typeof(GUITextureAsButton))).achievements = true;
			if( ((GUITexture)guiAchievementComponents[5].GetComponent(typeof(GUITexture))).texture == null )
			{
				((GUITexture)guiAchievementComponents[5].GetComponent(typeof(GUITexture))).texture = guiAchievementTexture[5];
			}
		}
		else
		{
			((GUITextureAsButton)guiAchievementComponents[5].GetComponent(typeof(GUITextureAsButton))).normalTexture = guiNoAchievementTexture[5];
			((GUITextureAsButton)guiAchievementComponents[5].GetComponent(typeof(GUITextureAsButton))).achievements = false;
			if( ((GUITexture)guiAchievementComponents[5].GetComponent(typeof(GUITexture))).texture == null )
			{
				((GUITexture)guiAchievementComponents[5].GetComponent(typeof(GUITexture))).texture = guiNoAchievementTexture[5];
			}
		}
		
		
		
		
		
		
		// Slot i + 6 follows exam i + 1, so exam 1 drives slot 6 and exam 12 drives slot 17.
		for( int i = 0; i < 12; i++ )
		{
			
			if( PlayerPrefs.GetString("Player" + PlayerPrefs.GetInt("Player") + "Exam" + (i + 1) + "AccivementStatus") == "Yes" )
			{
				((GUITextureAsButton)guiAchievementComponents[i + 6].GetComponent(typeof(GUITextureAsButton))).normalTexture = guiAchievementTexture[i + 6];
				((GUITextureAsButton)guiAchievementComponents[i + 6].GetComponent(typeof(GUITextureAsButton))).achievements = true;
				if( ((GUITexture)guiAchievementComponents[i + 6].GetComponent(typeof(GUITexture))).texture == null )
				{
					((GUITexture)guiAchievementComponents[i + 6].GetComponent(typeof(GUITexture))).texture = guiAchievementTexture[i + 6];
				}
			}
			else
			{
				((GUITextureAsButton)guiAchievementComponents[i + 6].GetComponent(typeof(GUITextureAsButton))).normalTexture = guiNoAchievementTexture[i + 6];
				((GUITextureAsButton)guiAchievementComponents[i + 6].GetComponent(typeof(GUITextureAsButton))).achievements = false;
				if( ((GUITexture)guiAchievementComponents[i + 6].GetComponent(typeof(GUITexture))).texture == null )
				{
					((GUITexture)guiAchievementComponents[i + 6].GetComponent(typeof(GUITexture))).texture = guiNoAchievementTexture[i + 6];
				}
			}
		}
		
		// The achievement textures are screen objects outside the GUI pass. They are enabled each
		// frame this page draws and disabled again by its Back button.
		for (int i = 0; i < guiAchievementComponents.Length; i++)
		{
			guiAchievementComponents[i].enabled = true;
		}
		// Fixed area in reference coordinates, since this page does not use BeginPage.
		GUILayout.BeginArea(new Rect(215f, 530f, 300f, 300f));
		if( GUILayout.Button("Back") )
		{
			for (int i = 0; i < guiAchievementComponents.Length; i++)
			{
				guiAchievementComponents[i].enabled = false;
			}
			PlayAudioForMenuButton(buttonAudioClip);
			currentPage = Page.Main;
		}
		
		GUILayout.EndArea();
	}

	/// <summary>
	/// The stored mode string is what later pages, UnPauseGame and ShowStartGameButton branch on.
	/// </summary>
	public virtual void SingleRaceMenu()
	{
		this.BeginPage(305, 300);
		
		if( GUILayout.Button("Quick Race") )
		{
			PlayAudioForMenuButton(buttonAudioClip);
			PlayerPrefs.SetString("SingleRaceMenu", "QuickRace");
			currentPage = Page.SelectCar;
		}
		
		if( GUILayout.Button("Driver's License") )
		{
			PlayAudioForMenuButton(buttonAudioClip);
			PlayerPrefs.SetString("SingleRaceMenu", "DriversLicense");
			currentPage = Page.DriversLicense;
		}
		
		if( GUILayout.Button("Championship") )
		{
			PlayAudioForMenuButton(buttonAudioClip);
			PlayerPrefs.SetString("SingleRaceMenu", "Championship");
			currentPage = Page.Championship;
		}
		
		EndPage();
	}
	
	/// <summary>
	/// Sets the preview, scene and exam for a license test. The exam number goes to both examInt
	/// and the "Exam" pref, and the direction goes to the "NormalReverse" pref.
	/// </summary>
	public virtual void SetLicenseTrack(int numTrackTexture, int numNameOfTrackFile, int exam, string NormalReverse)
	{
		guiTextureTrack.texture = trackTexture[numTrackTexture];
		startLevel = nameOfTrackFile[numNameOfTrackFile];
		examInt = exam;
		PlayerPrefs.SetInt("Exam", examInt);
		PlayerPrefs.SetString("NormalReverse", NormalReverse);
	}

	/// <summary>
	/// Lists the exams in a scroll view a quarter of the screen high. Exams 1 to 3 use track group
	/// 0, 4 to 6 group 1, and 7 to 9 group 2, all driven in the normal direction.
	/// </summary>
	public virtual void DriversLicense()
	{
		this.BeginPage(305, 900);
		
		scrollPosition = GUILayout.BeginScrollView(scrollPosition, GUILayout.Width(305), GUILayout.Height(Screen.height/4));
		
		// Button text follows each exam's stored status. A click only selects the exam; the race
		// starts from the Start Game button below.
		if( GUILayout.Button(PlayerPrefs.GetString("Player" + PlayerPrefs.GetInt("Player") + "Exam1Status") == "Complete" ? "Exam 1 Complete" : "Exam 1 Not Complete") )
		{
			PlayAudioForMenuButton(buttonAudioClip);
			this.SetLicenseTrack(0, 0, 1, "Normal");
		}
		
		if( GUILayout.Button(PlayerPrefs.GetString("Player" + PlayerPrefs.GetInt("Player") + "Exam2Status") == "Complete" ? "Exam 2 Complete" : "Exam 2 Not Complete") )
		{
			PlayAudioForMenuButton(buttonAudioClip);
			this.SetLicenseTrack(0, 0, 2, "Normal");
		}
		
		if( GUILayout.Button(PlayerPrefs.GetString("Player" + PlayerPrefs.GetInt("Player") + "Exam3Status") == "Complete" ? "Exam 3 Complete" : "Exam 3 Not Complete") )
		{
			PlayAudioForMenuButton(buttonAudioClip);
			this.SetLicenseTrack(0, 0, 3, "Normal");
		}
		

		if( GUILayout.Button(PlayerPrefs.GetString("Player" + PlayerPrefs.GetInt("Player") + "Exam4Status") == "Complete" ? "Exam 4 Complete" : "Exam 4 Not Complete") )
		{
			PlayAudioForMenuButton(buttonAudioClip);
			this.SetLicenseTrack(1, 1, 4, "Normal");
		}
		
		if( GUILayout.Button(PlayerPrefs.GetString("Player" + PlayerPrefs.GetInt("Player") + "Exam5Status") == "Complete" ? "Exam 5 Complete" : "Exam 5 Not Complete") )
		{
			PlayAudioForMenuButton(buttonAudioClip);
			this.SetLicenseTrack(1, 1, 5, "Normal");
		}
		
		if( GUILayout.Button(PlayerPrefs.GetString("Player" + PlayerPrefs.GetInt("Player") + "Exam6Status") == "Complete" ? "Exam 6 Complete" : "Exam 6 Not Complete") )
		{
			PlayAudioForMenuButton(buttonAudioClip);
			this.SetLicenseTrack(1, 1, 6, "Normal");
		}
		
		
		if( GUILayout.Button(PlayerPrefs.GetString("Player" + PlayerPrefs.GetInt("Player") + "Exam7Status") == "Complete" ? "Exam 7 Complete" : "Exam 7 Not Complete") )
		{
			PlayAudioForMenuButton(buttonAudioClip);
			this.SetLicenseTrack(2, 2, 7, "Normal");
		}
		
		if( GUILayout.Button(PlayerPrefs.GetString("Player" + PlayerPrefs.GetInt("Player") + "Exam8Status") == "Complete" ? "Exam 8 Complete" : "Exam 8 Not Complete") )
		{
			PlayAudioForMenuButton(buttonAudioClip);
			this.SetLicenseTrack(2, 2, 8, "Normal");
		}
		
		if( GUILayout.Button(PlayerPrefs.GetString("Player" + PlayerPrefs.GetInt("Player") + "Exam9Status") == "Complete" ? "Exam 9 Complete" : "Exam 9 Not Complete") )
		{
			PlayAudioForMenuButton(buttonAudioClip);
			this.SetLicenseTrack(2, 2, 9, "Normal");
		}
		
		
		if( GUILayout.Button(PlayerPrefs.GetString("Player" + PlayerPrefs.GetInt("Player") + "Exam10Status") == "Complete" ? "Exam 10 Complete" : "Exam 10 Not Complete") )
		{
			PlayAudioForMenuButton(buttonAudioClip);
		}

		GUILayout.EndScrollView();
		
		// Start Game, Back and the information panel are drawn after the exam list.
		ShowStartGameButton();
		
		EndPage();
		
		GameInformation();
	}

	/// <summary>
	/// Offers three difficulties. A button is labelled locked when the profile's money is below its
	/// price, and a click goes on to car selection only when affordable. No money is taken here;
	/// the price is charged when the first race starts.
	/// </summary>
	public virtual void Championship()
	{
		this.BeginPage(305, 300);
		
		if( GUILayout.Button(PlayerPrefs.GetInt("Player" + PlayerPrefs.GetInt("Player") + "Money") < this.championshipPrice[0] ? "Easy Championship" + " (Locked)" + " $" + this.championshipPrice[0] : "Easy Championship" + " $" + this.championshipPrice[0]) )
		{
			PlayAudioForMenuButton(buttonAudioClip);
			if( PlayerPrefs.GetInt("Player" + PlayerPrefs.GetInt("Player") + "Money") >= this.championshipPrice[0] )
			{
				PlayerPrefs.SetString("EasyNormalHardChampionship", "Easy");
				currentPage = Page.SelectCar;
			}
		}
		
		if( GUILayout.Button(PlayerPrefs.GetInt("Player" + PlayerPrefs.GetInt("Player") + "Money") < this.championshipPrice[1] ? "Normal Championship" + " (Locked)" + " $" + this.championshipPrice[1] : "Normal Championship" + " $" + this.championshipPrice[1]) )
		{
			PlayAudioForMenuButton(buttonAudioClip);
			if( PlayerPrefs.GetInt("Player" + PlayerPrefs.GetInt("Player") + "Money") >= this.championshipPrice[1] )
			{
				PlayerPrefs.SetString("EasyNormalHardChampionship", "Normal");
				currentPage = Page.SelectCar;
			}
		}
		
		if( GUILayout.Button(PlayerPrefs.GetInt("Player" + PlayerPrefs.GetInt("Player") + "Money") < this.championshipPrice[2] ? "Hard Championship" + " (Locked)" + " $" + this.championshipPrice[2] : "Hard Championship" + " $" + this.championshipPrice[2]) )
		{
			PlayAudioForMenuButton(buttonAudioClip);
			if( PlayerPrefs.GetInt("Player" + PlayerPrefs.GetInt("Player") + "Money") >= this.championshipPrice[2] )
			{
				PlayerPrefs.SetString("EasyNormalHardChampionship", "Hard");
				currentPage = Page.SelectCar;
			}
		}

		EndPage();
	}

	/// <summary>
	/// Shows the next championship race, or the end screen once every race in nextTrack has been
	/// run.
	/// </summary>
	public virtual void ChampionshipMenu()
	{
		// Running past the last race sets the index back to 0, so the next championship starts
		// from its first race.
		if( gameStatus.nextTrack.Length <= gameStatus.trackNumber )
		{
			gameStatus.trackNumber = 0;
			currentPage = Page.ChampionshipEndScreen;
		}
		else
		{
			this.BeginPage(305, 300);

			// The preview is picked by the scene name of the next race. Names other than Track1 to
			// Track4 leave the preview unchanged.
			if( gameStatus.nextTrack[gameStatus.trackNumber] == "Track1" ) guiTextureTrack.texture = trackTexture[0];
			else if( gameStatus.nextTrack[gameStatus.trackNumber] == "Track2" ) guiTextureTrack.texture = trackTexture[1];
			else if( gameStatus.nextTrack[gameStatus.trackNumber] == "Track3" ) guiTextureTrack.texture = trackTexture[2];
			else if( gameStatus.nextTrack[gameStatus.trackNumber] == "Track4" ) guiTextureTrack.texture = trackTexture[3];
			ShowStartGameButton();

			EndPage();
			
			GameInformation();
		}
	}

	/// <summary>
	/// Compares the final scores. A win marks the profile's championship as complete (read by the
	/// achievements page) and shows the stored earnings.
	/// </summary>
	public virtual void ChampionshipEndScreen()
	{
		GUILayout.BeginArea(new Rect(tempx + tempz, tempy, 200f, 300f));
		
		GUILayout.Label ("Your Championship Score " + PlayerPrefs.GetInt("Player" + PlayerPrefs.GetInt("Player") + "ChampionshipScore"));
		GUILayout.Label ("AI Championship Score " + PlayerPrefs.GetInt("AIChampionshipScore"));
		
		if (PlayerPrefs.GetInt("Player" + PlayerPrefs.GetInt("Player") + "ChampionshipScore") > PlayerPrefs.GetInt("AIChampionshipScore"))
		{
			GUILayout.Label ("You won the championship");
			GUILayout.Label (("You earned " + PlayerPrefs.GetInt("ChampionshipEarned")));
			PlayerPrefs.SetString("Player" + PlayerPrefs.GetInt("Player") + "ChampionshipStatus", "Complete");
		}
		else if(PlayerPrefs.GetInt("Player" + PlayerPrefs.GetInt("Player") + "ChampionshipScore") < PlayerPrefs.GetInt("AIChampionshipScore"))
		{
			GUILayout.Label ("You lose the championship");
		}
		else
		{
			GUILayout.Label ("The result is a draw, no winners");
		}
		// Closes the area opened at the top of this method and adds the Back button.
		EndPage();
	}

	/// <summary>
	/// Lists eleven cars in a scroll view one sixth of the screen high. Clicking a bought car
	/// selects it; clicking a locked car opens the purchase page for it. The preview texture
	/// changes either way.
	/// </summary>
	public virtual void SelectCar()
	{
		this.BeginPage(305, 300);
		
		scrollPosition = GUILayout.BeginScrollView(scrollPosition, GUILayout.Width(305), GUILayout.Height(Screen.height/6));
		if( GUILayout.Button(PlayerPrefs.GetInt("Player" + PlayerPrefs.GetInt("Player") + "Car1Buyed") != 1 ? carName[0] + " (Locked)" + " $" + carPrice[0] : carName[0]) )
		{
			PlayAudioForMenuButton(buttonAudioClip);
			if( PlayerPrefs.GetInt("Player" + PlayerPrefs.GetInt("Player") + "Car1Buyed") == 1 ) PlayerPrefs.SetInt("CarSelectedPlayer" + PlayerPrefs.GetInt("Player"), 1);
			else 
			{
				carYouWantToBuy = 1;
				this.currentPage = Page.BuyCar;
			}
			guiTextureCar.texture = carTexture[0];
		}
		
		if( GUILayout.Button(PlayerPrefs.GetInt("Player" + PlayerPrefs.GetInt("Player") + "Car2Buyed") != 1 ? carName[1] + " (Locked)" + " $" + carPrice[1] : carName[1]) )
		{
			PlayAudioForMenuButton(buttonAudioClip);
			if( PlayerPrefs.GetInt("Player" + PlayerPrefs.GetInt("Player") + "Car2Buyed") == 1 ) PlayerPrefs.SetInt("CarSelectedPlayer" + PlayerPrefs.GetInt("Player"), 2);
			else 
			{
				carYouWantToBuy = 2;
				this.currentPage = Page.BuyCar;
			}
			guiTextureCar.texture = carTexture[1];
		}
		
		if( GUILayout.Button(PlayerPrefs.GetInt("Player" + PlayerPrefs.GetInt("Player") + "Car3Buyed") != 1 ? carName[2] + " (Locked)" + " $" + carPrice[2] : carName[2]) )
		{
			PlayAudioForMenuButton(buttonAudioClip);
			if( PlayerPrefs.GetInt("Player" + PlayerPrefs.GetInt("Player") + "Car3Buyed") == 1 ) PlayerPrefs.SetInt("CarSelectedPlayer" + PlayerPrefs.GetInt("Player"), 3);
			else 
			{
				carYouWantToBuy = 3;
				this.currentPage = Page.BuyCar;
			}
			guiTextureCar.texture = carTexture[2];
		}
		
		if( GUILayout.Button(PlayerPrefs.GetInt("Player" + PlayerPrefs.GetInt("Player") + "Car4Buyed") != 1 ? carName[3] + " (Locked)" + " $" + carPrice[3] : carName[3]) )
		{
			PlayAudioForMenuButton(buttonAudioClip);
			if( PlayerPrefs.GetInt("Player" + PlayerPrefs.GetInt("Player") + "Car4Buyed") == 1 ) PlayerPrefs.SetInt("CarSelectedPlayer" + PlayerPrefs.GetInt("Player"), 4);
			else 
			{
				carYouWantToBuy = 4;
				this.currentPage = Page.BuyCar;
			}
			guiTextureCar.texture = carTexture[3];
		}
		
		if( GUILayout.Button(PlayerPrefs.GetInt("Player" + PlayerPrefs.GetInt("Player") + "Car5Buyed") != 1 ? carName[4] + " (Locked)" + " $" + carPrice[4] : carName[4]) )
		{
			PlayAudioForMenuButton(buttonAudioClip);
			if( PlayerPrefs.GetInt("Player" + PlayerPrefs.GetInt("Player") + "Car5Buyed") == 1 ) PlayerPrefs.SetInt("CarSelectedPlayer" + PlayerPrefs.GetInt("Player"), 5);
			else 
			{
				carYouWantToBuy = 5;
				this.currentPage = Page.BuyCar;
			}
			guiTextureCar.texture = carTexture[4];
		}
		
		if( GUILayout.Button(PlayerPrefs.GetInt("Player" + PlayerPrefs.GetInt("Player") + "Car6Buyed") != 1 ? carName[5] + " (Locked)" + " $" + carPrice[5] : carName[5]) )
		{
			PlayAudioForMenuButton(buttonAudioClip);
			if( PlayerPrefs.GetInt("Player" + PlayerPrefs.GetInt("Player") + "Car6Buyed") == 1 ) PlayerPrefs.SetInt("CarSelectedPlayer" + PlayerPrefs.GetInt("Player"), 6);
			else
			{
				carYouWantToBuy = 6;
				this.currentPage = Page.BuyCar;
			}
			guiTextureCar.texture = carTexture[5];
		}
		
		if( GUILayout.Button(PlayerPrefs.GetInt("Player" + PlayerPrefs.GetInt("Player") + "Car7Buyed") != 1 ? carName[6] + " " + " (Locked)" + " $" + carPrice[6] : carName[6]) )
		{
			PlayAudioForMenuButton(buttonAudioClip);
			if( PlayerPrefs.GetInt("Player" + PlayerPrefs.GetInt("Player") + "Car7Buyed") == 1 ) PlayerPrefs.SetInt("CarSelectedPlayer" + PlayerPrefs.GetInt("Player"), 7);
			else 
			{
				carYouWantToBuy = 7;
				this.currentPage = Page.BuyCar;
			}
			guiTextureCar.texture = carTexture[6];
		}
		
		if( GUILayout.Button(PlayerPrefs.GetInt("Player" + PlayerPrefs.GetInt("Player") + "Car8Buyed") != 1 ? carName[7] + " " + " (Locked)" + " $" + carPrice[7] : carName[7]) )
		{
			PlayAudioForMenuButton(buttonAudioClip);
			if( PlayerPrefs.GetInt("Player" + PlayerPrefs.GetInt("Player") + "Car8Buyed") == 1 ) PlayerPrefs.SetInt("CarSelectedPlayer" + PlayerPrefs.GetInt("Player"), 8);
			else 
			{
				carYouWantToBuy = 8;
				this.currentPage = Page.BuyCar;
			}
			guiTextureCar.texture = carTexture[7];
		}
		
		if( GUILayout.Button(PlayerPrefs.GetInt("Player" + PlayerPrefs.GetInt("Player") + "Car9Buyed") != 1 ? carName[8] + " " + " (Locked)" + " $" + carPrice[8] : carName[8]) )
		{
			PlayAudioForMenuButton(buttonAudioClip);
			if( PlayerPrefs.GetInt("Player" + PlayerPrefs.GetInt("Player") + "Car9Buyed") == 1 ) PlayerPrefs.SetInt("CarSelectedPlayer" + PlayerPrefs.GetInt("Player"), 9);
			else 
			{
				carYouWantToBuy = 9;
				this.currentPage = Page.BuyCar;
			}
			guiTextureCar.texture = carTexture[8];
		}
		
		if( GUILayout.Button(PlayerPrefs.GetInt("Player" + PlayerPrefs.GetInt("Player") + "Car10Buyed") != 1 ? carName[9] + " " + " (Locked)" + " $" + carPrice[9] : carName[9]) )
		{
			PlayAudioForMenuButton(buttonAudioClip);
			if( PlayerPrefs.GetInt("Player" + PlayerPrefs.GetInt("Player") + "Car10Buyed") == 1 ) PlayerPrefs.SetInt("CarSelectedPlayer" + PlayerPrefs.GetInt("Player"), 10);
			else 
			{
				carYouWantToBuy = 10;
				this.currentPage = Page.BuyCar;
			}
			guiTextureCar.texture = carTexture[9];
		}
		
		if( GUILayout.Button(PlayerPrefs.GetInt("Player" + PlayerPrefs.GetInt("Player") + "Car11Buyed") != 1 ? carName[10] + " " + " (Locked)" + " $" + carPrice[10] : carName[10]) )
		{
			PlayAudioForMenuButton(buttonAudioClip);
			if( PlayerPrefs.GetInt("Player" + PlayerPrefs.GetInt("Player") + "Car11Buyed") == 1 ) PlayerPrefs.SetInt("CarSelectedPlayer" + PlayerPrefs.GetInt("Player"), 11);
			else 
			{
				carYouWantToBuy = 11;
				this.currentPage = Page.BuyCar;
			}
			guiTextureCar.texture = carTexture[10];
		}
		
		
		GUILayout.EndScrollView();
		
		// Every frame this page draws in multiplayer, the other peers are asked for their selected
		// car. Their replies update networkCarSelected.
		if( PlayerPrefs.GetString("Single/Multiplayer") == "Multiplayer" ) networkView.RPC("NetworkSelectCarInfoRequest", RPCMode.Others);
		
		if( GUILayout.Button("Next") )
		{
			PlayAudioForMenuButton(buttonAudioClip);
			// Singleplayer needs a selected car. It then goes to track selection for a quick race
			// or to the race page for a championship.
			if( PlayerPrefs.GetString("Single/Multiplayer") == "Single" && PlayerPrefs.GetInt("CarSelectedPlayer" + PlayerPrefs.GetInt("Player")) != 0 )
			{
				if( PlayerPrefs.GetString("SingleRaceMenu") == "QuickRace" )
				{
					currentPage = Page.SelectTrack;
				}
				else if( PlayerPrefs.GetString("SingleRaceMenu") == "Championship" )
				{
					currentPage = Page.ChampionshipMenu;
				}
			}
			
			if( PlayerPrefs.GetString("Single/Multiplayer") == "Multiplayer" )
			{
				print(networkCarSelected);
				// Multiplayer moves on only once another peer has reported a car, and then it
				// moves every peer to track selection.
				if( networkCarSelected != 0 )
				{
					networkView.RPC("PageSelectTrack", RPCMode.All);
				}
			}
		}
		this.EndPage();
		
		GameInformation();
	}

	/// <summary>
	/// Money is checked each time the page draws. Buying subtracts the price, marks the car bought
	/// and selects it: 1000 money and a 400 price leave 600.
	/// </summary>
	public virtual void BuyCar()
	{
		this.BeginPage(305, 300);
		
		if( PlayerPrefs.GetInt("Player" + PlayerPrefs.GetInt("Player") + "Money") >= carPrice[carYouWantToBuy - 1] )
		{
			if( GUILayout.Button("Buy") )
			{
				PlayAudioForMenuButton(buttonAudioClip);
				int i = 0;
				i = PlayerPrefs.GetInt("Player" + PlayerPrefs.GetInt("Player") + "Money") - carPrice[carYouWantToBuy - 1];
				PlayerPrefs.SetInt("Player" + PlayerPrefs.GetInt("Player") + "Money", i);
				PlayerPrefs.SetInt("Player" + PlayerPrefs.GetInt("Player") + "Car" + carYouWantToBuy + "Buyed", 1);
				PlayerPrefs.SetInt("CarSelectedPlayer" + PlayerPrefs.GetInt("Player"), carYouWantToBuy);
				currentPage = Page.SelectCar;
			}
		}
		else 
		{
			GUILayout.Box("You do not have enough money");
		}
		EndPage();
	}
	
	/// <summary>
	/// The preview always follows the click. Only an affordable track stores its scene, numbers and
	/// direction. Otherwise startLevel becomes null and the track 0, so Start Game refuses until an
	/// affordable track is picked.
	/// </summary>
	public virtual void SetSelectTrack(int numTrackTexture, int numTrackPrice, int numNameOfTrackFile, int numTrackInt, string NormalReverse)
	{
		guiTextureTrack.texture = trackTexture[numTrackTexture];
		if (PlayerPrefs.GetInt("Player" + PlayerPrefs.GetInt("Player") + "Money") >= trackPrice[numTrackPrice])
		{
			startLevel = nameOfTrackFile[numNameOfTrackFile];
			trackInt = numTrackInt;
			trackPriceInt = numTrackPrice;
			PlayerPrefs.SetInt("Track", numTrackInt);
			PlayerPrefs.SetString("NormalReverse", NormalReverse);
		}
		else
		{
			startLevel = null;
			trackInt = 0;
			PlayerPrefs.SetInt("Track", trackInt);
			PlayerPrefs.SetString("NormalReverse", System.String.Empty);
		}
	}

	/// <summary>
	/// Track selection list, with money checks on each button.
	/// </summary>
	public virtual void SelectTrack()
	{
		this.BeginPage(305, 300);
		
		scrollPosition = GUILayout.BeginScrollView(scrollPosition, GUILayout.Width(305), GUILayout.Height(Screen.height/6));
		// Twenty-four tracks. Track number is price index + 1, and texture and scene group is
		// price index / 6. Within each group the first three run Normal and the last three
		// Reverse. For example, price index 9 is track 10, in group 1, Reverse.
		if( PlayerPrefs.GetString("Single/Multiplayer") == "Single" )
		{
			if( GUILayout.Button(PlayerPrefs.GetInt("Player" + PlayerPrefs.GetInt("Player") + "Money") < trackPrice[0] ? nameOfTrack[0] + " (Locked)" + " $" + trackPrice[0] : nameOfTrack[0] + " $" + trackPrice[0]) )
			{
				PlayAudioForMenuButton(buttonAudioClip);
				SetSelectTrack(0, 0, 0, 1, "Normal");
			}
			
			if( GUILayout.Button(PlayerPrefs.GetInt("Player" + PlayerPrefs.GetInt("Player") + "Money") < trackPrice[1] ? nameOfTrack[1] + " (Locked)" + " $" + trackPrice[1] : nameOfTrack[1] + " $" + trackPrice[1]) )
			{
				PlayAudioForMenuButton(buttonAudioClip);
				SetSelectTrack(0, 1, 0, 2, "Normal");
			}
			
			if( GUILayout.Button(PlayerPrefs.GetInt("Player" + PlayerPrefs.GetInt("Player") + "Money") < trackPrice[2] ? nameOfTrack[2] + " (Locked)" + " $" + trackPrice[2] : nameOfTrack[2] + " $" + trackPrice[2]) )
			{
				PlayAudioForMenuButton(buttonAudioClip);
				SetSelectTrack(0, 2, 0, 3, "Normal");
			}
			
			if( GUILayout.Button(PlayerPrefs.GetInt("Player" + PlayerPrefs.GetInt("Player") + "Money") < trackPrice[3] ? nameOfTrack[3] + " (Locked)" + " $" + trackPrice[3] : nameOfTrack[3] + " $" + trackPrice[3]) )
			{
				PlayAudioForMenuButton(buttonAudioClip);
				SetSelectTrack(0, 3, 0, 4, "Reverse");
			}
			
			if( GUILayout.Button(PlayerPrefs.GetInt("Player" + PlayerPrefs.GetInt("Player") + "Money") < trackPrice[4] ? nameOfTrack[4] + " (Locked)" + " $" + trackPrice[4] : nameOfTrack[4] + " $" + trackPrice[4]) )
			{
				PlayAudioForMenuButton(buttonAudioClip);
				SetSelectTrack(0, 4, 0, 5, "Reverse");
			}
			
			if( GUILayout.Button(PlayerPrefs.GetInt("Player" + PlayerPrefs.GetInt("Player") + "Money") < trackPrice[5] ? nameOfTrack[5] + " (Locked)" + " $" + trackPrice[5] : nameOfTrack[5] + " $" + trackPrice[5]) )
			{
				PlayAudioForMenuButton(buttonAudioClip);
				SetSelectTrack(0, 5, 0, 6, "Reverse");
			}
			
			if( GUILayout.Button(PlayerPrefs.GetInt("Player" + PlayerPrefs.GetInt("Player") + "Money") < trackPrice[6] ? nameOfTrack[6] + " (Locked)" + " $" + trackPrice[6] : nameOfTrack[6] + " $" + trackPrice[6]) )
			{
				PlayAudioForMenuButton(buttonAudioClip);
				SetSelectTrack(1, 6, 1, 7, "Normal");
			}
			
			if( GUILayout.Button(PlayerPrefs.GetInt("Player" + PlayerPrefs.GetInt("Player") + "Money") < trackPrice[7] ? nameOfTrack[7] + " (Locked)" + " $" + trackPrice[7] : nameOfTrack[7] + " $" + trackPrice[7]) )
			{
				PlayAudioForMenuButton(buttonAudioClip);
				SetSelectTrack(1, 7, 1, 8, "Normal");
			}
			
			if( GUILayout.Button(PlayerPrefs.GetInt("Player" + PlayerPrefs.GetInt("Player") + "Money") < trackPrice[8] ? nameOfTrack[8] + " (Locked)" + " $" + trackPrice[8] : nameOfTrack[8] + " $" + trackPrice[8]) )
			{
				PlayAudioForMenuButton(buttonAudioClip);
				SetSelectTrack(1, 8, 1, 9, "Normal");
			}
			
			if( GUILayout.Button(PlayerPrefs.GetInt("Player" + PlayerPrefs.GetInt("Player") + "Money") < trackPrice[9] ? nameOfTrack[9] + " (Locked)" + " $" + trackPrice[9] : nameOfTrack[9] + " $" + trackPrice[9]) )
			{
				PlayAudioForMenuButton(buttonAudioClip);
				SetSelectTrack(1, 9, 1, 10, "Reverse");
			}
			
			if( GUILayout.Button(PlayerPrefs.GetInt("Player" + PlayerPrefs.GetInt("Player") + "Money") < trackPrice[10] ? nameOfTrack[10] + " (Locked)" + " $" + trackPrice[10] : nameOfTrack[10] + " $" + trackPrice[10]) )
			{
				PlayAudioForMenuButton(buttonAudioClip);
				SetSelectTrack(1, 10, 1, 11, "Reverse");
			}
			
			if( GUILayout.Button(PlayerPrefs.GetInt("Player" + PlayerPrefs.GetInt("Player") + "Money") < trackPrice[11] ? nameOfTrack[11] + " (Locked)" + " $" + trackPrice[11] : nameOfTrack[11] + " $" + trackPrice[11]) )
			{
				PlayAudioForMenuButton(buttonAudioClip);
				SetSelectTrack(1, 11, 1, 12, "Reverse");
			}
			
			if( GUILayout.Button(PlayerPrefs.GetInt("Player" + PlayerPrefs.GetInt("Player") + "Money") < trackPrice[12] ? nameOfTrack[12] + " (Locked)" + " $" + trackPrice[12] : nameOfTrack[12] + " $" + trackPrice[12]) )
			{
				PlayAudioForMenuButton(buttonAudioClip);
				SetSelectTrack(2, 12, 2, 13, "Normal");
			}
			
			if( GUILayout.Button(PlayerPrefs.GetInt("Player" + PlayerPrefs.GetInt("Player") + "Money") < trackPrice[13] ? nameOfTrack[13] + " (Locked)" + " $" + trackPrice[13] : nameOfTrack[13] + " $" + trackPrice[13]) )
			{
				PlayAudioForMenuButton(buttonAudioClip);
				SetSelectTrack(2, 13, 2, 14, "Normal");
			}
			
			if( GUILayout.Button(PlayerPrefs.GetInt("Player" + PlayerPrefs.GetInt("Player") + "Money") < trackPrice[14] ? nameOfTrack[14] + " (Locked)" + " $" + trackPrice[14] : nameOfTrack[14] + " $" + trackPrice[14]) )
			{
				PlayAudioForMenuButton(buttonAudioClip);
				SetSelectTrack(2, 14, 2, 15, "Normal");
			}
			
			if( GUILayout.Button(PlayerPrefs.GetInt("Player" + PlayerPrefs.GetInt("Player") + "Money") < trackPrice[15] ? nameOfTrack[15] + " (Locked)" + " $" + trackPrice[15] : nameOfTrack[15] + " $" + trackPrice[15]) )
			{
				PlayAudioForMenuButton(buttonAudioClip);
				SetSelectTrack(2, 15, 2, 16, "Reverse");
			}
			
			if( GUILayout.Button(PlayerPrefs.GetInt("Player" + PlayerPrefs.GetInt("Player") + "Money") < trackPrice[16] ? nameOfTrack[16] + " (Locked)" + " $" + trackPrice[16] : nameOfTrack[16] + " $" + trackPrice[16]) )
			{
				PlayAudioForMenuButton(buttonAudioClip);
				SetSelectTrack(2, 16, 2, 17, "Reverse");
			}
			
			if( GUILayout.Button(PlayerPrefs.GetInt("Player" + PlayerPrefs.GetInt("Player") + "Money") < trackPrice[17] ? nameOfTrack[17] + " (Locked)" + " $" + trackPrice[17] : nameOfTrack[17] + " $" + trackPrice[17]) )
			{
				PlayAudioForMenuButton(buttonAudioClip);
				SetSelectTrack(2, 17, 2, 18, "Reverse");
			}
			
			if( GUILayout.Button(PlayerPrefs.GetInt("Player" + PlayerPrefs.GetInt("Player") + "Money") < trackPrice[18] ? nameOfTrack[18] + " (Locked)" + " $" + trackPrice[18] : nameOfTrack[18] + " $" + trackPrice[18]) )
			{
				PlayAudioForMenuButton(buttonAudioClip);
				SetSelectTrack(3, 18, 3, 19, "Normal");
			}
			
			if( GUILayout.Button(PlayerPrefs.GetInt("Player" + PlayerPrefs.GetInt("Player") + "Money") < trackPrice[19] ? nameOfTrack[19] + " (Locked)" + " $" + trackPrice[19] : nameOfTrack[19] + " $" + trackPrice[19]) )
			{
				PlayAudioForMenuButton(buttonAudioClip);
				SetSelectTrack(3, 19, 3, 20, "Normal");
			}
			
			if( GUILayout.Button(PlayerPrefs.GetInt("Player" + PlayerPrefs.GetInt("Player") + "Money") < trackPrice[20] ? nameOfTrack[20] + " (Locked)" + " $" + trackPrice[20] : nameOfTrack[20] + " $" + trackPrice[20]) )
			{
				PlayAudioForMenuButton(buttonAudioClip);
				SetSelectTrack(3, 20, 3, 21, "Normal");
			}
			
			if( GUILayout.Button(PlayerPrefs.GetInt("Player" + PlayerPrefs.GetInt("Player") + "Money") < trackPrice[21] ? nameOfTrack[21] + " (Locked)" + " $" + trackPrice[21] : nameOfTrack[21] + " $" + trackPrice[21]) )
			{
				PlayAudioForMenuButton(buttonAudioClip);
				SetSelectTrack(3, 21, 3, 22, "Reverse");
			}
			
			if( GUILayout.Button(PlayerPrefs.GetInt("Player" + PlayerPrefs.GetInt("Player") + "Money") < trackPrice[22] ? nameOfTrack[22] + " (Locked)" + " $" + trackPrice[22] : nameOfTrack[22] + " $" + trackPrice[22]) )
			{
				PlayAudioForMenuButton(buttonAudioClip);
				SetSelectTrack(3, 22, 3, 23, "Reverse");
			}
			
			if( GUILayout.Button(PlayerPrefs.GetInt("Player" + PlayerPrefs.GetInt("Player") + "Money") < trackPrice[23] ? nameOfTrack[23] + " (Locked)" + " $" + trackPrice[23] : nameOfTrack[23] + " $" + trackPrice[23]) )
			{
				PlayAudioForMenuButton(buttonAudioClip);
				SetSelectTrack(3, 23, 3, 24, "Reverse");
			}
		}
		
		if( PlayerPrefs.GetString("Single/Multiplayer") == "Multiplayer" )
		{
			// Eight tracks numbered 1 to 8, priced at every third entry (0, 3, ... 21). The choice
			// goes by RPC to every peer, and each peer checks it against its own profile's money.
			if( GUILayout.Button(PlayerPrefs.GetInt("Player" + PlayerPrefs.GetInt("Player") + "Money") < trackPrice[0] ? nameOfTrackMultiplayer[0] + " (Locked)" + " $" + trackPrice[0] : nameOfTrackMultiplayer[0] + " $" + trackPrice[0]) )
			{
				PlayAudioForMenuButton(buttonAudioClip);
				networkView.RPC("NetworkSetSelectTrack", RPCMode.All, 0, 0, 0, 1, "Normal");
			}
			
			if( GUILayout.Button(PlayerPrefs.GetInt("Player" + PlayerPrefs.GetInt("Player") + "Money") < trackPrice[3] ? nameOfTrackMultiplayer[1] + " (Locked)" + " $" + trackPrice[3] : nameOfTrackMultiplayer[1] + " $" + trackPrice[3]) )
			{
				PlayAudioForMenuButton(buttonAudioClip);
				networkView.RPC("NetworkSetSelectTrack", RPCMode.All, 0, 3, 0, 2, "Reverse");
			}
			
			if( GUILayout.Button(PlayerPrefs.GetInt("Player" + PlayerPrefs.GetInt("Player") + "Money") < trackPrice[6] ? nameOfTrackMultiplayer[2] + " (Locked)" + " $" + trackPrice[6] : nameOfTrackMultiplayer[2] + " $" + trackPrice[6]) )
			{
				PlayAudioForMenuButton(buttonAudioClip);
				networkView.RPC("NetworkSetSelectTrack", RPCMode.All, 1, 6, 1, 3, "Normal");
			}
			
			if( GUILayout.Button(PlayerPrefs.GetInt("Player" + PlayerPrefs.GetInt("Player") + "Money") < trackPrice[9] ? nameOfTrackMultiplayer[3] + " (Locked)" + " $" + trackPrice[9] : nameOfTrackMultiplayer[3] + " $" + trackPrice[9]) )
			{
				PlayAudioForMenuButton(buttonAudioClip);
				networkView.RPC("NetworkSetSelectTrack", RPCMode.All, 1, 9, 1, 4, "Reverse");
			}
			
			if( GUILayout.Button(PlayerPrefs.GetInt("Player" + PlayerPrefs.GetInt("Player") + "Money") < trackPrice[12] ? nameOfTrackMultiplayer[4] + " (Locked)" + " $" + trackPrice[12] : nameOfTrackMultiplayer[4] + " $" + trackPrice[12]) )
			{
				PlayAudioForMenuButton(buttonAudioClip);
				networkView.RPC("NetworkSetSelectTrack", RPCMode.All, 2, 12, 2, 5, "Normal");
			}
			
			if( GUILayout.Button(PlayerPrefs.GetInt("Player" + PlayerPrefs.GetInt("Player") + "Money") < trackPrice[15] ? nameOfTrackMultiplayer[5] + " (Locked)" + " $" + trackPrice[15] : nameOfTrackMultiplayer[5] + " $" + trackPrice[15]) )
			{
				PlayAudioForMenuButton(buttonAudioClip);
				networkView.RPC("NetworkSetSelectTrack", RPCMode.All, 2, 15, 2, 6, "Reverse");
			}
			
			if( GUILayout.Button(PlayerPrefs.GetInt("Player" + PlayerPrefs.GetInt("Player") + "Money") < trackPrice[18] ? nameOfTrackMultiplayer[6] + " (Locked)" + " $" + trackPrice[18] : nameOfTrackMultiplayer[6] + " $" + trackPrice[18]) )
			{
				PlayAudioForMenuButton(buttonAudioClip);
				networkView.RPC("NetworkSetSelectTrack", RPCMode.All, 3, 18, 3, 7, "Normal");
			}
			
			if( GUILayout.Button(PlayerPrefs.GetInt("Player" + PlayerPrefs.GetInt("Player") + "Money") < trackPrice[21] ? nameOfTrackMultiplayer[7] + " (Locked)" + " $" + trackPrice[21] : nameOfTrackMultiplayer[7] + " $" + trackPrice[21]) )
			{
				PlayAudioForMenuButton(buttonAudioClip);
				networkView.RPC("NetworkSetSelectTrack", RPCMode.All, 3, 21, 3, 8, "Reverse");
			}
		}
		
		GUILayout.EndScrollView();
		
		ShowStartGameButton();
		
		EndPage();
		
		GameInformation();
	}
	
	/// <summary>
	/// Options page: the toolbar tab decides which settings block fills the page.
	/// </summary>
	public virtual void ShowToolbar()
	{
		this.BeginPage(305, 300);
		
		toolbarInt = GUILayout.Toolbar(toolbarInt, toolbarStrings);
		
		if ( toolbarInt == 0) {VolumeControl();}
		else if ( toolbarInt == 1) {Qualities();QualityControl();}
		else if ( toolbarInt == 2) {GameSettings();}
		else if ( toolbarInt == 3) {ShowDevice();}
		
		this.EndPage();
	}

	/// <summary>
	/// Opens the page area at the shared origin. Every call must be closed by EndPage or by a
	/// matching GUILayout.EndArea.
	/// </summary>
	public virtual void BeginPage(int width, int height) { GUILayout.BeginArea(new Rect(tempx, tempy, width, height)); }
	
	/// <summary>
	/// Returns to each page's parent. Any page not listed goes to Main, except in multiplayer,
	/// where DestroyConnectGui is called instead; each of its branches also ends on Main.
	/// </summary>
	public virtual void ShowBackButton()
	{
		if( GUILayout.Button("Back") )
		{
			PlayAudioForMenuButton(buttonAudioClip);
			if( currentPage == Page.SelectTrack ) currentPage = Page.SelectCar;
			else if( currentPage == Page.EditPlayer ) currentPage = Page.PrefsPlayer;
			else if( currentPage == Page.SingleRaceMenu ) currentPage = Page.Main;
			//Back from Championship
			else if( currentPage == Page.Championship ) currentPage = Page.SingleRaceMenu;
			else if( currentPage == Page.ChampionshipMenu ) currentPage = Page.Championship;
			
			else if( currentPage == Page.BuyCar ) currentPage = Page.SelectCar;
			else if( PlayerPrefs.GetString("Single/Multiplayer") == "Multiplayer" ) DestroyConnectGui();
			else currentPage = Page.Main;
		}
	}
	
	/// <summary>
	/// Starts the race chosen on the current page and charges for it. Setting isLoading hands off
	/// to OnGUI, which streams and loads startLevel.
	/// </summary>
	public virtual void ShowStartGameButton()
	{
		if( GUILayout.Button("Start Game") )
		{
			PlayAudioForMenuButton(buttonAudioClip);
			if( PlayerPrefs.GetString("Single/Multiplayer") == "Single" )
			{
				int i = 0;
				// A quick race needs an affordable track. Track 5, for example, charges
				// trackPrice[4] and stores trackAward[4] as the possible reward.
				if (PlayerPrefs.GetString("SingleRaceMenu") == "QuickRace" && trackInt > 0 && startLevel != null)
				{
					i = PlayerPrefs.GetInt("Player" + PlayerPrefs.GetInt("Player") + "Money") - trackPrice[trackInt - 1];
					PlayerPrefs.SetInt("Player" + PlayerPrefs.GetInt("Player") + "Money", i);
					PlayerPrefs.SetInt("PossibleReward", trackAward[trackInt - 1]);
					currentPage = Page.None;
					isLoading = true;
				}
				else if (PlayerPrefs.GetString("SingleRaceMenu") == "DriversLicense" && examInt > 0 && startLevel != null)
				{
					// A license test needs an exam and a scene. Nothing is charged.
					currentPage = Page.None;
					isLoading = true;
				}
				else if (PlayerPrefs.GetString("SingleRaceMenu") == "Championship")
				{
					// Difficulty 1 to 3 is added to the race's base number to give the track pref,
					// matching the numbers GameInformation shows.
					int difficulty = 0;
					if (PlayerPrefs.GetString("EasyNormalHardChampionship") == "Easy") difficulty = 1;
					if (PlayerPrefs.GetString("EasyNormalHardChampionship") == "Normal") difficulty = 2;
					if (PlayerPrefs.GetString("EasyNormalHardChampionship") == "Hard") difficulty = 3;
					
					PlayerPrefs.SetInt("Track", gameStatus.nextTrackNumber[gameStatus.trackNumber] + difficulty);
					PlayerPrefs.SetString("NormalReverse", gameStatus.nextNormalReverse[gameStatus.trackNumber]);
					
					startLevel = gameStatus.nextTrack[gameStatus.trackNumber];
					
					// The entry price is taken only when the first race starts. difficulty 1 to 3
					// maps to championshipPrice and championshipAward indices 0 to 2.
					if (gameStatus.trackNumber == 0)
					{
						int k = 0;
						k = PlayerPrefs.GetInt("Player" + PlayerPrefs.GetInt("Player") + "Money") - championshipPrice[difficulty - 1];
						PlayerPrefs.SetInt("Player" + PlayerPrefs.GetInt("Player") + "Money", k);
						PlayerPrefs.SetInt("PossibleReward", championshipAward[difficulty - 1]);
					}
					
					currentPage = Page.None;
					isLoading = true;
				}
			}
			else if( PlayerPrefs.GetString("Single/Multiplayer") == "Multiplayer" && startLevel != null ) networkView.RPC("NetworkStartGame", RPCMode.All, true);
		}
	}

	/// <summary>
	/// Adds Back to every page but Main, then closes the area from BeginPage.
	/// </summary>
	public virtual void EndPage()
	{
		if( currentPage != Page.Main ) ShowBackButton();
		GUILayout.EndArea();
	}

	public virtual void VolumeControl()
	{
		// Shown with one decimal: 0.73 becomes 7.3, rounds to 7, and shows as 0.7.
		GUILayout.Label("Volume: " + Mathf.Round(AudioListener.volume * 10f) * 0.1f);
		AudioListener.volume = GUILayout.HorizontalSlider(AudioListener.volume, 0f, 1f);
	}
	
	/// <summary>
	/// Resolution list and window or fullscreen switching, followed by the current quality name.
	/// </summary>
	public virtual void Qualities()
	{
		if( !Screen.fullScreen && IsBrowser() )
		{
			GUILayout.Label("Select fullscreen resolution:");
		}
		else
		{
			GUILayout.Label("Select resolution:");
		}
		scrollPosition = GUILayout.BeginScrollView(scrollPosition);
		foreach (Resolution resolution in Screen.resolutions)
		{
			if (GUILayout.Button(resolution.width + "x" + resolution.height))
			{
				PlayAudioForMenuButton(buttonAudioClip);
				// In fullscreen, or in a browser, the choice is applied fullscreen. The size is
				// saved in GameStatus so UnPauseGame can restore it.
				if(Screen.fullScreen || IsBrowser())
				{
					Screen.SetResolution(resolution.width, resolution.height, true);
					GameStatus.fullscreenMode = true;
				} 
				else 
				{
					Screen.SetResolution(resolution.width, resolution.height, false);
					GameStatus.fullscreenMode = false;
				}
				GameStatus.savedRes = resolution;
			}
		}
		GUILayout.EndScrollView();
		// The fullscreen label shows the saved size, not the current window.
		if (Screen.fullScreen || GameStatus.fullscreenMode == true )
		{
			GUILayout.Label("Fullscreen mode: " + GameStatus.savedRes.width + "x" + GameStatus.savedRes.height);
			if (GUILayout.Button("Exit fullscreen mode"))
			{
				PlayAudioForMenuButton(buttonAudioClip);
				GameStatus.fullscreenMode = false;
				if(Screen.fullScreen) Screen.fullScreen = false;
			}
		} 
		else 
		{
			GUILayout.Label("Window mode: " + Screen.width + "x" + Screen.height);
			if(!IsBrowser() && GUILayout.Button("Switch to fullscreen mode"))
			{
				PlayAudioForMenuButton(buttonAudioClip);
				GameStatus.fullscreenMode = true;
				Screen.SetResolution(GameStatus.savedRes.width, GameStatus.savedRes.height,true);
			}
		}
		// Each named level gets its own label, so a level not in this list prints nothing.
		QualityLevel qualityLevel = QualitySettings.currentLevel;
		if( qualityLevel == QualityLevel.Fastest ) GUILayout.Label("Quality: Fastest");
		else if( qualityLevel == QualityLevel.Fast ) GUILayout.Label("Quality: Fast");
		else if( qualityLevel == QualityLevel.Simple ) GUILayout.Label("Quality: Simple");
		else if( qualityLevel == QualityLevel.Good ) GUILayout.Label("Quality: Good");
		else if( qualityLevel == QualityLevel.Beautiful ) GUILayout.Label("Quality: Beautiful");
		else if( qualityLevel == QualityLevel.Fantastic ) GUILayout.Label("Quality: Fantastic");
	}

	/// <summary>
	/// Moves one quality step per click.
	/// </summary>
	public virtual void QualityControl()
	{
		GUILayout.BeginHorizontal();
		if( GUILayout.Button("Decrease") )
		{
			PlayAudioForMenuButton(buttonAudioClip);
			QualitySettings.DecreaseLevel();
		}
		if( GUILayout.Button("Increase") )
		{
			PlayAudioForMenuButton(buttonAudioClip);
			QualitySettings.IncreaseLevel();
		}
		GUILayout.EndHorizontal();
	}

	/// <summary>
	/// Control settings stored in GameStatus statics. The mouse ranges depend on the view mode:
	/// 50-500 and 25-250 in first person, 1-10 and 0.5-5 in third person.
	/// </summary>
	public virtual void GameSettings()
	{
		if( GameStatus.thirdPerson )
		{
			GameStatus.combinedControls = GUILayout.Toggle(GameStatus.combinedControls, "Use combined controls for Player");
			GameStatus.scrollSelectsWeapons = GUILayout.Toggle(GameStatus.scrollSelectsWeapons, "Select weapons with mouse scroll");
		}
		GUILayout.Label("Mouse Sensitivity X: " + Mathf.Round((GameStatus.mouseSensitivityX * 10f)) * 0.1f);
		GameStatus.mouseSensitivityX = ( !GameStatus.thirdPerson ) ? GUILayout.HorizontalSlider(GameStatus.mouseSensitivityX, 50f, 500f) : GUILayout.HorizontalSlider(GameStatus.mouseSensitivityX, 1f, 10f);
		GUILayout.Label("Mouse Sensitivity Y: " + Mathf.Round((GameStatus.mouseSensitivityY * 10f)) * 0.1f);
		GameStatus.mouseSensitivityY = ( !GameStatus.thirdPerson ) ? GUILayout.HorizontalSlider(GameStatus.mouseSensitivityY, 25f, 250f) : GUILayout.HorizontalSlider(GameStatus.mouseSensitivityY, 0.5f, 5f);
		
		GUILayout.Label ("Steering Sensitivity: " + GameStatus.steeringSensitivity);
		// Slider values are truncated to whole numbers: steering 15 to 35, damping 1 to 5.
		GameStatus.steeringSensitivity = (int)GUILayout.HorizontalSlider (GameStatus.steeringSensitivity, 15, 35);
		
		GUILayout.Label ("Rotation Damping: " + GameStatus.rotationDamping);
		GameStatus.rotationDamping = (int)GUILayout.HorizontalSlider (GameStatus.rotationDamping, 1, 5);
	}

	/// <summary>
	/// Read-only runtime and graphics hardware details for the System tab.
	/// </summary>
	public virtual void ShowDevice()
	{
		GUILayout.Label("Unity player version: " + Application.unityVersion);
		GUILayout.Label((("Graphics: " + SystemInfo.graphicsDeviceName + " ") + SystemInfo.graphicsMemorySize) + "MB\n" + SystemInfo.graphicsDeviceVersion + "\n" + SystemInfo.graphicsDeviceVendor);
		GUILayout.Label("Shadows: " + SystemInfo.supportsShadows);
		GUILayout.Label("Image Effects: " + SystemInfo.supportsImageEffects);
		GUILayout.Label("Render Textures: " + SystemInfo.supportsRenderTextures);
	}

	/// <summary>
	/// Credit strings are drawn first, then each credit texture.
	/// </summary>
	public virtual void ShowCredits()
	{
		this.BeginPage(305, 300);
		foreach (string credit in credits) GUILayout.Label(credit);
		foreach (Texture creditIcon in crediticons) GUILayout.Label(creditIcon);
		this.EndPage();
	}

	/// <summary>
	/// A site notice is drawn in the bottom-right corner whenever IsLegal is false.
	/// </summary>
	public virtual void ShowLegal() { if( !IsLegal() ) GUI.Label(new Rect(Screen.width - 130, Screen.height - 30, 130f, 30f), "www.racing-site.example"); }

	/// <summary>
	/// The start menu always counts as paused, and a level counts as paused while time is frozen.
	/// </summary>
	public virtual bool IsGamePaused() { return asStartMenu || Time.timeScale == 0; }

	/// <summary>
	/// True outside a browser. In a browser, true only when the page address starts with a fixed
	/// prefix.
	/// </summary>
	public virtual bool IsLegal()
	{
		return !IsBrowser() || Application.absoluteURL.StartsWith("http://www.racing-site.example/");
	}
	
	public static bool IsDashboard() { return Application.platform == RuntimePlatform.OSXDashboardPlayer; }

	/// <summary>
	/// True only for the Windows and macOS web players.
	/// </summary>
	public static bool IsBrowser()
	{
		return Application.platform == RuntimePlatform.WindowsWebPlayer || Application.platform == RuntimePlatform.OSXWebPlayer;
	}

	/// <summary>
	/// A click on this object while playing captures the cursor.
	/// </summary>
	public virtual void OnMouseDown() {if( !IsGamePaused() ) Screen.lockCursor = true;}

	/// <summary>
	/// Audio is paused again whenever the application pause callback runs while the menu counts as
	/// paused.
	/// </summary>
	public virtual void OnApplicationPause(bool pause) {if( IsGamePaused() ) AudioListener.pause = true;}

	/// <summary>
	/// Plays the clip on this object's AudioSource when it has one, and is silent otherwise.
	/// </summary>
	public virtual void PlayAudioForMenuButton(AudioClip clip) {if( audio != null ) audio.PlayOneShot(clip);}
	
	/// <summary>
	/// Leaves the connection screen. What happens depends on this peer's network role, and each
	/// branch clears the ready flag and returns to Main.
	/// </summary>
	public virtual void DestroyConnectGui()
	{
		// Not connected: the connection prefab is removed if present.
		if( Network.peerType == NetworkPeerType.Disconnected )
		{
			if( FindObjectOfType(typeof(ConnectGui)) )
			{
				Destroy(((ConnectGui)FindObjectOfType(typeof(ConnectGui))).gameObject);
			}
			networkGameReady = false;
			currentPage = Page.Main;
		}
		else if( Network.peerType == NetworkPeerType.Client )
		{
			Destroy(((ConnectGui)FindObjectOfType(typeof(ConnectGui))).gameObject);
			networkGameReady = false;
			currentPage = Page.Main;
			Network.Disconnect(200);
		}
		else if( Network.peerType == NetworkPeerType.Server )
		{
			// A server first tells every other peer to tear down its connection screen and
			// disconnect, then does the same itself.
			networkView.RPC("DestroyConnectGuiOnDisconect", RPCMode.Others);
			Destroy(((ConnectGui)FindObjectOfType(typeof(ConnectGui))).gameObject);
			networkGameReady = false;
			currentPage = Page.Main;
			Network.Disconnect(200);
		}
	}
	
	/// <summary>
	/// Lets other components switch the page this menu draws.
	/// </summary>
	public virtual void SetCurrentPage(Page page) {currentPage = page;}
	
	/// <summary>
	/// Values from a remote call are checked against the array bounds before use, so out-of-range
	/// indices end the call with nothing changed. A track number must be a valid one-based index
	/// into both trackPrice and trackAward.
	/// </summary>
	[RPC]
	public virtual void NetworkSetSelectTrack(int numTrackTexture, int numTrackPrice, int numNameOfTrackFile, int numTrackInt, string NormalReverse)
	{
		if (numTrackTexture < 0 || numTrackTexture >= trackTexture.Length) return;
		if (numTrackPrice < 0 || numTrackPrice >= trackPrice.Length) return;
		if (numNameOfTrackFile < 0 || numNameOfTrackFile >= nameOfTrackFile.Length) return;
		if (numTrackInt < 1 || numTrackInt > trackPrice.Length || numTrackInt > trackAward.Length) return;
		SetSelectTrack(numTrackTexture, numTrackPrice, numNameOfTrackFile, numTrackInt, NormalReverse);
	}
	
	[RPC]
	public virtual void NetworkStartGame(bool isLoading)
	{
		// Nothing happens until a valid track has been set on this peer. The multiplayer tracks are
		// numbered 1 to 8 but priced at every third entry, so the charge and the reward use the
		// price entry that the track button showed.
		if (trackInt < 1 || trackInt > trackPrice.Length || trackInt > trackAward.Length) return;
		// Charges the price shown on the chosen track button and stores its award as the possible
		// reward.
		int i;
		i = PlayerPrefs.GetInt("Player" + PlayerPrefs.GetInt("Player") + "Money") - trackPrice[trackPriceInt];
		PlayerPrefs.SetInt("Player" + PlayerPrefs.GetInt("Player") + "Money", i);
		PlayerPrefs.SetInt("PossibleReward", trackAward[trackPriceInt]);
		currentPage = Page.None;
		// Loading is started on the MainMenu of the object named "Main Camera", which need not be
		// this instance.
		MainMenu mainCameraMenu = (MainMenu)GameObject.Find("Main Camera").GetComponent(typeof(MainMenu));
		mainCameraMenu.isLoading = isLoading;
	}
	
	/// <summary>
	/// Answers the other peers with this peer's selected car number (0 when none).
	/// </summary>
	[RPC]
	public virtual void NetworkSelectCarInfoRequest()
	{
		int i;
		i = PlayerPrefs.GetInt("CarSelectedPlayer" + PlayerPrefs.GetInt("Player"));
		networkView.RPC("NetworkSelectCarInfoReply", RPCMode.Others,i);
	}
	
	/// <summary>
	/// Stores the latest car number from another peer. The SelectCar Next button checks it.
	/// </summary>
	[RPC]
	public virtual void NetworkSelectCarInfoReply(int carSelected) { networkCarSelected = carSelected; }
	
	/// <summary>
	/// Sent to all peers by the multiplayer Next button, so every peer moves to track selection.
	/// </summary>
	[RPC]
	public virtual void PageSelectTrack() { currentPage = Page.SelectTrack; }
	
	/// <summary>
	/// Restart for every peer: unpause, then fade-reload the current scene.
	/// </summary>
	[RPC]
	public virtual void LoadMultiplayerLevel()
	{
		UnPauseGame();
		LevelLoadFade.FadeAndLoadLevel(Application.loadedLevelName, Color.black, 2f);
	}
	
	/// <summary>
	/// Remote form of PauseGame, sent by Escape in multiplayer.
	/// </summary>
	[RPC]
	public virtual void NetworkPauseGame() {PauseGame();}
	
	/// <summary>
	/// Remote form of UnPauseGame, sent by Continue and by Escape on the main page.
	/// </summary>
	[RPC]
	public virtual void NetworkUnPauseGame() {UnPauseGame();}
	
	/// <summary>
	/// Remote form of GoToMainMenu, sent by the Main Menu button.
	/// </summary>
	[RPC]
	public virtual void NetworkMainMenu() {GoToMainMenu();}

	/// <summary>
	/// Disconnects this peer with a 200 ms timeout.
	/// </summary>
	[RPC]
	public virtual void NetworkDisconnectFunction() { Network.Disconnect(200); }
	
	/// <summary>
	/// Sent by a server leaving the connection screen. This peer drops its connection prefab,
	/// clears the ready flag, returns to Main and disconnects.
	/// </summary>
	[RPC]
	public virtual void DestroyConnectGuiOnDisconect()
	{
		Destroy(((ConnectGui)FindObjectOfType(typeof(ConnectGui))).gameObject);
		networkGameReady = false;
		currentPage = Page.Main;
		Network.Disconnect(200);
	}
}
