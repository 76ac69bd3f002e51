/*
 * Tests for the block breaker and the draw-line game that run the game frame by frame through Play
 * and Engine, feed taps and the escape key through the stub's Input, and then check scene objects,
 * labels, Time.timeScale, the saved best score and the coin balance. The stub's Input keeps what
 * the host sets for one frame, so Tap and Back each set an input and then run exactly one
 * Engine.Frame. Break boots, loads GameBreak and runs one frame before it returns
 * GameBreakManager.instance. Balances start at 200 after a boot, so every coin check is 200 plus
 * whatever was banked.
 */
using UnityEngine;
using Xunit;

public class GameTests {
    static GameBreakManager Break (bool oneBlock = false) {
        Play.Boot ();
        Engine.LoadScene ("GameBreak");
        // Because oneBlock is part of the loop condition, the loop is skipped when it is false.
        // When it is true, blocks 1 to 6 are all switched off except Block5 (i == 5), before the
        // first frame runs.
        for (int i = 1; oneBlock && i <= 6; i++) {
            GameObject.Find ("Block" + i).SetActive (i == 5);
        }
        Engine.Frame ();
        return GameBreakManager.instance;
    }

    static void Tap (float x, float y) {
        Input.Tap (x, y);
        Engine.Frame ();
    }

    static void Back () {
        Input.Key ("escape");
        Engine.Frame ();
    }

    // A tap off the buttons launches the ball, which breaks a block and is lost: results,
    // best score kept, no coins.
    [Fact]
    public void BallBreaksABlockThenIsLost () {
        GameBreakManager game = Break ();
        Tap (80, 1840);
        Play.Seconds (0.5f);
        Assert.True (GameObject.Find ("Ball1").transform.position == new Vector3 (0, -3, 0));
        Tap (500, 500);
        // Until runs at most seconds × 60 frames, so this waits up to 120 frames for Block5 to be
        // destroyed.
        Assert.True (Play.Until (() => GameObject.Find ("Block5") == null, 2));
        Assert.Equal ("10", game.label_score.text);
        Assert.Equal ("1", game.label_coin.text);
        Assert.Equal (10, PlayerPrefs.GetInt ("GameBreakBestScore"));
        Assert.NotNull (GameObject.Find ("Block4"));
        Assert.True (Play.Until (() => GameObject.Find ("Result") != null, 3));
        Assert.Null (GameObject.Find ("Ball1"));
        Assert.Equal ("Ball lost", game.FeedbackText.text);
        // The balance is still 200, so the one coin shown on the label was not banked when the
        // ball was lost.
        Assert.Equal (200, GameSaveManager.Instance.getCurrentCoin ());
    }

    // With every block gone the results show and the coins are banked.
    [Fact]
    public void ClearedBoardBanksTheCoins () {
        GameBreakManager game = Break (true);
        Tap (500, 500);
        Assert.True (Play.Until (() => GameObject.Find ("Result") != null, 2));
        Assert.Equal ("Cleared", game.FeedbackText.text);
        Assert.Equal ("1", game.win_you_coin.text);
        // 200 + 1 = 201, so clearing the board banks the coin from the single block.
        Assert.Equal (201, GameSaveManager.Instance.getCurrentCoin ());
    }

    // Back pauses behind the prompt; no goes on as before, yes shows the results and
    // banks; back on the results leaves unpaused; Restart reloads.
    [Fact]
    public void ExitPromptPausesAndLeaves () {
        GameBreakManager game = Break ();
        Back ();
        Assert.NotNull (GameObject.Find ("IsSure"));
        // A timeScale of 0 is how the prompt holds the game paused.
        Assert.Equal (0, Time.timeScale);
        game.ButtonNo ();
        Assert.Null (GameObject.Find ("IsSure"));
        Assert.Equal ("Tap to launch", game.FeedbackText.text);
        Tap (500, 500);
        Assert.Equal (1, Time.timeScale);
        Assert.True (Play.Until (() => game.coin == 1, 2));
        Back ();
        game.ButtonNo ();
        Assert.Equal (1, Time.timeScale);
        // Saying no during play leaves the feedback empty, unlike saying no before the launch,
        // which restored "Tap to launch".
        Assert.Equal (string.Empty, game.FeedbackText.text);
        Back ();
        game.ButtonYes ();
        Assert.NotNull (GameObject.Find ("Result"));
        // Saying yes banks the one coin earned: 200 + 1 = 201.
        Assert.Equal (201, GameSaveManager.Instance.getCurrentCoin ());
        game.Restart ();
        // Two frames run so that the reload has taken effect before the scene and time scale are
        // checked.
        Engine.Frames (2);
        Assert.Equal ("GameBreak", Play.Scene);
        Assert.Equal (1, Time.timeScale);
        Back ();
        // After the reload, `game` points at the old scene's manager, so the new instance is
        // fetched again.
        GameBreakManager.instance.ButtonYes ();
        Back ();
        Assert.Equal ("LittleGameSelector", Play.Scene);
        Assert.Equal (1, Time.timeScale);
    }

    // Back pauses the draw-line game behind its prompt; leaving banks its coins.
    [Fact]
    public void DrawLinePromptPausesAndBanks () {
        Play.Boot ();
        Play.Open ("GameDrawLine");
        GameManager manager = Play.Find<GameManager> ("GameManager");
        Back ();
        Assert.False (manager.is_rune);
        Assert.NotNull (GameObject.Find ("IsExit"));
        UIEvents.instance.ButtonNo ();
        Assert.True (manager.is_rune);
        Assert.Null (GameObject.Find ("IsExit"));
        Back ();
        UIEvents.instance.ButtonYes ();
        Assert.NotNull (GameObject.Find ("Result"));
        // Current_Coin is set directly before leaving, so banking gives 200 + 30 = 230.
        GameDrawLineData.Current_Coin = 30;
        Back ();
        Assert.Equal ("LittleGameSelector", Play.Scene);
        Assert.Equal (230, GameSaveManager.Instance.getCurrentCoin ());

        Play.Open ("GameDrawLine");
        UIEvents.instance.LoadNextScene ();
        Assert.True (Play.Until (() => Engine.Lines.FindAll (l => l == "scene GameDrawLine").Count == 3, 1));
    }
}
