/*
 * Loading screen that starts a Flurry analytics session in Awake and then loads DefaultSceneName
 * in the background. Activation of the new scene is held while a progress bar moves toward the
 * real progress, and the scene is allowed to switch in only after the bar has filled to the end.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;

//Flurry
using Analytics;

public class LoadingGameScene : MonoBehaviour {

	public string DefaultSceneName = "Scene_LivingRoom";

	private string WillLoadSceneName;

	public UISlider mLoadingProgressBar;

	private AsyncOperation async;

    AsyncOperation op;

    //Flurry
    [Header("Flurry Settings")]
    [SerializeField] private string _iosApiKey = string.Empty;

    [SerializeField] private string _androidApiKey = string.Empty;

    void Awake ()
	{
        IAnalytics flurry = MonoSingleton<Analytics.Flurry>.Instance;
        flurry.SetLogLevel(LogLevel.All);
        flurry.StartSession(_iosApiKey, _androidApiKey);
    }

    void Start()
    {
        WillLoadSceneName = DefaultSceneName;
        StartCoroutine(StartLoading(WillLoadSceneName));
    }

    IEnumerator StartLoading(string scene)
    {
        op = SceneManager.LoadSceneAsync(scene);

        float displayProgress = 0;
        float toProgress = 0;
        // While activation is held, Unity reports progress only up to 0.9, which is why the loop
        // below stops there.
        op.allowSceneActivation = false;

        while (op.progress < 0.9f)
        {
            toProgress = op.progress;

            // The bar moves 0.01 per frame, so it trails the real progress; going from 0.9 to 1
            // takes about ten frames.
            while (displayProgress < toProgress)
            {
                displayProgress += 0.01f;

                SetLoadingPercentage(displayProgress);

                yield return new WaitForEndOfFrame();
            }

            yield return new WaitForEndOfFrame();
        }

        toProgress = 1f;

        while (displayProgress < toProgress)
        {
            displayProgress += 0.01f;

            SetLoadingPercentage(displayProgress);

            yield return new WaitForEndOfFrame();
        }

        op.allowSceneActivation = true;
    }

    void SetLoadingPercentage(float displayProgress)
    {
        mLoadingProgressBar.value = displayProgress;
    }
}
