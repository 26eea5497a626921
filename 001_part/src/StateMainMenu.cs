/*
 * Holds main menu progress and stores it under dataKey in the game file's profile through the
 * BaseGameState hooks. Saving and loading are left to the game file singleton.
 */
using UnityEngine;

[System.Serializable]
public class DataMainMenu
{
    public bool[] levelsUnlocked;
    public bool[] achievements;
    public bool[] bonusFeatures;

    public DataMainMenu()
    {
        // Each array has ten flags, all false until loaded data replaces this object.
        levelsUnlocked = new bool[10];
        achievements = new bool[10];
        bonusFeatures = new bool[10];
    }
}

[System.Serializable]
public class StateMainMenu : BaseGameState
{
    public int menuState;
    public bool[] cheats;
    public DataMainMenu data;

    [System.NonSerialized]
    [HideInInspector]
    public static StateMainMenu instance; 

    public StateMainMenu()
    {
        cheats = new bool[10];
    }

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

    // If no data entry exists for this file, assign a new entry
    public override void SlotEmptyStart()
    {
      // The Hashtable keeps a reference to data, so later changes to data are included when the
      // profile is written.
      slot.valueObject.Add(dataKey, data);
    }
    // If there is a data entry for this file, store it
    public override void SlotFullStart()
    {
        data = slot.valueObject[dataKey] as DataMainMenu;
    }

    [ContextMenu("LoadMenuState")]
    public virtual void LoadMenuState()
    {

        // The file is read only once the key is in the slot. ReadFile then replaces the file's
        // profile and fires onRead, which reruns Initialize on the states subscribed to the game
        // file.
        if(slot.valueObject.ContainsKey(dataKey))
        {
            FileGameSave.instance.ReadFile();
        }
    }

    [ContextMenu("SaveMenuState")]
    public virtual void SaveMenuState()
    {
        FileGameSave.instance.WriteFile();
    }
}
