using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

[System.Serializable]
public class TextDisplay : MonoBehaviour
{
    public bool state;

    // ... Text inputs
    public TextSlot currentText;
    public int selection;                                       // Select the current string from a text block per index

    public TextSequence allText;

    public Text nameText;                                       // NPC name text
    public Text mainText;                                       // NPC side speech text
    public GameObject mainPanel;                                // The container Panel
    public GameObject nextButton;                               // Button to open next text and close previous
    public RawImage textImage;
    public Animator displayAnim;                                // Controls the entire text box state

    // Clear any set text first
    void Awake()
    {
        ClearText();
    }

    /// <summary>
    /// position is 1-based and clamped to 1..sequence.Length, so the SelectSlot(0) in Open shows
    /// the first slot.
    /// </summary>
    public void SelectSlot(int position)
    {
        selection = position;
        StopCoroutine("TypeWriter");

        // Make sure the selected text isn't over the index length, if it is start the close function and reset the old text
        if(allText.sequenceComplete)
        {
            selection = Mathf.Clamp(selection, 1, allText.sequence.Length);
            mainText.text = string.Empty;
            StartCoroutine(Close());
        }

        // Check if text is over
        if (!allText.sequenceComplete)
        {
            // With 3 slots, SelectSlot(5) clamps to 3 and shows sequence[2].
            selection = Mathf.Clamp(selection, 1, allText.sequence.Length);
            // Assign the selected slot from the array
            currentText = allText.sequence[selection - 1];

            // Clear old text
            ClearText();

            // Begin the typewriter coroutine display
            StartCoroutine("TypeWriter", currentText.mainText);
            // Set the image display
            SetImageState();
            // Call any events for this slot
            OnSequence();

        }
        // If at end of sequence, stop
        if (selection >= allText.sequence.Length)
        {
            // Set after the last slot has started typing, so that slot is still shown and only a
            // later SelectNext or SelectSlot closes.
            allText.sequenceComplete = true;
        }
    }

    public void SetImageState()
    {
        if (currentText.image != null)
        {
            textImage.enabled = true;
            textImage.texture = currentText.image;
        }

        if (currentText.image == null)
            textImage.enabled = false;
    }

    // Simple next text
    public void SelectNext()
    {
        // TypeWriter sets state only after typing ends, so an early next is ignored.
        if (currentText.state == true)
            SelectSlot(selection + 1);
    }

    public void SelectPrevious()
    {
        allText.sequenceComplete = false;
        SelectSlot(selection - 1);
    }

    public void ClearText()
    {
        nameText.text = string.Empty;
        mainText.text = string.Empty;
    }

    // Legacy method
    public void PrintText()
    {
        nameText.text = currentText.name;
        mainText.text = currentText.mainText;
    }

    public void TestOpen()
    {
        Open(allText);
    }

    public void OpenTextBox(bool open)
    {
        displayAnim.SetBool("State", open);
    }

    // Called externally from an event of some sort
    // Pass the new set of text
    public void Open(TextSequence a)
    {
        // While a box is open, a new sequence passed in is dropped, not queued.
        if (!state)
        {
            OpenTextBox(true);
            mainPanel.SetActive(true);      // Turn on the main panel (so we call an animation)
            ClearText();
            SetText(a);
            // Clearing every slot's state makes each slot wait for its own typing again on reuse.
            SetTextStates(false);           // Set all the states to off, so we can check which index we are at
            OnOpen();                       // Call any opening events

            SetState(true);
            // The sequence needs at least one slot here. TextTrigger checks the length before
            // calling.
            currentText = allText.sequence[0];  // Assign textslot as what we want to do first, just kind of a guide
            // Reset so a sequence that already finished can be played again.
            allText.sequenceComplete = false;

            nameText.text = currentText.name;
            SetImageState();
            SelectSlot(0);              // Call jump to reset the index, and set it as 0 for the start. Prepping for the next function to work
        }
    }

    /// <summary>
    /// state stays true through the 2 s wait, so Open is still ignored until the panel shuts.
    /// </summary>
    public IEnumerator Close()
    {
        if (state == true)
        {
            OpenTextBox(false);
            nextButton.SetActive(false);

            yield return new WaitForSeconds(2f);
            OnExit();               // Do any functions assigned
            SetState(false);        // Turn off the state
            mainPanel.SetActive(false); // Shut the panel off

        }
    }

    public void SetTextStates(bool newState)
    {
        for (int i = 0; i < allText.sequence.Length; i++)
        {
            allText.sequence[i].state = newState;
        }
    }

    // Keep status of the panel/text box open
    // Just stores if this 'conversation/dialogue' is closed
    // Can be used to dictate what text is shown
    public void SetState(bool newState)
    {
        state = newState;
        mainPanel.SetActive(newState);
    }

    public void SetText(TextSequence a)
    {
        allText = a;
    }

    public void OnOpen()
    {
        if (allText.onOpen != null)
            allText.onOpen.Invoke();
    }

    public void OnExit()
    {
        if (allText.onExit != null)
            allText.onExit.Invoke();
    }

    public void OnSequence()
    {
        if (currentText.@event != null)
            currentText.@event.Invoke();
    }

    /// <summary>
    /// Each tick adds lettersPerTick letters, then waits textDelay / curve(progress) plus one
    /// frame. With 0.05 and a curve value of 0.5, that is 0.1 s. Curve values must stay above zero
    /// across 0..1.
    /// </summary>
    public IEnumerator TypeWriter(string targetText)
    {
        float currentTextDelay = currentText.textDelay;                 // Time between each character
        int currentLetters = currentText.lettersPerTick;                    // Number of letters per character print
        int position = 0;                       // Index of letters in array that we passed in
        char[] characters = targetText.ToCharArray();   // Break the string into a char array
        string displayText = string.Empty;

        nameText.text = currentText.name;
        nextButton.SetActive(false);

        yield return new WaitForSeconds(currentText.startDelay);
        
        // While we are within the bounds of the string array, we loop
        while (position < characters.Length)
        {
            // Increment the display text per 'letter'
            for (int i = 0; i < currentLetters; i++)
            {
                if (position < characters.Length)
                {
                    displayText += characters[position];
                    position++;
                    mainText.text = displayText;
                }
            }

            // Progress is measured after the letters are added. With 10 letters at 2 per tick, it
            // runs 0.2, 0.4 … 1.0.
            float r = (float)position / ((float)characters.Length * 1.0f);
            float curveDelay = currentTextDelay * (1 / currentText.textCurve.Evaluate(r));

            yield return new WaitForSeconds(curveDelay);
            yield return null;
        }

        // The slot is marked done before endDelay, so SelectNext accepts a manual next from this
        // point on.
        currentText.state = true;
        yield return new WaitForSeconds(currentText.endDelay);

        // Moves on automatically once endDelay has passed.
        SelectNext();
    }
}

[System.Serializable]
public class TextSequence
{
    /// <summary>
    /// This flag lives on the sequence, so it persists across opens, and TextTrigger reads it to
    /// switch to the secondary text.
    /// </summary>
    public bool sequenceComplete;                   // True on last slot end
    public TextSlot[] sequence;                     // Can be 1 to many slots for display text
    public UnityEvent onOpen;
    public UnityEvent onExit;
}
