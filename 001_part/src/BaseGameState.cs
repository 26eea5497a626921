/*
 * Base for components that keep one entry, stored under dataKey, in the save profile of the game
 * or options file singleton chosen by dataSource. Start subscribes Initialize to that file's
 * onRead and then runs it. Initialize points slot at the file's current profile, calls
 * SlotEmptyStart or SlotFullStart depending on whether the key is present, and then raises
 * onInitialize. Subclasses put their data into the profile from these hooks.
 */
using UnityEngine;
using UnityEngine.Events;


[System.Serializable]
public class BaseGameState : MonoBehaviour
{
    [Tooltip("Specify the source of the DataProfile")]
    public DataSource dataSource = DataSource.GameFile;
    public string dataKey = "Data Key";
    [HideInInspector]
    public DataSaveProfile slot;

    [HideInInspector]
    public UnityEvent onInitialize;

    public virtual void Start()
    {
        SubscribeToOnRead();
        Initialize();
    }

    [ContextMenu("Initialize")]
    public virtual void Initialize()
    {
        GetSlot();
        SlotContentsCheck();

        // Invoke the initialization event
        if(onInitialize != null)
        {
            onInitialize.Invoke();
        }
    }

    public virtual void SubscribeToOnRead()
    {
        if(dataSource == DataSource.GameFile)
        {
            FileGameSave.instance.onRead.AddListener(Initialize);
        }
        if(dataSource == DataSource.OptionsFile)
        {
            FileOptionsSave.instance.onRead.AddListener(Initialize);
        }
    }

    /// <summary>
    /// For a dataSource other than these two, slot keeps its previous value.
    /// </summary>
    public virtual void GetSlot()
    {
        if(dataSource == DataSource.GameFile)
        {
            slot = FileGameSave.instance.dataProfile;
        }
        if(dataSource == DataSource.OptionsFile)
        {
            slot = (FileOptionsSave.instance.dataProfile);
        }
    }

    // Check whether or not the slot contains the dataKey
    public virtual void SlotContentsCheck()
    {
        // When the key is missing and SlotEmptyStart adds it, as the subclasses here do, the
        // second check also passes, so SlotFullStart runs in the same call.
        if(!slot.valueObject.ContainsKey(dataKey))
        {
            SlotEmptyStart();
        }
        if(slot.valueObject.ContainsKey(dataKey))
        {
            SlotFullStart();
        }
    }

    // By default, do nothing
    public virtual void SlotEmptyStart()
    {
    }

    // By default, do nothing
    public virtual void SlotFullStart()
    {
    }
}
