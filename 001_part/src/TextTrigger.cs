/*
 * Opens primaryText in the TextDisplay until that sequence is marked complete, then opens
 * secondaryText on later calls; a sequence with no slots is skipped.
 */
using UnityEngine;

[System.Serializable]
public class TextTrigger : MonoBehaviour
{
    public TextDisplay textDisplay;
    [HideInInspector]
    public TextSequence currentText;
    [Tooltip("The main text sequence that gets opened once, contains all events")]
    public TextSequence primaryText;
    [Tooltip("The secondary text sequence that can be opened multiple times, acts as reminder for player if they can't remember what to do")]
    public TextSequence secondaryText;

    // Use this for initialization
    void Start () {

	}

    // Update is called once per frame
    void Update () {

    }

    public void Activate()
    {
        if (primaryText.sequenceComplete == false)
        {
            currentText = primaryText;
            if (currentText.sequence.Length > 0)
            {
                textDisplay.Open(currentText);
            }
        }

        // Not an else: Open flags a one-slot primary complete, so this branch also runs. Open then
        // does nothing because the display is already open, but currentText becomes secondaryText.
        if (primaryText.sequenceComplete == true)
        {
            currentText = secondaryText;
            if (currentText.sequence.Length > 0)
            {
                textDisplay.Open(currentText);
            }
        }
    }

}
