using UnityEngine;
using System.Collections;

[System.Serializable]
public class DataSaveProfile
{
    public string name;
    public Hashtable valueObject;

    public DataSaveProfile()
    {
        valueObject = new Hashtable();
    }
}

[System.Serializable]
public class DataProfile
{
    public string name = "New File";
    [Multiline]
    public string description;

    // Track whether or not the file exists
    public bool state;

    // Slot array can be expanded to a max of 100 x 100
    public DataArray[] slot = new DataArray[100];

    public virtual Data GetSlot(Vector2 slotCoord)
    {
        // Coordinates are truncated by the int cast, so (2.7, 3.2) reads slot[2].data[3].
        return slot[(int)slotCoord.x].data[(int)slotCoord.y];
    }

    public virtual void Clone(DataProfile sourceDataProfile)
    {
        // The loop uses this profile's sizes, so the source must be at least as large.
        for(int x = 0; x < slot.Length; x ++)
        {
            for(int y = 0; y < slot[x].data.Length; y ++)
            {
                slot[x].data[y].name = sourceDataProfile.slot[x].data[y].name;
                // valueObject is copied by reference, so reference-type values end up shared
                // between profiles.
                slot[x].data[y].valueObject = sourceDataProfile.slot[x].data[y].valueObject;
            }
        }
    }

}

// An array of data to be stored in a DataProfile
[System.Serializable]
public class DataArray
{
    public Data[] data = new Data[100];
}

// Individual data slot
[System.Serializable]
public class Data
{
    public string name = "New Slot";
    public object valueObject;

    public virtual void Clone(Data sourceData)
    {
        name = sourceData.name;
        valueObject = sourceData.valueObject;
    }
}
