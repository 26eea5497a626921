/*
 * Main menu. The start button loads the first level by name. The quit button hides this panel and
 * asks for a yes/no confirmation in the shared modal. The optional clear-cache button also asks
 * through the modal before cleaning the cache.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System;

[System.Serializable]
public class MenuMain : BaseMenu
{
	public MenuModal modalMenu;
	public Button buttonStart;
	public Button buttonQuit;
	public Button buttonClearCache;

	public virtual void Awake()
	{
		SubscribeEvents ();
		// Set up buttons here
		buttonStart.onClick.AddListener(StartGame);
		buttonQuit.onClick.AddListener(Quit);
		if (buttonClearCache != null)
		{
			buttonClearCache.onClick.AddListener(ClearCacheModal);
		}
	}
	public virtual void Quit()
	{
		ClosePanel ();
		// Choosing no runs CancelQuit, which brings this panel back. The modal also closes itself
		// after either choice.
		modalMenu.OpenPanel ("Are you sure you want to quit?",()=>StateUtilities.Quit(),()=>CancelQuit() );
	}
	public virtual void StartGame()
	{
		SceneManager.LoadScene("L_Level1");
	}
	public virtual void CancelQuit()
	{
		OpenPanel ();
		modalMenu.ClosePanel ();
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
