/*
 * Applies the configured cursor visibility and lock mode once at Start. The defaults leave the
 * cursor visible and unlocked.
 */
using System;
using UnityEngine;

[Serializable]
public class SetCursorState : MonoBehaviour
{
	public bool cursorState;

	public CursorLockMode cursorLockMode;

	public SetCursorState()
	{
		cursorState = true;
		cursorLockMode = CursorLockMode.None;
	}

	public virtual void Start()
	{
		Cursor.visible = cursorState;
		Cursor.lockState = cursorLockMode;
	}
}
