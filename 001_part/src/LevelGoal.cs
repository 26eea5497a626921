using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.Events;

/// <summary>
/// Scene-wide mission tracker: counts destroyed floaters toward the required number, tracks lives,
/// and opens exit doors when the mission is complete.
/// </summary>
[System.Serializable]
public class LevelGoal: MonoBehaviour  {
    public string title = "Floaters: ";
    public int floatersDestroyed = 0;
    public int totalFloaters = 0;
    public int required = 30;
    public int lives = 3;
    public UnityEvent onPlayerDeath;
    public UnityEvent onFloaterDestroyed;
    public UnityEvent onMissionComplete;
    public UnityEvent onGameOver;
    public UnityEvent onAllFloatersDestroyed;
    [System.NonSerialized]
    public static LevelGoal instance;
    public FloaterTag[] allFloaters;
    public Text hudDisplayFloaters;
    public Text hudDisplayLives;
    public HealthScript playerHealth;
    public PlayerSpawn playerSpawn;

    [Tooltip("Number of the scene to load when level is complete. Remember to open the scene's loader, not the scene directly. 2 = Main Menu")]
    public int nextLevel = 2;
    public GameObject[] allExitDoors;
    public DebugTeleporter debugTeleporter;
    Weapon_Selector weaponSelector;
    LoadSceneTrigger loadSceneTrigger;

    public virtual void Awake()
    {
        loadSceneTrigger = GetComponent<LoadSceneTrigger>();
        // Runs in Awake so the singleton and door list exist before other objects use them in
        // their Start.
        CreateSingleton();
        GetDoors();
    }

	// Use this for initialization
	public virtual void Start () {
        GetFloaters();

        HealthScript foundPlayer;
        //Assign the playerHealth Component if it's not already assigned in the Inspector
        if (playerHealth == null)
        {
            // GetDoors has usually filled playerHealth in Awake already; this lookup is only
            // reached if "Player Avatar" was missing or had no HealthScript.
            foundPlayer = (HealthScript)GameObject.FindWithTag("Player").GetComponent(typeof(HealthScript));
            if (foundPlayer != null)
                playerHealth = foundPlayer;
        }

        //Listen to player health and check to see if player has died, in which case, reload the scene
        playerHealth.healthEvents.onDeath.AddListener(PlayerDeathEvent);

        //Check for a debugTeleporter in the scene
        DebugTeleporter foundDebugTeleporter = (DebugTeleporter)FindObjectOfType(typeof(DebugTeleporter));
        // A teleporter assigned in the Inspector takes priority over the one found in the scene.
        if (foundDebugTeleporter != null && debugTeleporter == null)
            debugTeleporter = foundDebugTeleporter;

        //Update display
        UpdateFloaterText();
        UpdateLivesText();

        //Get a Weapon_Selector from scene if it's not already assigned
        Weapon_Selector foundWeaponSelector = (Weapon_Selector)FindObjectOfType(typeof(Weapon_Selector));
        if (foundWeaponSelector != null && weaponSelector == null)
            weaponSelector = foundWeaponSelector;
    }

    // Update is called once per frame
    public virtual void Update () {
    }

