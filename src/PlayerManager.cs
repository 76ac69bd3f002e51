/*
 * Keeps the list of pets the player has bought and selected, picks which one the player controls,
 * and points the camera at it. Ground clicks and reactions go through SetPLayerReaction to that
 * pet alone. ExchangePlayer cycles control through the list. The static CurrentPlayerName carries
 * the choice across scenes and is read by TalkingManager.
 */
using System.Collections.Generic;
using UnityEngine;

public class PlayerManager : MonoBehaviour {
    /// <summary>
    /// Static, so it keeps its value across scene loads. It stays empty until a pet has been
    /// chosen.
    /// </summary>
    public static string CurrentPlayerName = string.Empty;

    /// <summary>
    /// Set in Awake, so other scripts can reach the manager from Start onward.
    /// </summary>
    public static PlayerManager instance;
    public BaseReaction[] _allReaction;
    public PLayerMove[] _player_move;

    private PLayerMove _current_player;
    private List<PLayerMove> _player_move_snap = new List<PLayerMove> ();
    private int current_list_tag;

    public com.ootii.Cameras.CameraController _camera;

    public virtual void Awake () {
        instance = this;
    }

    // Use this for initialization
    void Start () {
        InitPlayerVisible ();
    }

    private void InitPlayerVisible () {
        if (_player_move.Length > 0) {
            for (int i = 0; i < _player_move.Length; i++) {
                if (_player_move[i].info.IsBuy () && _player_move[i].info.IsSelect ()) {
                    _player_move_snap.Add (_player_move[i]);
                }
            }

            // At least one pet must be bought and selected here, because index 0 of the list is
            // read. A saved name that isn't in the list falls back to that first pet.
            if (CurrentPlayerName == string.Empty) {
                _current_player = _player_move_snap[0];
                _current_player.SetPlayIsSelect (true);
                current_list_tag = 0;
            } else {
                bool is_found = false;
                int temp_tag = 0;

                for (int i = 0; i < _player_move_snap.Count; i++) {
                    if (CurrentPlayerName == _player_move_snap[i].info.PlayerName) {
                        is_found = true;
                        temp_tag = i;
                        break;
                    }
                }

                if (is_found) {
                    _current_player = _player_move_snap[temp_tag];
                    _current_player.SetPlayIsSelect (true);
                    current_list_tag = temp_tag;
                } else {
                    _current_player = _player_move_snap[0];
                    _current_player.SetPlayIsSelect (true);
                    current_list_tag = 0;
                }
            }

            CurrentPlayerName = _current_player.info.PlayerName;
            _camera.Anchor = _current_player.transform;
        }
    }

    public void SetPLayerReaction (Transform _target, BaseReaction _reaction, bool _is_run = false) {
        if (_current_player != null) {
            _current_player.SetTarget (_target, _reaction, _is_run);
        }
    }

    public void SetPLayerChange () {
        ExchangePlayer ();
    }

    private void ExchangePlayer () {
        current_list_tag++;

        // Wraps around: with three pets, index 2 moves to 0. The old pet is unselected, so it
        // starts wandering again on its own timers.
        if (current_list_tag >= _player_move_snap.Count) {
            current_list_tag = 0;
        }

        if (_current_player != null) {
            _current_player.SetPlayIsSelect (false);
        }

        _current_player = _player_move_snap[current_list_tag];
        _current_player.SetPlayIsSelect (true);
        _camera.Anchor = _current_player.transform;
        CurrentPlayerName = _current_player.info.PlayerName;
    }

    public bool GetCanExchange () {
        // Switching is offered only when two or more pets are in the list.
        return _player_move_snap.Count > 1;
    }
}
