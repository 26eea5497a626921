using UnityEngine;

[System.Serializable]
public class FileGameSave : BaseFileSave
{
    [System.NonSerialized]
    public static FileGameSave instance;

    public override void Awake()
    {
        // A duplicate is still destroyed only at the end of the frame, so its path and read still
        // run here.
        CreateSingleton();
        GenerateFilePath();
        ReadFile();
    }

    public virtual void Update()
    {

    }

    public virtual void CreateSingleton()
    {
        // If the singleton hasn't been initialized yet, do so now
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
}
