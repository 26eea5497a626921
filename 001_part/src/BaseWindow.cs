/*
 * Shows and hides a single panel GameObject. onOpen fires after the panel is activated, and
 * onClose fires before it is deactivated. Awake wires the optional close button to ClosePanel.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using System;

[System.Serializable]
public class BaseWindow : MonoBehaviour
{
	public GameObject panel;
	public Button buttonClose;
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
		if (panel != null)
		{			
			panel.SetActive(false);
		}
	}
	public virtual void TogglePanel()
	{
		// The state is read once, so only one branch runs. Unlike OpenPanel and ClosePanel, this
		// method needs panel to be assigned.
		bool s = panel.activeSelf;
		if (s)  ClosePanel();
		if (!s) OpenPanel();
	}
	public virtual void Awake()
	{
		SubscribeWindowEvents();
	}
	public virtual void SubscribeWindowEvents()
	{
		if (buttonClose != null)
		{
			buttonClose.onClick.AddListener(ClosePanel);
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
