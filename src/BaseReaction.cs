/*
 * Base for clickable spots a pet can walk to. Subclasses override the empty hooks, and the used
 * flag lets a spot refuse a pet while it is already claimed.
 */
using UnityEngine;

public class BaseReaction : MonoBehaviour {
	public Transform _move_position;

    private bool _IS_Used;

    public virtual void Awake () {
        
    }

	public virtual void PlayerClick() {
        
    }

    public virtual void PLayerReactionEnd(PLayerMove _player_move) {
        
    }

    public virtual void SetPLayerReaction(PLayerMove _player_move) {
        
    }

    public bool Is_Used () {
        return _IS_Used;
    }

    public void SetIsUsed(bool _var) {
        _IS_Used = _var;
    }
}
