/*
 * In-level pause menu whose restart and quit buttons each ask for confirmation through the modal.
 * Confirming clears the pause via StateUtilities, then either restarts through the
 * LoadSceneTrigger on this GameObject or loads the main menu scene by name. Closing this menu also
 * closes the modal.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System;

[System.Serializable]
public class MenuPause : BaseMenu
{
	internal bool menuState;
	public MenuModal modalMenu;
	public Button buttonRestart;
	public Button buttonQuit;
	private LoadSceneTrigger loadSceneTrigger;
	public virtual void Awake()
	{
		SubscribeEvents ();
		// Set up buttons here
		buttonQuit.onClick.AddListener(QuitModal);
		buttonRestart.onClick.AddListener(RestartModal);
		onClose.AddListener (modalMenu.ClosePanel);
		onClose.AddListener (modalMenu.ClosePanel);
	}
	public virtual void Start()
	{
		// Restart depends on this lookup, so a LoadSceneTrigger must sit on the same GameObject.
		loadSceneTrigger = GetComponent<LoadSceneTrigger> ();
	}
	public virtual void Update() {	}
	public virtual void RestartModal()
	{
		modalMenu.OpenPanel ("Are you sure you want to restart?",()=>Restart(),()=>modalMenu.ClosePanel());
	}
	public virtual void Restart()
	{
		StateUtilities.SetPause (false);
		loadSceneTrigger.Restart ();
	}
	public virtual void QuitModal()
	{
		modalMenu.OpenPanel ("Are you sure you want to quit?",()=>Quit(),()=>modalMenu.ClosePanel());
	}
	public virtual void Quit()
	{
		StateUtilities.SetPause (false);
		SceneManager.LoadScene ("L_MainMenu");
	}
	public virtual void ClearCacheModal()
	{
		modalMenu.OpenPanel ("Clear texture cache?",()=>ClearCache(), ()=>modalMenu.ClosePanel());
	}
	public virtual void ClearCache()
	{
		Caching.CleanCache ();
	}
}
