/*
 * Base for pet movement. It caches the required components in Awake, turns off the agent's
 * rotation in Start, and hides the pet unless it is bought and selected. Each frame Update calls
 * the Check method for the current state. Subclasses override the empty ChangeTo, Check and
 * CheckEnd hooks and set _current_state themselves.
 */
using UnityEngine;
using UnityEngine.AI;

[RequireComponent (typeof (PlayerInfo))]
[RequireComponent (typeof (Rigidbody))]
[RequireComponent (typeof (CapsuleCollider))]
[RequireComponent (typeof (PlayerAniController))]
[RequireComponent (typeof (NavMeshAgent))]
public class PLayerMoveBase : MonoBehaviour {

    /// <summary>
    /// Filled from the required components in Awake and hidden in the inspector.
    /// </summary>
    [HideInInspector]
    public PlayerInfo info;
    [HideInInspector]
    public PlayerAniController m_Animation;
    [HideInInspector]
    public NavMeshAgent agent;
    [HideInInspector]
    public Rigidbody m_Rigidbody;

    /// <summary>
    /// Set by subclasses in their ChangeTo methods, and picks which Check hook Update runs. It
    /// starts as Idle, the enum's 0.
    /// </summary>
    public PlayerState _current_state;
    public enum PlayerState {
        Idle = 0,
        Move,
        Sit,
        SitChair
    }

    /// <summary>
    /// True for the pet the player currently controls, set by PlayerManager. Controlled pets skip
    /// the timed random actions in PLayerMove.
    /// </summary>
    private bool _PlayIsSelect;

    void Awake () {
        info = GetComponent<PlayerInfo> ();
        agent = GetComponent<NavMeshAgent> ();
        m_Animation = GetComponent<PlayerAniController> ();
        m_Rigidbody = GetComponent<Rigidbody> ();
    }

    public virtual void Start () {
        // The agent moves only the position. Turning is done by PLayerMove through CheckMove and
        // iTween.
        agent.updateRotation = false;
        agent.updatePosition = true;

        InitPlayerVisible ();
    }

    private void InitPlayerVisible () {
        if (info.IsBuy () && info.IsSelect ()) {
            this.gameObject.SetActive (true);
        } else {
            this.gameObject.SetActive (false);
        }
    }

    public void SetPlayIsSelect (bool is_var) {
        _PlayIsSelect = is_var;
    }

    public bool GetPLayIsSelect () {
        return _PlayIsSelect;
    }

    void Update () {
        CheckPlayerState ();
    }

    /**
     * 检查玩家状态
     */
    private void CheckPlayerState () {
        switch (_current_state) {
        case PlayerState.Idle:
            CheckIdle ();
            break;
        case PlayerState.Move:
            CheckMove ();
            break;

        case PlayerState.Sit:

            CheckSit ();
            break;
        case PlayerState.SitChair:

            CheckSitChair ();
            break;
        }
    }

    /**
     *----------------------------------------待机
     */
    public virtual void ChangeToIdle () {

    }

    public virtual void CheckIdle () { }

    public virtual void CheckIdleEnd () { }

    /**
     * ---------------------------------------移动
     */
    public virtual void ChangeToMove () { }

    public virtual void CheckMove () { }

    public virtual void CheckMoveEnd () { }

    /**
     *--------------------------------------------坐下
     */
    public virtual void ChangeToSit () { }

    public virtual void CheckSit () { }

    public virtual void CheckSitEnd () { }

    /**
     *--------------------------------------坐在椅子上
     */
    public virtual void ChangeToSitChair () { }

    public virtual void CheckSitChair () { }

    public virtual void CheckSitChairEnd () { }

}
