using UnityEngine;
using UnityEngine.SceneManagement;

[System.Serializable]
public class ExitDoor : MonoBehaviour{
	public ExitDoor(){}

	public bool unlocked = false;
	public string levelName;
	public int levelToUnlock;

	public LoadSceneTrigger loadSceneTrigger;

	// Use this for initialization
	void Start () {
		// Applies the inspector value at start so the button's mute state matches the door.
		SetUnlock (unlocked);
	}

	//activate door exit
	public void SetUnlock(bool a){
		ButtonActivator ba = (ButtonActivator) gameObject.GetComponent(typeof(ButtonActivator));

		unlocked = a; 
		// The trigger is muted while the door is locked; a door without ButtonActivator only
		// records the flag.
		if(ba != null) ba.muteTrigger = !a;
	}

	//load the level from this game object's settings
	public void LoadScene(){
		// Progress is saved before loading so the next level stays unlocked even if the load
		// replaces this scene.
		UpdateGameState ();
		//if there is no script, load the level manually
		if (loadSceneTrigger == null)
			SceneManager.LoadScene (levelName, LoadSceneMode.Single);
		//if the override exists, use it
		if (loadSceneTrigger != null)
			loadSceneTrigger.LoadScene ();
	}

	//load the level from a custom levelname 
	public void LoadScene(string _levelName){
		UpdateGameState ();
		//if there is no script, load the level manually
		if (loadSceneTrigger == null)
			SceneManager.LoadScene (_levelName, LoadSceneMode.Single);
		//if the override exists, use it
		if (loadSceneTrigger != null)
			loadSceneTrigger.LoadScene (_levelName);
	}

	public void UpdateGameState(){
		// levelToUnlock must be a valid index into levelsUnlocked, and StateMainMenu.instance must
		// exist in the scene.
		StateMainMenu.instance.data.levelsUnlocked [levelToUnlock] = true;
		StateMainMenu.instance.SaveMenuState ();
	}
}
