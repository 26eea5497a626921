/*
 * Holds a reference to one VirtualController, picked at Start from MasterInput.controllers by
 * 1-based player number, so player 1 is index 0; sharing the reference lets it see each frame's
 * updates.
 */
using UnityEngine;

using System;

[Serializable]
public class StaticTester : MonoBehaviour
{
    public VirtualController localController;

    public virtual void Start()
    {
        SetPlayerController(1);
    }

    public virtual void Update()
    {

    }

    public virtual void SetPlayerController(int playerNumber)
    {
        localController = MasterInput.controllers[playerNumber - 1];
    }

    public virtual void SetOtherController(VirtualController controller)
    {
        localController = controller;
    }

    public virtual void SetEmptyController()
    {
        localController = new VirtualController();
    }
}
