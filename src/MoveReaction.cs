/*
 * A reaction spot that a pet walks to. On arrival the pet sits or stands, then turns to face
 * _face_position.
 */
using UnityEngine;

public class MoveReaction : BaseReaction {
    public Transform _face_position;

    public override void Awake () {
        base.Awake ();
        // The spot's own transform becomes the walk target. This replaces any value set in the
        // inspector.
        _move_position = transform;
    }

    public override void PlayerClick () {
        base.PlayerClick ();
        if (PlayerManager.instance) {
            PlayerManager.instance.SetPLayerReaction (_move_position, this);
        }
    }

    public override void PLayerReactionEnd (PLayerMove _player_move) {
        base.PLayerReactionEnd (_player_move);

        // While the default reaction is claimed, the pet sits. Otherwise sitting or standing is a
        // coin toss.
        if (_player_move._default_reation != null && _player_move._default_reation.Is_Used ()) {
            _player_move.SetPLayerSitDown ();
        } else {
            _player_move.SetPlayStandOrSitDown ();
        }

        _player_move.SetPlayToRoation (_face_position);
    }

    public override void SetPLayerReaction (PLayerMove _player_move) {
        base.SetPLayerReaction (_player_move);
        _player_move.SetTarget (_move_position, this);
    }
}
