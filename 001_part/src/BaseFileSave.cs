using UnityEngine;
using UnityEngine.Events;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.IO;

[System.Serializable]
public class BaseFileSave : MonoBehaviour
{
    public string filePath;
    public string fileName = "File Name";
    public string fileExtension = ".bhb";
    public DataSaveProfile dataProfile;

    [HideInInspector]
    public UnityEvent onRead;

    public virtual void Awake()
    {

    }

    // Generate the target save directory path
    [ContextMenu("Generate Filepath")]
    public virtual void GenerateFilePath()
    {
        // The path ends in "/" because callers append fileName and fileExtension by plain
        // concatenation, for example ".../GameData/File Name.bhb".
        filePath = Application.persistentDataPath + "/" + "GameData" + "/";
    }

    void DirectoryCheck()
    {
        if(!Directory.Exists(filePath))
        {
            Directory.CreateDirectory(filePath);
        }
    }

    // Write the current data profile to file
    [ContextMenu("Save Profile")]
    public virtual void WriteFile()
    {
        // Make sure the folder exists first, because File.Create throws if the directory is
        // missing.
        DirectoryCheck();
        DataSaver_Write(dataProfile, filePath + fileName + fileExtension);
    }

    // Load the last saved data profile from file
    [ContextMenu("Read Profile")]
    public virtual DataSaveProfile ReadFile()
    {
        DirectoryCheck();

        // Try to read the save file
        DataSaveProfile readProfile = DataSaver_Read(filePath + fileName + fileExtension) as DataSaveProfile;
        // The result is null when there is no file, and also when the file holds an object other
        // than a DataSaveProfile. A rejected type or a corrupt file throws instead of falling back
        // to the defaults.
        if(readProfile != null)
        {
            dataProfile = readProfile;
            OnRead();
            return dataProfile;
        }
        // Or initiate the default settings if no data file exists
        else
        {
            // dataProfile keeps its current object here. OnRead still fires, so listeners
            // re-initialize against it.
            DefaultSettings();
            OnRead();
            return null;
        }
    }

    // Invoke the read success event
    public virtual void OnRead()
    {
        if(onRead != null)
        {
            onRead.Invoke();
        }
    }

    [ContextMenu("Delete File")]
    public virtual void DeleteFile()
    {
        if(File.Exists(filePath + fileName + fileExtension))
        {
            // Only the file is removed; the profile held in memory is left as it was.
            File.Delete(filePath + fileName + fileExtension);
        }
    }

    public virtual void DefaultSettings()
    {

    }

    // These are the general purpose functions behind the save and load functions
    // You can create your own functions to implement these at will
    public virtual void DataSaver_Write(object obj, string filePath)
    {
        BinaryFormatter bf = new BinaryFormatter();
        // File.Create overwrites any existing save with the same name.
        using(FileStream file = File.Create(filePath))
        {
            bf.Serialize(file, obj);
        }

        print("File saved to: " + filePath);
    }
    public virtual object DataSaver_Read(string filePath)
    {
        object obj = null;
        if(File.Exists(filePath))
        {
            BinaryFormatter bf = new BinaryFormatter();
            // The binder must be set before Deserialize so that every type in the file is checked
            // against the allowed list.
            bf.Binder = new SaveDataBinder();
            using(FileStream file = File.Open(filePath, FileMode.Open))
            {
                obj = bf.Deserialize(file);
            }
            print("File loaded from: " + filePath);
        }
        else
        {
            obj = null;
        }
        return obj;
    }
}

// Lets the save files make only the types that save data is made of
public class SaveDataBinder : SerializationBinder
{
    /// <summary>
    /// Any class stored in a save profile must be listed here, or reading the file throws.
    /// </summary>
    static readonly System.Type[] saveTypes = { typeof(DataSaveProfile), typeof(System.Collections.Hashtable), typeof(DataOptions), typeof(DataMainMenu), typeof(GameData), typeof(DataPlayer), typeof(DataScene) };

    public override System.Type BindToType(string assemblyName, string typeName)
    {
        foreach(System.Type type in saveTypes)
        {
            if(type.FullName == typeName)
            {
                return type;
            }
        }
        throw new SerializationException("Type not allowed in a save file: " + typeName);
    }
}
