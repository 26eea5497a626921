/*
 * Keeps the player's display, audio, quality and camera-effect options in one DataOptions entry of
 * the options profile and pushes them to the engine. ApplySettings reads the index-based arrays
 * and sets the resolution, the mixer volumes, the quality level and the enabled state of each
 * effect on every camera. Apply writes the file and then applies the settings; Revert re-reads the
 * file, which reruns Initialize through onRead, and then applies. Start sets display defaults
 * before Revert, so saved values, when present, end up on top.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.Audio;


[System.Serializable]
public class DataOptions
{
    /// <summary>
    /// Index 0 is fullscreen. Indices 1 to 13 switch the camera effects and light shafts in
    /// ApplySettings, so the 14 entries cover every index used.
    /// </summary>
    public bool[] toggles;
    /// <summary>
    /// Master, SFX and music volume at indices 0, 1 and 2, each mapped by ApplySettings from a 0 to
    /// 10 scale.
    /// </summary>
    public int[] sliders;
    /// <summary>
    /// Index 0 is a Screen.resolutions index, 1 the vSyncCount and 2 the quality level.
    /// </summary>
    public int[] dropdowns;

    public DataOptions()
    {
        toggles = new bool[14];
        sliders = new int[3];
        dropdowns = new int[3];
    }
}

[System.Serializable]
public class StateOptions : BaseGameState
{
    public DataOptions data;

    [System.NonSerialized]
    [HideInInspector]
    public static StateOptions instance;

    public AudioMixer masterAudioMixer;

    public virtual void Awake()
    {
        if(instance == null)
        {
            instance = this;
        }
        if(instance != this)
        {
            GameObject.Destroy(gameObject);
        }
        // This runs whether or not this instance stays the singleton.
        ProceduralMaterial.substanceProcessorUsage = ProceduralProcessorUsage.All;
    }

    public override void Start()
    {
        SubscribeToOnRead();
        Initialize();
        // Defaults are set after Initialize so that data already points at the profile entry they
        // are written into.
        SetDefaultResolution();
        Revert();
    }

    // If no data entry exists for this file, assign a new entry
    public override void SlotEmptyStart()
    {
      slot.valueObject.Add(dataKey, data);
    }
    // If there is a data entry for this file, store it
    public override void SlotFullStart()
    {
        data = slot.valueObject[dataKey] as DataOptions;
    }

    public virtual void OnLevelWasLoaded()
    {
        // Unity calls this after a scene loads, so the cameras and light shafts of the new scene
        // get the current toggles.
        ApplySettings();
    }

    public virtual void ApplyResolution()
    {
        // In the editor the resolution and vsync are left as they are.
        if(!Application.isEditor)
        {
            int selectedIndex = data.dropdowns[0];
            bool fullscreen = data.toggles[0];
            int vsync = data.dropdowns[1];
            Resolution[] resolutions = Screen.resolutions;
            // A stored index outside the list is clamped. For example, with 5 resolutions a stored
            // 7 selects index 4, and -1 selects index 0.
            Resolution selRes = resolutions[Mathf.Clamp(selectedIndex, 0, resolutions.Length - 1)];
            Resolution curRes = Screen.currentResolution;
            
            // The screen is reset only when size, fullscreen or vsync differ from the current
            // state.
            if(selRes.width != curRes.width || selRes.height != curRes.height || fullscreen != Screen.fullScreen || vsync != QualitySettings.vSyncCount)
            {
                Screen.SetResolution(selRes.width, selRes.height, fullscreen);
                QualitySettings.vSyncCount = vsync;
            } 
        }
    }
    /// <summary>
    /// res is stored and used without clamping, so it must be a valid index into
    /// Screen.resolutions.
    /// </summary>
    public virtual void ApplyResolution(int res, bool fullscreen, int vsync)
    {
        if(!Application.isEditor)
        {
            data.dropdowns[0] = res;
            data.toggles[0] = fullscreen;
            data.dropdowns[1] = vsync;

            Resolution[] resolutions = Screen.resolutions;
            Resolution selRes = resolutions[res];
            Resolution curRes = Screen.currentResolution;
            
            if(selRes.width != curRes.width || selRes.height != curRes.height || fullscreen != Screen.fullScreen || vsync != QualitySettings.vSyncCount)
            {
                Screen.SetResolution(selRes.width, selRes.height, fullscreen);
                QualitySettings.vSyncCount = vsync;
            } 
        }
    }

    public virtual void SetDefaultResolution()
    {
        // After Initialize the key is present, because SlotEmptyStart adds it when missing. The
        // defaults then overwrite whatever data holds, and Revert in Start restores saved values
        // afterwards.
        if(!Application.isEditor && slot.valueObject.ContainsKey(dataKey))
        {
            Resolution[] resolutions = Screen.resolutions;
            int selectedIndex = resolutions.Length - 1; // Largest resolution
            data.dropdowns[0] = selectedIndex; // Largest resolution
            data.toggles[0] = true; // Fullscreen default
            data.dropdowns[1] = 1; // VSync Default
            ApplySettings();
        }
    }

    public virtual void ApplySettings()
    {
        ApplyResolution();

        // Each slider step moves the value by 5: slider 10 gives 0, slider 5 gives -25 and slider
        // 0 gives -50.
        this.masterAudioMixer.SetFloat("MasterVolume", ((data.sliders[0] / 10f) * 50f) - 50f);
        this.masterAudioMixer.SetFloat("SFX_Volume", ((data.sliders[1] / 10f) * 50f) - 50f);
        this.masterAudioMixer.SetFloat("MusicVolume", ((data.sliders[2] / 10f) * 50f) - 50f);
        // The second argument asks Unity to apply expensive quality changes such as anti-aliasing
        // as well.
        QualitySettings.SetQualityLevel(data.dropdowns[2], true);

        // An effect missing from a camera is skipped, so cameras can carry any subset of these
        // components.
        foreach (Camera camera in Camera.allCameras)
        {
            // Toggle PostFX
            UnityStandardAssets.CinematicEffects.ScreenSpaceReflection cameraSSR = (UnityStandardAssets.CinematicEffects.ScreenSpaceReflection)camera.GetComponent(typeof(UnityStandardAssets.CinematicEffects.ScreenSpaceReflection));
            if (cameraSSR != null)
            {
                cameraSSR.enabled = data.toggles[1];
            }
            UnityStandardAssets.CinematicEffects.AmbientOcclusion cameraSSAO = (UnityStandardAssets.CinematicEffects.AmbientOcclusion)camera.GetComponent(typeof(UnityStandardAssets.CinematicEffects.AmbientOcclusion));
            if (cameraSSAO != null)
            {
                cameraSSAO.enabled = data.toggles[2];
            }
            AmplifyBloom.AmplifyBloomEffect cameraBloom = (AmplifyBloom.AmplifyBloomEffect)camera.GetComponent(typeof(AmplifyBloom.AmplifyBloomEffect));
            if (cameraBloom != null)
            {
                cameraBloom.enabled = data.toggles[3];
            }
            UnityStandardAssets.CinematicEffects.TonemappingColorGrading cameraTone = (UnityStandardAssets.CinematicEffects.TonemappingColorGrading)camera.GetComponent(typeof(UnityStandardAssets.CinematicEffects.TonemappingColorGrading));
            if (cameraTone != null)
            {
                cameraTone.enabled = data.toggles[4];
            }

            TemporalReprojection cameraTAA = (TemporalReprojection)camera.GetComponent(typeof(TemporalReprojection));
            VelocityBuffer cameraTAA_VEL = (VelocityBuffer)camera.GetComponent(typeof(VelocityBuffer));
            FrustumJitter cameraTAA_FJIT = (FrustumJitter)camera.GetComponent(typeof(FrustumJitter));
            // The velocity buffer and frustum jitter are switched together with the reprojection
            // and must sit on the same camera whenever it is present.
            if (cameraTAA != null)
            {
                cameraTAA.enabled = data.toggles[5];
                cameraTAA_VEL.enabled = data.toggles[5];
                cameraTAA_FJIT.enabled = data.toggles[5];
            }

            UnityStandardAssets.CinematicEffects.AntiAliasing cameraFXAA = (UnityStandardAssets.CinematicEffects.AntiAliasing)camera.GetComponent(typeof(UnityStandardAssets.CinematicEffects.AntiAliasing));
            if (cameraFXAA != null)
            {
                // FXAA shares toggle 5 with temporal anti-aliasing, so both switch together.
                cameraFXAA.enabled = data.toggles[5];
            }
            UnityStandardAssets.ImageEffects.ContrastEnhance cameraContrast = (UnityStandardAssets.ImageEffects.ContrastEnhance)camera.GetComponent(typeof(UnityStandardAssets.ImageEffects.ContrastEnhance));
            if (cameraContrast != null)
            {
                cameraContrast.enabled = data.toggles[6];
            }
            UnityStandardAssets.CinematicEffects.LensAberrations cameraChromAbr = (UnityStandardAssets.CinematicEffects.LensAberrations)camera.GetComponent(typeof(UnityStandardAssets.CinematicEffects.LensAberrations));
            if (cameraChromAbr != null)
            {
                cameraChromAbr.enabled = data.toggles[7];
            }
            UnityStandardAssets.ImageEffects.DepthOfField cameraDOF = (UnityStandardAssets.ImageEffects.DepthOfField)camera.GetComponent(typeof(UnityStandardAssets.ImageEffects.DepthOfField));
            if (cameraDOF != null)
            {
                cameraDOF.enabled = data.toggles[8];
            }
            UnityStandardAssets.ImageEffects.Fisheye cameraFisheye = (UnityStandardAssets.ImageEffects.Fisheye)camera.GetComponent(typeof(UnityStandardAssets.ImageEffects.Fisheye));
            if (cameraFisheye != null)
            {
                cameraFisheye.enabled = data.toggles[9];
            }
            AmplifyMotionEffect cameraMotionBlur = (AmplifyMotionEffect)camera.GetComponent(typeof(AmplifyMotionEffect));
            if (cameraMotionBlur != null)
            {
                cameraMotionBlur.enabled = data.toggles[10];
            }
            UnityStandardAssets.ImageEffects.NoiseAndGrain cameraNoise = (UnityStandardAssets.ImageEffects.NoiseAndGrain)camera.GetComponent(typeof(UnityStandardAssets.ImageEffects.NoiseAndGrain));
            if (cameraNoise != null)
            {
                cameraNoise.enabled = data.toggles[11];
            }
            CustomAspectRatio cameraRatio = (CustomAspectRatio)camera.GetComponent(typeof(CustomAspectRatio));
            if (cameraRatio != null)
            {
                cameraRatio.activated = data.toggles[12];
            }

            // Toggle crepuscular rays
            LightShafts[] allLightShafts = FindObjectsOfType<LightShafts>();
            // The light shafts are searched for again for each camera; every pass sets the same
            // toggle, so only the last one matters.
            if (allLightShafts.Length > 0)
            {
                foreach (LightShafts lightShaft in allLightShafts)
                {
                    lightShaft.enabled = data.toggles[13];
                }     
            }
        }
    }
    public virtual void Apply()
    {
        // The file is written before applying, so the saved state matches what gets shown.
        FileOptionsSave.instance.WriteFile();
        ApplySettings();
    }

    public virtual void Revert()
    {
        // Nothing is read or applied while the key is absent from the slot.
        if(slot.valueObject.ContainsKey(dataKey))
        {
            FileOptionsSave.instance.ReadFile();
            ApplySettings();
        }

    }
}
