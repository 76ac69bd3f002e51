/*
 * HUD for the talking scene: it shows the saved coin total, returns to Last_Scene_Name, shares a
 * screenshot and shows the video ad. Awake publishes the last instance to wake. Button handlers
 * skip their work when SceneController or AdsVedio is missing.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UISceneTalking : MonoBehaviour {

    public static UISceneTalking instance;

    /// <summary>
    /// Being static, this value persists across scene loads and is shared by all instances.
    /// </summary>
    public static string Last_Scene_Name = "Scene_LivingRoom";

    public PLayerMove[] _allplayermove;

    public UILabel _current_coin;

    public AudioClip _photo_audio;

    void Awake()
    {
        instance = this;
    }

    void Start()
    {
        ChangeCurrentCoin(GameSaveManager.Instance.getCurrentCoin());
    } 

    public void ChangeCurrentCoin(int coin)
    {
        if (_current_coin != null)
        {
            _current_coin.text = coin.ToString();
        }
    }

    public void BackScene()
    {
        AudioManager.PlayButtonClick();

        if (SceneController.instance != null)
        {
            SceneController.instance.LoadingScene(Last_Scene_Name);
        }
    }

   public void ButtonCamera()
    {
        if (_photo_audio != null)
        {
            AudioManager.PlaySound(_photo_audio);
        }

        StartCoroutine(PostScreenshot());
    }

    /// <summary>
    /// Waits for the end of the frame so ReadPixels captures the fully rendered screen, shares it
    /// as an RGB24 texture, then destroys the texture; an object named Fade must exist.
    /// </summary>
    IEnumerator PostScreenshot()
    {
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

    public void ButtonCoin()
    {
        AudioManager.PlayButtonClick();

        if (AdsVedio.instace != null)
        {
            AdsVedio.instace.Show();
        }
    }
}
