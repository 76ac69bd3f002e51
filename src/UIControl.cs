/*
 * Main-room HUD: it shows the coin total, opens other scenes through SceneController, shows the
 * video ad, shares screenshots and plays the coin effect. Awake publishes the instance statically.
 * Start fills the coin label and, after a short delay, decides whether the exchange-player button
 * appears. Scene loads and the ad are skipped when their singleton is missing.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UIControl : MonoBehaviour {

	/// <summary>
	/// Set to the last instance to wake, so other scripts can reach the HUD.
	/// </summary>
	public static UIControl instance;

    public UILabel _coin_label;

    public UIButton _buttonexchange;
    
    /// <summary>
    /// Target scene names for the buttons below, passed to SceneController.LoadingScene.
    /// </summary>
    private string scenestore = "Scene_Store";

    private string scenetalking = "Scene_Talking";

    private string scene_ar = "Scene_ArgumentedReality";

    private string scene_game = "LittleGameSelector";

    public AudioClip _photo_audio;

    public ParticleSystem _coin_effect;

    void Awake()
    {
        instance = this;
    }

    void Start()
    {
        ChangeCurrentCoin(GameSaveManager.Instance.getCurrentCoin());

        StartCoroutine(WaitToGameObjVisible());
    }

    /// <summary>
    /// Waits 0.5 s before asking PlayerManager whether an exchange is possible. The button is shown
    /// only when a manager exists and allows it, and is hidden otherwise.
    /// </summary>
    IEnumerator WaitToGameObjVisible()
    {
        yield return new WaitForSeconds(0.5f);

        if (_buttonexchange != null)
        {
            if (PlayerManager.instance && PlayerManager.instance.GetCanExchange())
            {
                _buttonexchange.gameObject.SetActive(true);
            }
            else
            {
                _buttonexchange.gameObject.SetActive(false);
            }
        }
    }

    public void OPenSceneStore()
    {
        AudioManager.PlayButtonClick();

        if (SceneController.instance != null)
        {
            SceneController.instance.LoadingScene(scenestore);
        }
    }

    /// <summary>
    /// Has no effect when there is no PlayerManager.
    /// </summary>
    public void ExchangePlayer()
    {
        if (PlayerManager.instance)
        {
            PlayerManager.instance.SetPLayerChange();
        }
    }

    public void ButtonCoin()
    {
        AudioManager.PlayButtonClick();

        if (AdsVedio.instace != null)
        {
            AdsVedio.instace.Show();
        }
    }

    public void ButtonTalking()
    {
        AudioManager.PlayButtonClick();

        if (SceneController.instance != null)
        {
            SceneController.instance.LoadingScene(scenetalking);
        }
    }

    public void ShareScreenShot()
    {
        StartCoroutine(PostScreenshot());
    }

    /// <summary>
    /// Plays the shutter sound, starts the fade on the object named Fade, then waits for the end of
    /// the frame so ReadPixels copies the rendered screen into an RGB24 texture. The texture is
    /// shared and then destroyed.
    /// </summary>
    IEnumerator PostScreenshot()
    {
        if (_photo_audio != null)
        {
            AudioManager.PlaySound(_photo_audio);
        }

        if (GameObject.Find("Fade").GetComponent<FadeIn>() != null)
        {
            GameObject.Find("Fade").GetComponent<FadeIn>().StartFadeIn(1);
        }

        yield return new WaitForEndOfFrame();

        int width = Screen.width;

        int height = Screen.height;

        Texture2D tex = new Texture2D(width, height, TextureFormat.RGB24, false);

        tex.ReadPixels(new Rect(0, 0, width, height), 0, 0);

        tex.Apply();

        Debug.LogWarning("share screen shot ...");

        UM_ShareUtility.ShareMedia("Title", "Some text to share", tex);

        Destroy(tex);
    }

    public void OpenArScene()
    {
        AudioManager.PlayButtonClick();

        if (SceneController.instance != null)
        {
            SceneController.instance.LoadingScene(scene_ar);
        }
    }

    public void OpenGameScene()
    {
        AudioManager.PlayButtonClick();

        if (SceneController.instance != null)
        {
            SceneController.instance.LoadingScene(scene_game);
        }
    }

    /// <summary>
    /// Updates only the label, not the saved total.
    /// </summary>
    public void ChangeCurrentCoin(int coin)
    {
        if (_coin_label != null)
        {
            _coin_label.text = coin.ToString();
        }
    }

    public void ShowCoinEffect()
    {
        StartCoroutine(WaitToEffectVisoble(_coin_effect));
    }
    
    /// <summary>
    /// Coin effect: a 1.5 s delay, then sound and particles, hidden again 3.5 s later.
    /// </summary>
    IEnumerator WaitToEffectVisoble(ParticleSystem _effect)
    {
        yield return new WaitForSeconds(1.5f);

        AudioManager.PlayButtonGetCoin();
        _effect.gameObject.SetActive(true);
        _effect.Play();

        yield return new WaitForSeconds(3.5f);
        _effect.gameObject.SetActive(false);
    }
}
