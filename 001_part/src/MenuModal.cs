/*
 * One reusable confirmation dialog. Each OpenPanel call sets the message, shows the panel and
 * rebinds the buttons to the caller's actions. Every shown button also closes the dialog after its
 * own action.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using System;

[System.Serializable]
public class MenuModal : MonoBehaviour
{
	[NonSerialized]
	public static MenuModal modalPanel;
	// UI Text variables
	public Text description;
	public Button buttonYes;
	public Button buttonNo;
	public Button buttonCancel;
	public GameObject modalPanelObject;

	public virtual void OpenPanel(string desc, UnityAction yesEvent, UnityAction noEvent, UnityAction cancelEvent)
	{
		description.text = desc;
		modalPanelObject.SetActive(true);
		buttonYes.gameObject.SetActive (true);
		buttonNo.gameObject.SetActive (true);
		buttonCancel.gameObject.SetActive (true);
		// Old listeners are removed first so that callbacks from a previous prompt don't run
		// again. The caller's action is added before ClosePanel, so it runs first.
		buttonYes.onClick.RemoveAllListeners ();
		buttonYes.onClick.AddListener (yesEvent);
		buttonYes.onClick.AddListener (ClosePanel);
		buttonNo.onClick.RemoveAllListeners ();
		buttonNo.onClick.AddListener (noEvent);
		buttonNo.onClick.AddListener (ClosePanel);
		buttonCancel.onClick.RemoveAllListeners ();
		buttonCancel.onClick.AddListener (cancelEvent);
		buttonCancel.onClick.AddListener (ClosePanel);
	
	}
	public virtual void OpenPanel(string desc, UnityAction yesEvent, UnityAction noEvent)
	{
		description.text = desc;
		modalPanelObject.SetActive(true);
		buttonYes.gameObject.SetActive (true);
		buttonNo.gameObject.SetActive (true);
		// The two-action form hides the cancel button and still clears its listeners, so nothing
		// from an earlier prompt stays bound to it.
		buttonCancel.gameObject.SetActive (false);
		buttonYes.onClick.RemoveAllListeners ();
		buttonYes.onClick.AddListener (yesEvent);
		buttonYes.onClick.AddListener (ClosePanel);
		buttonNo.onClick.RemoveAllListeners ();
		buttonNo.onClick.AddListener (noEvent);
		buttonNo.onClick.AddListener (ClosePanel);
		buttonCancel.onClick.RemoveAllListeners ();
	}
	public virtual void ClosePanel()			// Closes the panel
	{
		modalPanelObject.SetActive(false);
	}
}
