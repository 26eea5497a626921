/*
 * Forwards a boolean to a FadeControl's object as a message: false plays its fade-in, true plays
 * its fade-out, and nothing happens without a fadeControl.
 */
using UnityEngine;

using System;

[Serializable]
public class SS_FadeActivator : MonoBehaviour
{
	public FadeControl fadeControl;

    public virtual void Fade(bool state)
    {
        if (fadeControl != null)
        {
            if (state == false)
                fadeControl.gameObject.SendMessage("PlayFadeIn", SendMessageOptions.DontRequireReceiver);
            if (state == true)
                fadeControl.gameObject.SendMessage("PlayFadeOut", SendMessageOptions.DontRequireReceiver);
        }
    }
}
