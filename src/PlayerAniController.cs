/*
 * Plays the pet's animations by firing Animator triggers named after each state. It remembers the
 * last trigger so the same one isn't fired twice in a row. Idle picks one of three idle names at
 * random. Movement, sitting and talking code call the MStart methods, and Pause and Resume stop
 * and restore the Animator speed.
 */
using UnityEngine;

public class PlayerAniController : MonoBehaviour {

    public Animator gameobj_animtor;

    /// <summary>
    /// These are trigger names, and each must match a trigger parameter in the Animator controller.
    /// </summary>
    private string[] default_idle = { "IdleA", "IdleB", "IdleC" };

    private string pet_run = "Run";
    private string pet_walk = "Walk";
    private string pet_sitdown = "SitDown";
    private string pet_standup = "StandUp";
    private string pet_sitidle = "SitIdle";
    private string pet_listen = "Listen";
    private string pet_speak = "Speak";
    private string pet_LadderDown = "LadderDown";
    private string pet_LadderUp = "LadderUp";

    /// <summary>
    /// Name of the last trigger fired, empty until the first one. It is used to skip repeats and by
    /// IsAnimationFinished.
    /// </summary>
    private string m_currentAniClip = string.Empty;
    private float speed;
    // Use this for initialization
    void Start () {
        MStartIdleAnimation ();
    }

    /**
    * 当前动画是否结束
    */
    public bool IsAnimationFinished () {
        // True once layer 0's current state reaches normalized time 1, meaning its first loop has
        // ended. False before any clip has been started.
        if (m_currentAniClip == string.Empty) {
            return false;
        }

        if (gameobj_animtor != null) {
            return gameobj_animtor.GetCurrentAnimatorStateInfo (0).normalizedTime >= 1.0f;
        }

        return false;
    }

    public void PlayAnimation (string clipName) {
        if (clipName == null) {
            return;
        }

        // A repeated name is ignored, so calling an MStart method every frame doesn't re-fire the
        // trigger. The name is recorded only when an Animator is assigned.
        if (m_currentAniClip == clipName) {
            return;
        }

        if (gameobj_animtor != null) {

            gameobj_animtor.SetTrigger (clipName);
            m_currentAniClip = clipName;
        }
    }

    private void PlayAnimation ( string clipName ,AudioClip _clip) {
        if (clipName == null) {
            return;
        }

        if (m_currentAniClip == clipName) {
            return;
        }

        if (gameobj_animtor != null) {

            gameobj_animtor.enabled = false;
            gameobj_animtor.SetTrigger (clipName);
            m_currentAniClip = clipName;
        }
    }

    /**
     * 暂停动画
     */
    public void MStopAll () {
        // Freezes the Animator without saving its speed. A later Resume restores whatever Pause
        // last saved, or 0 if Pause was never called.
        if (gameobj_animtor != null) {
            gameobj_animtor.speed = 0.0f;
        }
    }

    public void Pause () {
        if (gameobj_animtor != null) {
            // Pause must come before Resume, because Resume restores the speed saved here.
            speed = gameobj_animtor.speed;
            gameobj_animtor.speed = 0;
        }
    }

    public void Resume () {
        if (gameobj_animtor != null) {
            gameobj_animtor.speed = speed;
        }
    }

    public void MStartIdleAnimation () {
        if (default_idle.Length <= 0) {
            return;
        }

        // Random.Range over ints excludes the top, giving an index from 0 to 2 for the three
        // idles.
        int index = Random.Range (0, default_idle.Length);
        PlayAnimation (default_idle[index]);
    }

    public void MStartRun () {
        PlayAnimation (pet_run);
    }

    public void MStartWalk () {
        PlayAnimation (pet_walk);
    }

    public void MStartSitDown () {
        PlayAnimation (pet_sitdown);
    }

    public void MStartSitIdle () {
        PlayAnimation (pet_sitidle);
    }

    public void MStartStandUp () {
        PlayAnimation (pet_standup);
    }

    public void MStartMicListenAnimation() {
        PlayAnimation(pet_listen);
    }

    public void MStartMicSpeakAnimation() {
        PlayAnimation(pet_speak);
    }
}
