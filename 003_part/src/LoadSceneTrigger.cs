/*
 * Lets scene objects or UI events open a scene through the shared scene list, passing loaderName
 * as the loader on each call.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class LoadSceneTrigger : MonoBehaviour
{
    public SO_SceneList sceneList;
    public string sceneName;
    public string loaderName = "Default";

    public void LoadScene()
    {
        sceneList.OpenLoader(loaderName, sceneName);
    }

    public void LoadScene(string newSceneName)
    {
        sceneList.OpenLoader(loaderName, newSceneName);
    }

    public void Restart()
    {
        sceneList.Restart();
    }
}