    public virtual void CreateSingleton()
    {
        // The first LevelGoal to wake keeps the static instance; any later one destroys its whole
        // GameObject, not just this component.
        if (instance == null)
        {
            instance = this;
        }
        else
            Destroy(this.gameObject);
    }
    public virtual void GetDoors()
    {
        allExitDoors = GameObject.FindGameObjectsWithTag("Exit Door");
        // GameObject.Find looks up these names exactly, so renaming "Player Avatar" or "Player
        // Spawner" in the scene breaks this lookup.
        if (playerHealth == null)
            playerHealth = (HealthScript)GameObject.Find("Player Avatar").GetComponent(typeof(HealthScript));
        if (playerSpawn == null)
            playerSpawn = (PlayerSpawn)GameObject.Find("Player Spawner").GetComponent(typeof(PlayerSpawn));
    }
    public virtual void PlayerDeathEvent()
    {
        //Subtract a life
        //Spawn Player
        lives--;
        UpdateLivesText();
        // lives is decremented before this check, so with 3 lives the third death triggers game
        // over rather than a respawn.
        if (lives <= 0)
            StartCoroutine(GameOver());
        else
            playerSpawn.Respawn(3);
    }
    /// <summary>
    /// Waits 3.5 s, raises onGameOver, then waits another 3.5 s before restarting, so the game-over
    /// UI is shown for the second wait.
    /// </summary>
    public virtual IEnumerator GameOver()
    {
        //Player has died
        //Game Over UI Event
        //Restart Verb

        yield return new WaitForSeconds(3.5f);

        if (onGameOver != null)
        {
            onGameOver.Invoke();
        }
        
        yield return new WaitForSeconds(3.5f);
        Restart();
    }
    public virtual void Restart()
    {
        // Unpauses first so a paused state does not carry over into the reloaded scene.
        StateUtilities.SetPause(false);
        loadSceneTrigger.Restart();
    }
    public virtual void MissionComplete()
    {
        //Unmute the exit door buttons and notify teleporter doors
        ButtonActivator thisButton;
        TeleporterDoor01 teleportDoor;
        // Only objects tagged "Exit Door" when Awake ran are affected; doors spawned later are not
        // opened.
        foreach (GameObject door in allExitDoors)
        {
            thisButton = (ButtonActivator)door.GetComponent(typeof(ButtonActivator));
            teleportDoor = (TeleporterDoor01)door.GetComponent(typeof(TeleporterDoor01));
            if (thisButton != null)
                thisButton.muteTrigger = false;
            if (teleportDoor != null)
                teleportDoor.OnMissionComplete();

        }
    }
    //This method is called when Start() is called in order to set up the Goals.
    //This way the number of floaters can be dynamically pulled from the scene, instead of manually assigned to the UnityEvent
    public virtual void GetFloaters()
    {
        // Every FloaterTag must also carry a HealthScript, otherwise the AddListener below fails
        // on a null component.
        allFloaters = (FloaterTag[])FindObjectsOfType(typeof(FloaterTag));
        totalFloaters = allFloaters.Length;
        HealthScript floaterHealth;
        foreach(FloaterTag floater in allFloaters)
        {
            floaterHealth = (HealthScript)floater.GetComponent(typeof(HealthScript));
            floaterHealth.healthEvents.onDeath.AddListener(FloaterDestroyed);
        }
        UpdateFloaterText();
    }
    public virtual void UpdateFloaterText()
    {
        hudDisplayFloaters.text = title + floatersDestroyed + "/" + required;
    }
    public virtual void UpdateLivesText()
    {
        // Shows spare lives, not total ones: with lives = 3 the HUD reads "Lives: 2", and the
        // display never goes below 0.
        hudDisplayLives.text = "Lives: " + Mathf.Clamp(lives - 1,0,Mathf.Infinity);
    }
    public virtual void FloaterDestroyed()
    {
        floatersDestroyed++;
        // The count is capped at totalFloaters, so extra death events cannot push it past the
        // number of floaters found at Start.
        floatersDestroyed = Mathf.Clamp(floatersDestroyed, 0, totalFloaters);
        UpdateFloaterText();

        //Invoke additional actions in Inspector
        if (onFloaterDestroyed != null)
        {
            onFloaterDestroyed.Invoke();
            Debug.Log("Floater Destroyed");
        }
        //Check to see if mission is complete
        EvaluateMission();
    }
    public virtual void EvaluateMission()
    {
        //Check to see if number of required floaters reached
        if (floatersDestroyed == required && onMissionComplete != null)
        {
            //Evaluate Mission
            MissionComplete();
            //If MissionComplete event not null, invoke event
            onMissionComplete.Invoke();
            Debug.Log("Mission Complete");
        }
        // Both checks can pass on the same call when required equals totalFloaters, raising both
        // events.
        if (floatersDestroyed == totalFloaters && onAllFloatersDestroyed != null)
        {
            onAllFloatersDestroyed.Invoke();
            Debug.Log("All Floaters Destroyed");
        }
    }
    public virtual void EnableDebugPlayer(bool state)
    {
		playerHealth.healthBasic.isImmortal = state;
        ((StandardCharacter2D)playerHealth.gameObject.GetComponent(typeof(StandardCharacter2D))).superJump = state;
    }
    public virtual void ToggleDebugPlayer()
    {
        //Get the StandardController
        StandardCharacter2D playerSC = (StandardCharacter2D)playerHealth.gameObject.GetComponent(typeof(StandardCharacter2D));
        //Set Player to Immoral
        playerHealth.healthBasic.isImmortal = !playerHealth.healthBasic.isImmortal;
        //Give the player Super Jumps
        playerSC.superJump = !playerSC.superJump;
        //Enable Teleporter
        if(debugTeleporter != null)
            debugTeleporter.activated = !debugTeleporter.activated;
        //Implode All Floaters
        for(int i  = floatersDestroyed; i < totalFloaters; i++)
        {
            // Calls FloaterDestroyed once per floater not yet destroyed, which raises the per-floater
            // and mission events as it goes; repeated toggles add nothing further.
            FloaterDestroyed();
        }
        //Enable Laser and Flamethrower
        DebugWeapons();
    }
    public virtual void DebugWeapons()
    {
        // Expects the weapon selector to list the laser at index 3 and the flamethrower at index
        // 4; any other order gives wrong casts or an index error.
        Weapon_LaserBeam debugLaser = (Weapon_LaserBeam)weaponSelector.allWeapons[3].weaponObject.GetComponent(typeof(Weapon_LaserBeam));
        debugLaser.infinite = !debugLaser.infinite;
        Weapon_Flamethrower debugFlame = (Weapon_Flamethrower)weaponSelector.allWeapons[4].weaponObject.GetComponent(typeof(Weapon_Flamethrower));
        debugFlame.infinite = !debugFlame.infinite;

    }
    public virtual void Main() {}
}
