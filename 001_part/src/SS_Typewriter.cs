/*
 * Reveals the current clip's text from an SS_SequencePlayer a few characters at a time and keeps a
 * next button in step with it. Print and PrintCurrent stop any running reveal, clear the UI and
 * show the clip's title and image. They then start TypeWriter, which sets textComplete false while
 * typing and true once every character is shown. A coroutine started in Start polls each frame and
 * combines that flag with the clip's state to enable the button.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class TypewriterUI
{
    public Text titleText;
    public Text displayText;
    public GameObject mainPanel;
    public Button nextButton;
    public RawImage textImage;
    public Animator displayAnim;
}

[System.Serializable]
public class SS_Typewriter : MonoBehaviour
{
    public bool displayNextButton;
    public bool textComplete;
    public TypewriterUI typewriterUI;
    public SS_SequencePlayer sequence;

    void Start()
    {
        StartCoroutine(CanPressButton());
    }

    // Keep the next button in step with the current clip
    public IEnumerator CanPressButton()
    {
        while (true)
        {
            if (sequence != null && typewriterUI.nextButton != null)
            {
                // Hidden for automatic clips; the button is reset to non-interactable every frame
                // and only the checks below turn it back on.
                typewriterUI.nextButton.gameObject.SetActive(!sequence.currentClip.automatic);
                typewriterUI.nextButton.interactable = false;

                // A manual clip unlocks only after typing finishes and its state is true; for an
                // automatic clip the state alone is enough.
                if (textComplete && sequence.currentClip.state)
                    typewriterUI.nextButton.interactable = true;

                if (sequence.currentClip.automatic && sequence.currentClip.state)
                    typewriterUI.nextButton.interactable = true;
            }

            yield return null;
        }
    }

    void Update()
    {
    }

    public void ClearText()
    {
        typewriterUI.titleText.text = string.Empty;
        typewriterUI.displayText.text = string.Empty;
        typewriterUI.textImage.texture = null;
        typewriterUI.textImage.enabled = false;
    }

    public void PlayNext()
    {
        sequence.SelectNextClip();
    }

    public void SetSourceText(SS_SequencePlayer newSequence)
    {
        sequence = newSequence;
        ClearText();
    }

    public void Print(SS_SequencePlayer newSequence)
    {
        sequence = newSequence;
        // Stopping by string only affects coroutines started with the string overload, which is
        // why TypeWriter is started by name.
        StopCoroutine("TypeWriter");
        ClearText();

        typewriterUI.titleText.text = sequence.currentClip.typewriterSettings.title;
        typewriterUI.textImage.texture = sequence.currentClip.typewriterSettings.image;
        typewriterUI.textImage.enabled = sequence.currentClip.typewriterSettings.image != null;
        StartCoroutine("TypeWriter", sequence.currentClip.typewriterSettings.mainText);
    }

    public void PrintCurrent()
    {
        StopCoroutine("TypeWriter");
        ClearText();

        typewriterUI.titleText.text = sequence.currentClip.typewriterSettings.title;
        typewriterUI.textImage.texture = sequence.currentClip.typewriterSettings.image;
        typewriterUI.textImage.enabled = sequence.currentClip.typewriterSettings.image != null;
        StartCoroutine("TypeWriter", sequence.currentClip.typewriterSettings.mainText);
    }

    public void OpenTextBox(bool open)
    {
        typewriterUI.displayAnim.SetBool("State", open);
    }

    IEnumerator TypeWriter(string targetText)
    {
        float letterDelay = sequence.currentClip.typewriterSettings.textDelay;      // Time between each character
        int lettersPerTick = sequence.currentClip.typewriterSettings.lettersPerTick;  // Number of letters per character print
        int charIndex = 0;
        char[] chars = targetText.ToCharArray();
        string shownText = string.Empty;

        if (typewriterUI.nextButton != null)
            typewriterUI.nextButton.interactable = false;
        // With an empty string the loop never runs, so this flag goes false and back to true in
        // the same frame.
        textComplete = false;

        // Print letters until the whole string is shown
        while (charIndex < chars.Length)
        {
            // Adds up to lettersPerTick characters per step; 5 characters at 2 per tick show in
            // steps of 2, 2, 1.
            for (int tickIndex = 0; tickIndex < lettersPerTick; tickIndex++)
            {
                if (charIndex < chars.Length)
                {
                    shownText += chars[charIndex];
                    charIndex++;
                }
                typewriterUI.displayText.text = shownText;
            }

            // The wait is textDelay divided by the curve at the shown fraction: a 0.05 delay with
            // a curve value of 0.5 waits 0.1 s. Higher curve values type faster, and a value of 0
            // makes the wait infinite.
            float progress = charIndex * 1f / (chars.Length * 1f);
            float waitTime = letterDelay * (1f / sequence.currentClip.typewriterSettings.textCurve.Evaluate(progress));

            yield return new WaitForSeconds(waitTime);
            // Adds one more frame after each timed wait.
            yield return null;
        }

        textComplete = true;
    }
}
