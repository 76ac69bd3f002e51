/*
 * Runs the microphone through listen, record and play states held in _Status. MStartListen must
 * come first: it sets the level, starts the looping clip and makes the level buffer that every
 * check reads. MStartRecord marks where recording begins. IsFromRecordToPlay then counts the
 * samples captured each call. MStartPlay copies that span into a new mono clip and plays it at
 * _voice_pitch.
 */
using UnityEngine;

/// <summary>
/// The talking room's microphone: listens until a sound reaches the level, records until 0.5 s of
/// silence or a full buffer, then plays the recording back at a raised pitch, the pet's voice.
/// </summary>
[RequireComponent (typeof (AudioSource))]
public class GLMicController : MonoBehaviour {
    public enum StatusEnum {
        NONE,
        LISTEN,
        RECORD,
        PLAY
    }

    public StatusEnum _Status = StatusEnum.NONE;

    public int _frequency = 8000;
    public int _length_seconds = 10;
    public float _voice_pitch = 1.5f;

    private AudioSource _source;
    private AudioClip _mic_clip;
    private float _level;
    private int _record_start;
    private int _recorded;
    private int _last_position;
    private float _silent_time;
    private float[] _level_samples;

    void Awake () {
        _source = GetComponent<AudioSource> ();
    }

    public void MStartListen (float level) {
        _level = level;
        _mic_clip = Microphone.Start (null, true, _length_seconds, _frequency);
        // One tenth of the sample rate is 0.1 s of samples, e.g. 8000 / 10 = 800.
        _level_samples = new float[_frequency / 10];
        _Status = StatusEnum.LISTEN;
    }

    public bool IsFromListenToRecord () {
        return GetLatestLevel () >= _level;
    }

    public void MStartRecord () {
        _record_start = Microphone.GetPosition (null);
        _last_position = _record_start;
        _recorded = 0;
        _silent_time = 0f;
        _Status = StatusEnum.RECORD;
    }

    public bool IsFromRecordToPlay () {
        int position = Microphone.GetPosition (null);
        // Adding the clip length before the modulo handles the wrap of the looping buffer: with
        // 80000 samples, going from 79000 to 1000 gives (1000 - 79000 + 80000) % 80000 = 2000.
        _recorded += (position - _last_position + _mic_clip.samples) % _mic_clip.samples;
        _last_position = position;

        if (GetLatestLevel () < _level) {
            _silent_time += Time.deltaTime;
        } else {
            _silent_time = 0f;
        }

        // Past a full buffer the loop would write over the start of the recording.
        return _silent_time >= 0.5f || _recorded >= _mic_clip.samples;
    }

    public void MStartPlay () {
        Microphone.End (null);

        // At least one sample, so the new clip is never empty, and at most the buffer length.
        int count = Mathf.Max (1, Mathf.Min (_recorded, _mic_clip.samples));
        float[] samples = new float[count];
        _mic_clip.GetData (samples, _record_start);

        AudioClip voice = AudioClip.Create ("Voice", count, 1, _frequency, false);
        voice.SetData (samples, 0);
        _source.clip = voice;
        _source.pitch = _voice_pitch;
        _source.Play ();
        _Status = StatusEnum.PLAY;
    }

    public bool IsFromPlayToListen () {
        return !_source.isPlaying;
    }

    // The loudest of the latest 0.1 s of samples, read into a buffer made once per listen rather
    // than every frame.
    private float GetLatestLevel () {
        float[] samples = _level_samples;
        // Adding the clip length keeps the start from going negative: position 300 gives 79500 %
        // 80000, the end of the buffer.
        int start = Microphone.GetPosition (null) - samples.Length + _mic_clip.samples;
        _mic_clip.GetData (samples, start % _mic_clip.samples);

        float loudest = 0f;
        for (int i = 0; i < samples.Length; i++) {
            loudest = Mathf.Max (loudest, Mathf.Abs (samples[i]));
        }

        return loudest;
    }
}
