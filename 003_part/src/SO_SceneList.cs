/*
 * Asset holding two name-to-scene tables, one for loader scenes and one for target scenes, plus
 * the last target and loader chosen. Because it is an asset, those two fields carry across
 * single-mode scene loads to the loader scene, which reads GetCurrentScene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

[CreateAssetMenu(fileName = "SceneList", menuName = "BrainMachine/SceneList", order = 3)]
public class SO_SceneList : ScriptableObject
{
    public string currentSceneToLoad;
    public string lastLoader;

    public KeyValueString loaderScenes = new KeyValueString();
    public KeyValueString scenes = new KeyValueString();

    /// <summary>
    /// Loads only when both names are known. Each missing name is logged separately, and the stored
    /// target and loader stay unchanged.
    /// </summary>
    public void OpenLoader(string loaderName, string sceneName)
    {
        if(loaderScenes.ContainsKey(loaderName) && scenes.ContainsKey(sceneName))
        {
            currentSceneToLoad = sceneName;
            lastLoader = loaderName;
            SceneManager.LoadScene(loaderScenes[loaderName], LoadSceneMode.Single);
        }

        if (!loaderScenes.ContainsKey(loaderName))
        {
            Debug.Log("Loader name not found");
        }

        if (!scenes.ContainsKey(sceneName))
        {
            Debug.Log("Scene name not found");
        }
    }

    public void Restart()
    {
        if (loaderScenes.ContainsKey(lastLoader) && scenes.ContainsKey(currentSceneToLoad))
        {
            SceneManager.LoadScene(loaderScenes[lastLoader], LoadSceneMode.Single);
        }

        if (!loaderScenes.ContainsKey(lastLoader))
        {
            Debug.Log("Loader name not found");
        }

        if (!scenes.ContainsKey(currentSceneToLoad))
        {
            Debug.Log("Scene name not found");
        }
    }

    /// <summary>
    /// An unknown name returns null, with a warning from the KeyValueString indexer.
    /// </summary>
    public string GetCurrentScene()
    {
        return scenes[currentSceneToLoad];
    }
}
