using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class TestCircleTransition : MonoBehaviour
{
    public float circleSize;
    public RawImage circle;       // The effect layer, will become the circle

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
        UpdateCircle();
	}

    public void UpdateCircle()
    {
        if (circle != null)
        {
            // This keeps the scaled UV rect centred on 0.5. A circleSize of 3 gives d = 1 and a
            // rect of (-1,-1,3,3). A size of 1 shows the whole texture.
            float d = circleSize - ((circleSize * 0.5f) + 0.5f);
            Rect newCircleRect = new Rect(-d, -d, circleSize, circleSize);
            circle.uvRect = newCircleRect;
        }
    }
}
