/*
 * Shows one pet for the talking scene and ties its animations to the microphone cycle. Start hides
 * every pet, then shows the one matching PlayerManager.CurrentPlayerName, or else the first bought
 * and selected pet. Each frame Update moves GLMicController from listening to recording to
 * playback and back. The pet switches between idle, listen and speak animations to match.
 */
using System.Collections.Generic;
using UnityEngine;

public class TalkingManager : MonoBehaviour {
    public PLayerMove[] _player_move;

    private PLayerMove _current_player;
    private GLMicController _micctl;
    private PlayerAniController _anictl;
    private List<PLayerMove> _player_move_snap = new List<PLayerMove> ();
    private int current_list_tag;

    public virtual void Awake () {
        _micctl = FindObjectOfType<GLMicController>();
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

                // Every pet is hidden, including the chosen one, which is shown again below. The
                // list still needs at least one bought and selected pet.
                _player_move[i].gameObject.SetActive (false);
            }

            if (PlayerManager.CurrentPlayerName == string.Empty) {
                _current_player = _player_move_snap[0];
            } else {
                bool is_found = false;
                int temp_tag = 0;

                for (int i = 0; i < _player_move_snap.Count; i++) {
                    // Matching uses Contains, unlike PlayerManager's exact test. A saved name that
                    // includes another pet's name matches it: a saved "Teddy Bear" matches a pet
                    // named "Teddy" if that pet comes first.
                    if (PlayerManager.CurrentPlayerName.Contains(_player_move_snap[i].info.PlayerName)) {
                        is_found = true;
                        temp_tag = i;
                        break;
                    }
                }

                if (is_found) {
                    _current_player = _player_move_snap[temp_tag];
                } else {
                    _current_player = _player_move_snap[0];
                }
            }

            _current_player.gameObject.SetActive (true);
            _anictl = _current_player.gameObject.GetComponent<PlayerAniController>();
        }
    }

    /**
     *逻辑控制. 录音 放音
     */
    void Update () {
        ProcessMicCtl ();
    }

    private void ProcessMicCtl () {
        if(_micctl == null)
        {
            return;
        }

        // NONE starts listening at once, passing 0.3 to MStartListen. The other states move on
        // only when the controller reports a switch is due, so each animation starts once per
        // phase.
        switch (_micctl._Status) {
        case GLMicController.StatusEnum.NONE:
            _micctl.MStartListen (0.3f);
            _anictl.MStartIdleAnimation();
            break;
        case GLMicController.StatusEnum.LISTEN:
            if (_micctl.IsFromListenToRecord ()) {
                _micctl.MStartRecord ();
                _anictl.MStartMicListenAnimation();
            }
            break;
        case GLMicController.StatusEnum.RECORD:
            if (_micctl.IsFromRecordToPlay ()) {
                _micctl.MStartPlay ();
                _anictl.MStartMicSpeakAnimation();
            }
            break;
        case GLMicController.StatusEnum.PLAY:
            if (_micctl.IsFromPlayToListen ()) {
                _micctl.MStartListen (0.3f);
                _anictl.MStartIdleAnimation();
            }
            break;
        }
    }
}
