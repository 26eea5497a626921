/*
 * Menu that wires the inherited panel buttons in Awake and logs a message whenever its extra
 * button is pressed.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using System;

[System.Serializable]
public class MenuGeneric : BaseMenu
{
	public Button button;
	public virtual void Awake()
	{
		SubscribeEvents ();
		// Set up buttons here
		button.onClick.AddListener(EmptyFunction);
	}
	public virtual void EmptyFunction()
	{
		Debug.Log ("menu button pressed");
	}
}
