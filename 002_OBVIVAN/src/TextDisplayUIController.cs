/*
 * Shows or hides a text panel by fading a CanvasGroup. Open and Close set a target, then on each
 * frame currentValue steps toward it at a fixed rate, and fadeCurve maps it to the alpha. SetOpen
 * and SetClosed jump at once with no fade. The last instance to wake becomes the static instance.
 * The B and N keys also open and close it. AddToMessageQueue passes text and a duration to
 * MessageQueuePlayer.
 */
using UnityEngine;
using UnityEngine.UI;

public class TextDisplayUIController : MonoBehaviour
{
	/// <summary>
	/// Set in Awake, so a controller that wakes later replaces an earlier one.
	/// </summary>
	public static TextDisplayUIController instance;
	public Text textDisplay;
	public CanvasGroup canvasGroup;
    public float targetAlpha;
    public float currentValue;
    /// <summary>
    /// Used once in Awake to show or hide the panel at once, before any fade.
    /// </summary>
    public TextDisplayStateLerp initialState = TextDisplayStateLerp.Closed;
    public AnimationCurve fadeCurve = new AnimationCurve(new Keyframe(0f, 0f), new Keyframe(1f, 1f));
    public float lerpSpeed = 1f;

    private bool enableLerp = true;
	
	void Awake ()
	{
	    Initialize();
	}
	
	// Update is called once per frame
	void Update ()
	{
	    UpdateDisplay();
	}

    private void Initialize ()
    {
        instance = this;
        ClearText();
         // The two checks cover both enum values, so exactly one of them applies.
         if (initialState == TextDisplayStateLerp.Closed)
        {
            SetClosed();
        }

        if (initialState == TextDisplayStateLerp.Open)
        {
            SetOpen();
        }
    }

    private void UpdateDisplay ()
    {
        if (enableLerp)
        {
            AlphaLerp();
        }
    
        if (Input.GetKeyDown("b"))
        {
            Open();
        }

        if (Input.GetKeyDown("n"))
        {
            Close();
        }
    }
    
    public void SetOpen ()
    {
        targetAlpha = 1f;
        // Putting the target into currentValue too makes the next AlphaLerp land on it directly,
        // with no fade.
        currentValue = targetAlpha;
    }

    public void SetClosed ()
    {
        targetAlpha = 0f;
        currentValue = targetAlpha;
    }

    [ContextMenu("Open")]
    public void Open ()
    {
        targetAlpha = 1f;
    }

    [ContextMenu("Close")]
    public void Close ()
    {
        targetAlpha = 0f;
    }

    public void SetText (string a)
    {
        textDisplay.text = a;
    }

    public void ClearText ()
    {
        textDisplay.text = string.Empty;
    }

    public void AlphaLerp ()
    {
        // Clamping keeps the step target inside 0 to 1, the range the curve is read over, even if
        // targetAlpha was set outside it.
        targetAlpha = Mathf.Clamp(targetAlpha, 0f, 1f);
        // MoveTowards steps at a steady rate. With lerpSpeed 1 a full fade from 0 to 1 takes one
        // second and is at 0.5 after half a second. The curve then shapes how that progress turns
        // into alpha.
        currentValue = Mathf.MoveTowards(currentValue, targetAlpha, Time.deltaTime * lerpSpeed);
        canvasGroup.alpha = fadeCurve.Evaluate(currentValue);
    }

    public void AddToMessageQueue(string message, float duration)
    {
        // The object initializer leaves startDelay and endDelay at their defaults of 1.
        MessageQueuePlayer.instance.AddMessage(new MessageQueueObject { messageText = message, duration = duration });
    }

	
}

public enum TextDisplayStateLerp
{
    Open,
    Closed
}
