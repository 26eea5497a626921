using UnityEngine;
using UnityEngine.Events;

[System.Serializable]
public class TextSlot
{
    public string name;
    /// <summary>
    /// TextDisplay sets this once typing finishes. SelectNext waits for it.
    /// </summary>
    public bool state;
    public float startDelay;
    public float endDelay = 2f;
    public Texture2D image;
    public float textDelay = 0.05f;                 // Time between each character
    public int lettersPerTick = 1;                  // Number of letters per character print
    /// <summary>
    /// textDelay is divided by this value, so keep it above zero.
    /// </summary>
    public AnimationCurve textCurve;                // Slow and speed up text based on this curve

    [Multiline]
    public string mainText;
    public UnityEvent @event;                      // When sequence is playing this index                      
}
