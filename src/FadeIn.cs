using UnityEngine;

/// <summary>
/// Full-screen flash on the object named Fade: StartFadeIn shows the sprite at once and fades it out.
/// </summary>
[RequireComponent (typeof (UISprite))]
public class FadeIn : MonoBehaviour {
    private UISprite _sprite;
    private float _fade_speed;

    void Awake () {
        _sprite = GetComponent<UISprite> ();
    }

    public void StartFadeIn (float time) {
        _sprite.alpha = 1f;
        _fade_speed = 1f / time;
    }

    void Update () {
        if (_sprite.alpha > 0f) {
            _sprite.alpha = Mathf.Max (0f, _sprite.alpha - _fade_speed * Time.deltaTime);
        }
    }
}
