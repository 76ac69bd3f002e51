/*
 * Drives the menu flow for the GameDrawLine mini game. Escape calls the exit button handler:
 * before the result panel shows, it clears _manager.is_rune and opens the confirm dialog; once the
 * result panel is up, it adds the run's coins to the save and loads the selector scene. ButtonYes
 * swaps the dialog for the result panel, and ButtonNo sets is_rune again and hides the dialog.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

[DisallowMultipleComponent]
public class UIEvents : MonoBehaviour {
    /// <summary>
    /// Awake sets this, so a UIEvents that wakes later replaces it.
    /// </summary>
    public static UIEvents instance;
    public GameObject _obj_result, _obj_isexit;
    public GameManager _manager;

    // Use this for initialization
    private void Awake()
    {        
        instance = this;
    }

    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            ButtonIsExitGame();
        }
    }

    private void InitInterstital()
    {
    }

    private void OnAdClosed(object sender, System.EventArgs args)
    {
        ExitLittleGame();
    }

    public void LoadGameScene()
    {
        StartCoroutine(LoadSceneAsync("GameDrawLine"));
    }

    public void LoadNextScene()
    {
        StartCoroutine(LoadSceneAsync("GameDrawLine"));
    }

    private IEnumerator LoadSceneAsync(string sceneName)
    {
        if (!string.IsNullOrEmpty(sceneName))
        {
            AsyncOperation async = Application.LoadLevelAsync(sceneName);
            // Yielding 0 waits one frame, so this loop checks isDone once per frame.
            while (!async.isDone)
            {
                yield return 0;
            }
        }
    }

    public void ButtonIsExitGame()
    {
        // When the result panel is visible, Escape leaves the game instead of reopening the
        // dialog.
        if (_obj_result.activeSelf)
        {
            BackTOSelectGameScene();
        }
        else
        {
            _manager.is_rune = false;
            _obj_isexit.SetActive(true);
        }
    }

    public void ButtonYes()
    {
        _obj_isexit.SetActive(false);
        _obj_result.SetActive(true);
    }

    public void ButtonNo()
    {
        _manager.is_rune = true;
        _obj_isexit.SetActive(false);
    }

    public void BackTOSelectGameScene()
    {
        ExitLittleGame();
    }

    void ExitLittleGame()
    {
        // Coins are added before the scene change.
        Singleton<GameSaveManager>.Instance.AddCurrentCoin(GameDrawLineData.Current_Coin);
        SceneManager.LoadScene("LittleGameSelector");
    }
}
