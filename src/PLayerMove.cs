/*
 * Drives one pet through idle, walk or run, sit, and chair-sit states on a NavMesh. PLayerMoveBase
 * calls the Check method for the current state each frame, and the ChangeTo methods switch state
 * and start the animations. SetTarget is the entry point for new goals. It releases the old
 * reaction, claims the new one, ends any sitting, then starts the move after a delay. On arrival
 * CheckMoveEnd hands control to the reaction or goes idle. Pets the player isn't controlling pick
 * a random action after a timeout. Off-mesh links are crossed as a scripted ladder climb driven by
 * iTween.
 */
using UnityEngine;
using UnityEngine.AI;
using System.Collections;

public class PLayerMove : PLayerMoveBase {
    private Transform target;
    private BaseReaction reaction;
    /// <summary>
    /// The spot the pet heads for at start when it is bought and selected. While free, it is also
    /// the first choice for random actions.
    /// </summary>
    public BaseReaction _default_reation;

    /// <summary>
    /// Seconds spent in the current state. It is reset on each state change and compared against
    /// the per-state timeouts.
    /// </summary>
    private float time_add;
    /// <summary>
    /// Seconds before a pet the player isn't controlling picks a random action: 8 when idle, 10
    /// when sitting, 5 on a chair.
    /// </summary>
    private float idle_time_max = 8f;
    private float turnSmoothing = 15f;
    public float sit_time_max = 10f;
    public float sitchair_time_max = 5f;
    /// <summary>
    /// Set by WaitTargetMove and read by ChangeToMove to choose speed and gait.
    /// </summary>
    private bool is_run;
    private float distance;

    /// <summary>
    /// True while a ladder crossing runs, so CheckMove doesn't start the crossing again on later
    /// frames.
    /// </summary>
    private bool is_ladder;
    private Transform linkStart;
    private Transform linkEnd;

    private Transform _trs_sitchair;
    private Quaternion start_r;
    private Quaternion end_r;
    /// <summary>
    /// Handle to the pending move or stand-up coroutine, kept so that a new target can cancel it.
    /// </summary>
    private Coroutine wait_move;

    public override void Start () {
        base.Start ();

        // Uses the same bought-and-selected test as the base visibility check, so only a shown pet
        // heads to its default spot.
        if (info.IsBuy () && info.IsSelect () && _default_reation != null) {
            SetTarget (_default_reation._move_position, _default_reation);
        }
    }

    public override void ChangeToIdle () {
        base.ChangeToIdle ();
        _current_state = PlayerState.Idle;
        m_Animation.MStartIdleAnimation ();
        time_add = 0f;
    }

    public override void CheckIdle () {
        base.CheckIdle ();
        // Only pets the player isn't controlling wander on a timer. The controlled pet waits for
        // input.
        if (!GetPLayIsSelect ()) {
            time_add += Time.deltaTime;
            if (time_add >= idle_time_max) {
                RandomAction ();
            }
        }

        // A finished idle is swapped for a random idle. If the same name is drawn, PlayAnimation
        // ignores it.
        if(m_Animation.IsAnimationFinished()) {
            m_Animation.MStartIdleAnimation();
        }
    }

    public override void CheckIdleEnd () {
        base.CheckIdleEnd ();
    }

    public override void ChangeToMove () {
        base.ChangeToMove ();
        _current_state = PlayerState.Move;
        info.SetMoving (true);
        // Run speed is 2.5 and walk speed is 1.2. The agent doesn't turn the pet, so CheckMove
        // does the turning.
        if (is_run) {
            agent.speed = 2.5f;
            m_Animation.MStartRun ();
        } else {
            agent.speed = 1.2f;
            m_Animation.MStartWalk ();
        }
        // Heads for target as set by _SetTarget. Locomotion_LadderEnd also comes here to resume
        // the path after a link.
        agent.SetDestination (target.position);
        agent.Resume ();
        time_add = 0f;
    }

    public override void CheckMove () {
        base.CheckMove ();

        if (target == null) {
            return;
        }

        // On an off-mesh link the ladder routine takes over. is_ladder stays true until the climb
        // ends, so the routine starts only once.
        if (agent.isOnOffMeshLink) {
            if (!is_ladder) {
                Locomotion_Ladder ();
            }
        } else {
            distance = Vector3.Distance (target.position, transform.position);
            // Within 0.1 units of the target counts as arrival. Before that the pet turns toward
            // the agent's desired velocity, blending 15 × deltaTime per frame (0.25 at 60 fps).
            if (distance > 0.1f) {
                Quaternion targetRotation = Quaternion.LookRotation (agent.desiredVelocity);
                transform.rotation = Quaternion.Lerp (transform.rotation, targetRotation, turnSmoothing * Time.deltaTime);
            } else {
                CheckMoveEnd ();
            }
        }
    }

