/*
 * Plays named Animator states that fade the screen out or in, optionally starting in a dark state
 * when the component wakes.
 */
using UnityEngine;

[System.Serializable]
public class FadeControl : MonoBehaviour
{
    public Animator anim;
    public string fadeOut = "FadeOut";		                    // Cutscene end or death
    public string fadeIn = "FadeIn";		 						// Cutscene start
    public bool startDark;

    void Awake ()
	{
        if (startDark)
        {
            // Layer -1 with normalized time 0 restarts the state from its first frame.
            anim.Play("PostFade", -1, 0);
        }
    }

    [ContextMenu("Fade In")]
    public void PlayFadeIn ()
    {
    	anim.Play(fadeIn, -1, 0);
    }

    [ContextMenu("Fade Out")]
    public void PlayFadeOut ()
    {
        anim.Play(fadeOut, -1, 0);
    }
}
