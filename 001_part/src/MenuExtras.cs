/*
 * Reuses the level-select menu behaviour, unchanged, under a separate component type.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System;

[System.Serializable]
public class MenuExtras : MenuLevelSelect
{
}
