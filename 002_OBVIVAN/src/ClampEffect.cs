/*
 * Copies each rendered camera image through the effect material, first passing it the inspector's
 * cutoff (0 to 20) as _Cutoff.
 */
using UnityEngine;
using UnityStandardAssets.ImageEffects;

[ExecuteInEditMode]
    public class ClampEffect : ImageEffectBase
{
    [Range(0, 20)]
    public float cutoff = 3f;

    void OnRenderImage (RenderTexture source, RenderTexture destination)
    {
        material.SetFloat("_Cutoff", cutoff);
        Graphics.Blit(source, destination, material);
    }

}
