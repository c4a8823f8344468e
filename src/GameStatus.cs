using UnityEngine;
 
[AddComponentMenu("Shooter Engine/Level/Game Status")]
[System.Serializable]
public class GameStatus : MonoBehaviour {
 
    public GameType gameType = GameType.FirstPersonShooter;
    // Selects whether the game is a first person, third person or tank driving game.
    // In this shooting example, this variable does not affect game functionality.
    // For an actual game you might want to used it to select different control, camera, sound and 
    // effect scripts upon game startup.
 
    public string startMenu = "StartMenu"; // Name of the start menu scene or level.
    public string startLevel; // Name of the first level to load; MainMenu reads it on Start.
    public string[] nextNormalReverse;
    public string[] nextTrack;
    public int[] nextTrackNumber;
    public int trackNumber = -1; // Default starts as -1. If more than -1 uses NextTrack script to change the next level.
    public string scoreLevel = "Score"; // Name of the Score/Menu level that is loaded after the main game.
    public string gameOverLevel = "GameOver"; // Name of the game over level that is loaded when the player dies.
    public int maxProjectors = 5; // Max amount of projectors deployed by player based on scores.
 
    public static string currentLevelName;
    public static string nextLevel;
 
    // Game options:
 
    public static bool combinedControls = true; // Mouse and wheel combine to get more weapons
    public static bool scrollSelectsWeapons = true; // selects weapons using HUD and mouse wheel
    public static float mouseSensitivityX = 4f; // adjust sensitivity to player's prefenrence (4)
    public static float mouseSensitivityY = 1.6f; // sensitivity factor for Y
    public static bool projectorsAllowed = true; // Allows projectors as cover
 
    // The config stuff:
    public GUISkin guiSkin;
    public Color guiColor = Color.white;
 
    // Per Level
    public static int enemiesOnLevel;
    public static int enemiesKilled;
    public static int enemiesLeftAlive;
    public static int bossesOnLevel;
    public static int bossesKilled;
    public static int itemsOnLevel;
    public static int itemsFound;
    public static int playerDeaths;
    public static float timeOnLevelStart;
    public static float levelTime;
    public static float levelScore;
 
    // Game Wide (Total)
    public static int totalEnemies;
    public static int totalEnemiesKilled;
    public static int totalEnemiesLeftAlive;
    public static int totalBossesKilled;
    public static int totalItems;
    public static int totalItemsFound;
    public static int totalPlayerDeaths;
    public static float totalGameTime;
    public static float totalScore;
 
    // Player Info.
    public static int steeringSensitivity = 25;
    public static int rotationDamping = 3;
    public static bool fullscreenMode;
 
    // Fullscreen-Windowed mode:
    public static Resolution savedRes;
    public static bool thirdPerson = false;
    public static int projectors;
 
    public float[] examMinutes;
    public float[] examSeconds;
    public float[] examFractions;
    public int[] examCars;
 
    public virtual void Awake() {
        // GetInt returns 0 for a missing key, so a stored 0 counts as unset and the field keeps
        // its default.
        if(PlayerPrefs.GetInt("steeringSensitivity") != 0) steeringSensitivity = PlayerPrefs.GetInt("steeringSensitivity");
        if(PlayerPrefs.GetInt("rotationDamping") != 0) rotationDamping =  PlayerPrefs.GetInt("rotationDamping");
    }
 
    public virtual void Start() {
        // Keeps this object alive across scene loads so one instance carries the settings and
        // totals for the whole game.
        DontDestroyOnLoad(this);
        switch(gameType){
            case GameType.FirstPersonShooter :
                thirdPerson = false;
                break;
            case GameType.ThirdPersonShooter :
                thirdPerson = true;
                break;
        }
        // Totals are cleared only when this starts in the start menu scene; entering any other
        // scene keeps them.
        if(Application.loadedLevelName == startMenu) ResetTotalScore();
    }
 
    public virtual void Update() {
        // Re-checked every frame, so projectors become allowed again once ResetScore sets the
        // count back to 0.
        if(projectors >= maxProjectors) projectorsAllowed = false; else projectorsAllowed = true;
        // Saved every frame so Awake can restore these values on the next launch.
        PlayerPrefs.SetInt ("steeringSensitivity", steeringSensitivity);
        PlayerPrefs.SetInt ("rotationDamping", rotationDamping);
    }
 
    // Calculate score at the end of each level:
    public virtual void GetScore() {
        // Goes negative if more kills are counted than enemies were registered on the level.
        enemiesLeftAlive = enemiesOnLevel - enemiesKilled;
        levelTime = Time.time - timeOnLevelStart;
        // The bracket is integer maths and is multiplied by 100000 before the float division.
        // Example: 10 killed, 2 left alive, 1 death gives 901, then 90,100,000 over 60 s, rounded
        // to 1501667. levelTime must be above zero.
        levelScore = Mathf.Round(100000 * (100 * enemiesKilled - 50 * enemiesLeftAlive + playerDeaths) / levelTime);
 
        // Call once per level; each call adds this level's figures to the totals again.
        totalEnemies += enemiesOnLevel;
        totalEnemiesKilled += enemiesKilled;
        totalEnemiesLeftAlive += enemiesLeftAlive;
        totalBossesKilled += bossesKilled;
        totalItems += itemsOnLevel;
        totalItemsFound += itemsFound;
        totalPlayerDeaths += playerDeaths;
        totalGameTime += levelTime;
        totalScore += levelScore;
    }
     
    //Reset level score at the start of each level:
    public virtual void ResetScore() {
        // Per-level counts (enemiesOnLevel, bossesOnLevel, itemsOnLevel) are not cleared here.
        enemiesKilled = 0;
        enemiesLeftAlive = 0;
        bossesKilled = 0;
        itemsFound = 0;
        playerDeaths = 0;
        // GetScore measures levelTime from this point.
        timeOnLevelStart = Time.time;
        levelTime = 0;
        levelScore = 0;
        projectors = 0;
    }
 
    // Used when game restarts:
    public virtual void ResetTotalScore() {
        totalEnemies = 0;
        totalEnemiesKilled = 0;
        totalBossesKilled = 0;
        totalItems = 0;
        totalItemsFound = 0;
        totalEnemiesLeftAlive = 0;
        totalPlayerDeaths = 0;
        totalGameTime = 0;
        totalScore = 0;
    }
 
    // Destroy object, used in start menu:
    public virtual void ResetGame() {
        Destroy(gameObject);
    }
}
