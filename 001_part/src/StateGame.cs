using UnityEngine;
using System.Collections;

[System.Serializable]
public class DataPlayer
{
    public int health = 100;
    public int armor;
    public int stamina;
    public bool[] healthUpgrades = new bool[10];
    public Hashtable allData = new Hashtable();
}

[System.Serializable]
public class DataScene
{
    public string name;
    public bool state;
    public bool[] jiggys = new bool[10];
    public bool[] notes = new bool[100];
    public bool[] honeyComb = new bool[2];
    public bool[] switches = new bool[10];
    public bool[] missions = new bool[10];
    public Hashtable allData = new Hashtable();
}

[System.Serializable]
public class GameData
{
    public DataPlayer playerData;
    public DataScene[] sceneData;
    public Hashtable allData;

    /// <summary>
    /// Only allData is created here; playerData and sceneData must be assigned elsewhere.
    /// </summary>
    public GameData()
    {
        allData = new Hashtable();
    }
}

[System.Serializable]
public class StateGame : BaseGameState
{
    public GameData data;

    [System.NonSerialized]
    [HideInInspector]
    public static StateGame instance; 

    public virtual void Awake()
    {
        if(instance == null)
        {
            instance = this;
        }

        // If a singleton already exists, don't allow duplicates
        if(instance != this)
        {
            GameObject.Destroy(gameObject);
        }
    }

    // If no data entry exists for this file, assign a new entry
    public override void SlotEmptyStart()
    {
      // This stores the component's own GameData object, so later edits to data land in the
      // profile that WriteFile saves. Add throws if the key already exists.
      slot.valueObject.Add(dataKey, data);
    }
    // If there is a data entry for this file, store it
    public override void SlotFullStart()
    {
        // The "as" cast yields null if the stored entry is of another type.
        data = slot.valueObject[dataKey] as GameData;
    }
}
