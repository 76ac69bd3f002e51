using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Opens scenes for the UIs. Lives in the Loading scene and is kept across scenes.
/// </summary>
public class SceneController : MonoBehaviour {
    public static SceneController instance;

    void Awake () {
        instance = this;
        DontDestroyOnLoad (gameObject);
    }

    public void LoadingScene (string scene_name) {
        SceneManager.LoadScene (scene_name);
    }
}
