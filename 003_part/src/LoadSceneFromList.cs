/*
 * Runs in a loading scene: it asynchronously loads the scene named by the shared scene list, fills
 * a bar image with progress, and holds activation back until loading is done and a minimum time
 * has passed. Start hides the button, bar and completion object, starts the coroutine, and sets
 * the cursor. The coroutine then reveals them and either activates the scene itself or waits for
 * the continue button, whose click listener calls AllowSceneActivation.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class LoadSceneFromList : MonoBehaviour {
    public SO_SceneList sceneList;

    public float minimumDuration;
    public float progress;
    public float totalPercentage;

    [Tooltip("This is the button that will be unhidden when loading is complete. If left null, scene will automatically open when done loading")]
    public Button continueButton;

    public Image loadingBar;

    [HideInInspector] private AsyncOperation asyncOp = new AsyncOperation();

    public bool hideBarOnComplete = false;
    public bool isComplete;
    public bool useButton = true;
    public bool useLoadingBar = true;
    public GameObject activateOnComplete;
    public UnityEvent onComplete = new UnityEvent();

    private void Start()
    {
        if (continueButton != null)
        {
            continueButton.gameObject.SetActive(false);
            continueButton.onClick.AddListener(AllowSceneActivation);
        }
        // With no button to click, the scene opens by itself when loading ends.
        useButton = useButton && continueButton != null;
        loadingBar.gameObject.SetActive(false);

        progress = 0f;
        totalPercentage = 0f;
        
        if (activateOnComplete != null)
        {
            activateOnComplete.SetActive(false);
        }

        LoadScene();

        // The cursor stays free while the continue button is used, so it can be clicked.
        Cursor.visible = useButton;
        Cursor.lockState = useButton ? CursorLockMode.None : CursorLockMode.Locked;
    }

    void Update()
    {

    }

    public void LoadScene()
    {
        StartCoroutine(SceneLoadProcess());
    }

    public IEnumerator SceneLoadProcess()
    {
        if (continueButton != null)
        {
            continueButton.gameObject.SetActive(false);
        }

        loadingBar.fillAmount = 0;
        loadingBar.gameObject.SetActive(useLoadingBar);

        // The scene name comes from SO_SceneList.GetCurrentScene, so OpenLoader must have set
        // currentSceneToLoad before this scene started.
        asyncOp = SceneManager.LoadSceneAsync(sceneList.GetCurrentScene(), LoadSceneMode.Single);

        // Holding activation back keeps the loaded scene from replacing this one until the code
        // below allows it.
        asyncOp.allowSceneActivation = false;

        float elapsedTime = 0f;

        isComplete = false;

        if (activateOnComplete != null)
        {
            activateOnComplete.SetActive(false);
        }

        // Both conditions must pass. With minimumDuration 2 and loading done at 0.5 seconds, the
        // bar reads 1, but the loop keeps yielding one frame at a time until elapsedTime reaches
        // 2.
        while (asyncOp.progress < 0.9f || elapsedTime < minimumDuration)
        {
            progress = asyncOp.progress / 0.9f; //The progress variable goes from 0 to 0.9, then if allowSceneActivation is false, it remains at 0.9, so this has to be done to get from 0 to 1

            elapsedTime += Time.deltaTime;

            totalPercentage = progress;

            loadingBar.fillAmount = totalPercentage;

            yield return null;
        }

        if(activateOnComplete != null)
        {
            activateOnComplete.SetActive(true);
        }

        // onComplete fires whether or not the button is used, and before the scene is allowed to
        // activate.
        isComplete = true;
        onComplete?.Invoke();

        if (!useButton)
        {
            asyncOp.allowSceneActivation = true;
        }

        if(useButton)
        {
            continueButton.gameObject.SetActive(true);
        }

        if(hideBarOnComplete)
        {
            loadingBar.gameObject.SetActive(false);
        }
    }

    public void AllowSceneActivation()
    {
        asyncOp.allowSceneActivation = true;
    }
}
