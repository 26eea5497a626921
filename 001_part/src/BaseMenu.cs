using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using System;

/// <summary>
/// Base for menu panels with optional sub-panels. Sub-panel wiring happens only when a subclass
/// calls SubscribeEvents.
/// </summary>
[System.Serializable]
public class BaseMenu : MonoBehaviour
{
	public GameObject panel;
	public Button buttonClose;
	public bool hideMenuOnOpenSubmenu;
	public MenuPanels[] subPanels; 
	[HideInInspector]
	public bool moveToFrontOnOpen = true;
	[HideInInspector]
	public UnityEvent onOpen;
	[HideInInspector]
	public UnityEvent onClose;
	public virtual void OpenPanel()
	{
		if(panel != null)
		{
			panel.SetActive(true);
		}
		CallEvent(onOpen);
	}
	public virtual void ClosePanel()
	{
		CallEvent(onClose);
		// When opening a sub-panel hides this menu, the sub-panel must stay open, so sub-panels
		// are closed only in the other mode.
		if (hideMenuOnOpenSubmenu == false)
		{
			CloseAllSubPanels();
		}
		if (panel != null)
		{			
			panel.SetActive(false);
		}
	}
	public virtual void TogglePanel()
	{
		// Reads activeSelf once so the second check sees the state from before the first call
		// changed it.
		bool s = panel.activeSelf;
		if (s)  ClosePanel();
		if (!s) OpenPanel();
	}
	public virtual void SubscribeEvents()
	{
		// add a listener for closing subpanls on Main to unsubscribe from stuff
		if (buttonClose != null)
		{
			buttonClose.onClick.AddListener(CloseAllSubPanels);
			buttonClose.onClick.AddListener(ClosePanel);
		}
		// Throws if subPanels is null, and each listed entry needs a panel assigned.
		if (subPanels.Length > 0)
		{
			for (int i = 0; i < subPanels.Length; i++)
			{
				if (subPanels[i].openButton != null)
				{
					// added function pointer onto button click, if button/panel setup exists
					subPanels[i].openButton.onClick.AddListener(subPanels[i].panel.TogglePanel);
					if (hideMenuOnOpenSubmenu == true)
					{
						// Hides this menu whenever a sub-panel is toggled open from here.
						subPanels [i].openButton.onClick.AddListener (ClosePanel);
					}
				}
				if (subPanels[i].panel.buttonClose != null)
				{
					// see above. could stack open panels (i.e the status and controls) if i remove the close panel from this method
					// in theory the base menu panel calls close all sub panels still, when the close button is pressed.
					subPanels [i].panel.buttonClose.onClick.AddListener (ClosePanel);
					// Closing a sub-panel reopens this menu; ClosePanel runs first so onClose
					// fires before onOpen.
					subPanels [i].panel.buttonClose.onClick.AddListener (OpenPanel);
					
				}
			}
		}
	}
	public virtual void CloseAllSubPanels()
	{
		if (subPanels.Length > 0)
		{
			for (int i = 0; i < subPanels.Length; i++) {
				// Assumes every sub-panel has its own panel object assigned, or this throws.
				if (subPanels [i].panel.panel.activeSelf) {
					subPanels [i].panel.ClosePanel();
				}
			}
		}
	}
	public virtual void CallEvent(UnityEvent e)
	{
		if (e != null)
		{
			e.Invoke();
		}
	}
}
[System.Serializable]
public class MenuPanels
{
	public Button openButton;
	public BaseMenu panel;
}
