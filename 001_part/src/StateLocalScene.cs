/*
 * Per-scene component that syncs its player and scene records with the game data of the StateGame
 * singleton. Initialize runs at Start and again on every StateGame onInitialize, so the records
 * follow each reload of the game file.
 */
using UnityEngine;
using UnityEngine.Events;

[System.Serializable]
public class StateLocalScene : MonoBehaviour
{
    public int sceneNumber;
    public bool loadPlayer;
    public DataPlayer playerState;
    public DataScene sceneState;

    [System.NonSerialized]
    public static StateLocalScene instance;

    [HideInInspector]
    public UnityEvent onInitialize;

    public virtual void Awake()
    {
        if(instance == null)
        {
            instance = this;
        }
        if(instance != this)
        {
            GameObject.Destroy(gameObject);
        }
    }

    public virtual void Start()
    {
        Initialize();
        StateGame.instance.onInitialize.AddListener(Initialize);
    }

    public virtual void Initialize()
    {
        // sceneData must already hold a non-null entry at sceneNumber.
        DataScene localScene = StateGame.instance.data.sceneData[sceneNumber];

        // If the player is meant to be loaded
        if(loadPlayer)
        {
            // This takes the shared object by reference, so changes to playerState change the game
            // data directly.
            playerState = StateGame.instance.data.playerData;
        }
        
        if(localScene.state)
        {
            sceneState = StateGame.instance.data.sceneData[sceneNumber];
        }
        // Assign this data to the game memory if it doesn't exist
        if(!localScene.state)
        {
            // A scene not yet marked as stored gets this component's own record written into game
            // memory. For example, with sceneNumber 2 and sceneData[2].state false, sceneData[2]
            // becomes sceneState.
            StateGame.instance.data.sceneData[sceneNumber] = sceneState;
        }

        // Invoke the initialization event
        if(onInitialize != null)
        {
            onInitialize.Invoke();
        }
    }
    
    public virtual void Update()
    {
            
    }
}
