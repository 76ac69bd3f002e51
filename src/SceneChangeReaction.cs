/*
 * A click asks PlayerManager to send the player to _move_position for this reaction; when the
 * player's reaction ends, SceneToName is loaded, and an empty name is skipped.
 */
using UnityEngine;

public class SceneChangeReaction : BaseReaction
{
    public string SceneToName = string.Empty;

    public override void PlayerClick()
    {
        base.PlayerClick();

        if (PlayerManager.instance)
        {
            PlayerManager.instance.SetPLayerReaction(_move_position, this, true);
        }
    }

    public override void PLayerReactionEnd(PLayerMove _player_move)
    {
        base.PLayerReactionEnd(_player_move);

        ChangeToScene();
    }

    private void ChangeToScene()
    {
        if (SceneToName == string.Empty) return;

        SceneController.instance.LoadingScene(SceneToName);
    }
}
