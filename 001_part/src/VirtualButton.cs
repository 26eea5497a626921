/*
 * Holds a named button's down, held and up flags. DeepCopy duplicates all four fields into a new
 * instance, while CleanCopy returns a new instance with default values.
 */
using UnityEngine;
using System;

[System.Serializable]
public class VirtualButton
{
	public string name;
	public bool onButtonDown;
	public bool onButtonStay;
	public bool onButtonUp;
	public virtual VirtualButton DeepCopy ()
	{
		VirtualButton other = new VirtualButton ();
		other.name = name;
		other.onButtonDown = onButtonDown;
		other.onButtonStay = onButtonStay;
		other.onButtonUp = onButtonUp;
		return other;
	}
	public virtual VirtualButton CleanCopy ()
	{
		return new VirtualButton ();
	}
}
