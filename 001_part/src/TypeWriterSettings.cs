/*
 * Per-clip display data for a typewriter, holding title, text and image along with timing values
 * for revealing letters.
 */
using UnityEngine;

using System;

[Serializable]
public class TypeWriterSettings
{
    public Texture2D image;
    public bool doubleSpeed;

    public float textDelay = 0.05f;
    public int lettersPerTick = 2;
    public AnimationCurve textCurve;

    public string title = "Name";
    [Multiline]
    public string mainText= "[Display Text]";
}
