/*
 * A component whose Start and Update methods have empty bodies.
 */
using UnityEngine;

using System;

[Serializable]
public class SS_SequenceHolder : MonoBehaviour
{
    public virtual void Start()
    {

    }

    public virtual void Update()
    {

    }
}
