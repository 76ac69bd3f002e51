/*
 * Play-mode tests of the talking scene's microphone controller. Each test builds the scene through
 * Talk, sets a simulated microphone level through Engine.MicLevel, advances time with Play.Seconds
 * and Play.Until, and then checks the controller status, the parrot's animator state and the
 * recorded clip.
 */
using UnityEngine;
using Xunit;

public class TalkingTests {
    /// <summary>
    /// Resets play state, makes Parrot the owned and current pet, opens the scene and waits one
    /// second before returning the controller.
    /// </summary>
    static GLMicController Talk () {
        Play.Reset ();
        Play.Own ("Parrot");
        PlayerManager.CurrentPlayerName = "Parrot";
        Play.Open ("Scene_Talking");
        Play.Seconds (1);
        return Object.FindObjectOfType<GLMicController> ();
    }

    static bool Playing (string state) {
        return Play.Find<Animator> ("Parrot").state == state;
    }

    // Only the current pet; speech records, silence plays it back higher, then it listens.
    [Fact]
    public void PetRepeatsWhatItHears () {
        GLMicController mic = Talk ();
        Assert.Null (GameObject.Find ("Teddy"));
        Assert.Equal (GLMicController.StatusEnum.LISTEN, mic._Status);
        Engine.MicLevel = 0.5f;
        Assert.True (Play.Until (() => mic._Status == GLMicController.StatusEnum.RECORD, 0.2f));
        Assert.True (Playing ("Listen"));
        Play.Seconds (1);
        Engine.MicLevel = 0;
        // 0.4 seconds of silence must not yet end recording, but the following 0.3-second window
        // must.
        Play.Seconds (0.4f);
        Assert.Equal (GLMicController.StatusEnum.RECORD, mic._Status);
        Assert.True (Play.Until (() => mic._Status == GLMicController.StatusEnum.PLAY, 0.3f));
        Assert.True (Playing ("Speak"));
        AudioSource voice = mic.GetComponent<AudioSource> ();
        Assert.Equal (1.5f, voice.pitch);
        // One second of speech plus the trailing silence gives a clip between 1.5 and 1.7 seconds
        // long.
        Assert.InRange (voice.clip.length, 1.5f, 1.7f);
        Play.Seconds (1);
        Assert.Equal (GLMicController.StatusEnum.PLAY, mic._Status);
        Assert.True (Play.Until (() => mic._Status == GLMicController.StatusEnum.LISTEN, 0.2f));
        Assert.True (Playing ("IdleA") || Playing ("IdleB") || Playing ("IdleC"));

        // Reopening the scene checks that a fresh controller records again.
        Play.Open ("Scene_Talking");
        mic = Object.FindObjectOfType<GLMicController> ();
        Engine.MicLevel = 0.5f;
        Assert.True (Play.Until (() => mic._Status == GLMicController.StatusEnum.RECORD, 0.2f));
    }

    // A recording that never falls silent plays back once the ten-second buffer is full.
    [Fact]
    public void EndlessSpeechPlaysWhenTheBufferIsFull () {
        GLMicController mic = Talk ();
        Engine.MicLevel = 0.5f;
        Assert.True (Play.Until (() => mic._Status == GLMicController.StatusEnum.RECORD, 0.2f));
        // Recording time stays just under ten seconds here, so the status must still be RECORD.
        Play.Seconds (9.8f);
        Assert.Equal (GLMicController.StatusEnum.RECORD, mic._Status);
        Assert.True (Play.Until (() => mic._Status == GLMicController.StatusEnum.PLAY, 0.4f));
        Assert.Equal (80000, mic.GetComponent<AudioSource> ().clip.samples);
    }
}
