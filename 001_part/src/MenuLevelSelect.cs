/*
 * Level-select menu. At Start it wires the inherited panel buttons and, if subscribeToButtons is
 * set, makes each LevelLoadButton load its scene by name. It then sets each button's interactable
 * state from the unlock flags held by the StateMainMenu singleton.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System;

[System.Serializable]
public class MenuLevelSelect : BaseMenu
{
	public bool subscribeToButtons = true;
	public LevelLoadButton[] levelLoadButtons;
	public virtual void Start()
	{
		SubscribeEvents ();
		// Set up buttons here
		if (subscribeToButtons == true)
		{
			for(int i = 0; i < levelLoadButtons.Length; i++)
			{
				levelLoadButtons[i].AddListenerName();
			}
		}
		UpdateUI ();
	}
	public virtual void UpdateUI()
	{
		// gets data from statemainmenu singleton reference
		DataMainMenu data = StateMainMenu.instance.data;
		// Button i reads levelsUnlocked[i], so that array needs at least as many entries as there
		// are buttons.
		for (int i = 0; i < levelLoadButtons.Length; i++)
		{
			// disables/enables buttons based on what levels are unlocked
			levelLoadButtons[i].SetButtonState (data.levelsUnlocked[i]);
		}
	}
	public virtual void UnlockAll(bool state)
	{
		for (int i = 0; i < levelLoadButtons.Length; i++)
		{
			levelLoadButtons[i].SetButtonState(state);
		}
	}
}
[System.Serializable]
public class LevelLoadButton
{
	public string sceneName;
	public int sceneNumber;
	public Button button;
	public bool buttonState = true;
	public virtual void LoadLevel(int i)
	{
		SceneManager.LoadScene(i);
	}
	public virtual void LoadLevel(string s)
	{
		SceneManager.LoadScene(s);
	}
	public virtual void AddListenerName()
	{
		// The lambda captures this object, so sceneName is read when the button is clicked, not
		// when the listener is added.
		button.onClick.AddListener(()=>LoadLevel(sceneName));
	}
	public virtual void AddListenerNumber()
	{
		button.onClick.AddListener(()=>LoadLevel(sceneNumber));
	}
	public virtual void SetButtonState(bool state)
	{
		buttonState = state;
		button.interactable = buttonState;
	}
}
