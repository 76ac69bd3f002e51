using UnityEngine;

/// <summary>
/// Plays the game's sounds through one AudioSource kept across scenes, only while the sound switch
/// saved in GameSaveManager is on.
/// </summary>
[RequireComponent (typeof (AudioSource))]
public class AudioManager : MonoBehaviour {
    public static AudioManager instance;

    public AudioClip _button_click;
    public AudioClip _get_coin;

    private AudioSource _source;

    void Awake () {
        instance = this;
        _source = GetComponent<AudioSource> ();
        DontDestroyOnLoad (gameObject);
    }

    public static void PlaySound (AudioClip _clip) {
        if (instance != null && GameSaveManager.Instance.GetIsSound ()) {
            instance._source.PlayOneShot (_clip);
        }
    }

    public static void PlayButtonClick () {
        if (instance != null) {
            PlaySound (instance._button_click);
        }
    }

    public static void PlayButtonGetCoin () {
        if (instance != null) {
            PlaySound (instance._get_coin);
        }
    }
}
