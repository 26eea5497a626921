/*
 * Pause overlay toggled by the configured start input button or by its close button. Opening shows
 * this panel and mainPanel, pauses via StateUtilities and shows the cursor. Closing waits briefly,
 * unpauses, hides the cursor if required, then closes both panels and their subpanels.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System;

[System.Serializable]
public class MenuPauseWindow : BaseMenu
{
	/// <summary>
	/// Static, so all instances share one value. Awake resets it to false whenever an instance
	/// loads.
	/// </summary>
	[NonSerialized]
	internal static bool menuState;
	public bool hideMouse = true;
	public BaseMenu mainPanel;
	public virtual void Awake()
	{
		menuState = false;
		SubscribeEvents ();
		if (buttonClose != null)
		{
			buttonClose.onClick.AddListener(TogglePause);
		}
		onOpen.AddListener(mainPanel.OpenPanel);
		onClose.AddListener(mainPanel.ClosePanel);
		onClose.AddListener(mainPanel.CloseAllSubPanels);
        
	}
	public virtual void Start()
	{
		// The inspector value of hideMouse is overwritten here: false in the editor and true in
		// builds.
		if (Application.isEditor)
		{
			hideMouse = false;
		}
		if (!Application.isEditor)
		{
			hideMouse = true;
		}
		if (hideMouse)
		{
			StateUtilities.CursorSet (false);
		}
	}
	public virtual void Update()
	{
		if (Input.GetButtonDown("1 Start Button"))
		{
			TogglePause ();
		}
	}
	public virtual void TogglePause()
	{
		menuState = !menuState;
		if (menuState == true)
		{
			OpenPanel ();
			StateUtilities.SetPause (true);
			StateUtilities.CursorSet(true);
		}
		else if (menuState == false)
		{
			Debug.Log ("ClosePanel");
			StartCoroutine (Delayed ());
		}
	}
	public virtual IEnumerator Delayed()
	{
		float elapsed = 0;
		while (elapsed < 0.05f)
		{
			// Unscaled time keeps the 0.05 second wait independent of Time.timeScale.
			elapsed += Time.unscaledDeltaTime;
			yield return null;
		}	
		StateUtilities.SetPause (false);
		if (hideMouse)
		{
			StateUtilities.CursorSet (false);
		}
		Debug.Log ("ClosePanel");
		ClosePanel ();
	}
}
