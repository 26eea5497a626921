/*
 * Letterboxes the attached Camera to targetAspectRatio, recomputing the viewport rect every
 * physics step so screen resizes are picked up.
 */
using UnityEngine;

[System.Serializable]
public class CameraSize : MonoBehaviour {
    public float targetAspectRatio = 2.35f;
    public float currentAspectRatio;

    public virtual void Awake()
    {

    }

    public virtual void FixedUpdate()
    {
        SetNewRect();
    }

    public virtual void GetCurrentAspectRatio()
    {
        currentAspectRatio = (float) (Screen.width * 1) / (float) (Screen.height * 1);
    }

    public virtual void ResetCameraRect()
    {
        Camera cam = GetComponent(typeof(Camera)) as Camera;
        cam.rect = new Rect(0, 0, 1, 1);
    }

    public virtual void SetNewRect()
    {
        Camera cam = GetComponent(typeof(Camera)) as Camera;
        GetCurrentAspectRatio();
        // For a 16:9 screen, 1.778/2.35 ≈ 0.757, so barFraction ≈ 0.243 and the rect starts at y ≈
        // 0.122 with height ≈ 0.757.
        float barFraction = 1 - (currentAspectRatio / targetAspectRatio);
        cam.rect = new Rect(0, barFraction/2, 1, 1-barFraction);
    }
}
