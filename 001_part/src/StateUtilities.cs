/*
 * Collects static game-wide helpers and the scene-loading flow. Pausing sets the time scale and
 * audio pause and raises the static onPause and onUnPause events. The cursor helpers pair
 * visibility with a lock mode. Each scene load first unpauses, starts the loader scene and then
 * begins the target scene with activation held back. The component also stores a GameData entry in
 * its slot, like the other BaseGameState subclasses.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;

[System.Serializable]
public class StateUtilities : BaseGameState
{
    public GameData data;
    // Game pause state
    [System.NonSerialized]
    public static bool pauseState;

    [System.NonSerialized]
    [HideInInspector]
    public static StateUtilities instance;

    [System.NonSerialized]
    [HideInInspector]
    public static UnityEvent onPause;
    [System.NonSerialized]
    [HideInInspector]
    public static UnityEvent onUnPause;

    public  string defaultLoader = "LoadingScreen";

    public int loaderConfig;
    // Async variables for loading screen 
    public AsyncOperation asyncMain;
    public AsyncOperation asyncLoader;
    // Screengrab variable
    public RenderTexture screenGrab;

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
      slot.valueObject.Add(dataKey, data);
    }
    // If there is a data entry for this file, store it
    public override void SlotFullStart()
    {
        data = slot.valueObject[dataKey] as GameData;
    }

    /// <summary>
    /// Application.Quit has no effect in the editor, so the call is skipped there.
    /// </summary>
    public static void Quit()
    {
        if(!Application.isEditor)
        {
            Application.Quit();
        }
    }

    /// <summary>
    /// The events fire only on a change of state. For example, SetPause(true) twice raises onPause
    /// once, and a later SetPause(false) raises onUnPause once.
    /// </summary>
    public static void SetPause(bool toggle)
    {
        if(toggle == true)
        {
            Time.timeScale = 0;
            AudioListener.pause = true;

            // Check for the start of the pause event
            if(pauseState == false)
            {
                InvokeEvent(onPause);
            }
            pauseState = true;            
        }

        if(!toggle)
        {
            Time.timeScale = 1.0f;
            AudioListener.pause  = false;

            // Check for the end of the pause event
            if(pauseState == true)
            {
                InvokeEvent(onUnPause);
            }
            pauseState = false;
        }
    }

    /// <summary>
    /// Unlike SetPause, this always raises one of the two events because the state always flips.
    /// </summary>
    public static void TogglePause()
    {
        pauseState = !pauseState;

        if(pauseState == true)
        {  
            Time.timeScale = 0;
            AudioListener.pause = true;
            InvokeEvent(onPause);
        }

        if(!pauseState)
        {
            Time.timeScale = 1.0f;
            AudioListener.pause  = false;
            InvokeEvent(onUnPause);
        }
    }

    public static void InvokeEvent(UnityEvent toInvokeEvent)
    {
        // This lets the static events stay unassigned without an error.
        if(toInvokeEvent != null)
        {
            toInvokeEvent.Invoke();
        }
    }
    
    /// <summary>
    /// A visible cursor is hidden and locked; a hidden one is shown and confined.
    /// </summary>
    public static void CursorToggle()
    {
        if(Cursor.visible == true)
        {
            CursorDisable();
        }
        else if(Cursor.visible == false)
        {
            CursorEnable();
        }
    }

    public static void CursorSet(bool enabled)
    {
        if(enabled == false)
        {
            CursorDisable();
        }
        else if(enabled == true)
        {
            CursorEnable();
        }
    }


    /// <summary>
    /// A confined cursor is shown but kept inside the game window.
    /// </summary>
    public static void CursorEnable()
    {
        Cursor.visible = true;
        Cursor.lockState = CursorLockMode.Confined;
    }

    /// <summary>
    /// A locked cursor is hidden and held at the centre of the screen.
    /// </summary>
    public static void CursorDisable()
    {
        Cursor.visible = false;
        Cursor.lockState = CursorLockMode.Locked;
    }


    public virtual void ReloadScene()
    {
        // Unpausing first restores a time scale of 1 before the loader scene and the target scene
        // start.
        StateUtilities.SetPause(false);
        OpenDefaultLoader();
        asyncMain = SceneManager.LoadSceneAsync(SceneManager.GetActiveScene().name);
        // With activation held back, the target scene stops short of finishing until
        // SetSceneActivation(true) is called, typically by the loader scene.
        SetSceneActivation(false);
    }

    public virtual void LoadScene(int scene)
    {
        StateUtilities.SetPause(false);
        OpenDefaultLoader();
        asyncMain = SceneManager.LoadSceneAsync(scene);
        SetSceneActivation(false);
    }
    public virtual void LoadScene(string scene)
    {
        StateUtilities.SetPause(false);
        OpenDefaultLoader();
        asyncMain = SceneManager.LoadSceneAsync(scene);
        SetSceneActivation(false);
    }
    
    public virtual void SetSceneActivation(bool isActive)
    {
        asyncMain.allowSceneActivation = isActive;
    }

    public virtual void OpenDefaultLoader()
    {
        asyncMain = new AsyncOperation();
        // The loader scene is requested before the target scene and is allowed to activate as soon
        // as it loads.
        asyncLoader = SceneManager.LoadSceneAsync(defaultLoader);
        asyncLoader.allowSceneActivation = true;
        asyncLoader.priority = 1;
    }

    public virtual void SetLoader(string sceneName)
    {
        defaultLoader = sceneName;
    }

    public virtual void GetScreengrab()
    {
        if(screenGrab != null)
        {
            // The previous texture is destroyed first so that each call leaves only one
            // screen-grab texture allocated.
            Destroy(screenGrab);
        }
        // A texture sized to the current screen, with a 16-bit depth buffer and 8 bits per colour
        // channel.
        screenGrab = new RenderTexture(Screen.width, Screen.height, 16, RenderTextureFormat.ARGB32);
    }

    public virtual float GetLoadProgress()
    {
        // A scene load must have started first; while activation is held back, this value stops
        // short of 1.
        return asyncMain.progress;
    }
}