    /// <summary>
    /// Takes the nearer link end as the start, so one link works in both directions. It picks
    /// climbing up or down by comparing the pet's height with the link midpoint, snaps to the
    /// start's "Move" child, and tweens to the end after 0.6 s. Each link end needs "Move" and
    /// "Face" child transforms.
    /// </summary>
    private void Locomotion_Ladder () {
        is_ladder = true;

        OffMeshLinkData data = agent.currentOffMeshLinkData;
        float dist1 = Vector3.Distance (transform.position, data.offMeshLink.startTransform.position);
        float dist2 = Vector3.Distance (transform.position, data.offMeshLink.endTransform.position);

        if (dist1 < dist2) {
            linkStart = data.offMeshLink.startTransform;
            linkEnd = data.offMeshLink.endTransform;
        } else {
            linkStart = data.offMeshLink.endTransform;
            linkEnd = data.offMeshLink.startTransform;
        }

        // The agent's movement is halted so the tween moves the pet during the climb. The link is
        // switched back on in Locomotion_LadderEnd.
        agent.Stop ();

        Vector3 middle = (linkStart.position + linkEnd.position) * 0.5f;
        if (transform.position.y > middle.y) {
            m_Animation.PlayAnimation ("LadderDown");
        } else {
            m_Animation.PlayAnimation ("LadderUp");
        }

        transform.position = linkStart.Find ("Move").position;
        StartCoroutine (WaitToMoveLadder (0.6f));
        SetPlayToRoation (linkStart.Find ("Face"), 0.6f);

        agent.ActivateCurrentOffMeshLink (false);
    }

    private IEnumerator WaitToMoveLadder (float time) {
        yield return new WaitForSeconds (time);

        Hashtable args = new Hashtable ();
        args.Add ("easeType", iTween.EaseType.linear);
        args.Add ("time", 4f);
        // The climb takes 4 s at constant speed. iTween then calls Locomotion_LadderEnd by name on
        // this object, so that method must keep its name.
        args.Add ("oncomplete", "Locomotion_LadderEnd");
        args.Add ("oncompletetarget", this.gameObject);
        args.Add ("position", linkEnd.Find ("Move").position);

        iTween.MoveTo (this.gameObject, args);
    }

    private void Locomotion_LadderEnd () {
        is_ladder = false;
        agent.ActivateCurrentOffMeshLink (true);
        // The pet is placed at the link end before CompleteOffMeshLink, so the agent continues
        // from there.
        transform.position = linkEnd.position;
        agent.CompleteOffMeshLink ();
        ChangeToMove ();
    }

    /// <summary>
    /// A reaction decides what follows arrival. With none, as for ground clicks, the pet goes idle.
    /// </summary>
    public override void CheckMoveEnd () {
        base.CheckMoveEnd ();
        info.SetMoving (false);
        agent.Stop ();

        if (reaction == null) {
            ChangeToIdle ();
        } else {
            reaction.PLayerReactionEnd (this);
        }
    }

    public override void ChangeToSit () {
        base.ChangeToSit ();
        _current_state = PlayerState.Sit;
        info.SetSit (true);
        m_Animation.MStartSitDown ();
        time_add = 0f;
    }

    public override void CheckSit () {
        base.CheckSit ();

        if (!GetPLayIsSelect ()) {
            time_add += Time.deltaTime;
            if (time_add >= sit_time_max) {
                RandomAction ();
            }
        }
    }

    public override void CheckSitEnd () {
        base.CheckSitEnd ();
        info.SetSit (false);
        m_Animation.MStartStandUp ();
    }

    public override void ChangeToSitChair () {
        base.ChangeToSitChair ();
        _current_state = PlayerState.SitChair;
        info.SetSitChair (true);
        // The agent is disabled while the pet is seated, so it can't move the pet off the chair.
        // CheckSitChairEnd enables it again.
        agent.Stop ();
        agent.enabled = false;
        m_Animation.MStartSitIdle ();
        SetPlayerPositionAndRoation (_trs_sitchair);
        time_add = 0f;
    }

    public override void CheckSitChair () {
        base.CheckSitChair ();

        if (!GetPLayIsSelect ()) {
            time_add += Time.deltaTime;
            if (time_add >= sitchair_time_max) {
                RandomAction ();
            }
        }
    }

    public override void CheckSitChairEnd () {
        base.CheckSitChairEnd ();
        info.SetSitChair (false);
        m_Animation.MStartStandUp ();

        // When called from _SetTarget, target still holds the previous goal here, because it is
        // replaced only afterwards.
        if (target != null) {
            SetPlayerPositionAndRoation (target);
        }

        agent.enabled = true;
    }

