/*
 * Turns ground clicks into pet movement. Each click moves the shared target marker and restarts a
 * 0.25 s wait. When the wait ends, one click makes the controlled pet walk there, and two or more
 * make it run. A sound and a short-lived arrow effect mark the spot.
 */
using UnityEngine;
using System.Collections;

public class PlaceTargetWithMouse : MonoBehaviour {
    public Transform target; //移动终点
    /// <summary>
    /// Counts clicks inside the current wait window, and is reset to 0 once the window closes.
    /// </summary>
    private int tap_count = 0;

    public AudioClip _click_one;
    public AudioClip _click_two;
    public GameObject _effect_arrow;

    /**
     * 点击地面的事件
     */
    public void ClickGround (Vector3 position) {
        if (PlayerManager.instance == null) {
            return;
        }

        if (target != null) {
            target.transform.position = position;
        }

        // Stopping the pending wait before starting a new one keeps its count. A second click
        // within 0.25 s is therefore counted as a double rather than starting a new single.
        StopCheckIsDoubleOrOneClick (); // 停止等待判断

        StartCoroutine ("CheckIsDoubleOrOneClick", target); // 开始等待判断
    }

    /**
     *  判断单击还是双击
     */
    private IEnumerator CheckIsDoubleOrOneClick (Transform _target) {
        tap_count++;
        yield return new WaitForSeconds (0.25f);

        if (tap_count > 1) {
            if (_click_two != null) {
                AudioManager.PlaySound (_click_two);
            }

            if (PlayerManager.instance) {
                PlayerManager.instance.SetPLayerReaction (_target, null, true);
            }
        } else {
            if (_click_one != null) {
                AudioManager.PlaySound (_click_one);
            }

            if (PlayerManager.instance) {
                PlayerManager.instance.SetPLayerReaction (_target, null, false);
            }
        }

        tap_count = 0;

        StartCoroutine ("Spawner", target.position);
    }

    private void StopCheckIsDoubleOrOneClick () {
        StopCoroutine ("CheckIsDoubleOrOneClick");
    }

    IEnumerator Spawner (Vector3 position) {
        // The arrow is raised 0.1 above the click point, and each copy is destroyed after 2 s.
        position.Set (position.x, position.y + 0.1f, position.z);
        _effect_arrow.transform.position = position;
        GameObject Effect = Instantiate (_effect_arrow, position, Quaternion.identity);
        yield return new WaitForSeconds (2.0f);
        Destroy (Effect);
    }
}
