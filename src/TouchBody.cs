/*
 * Tapping the pet's body toggles it between sitting and standing. Taps are ignored while it walks.
 */
using UnityEngine;

public class TouchBody : MonoBehaviour {
	public PLayerMove _player_move;

    void Awake () {

	}

	// Use this for initialization
	void Start () {
	
	}
	
	public void Click () {
       if (_player_move == null) {
           return;
       }

        if (_player_move.info.IsMoving()) {
            return;
        }

        // A sitting pet stands, then goes idle after 2 s. In any other state, including on a
        // chair, the pet starts the sit animation.
        if (_player_move.info.IsSit ()) {
            if (_player_move != null)
            {
                _player_move.SetPLayerStandUp();
            }
        } else {
            if(_player_move != null)
            {
                _player_move.SetPLayerSitDown();
            }
        }
    }
}
