/*
 * Loads the scene numbered sceneNumber through the assigned LevelConfig as soon as the object
 * starts.
 */
using UnityEngine;
using System;

[System.Serializable]
public class AutoLoadScene : MonoBehaviour
{
	public int sceneNumber;
	public LevelConfig config;
	void Start ()
	{
		config.LoadScene (sceneNumber);
	}
	void Update ()
	{

	}
}
