using System;
using com.ootii.Cameras;
using UnityEngine;
using Xunit;

public class StartTests {
    // The bar fills, the analytics session starts, then the room opens.
    [Fact]
    public void StartUpFillsTheBarThenOpensTheRoom () {
        Play.Reset ();
        Engine.LoadScene ("Loading");
        UISlider bar = Play.Find<UISlider> ("ProgressBar");
        Assert.Contains ("flurry session '' ''", Engine.Lines);
        int frames = 0;
        while (Play.Scene == "Loading" && frames < 200) {
            Engine.Frame ();
            frames++;
        }
        Assert.True (bar.value >= 1f);
        Assert.Equal ("Scene_LivingRoom", Play.Scene);
        Assert.InRange (frames, 100, 120);
    }

    // First run grants Teddy and 200 coins; a remembered pet is chosen, or the first when
    // it is no longer owned; the exchange button needs two pets.
    [Fact]
    public void RoomChoosesThePet () {
        Play.Boot ();
        Play.Seconds (0.5f);
        Assert.Equal ("Teddy", PlayerManager.CurrentPlayerName);
        Assert.Equal ("200", Play.Find<UILabel> ("CoinLabel").text);
        Assert.Null (GameObject.Find ("UIControl/ExchangeButton"));
        Assert.Null (GameObject.Find ("Parrot"));

        PlayerManager.CurrentPlayerName = "Bunny";
        Play.Open ("Scene_LivingRoom");
        Assert.Equal ("Teddy", PlayerManager.CurrentPlayerName);
        Assert.Equal ("Teddy", Play.Find<CameraController> ("Camera").Anchor.name);

        Play.Own ("Parrot");
        PlayerManager.CurrentPlayerName = "Parrot";
        Play.Open ("Scene_LivingRoom");
        Play.Seconds (0.5f);
        Assert.Equal ("Parrot", Play.Find<CameraController> ("Camera").Anchor.name);
        Assert.NotNull (GameObject.Find ("UIControl/ExchangeButton"));
    }

    // The room's buttons and the TV open their scenes.
    [Fact]
    public void RoomButtonsOpenTheirScenes () {
        Play.Boot ();
        Action[] buttons = {
            () => Play.Find<UIControl> ("UIControl").OPenSceneStore (),
            () => Play.Find<UIControl> ("UIControl").ButtonTalking (),
            () => Play.Find<UIControl> ("UIControl").OpenArScene (),
            () => Play.Find<UIControl> ("UIControl").OpenGameScene (),
            () => Play.Find<ClickTV> ("TV").Click ()
        };
        string[] scenes = { "Scene_Store", "Scene_Talking", "Scene_ArgumentedReality", "LittleGameSelector", "LittleGameSelector" };
        for (int i = 0; i < buttons.Length; i++) {
            Play.Open ("Scene_LivingRoom");
            buttons[i] ();
            Engine.Frame ();
            Assert.Equal (scenes[i], Play.Scene);
        }
    }

    // Back from the store and the talking room.
    [Fact]
    public void StoreAndTalkingGoBack () {
        Play.Boot ();
        Play.Open ("Scene_Store");
        Play.Find<ChangeStoreUI> ("ChangeStoreUI").BackScene ();
        Engine.Frame ();
        Assert.Equal ("Scene_LivingRoom", Play.Scene);
        Play.Open ("Scene_Talking");
        Play.Find<UISceneTalking> ("UISceneTalking").BackScene ();
        Engine.Frame ();
        Assert.Equal ("Scene_LivingRoom", Play.Scene);
    }

    // The block breaker turns the phone and gives auto-rotation back on leaving.
    [Fact]
    public void OrientationIsSetAndRestored () {
        Play.Boot ();
        Play.Open ("GameBreak");
        Assert.Equal (ScreenOrientation.LandscapeLeft, Screen.orientation);
        Play.Open ("LittleGameSelector");
        Assert.Equal (ScreenOrientation.AutoRotation, Screen.orientation);
    }
}
