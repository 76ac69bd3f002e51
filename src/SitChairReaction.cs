/*
 * A click asks PlayerManager to walk the player to _move_position for this reaction, and when the
 * reaction ends the player is seated at _sit_position. SetPLayerReaction sends a given player
 * there directly through SetTarget.
 */
using UnityEngine;

public class SitChairReaction : BaseReaction {

    public Transform _sit_position;

    public override void PlayerClick()
    {
        base.PlayerClick();

        if (PlayerManager.instance)
        {
            PlayerManager.instance.SetPLayerReaction(_move_position, this, false);
        }
    }

    public override void PLayerReactionEnd(PLayerMove _player_move)
    {
        base.PLayerReactionEnd(_player_move);

        if (_player_move != null)
        {
            _player_move.SetPLayerSitChair(_sit_position);
        }
    }

    public override void SetPLayerReaction(PLayerMove _player_move)
    {
        base.SetPLayerReaction(_player_move);

        _player_move.SetTarget(_move_position, this, false);
    }
}