    /**
     * 设置目标
     */
    public void SetTarget (Transform _target, BaseReaction _reaction, bool _is_run = false) {
        _SetTarget (_target, _reaction, _is_run);
    }

    private void _SetTarget (Transform _target, BaseReaction _reaction, bool _is_run = false) {
        // A claimed reaction is refused, whether this pet or another holds it, so the call does
        // nothing. A null reaction, as used for ground targets, always passes.
        if (_reaction != null && _reaction.Is_Used ()) {
            return;
        }

        // The old reaction is released first, so other pets can claim it.
        if (reaction != null) {
            reaction.SetIsUsed (false);
        }

        // A pet that was sitting or on a chair gets 2 s to stand before moving. Otherwise the move
        // starts after a zero-second wait, on a later frame.
        float time_var = 0f;

        if (info.IsSit ()) {
            CheckSitEnd ();
            time_var = 2f;
        }

        if (info.IsSitChair ()) {
            CheckSitChairEnd ();
            time_var = 2f;
        }

        target = _target;
        reaction = _reaction;

        if (reaction != null) {
            reaction.SetIsUsed (true);
        }

        // A wait still running for an earlier target or stand-up is dropped, so it can't start or
        // stop the pet again.
        if (wait_move != null) {
            StopCoroutine (wait_move);
        }

        wait_move = StartCoroutine (WaitTargetMove (time_var, _is_run));
    }

    private IEnumerator WaitTargetMove (float waittime, bool _is_run = false) {
        yield return new WaitForSeconds (waittime);
        // is_run is set only when the wait ends, so a cancelled wait leaves the previous gait in
        // place.
        is_run = _is_run;
        ChangeToMove ();
    }

    public void SetPLayerSitDown () {
        ChangeToSit ();
    }

    /// <summary>
    /// Plays the stand-up animation and goes idle 2 s later. The wait is stored in wait_move so
    /// that a new target can cancel it.
    /// </summary>
    public void SetPLayerStandUp () {
        CheckSitEnd ();
        wait_move = StartCoroutine (WaitTargetIdle ());
    }

    private IEnumerator WaitTargetIdle () {
        yield return new WaitForSeconds (2f);
        ChangeToIdle ();
    }

    public void SetPLayerSitChair (Transform _trans) {
        _trs_sitchair = _trans;
        ChangeToSitChair ();
    }

    // 0 standup 1 sitdown
    public void SetPlayStandOrSitDown () {
        // Random.Range with int bounds excludes the maximum, so nowID is 0 or 1 with equal odds.
        int nowID = Random.Range (0, 2);
        switch (nowID) {
        case 0:
            ChangeToIdle ();
            break;
        case 1:
            ChangeToSit ();
            break;
        default:
            break;
        }
    }

    private void SetPlayerPositionAndRoation (Transform _trans) {
        // When the pet the player controls is moved this way, the object named Fade plays a 1 s
        // fade-in. That object must exist in the scene for this check.
        if (GetPLayIsSelect () && GameObject.Find ("Fade").GetComponent<FadeIn> () != null) {
            GameObject.Find ("Fade").GetComponent<FadeIn> ().StartFadeIn (1f);
        }
        transform.position = _trans.position;
        transform.rotation = _trans.rotation;
    }

    /// <summary>
    /// Finds the facing by turning with LookAt, records it, and restores the old rotation. iTween
    /// then turns the pet there over time, 1.2 s by default.
    /// </summary>
    public void SetPlayToRoation (Transform _face_to, float time = 1.2f) {
        start_r = transform.rotation;
        transform.LookAt (_face_to);
        end_r = transform.rotation;
        transform.rotation = start_r;
        iTween.RotateTo (transform.gameObject, end_r.eulerAngles, time);
    }

    public void SetGameObjVisible (bool visible) {
        this.gameObject.SetActive (visible);
    }

    /// <summary>
    /// Resets the timer, then prefers the default spot while it is free. Otherwise a random
    /// reaction from PlayerManager is asked to take the pet. For a MoveReaction that call ends in
    /// SetTarget, which ignores it if the spot is already claimed.
    /// </summary>
    private void RandomAction () {
        time_add = 0f;

        if (PlayerManager.instance == null) {
            return;
        }

        if (_default_reation != null && !_default_reation.Is_Used ()) {
            SetTarget (_default_reation._move_position, _default_reation);
        } else {
            BaseReaction[] _reaction = PlayerManager.instance._allReaction;
            if (_reaction != null && _reaction.Length > 0) {
                int num = Random.Range (0, _reaction.Length);
                _reaction[num].SetPLayerReaction (this);
            }
        }
    }
}
