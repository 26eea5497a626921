/*
 * Defines a component whose Start and Update do nothing.
 */
using System;
using UnityEngine;

[Serializable]
public class MusicPlayer : MonoBehaviour
{
	public MusicPlayer()
	{
	}

	public virtual void Start()
	{
	}

	public virtual void Update()
	{
	}
}
