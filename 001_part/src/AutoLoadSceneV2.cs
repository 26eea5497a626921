/*
 * Component whose StartLoadScene asks its LevelConfig asset to load the scene numbered
 * sceneNumber.
 */
using UnityEngine;

public class AutoLoadSceneV2 : MonoBehaviour
{
	public int sceneNumber;
	public LevelConfig config;
	public void StartLoadScene ()
	{
		config.LoadScene (sceneNumber);
	}
}
