/*
 * ScriptableObject asset whose LoadScene passes a build index straight to SceneManager.LoadScene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class LevelConfig : ScriptableObject
{
	public void LoadScene (int sceneNumber)
	{
		SceneManager.LoadScene (sceneNumber);
	}
}
