/*
 * Store and room UI tests that drive ChangeStoreUI, UIControl and UISceneTalking buttons directly,
 * then check labels, button sprites, saved goods flags, coins and the lines gathered in
 * Engine.Lines. Store boots, opens Scene_Store and runs 0.3 s, which is 18 frames, before
 * returning ChangeStoreUI.instance. Balances start at 200, so each coin assertion follows from
 * that. For example, buying Parrot leaves 50, which means it costs 150.
 */
using System;
using com.ootii.Cameras;
using UnityEngine;
using Xunit;

public class StoreTests {
    static ChangeStoreUI Store () {
        Play.Boot ();
        Play.Open ("Scene_Store");
        Play.Seconds (0.3f);
        return ChangeStoreUI.instance;
    }

    static string Text (string name) {
        return Play.Find<UILabel> (name).text;
    }

    // Goods show in the room only when bought and selected; a toy click plays its parts.
    [Fact]
    public void GoodsShowWhenBoughtAndSelected () {
        Play.Reset ();
        Play.Own ("Ball");
        // Plant is bought but not selected, while Own makes Ball both bought and selected, so only
        // Ball should appear in the room.
        GameSaveManager.Instance.SaveGoodsIsBuy ("Plant", true);
        Engine.LoadScene ("Loading");
        // These are the same 125 frames Play.Boot runs. The test calls Reset and LoadScene itself
        // so the goods flags can be set in between.
        Engine.Frames (125);
        Assert.Null (GameObject.Find ("Plant"));
        Assert.Null (GameObject.Find ("Lamp"));
        Play.Find<Toy> ("Ball").Click ();
        Assert.Contains ("sound squeak", Engine.Lines);
        Assert.Contains ("animation Ball", Engine.Lines);
        Play.Own ("Train");
        Play.Open ("Scene_LivingRoom");
        // The line count is taken before the click, so an equal count afterwards shows the train
        // click added no lines.
        int lines = Engine.Lines.Count;
        Play.Find<Toy> ("Train").Click ();
        Assert.Equal (lines, Engine.Lines.Count);
    }

    // In the room, the store and the talking room the shutter sounds, the fade plays and
    // a screen-sized image goes to the share sheet.
    [Fact]
    public void ScreenshotIsShared () {
        Play.Boot ();
        string[] scenes = { "Scene_LivingRoom", "Scene_Store", "Scene_Talking" };
        Action[] buttons = {
            () => UIControl.instance.ShareScreenShot (),
            () => ChangeStoreUI.instance.ButtonCamera (),
            () => UISceneTalking.instance.ButtonCamera ()
        };
        for (int i = 0; i < scenes.Length; i++) {
            Play.Open (scenes[i]);
            // The lines are cleared for each scene, so the Contains checks only see this button's
            // output.
            Engine.Lines.Clear ();
            buttons[i] ();
            // The fade is already fully opaque right after the call, before any frame runs.
            Assert.Equal (1f, Play.Find<UISprite> ("Fade").alpha);
            Engine.Frame ();
            Assert.Contains ("sound shutter", Engine.Lines);
            // 1080x1920 matches the stub's Screen.width and Screen.height.
            Assert.Contains ("share Title | Some text to share | 1080x1920", Engine.Lines);
        }
    }

    // An ad's reward reaches the coins and the labels, and the coin effect comes and goes.
    [Fact]
    public void AdRewardsCoins () {
        Play.Boot ();
        UIControl.instance.ButtonCoin ();
        // The ad reward is 50: 200 → 250.
        Assert.Equal ("250", Text ("CoinLabel"));
        Play.Seconds (1.4f);
        Assert.Null (GameObject.Find ("UIControl/CoinEffect"));
        Play.Seconds (0.2f);
        // The effect is absent at 1.4 s (84 frames) but present by 1.6 s (96 frames).
        Assert.NotNull (GameObject.Find ("UIControl/CoinEffect"));
        Assert.Contains ("particles CoinEffect", Engine.Lines);
        Play.Seconds (3.5f);
        Assert.Null (GameObject.Find ("UIControl/CoinEffect"));

        Play.Open ("Scene_Talking");
        UISceneTalking.instance.ButtonCoin ();
        Assert.Equal ("300", Text ("CoinLabel"));
        Play.Open ("Scene_Store");
        ChangeStoreUI.instance.ButtonCoin ();
        // Each scene's coin button adds another 50: 250 → 300 → 350.
        Assert.Equal ("350", Text ("CoinLabel"));
    }

    // Each category shows one item at a time, wrapping, with the camera on it.
    [Fact]
    public void StoreBrowsesTheCategories () {
        ChangeStoreUI store = Store ();
        store.ButtonTop ();
        Assert.Equal ("Ball", Text ("Title"));
        Assert.Equal ("50", Text ("BuyCoin"));
        Assert.Null (GameObject.Find ("Train"));
        Assert.Equal ("Ball", store._camera.Anchor.name);
        store.CLick_Right ();
        // Two steps right return to Ball, and one step left then shows Train. With wrapping by one
        // step, that makes a category of exactly two items.
        store.CLick_Right ();
        Assert.Equal ("Ball", Text ("Title"));
        store.CLick_Left ();
        Assert.Equal ("Train", Text ("Title"));
        Assert.Null (GameObject.Find ("Ball"));

        store.ButtonDown ();
        Assert.Equal ("Plant", Text ("Title"));
        Assert.Null (GameObject.Find ("Train"));
        store.ButttonShoes ();
        Assert.Equal ("Teddy", Text ("Title"));
        // Teddy is already owned, so the Buy button is not shown.
        Assert.Null (GameObject.Find ("ChangeStoreUI/Buy"));
        Assert.Equal (0.7f, Play.Find<UISlider> ("Slider").value);
        Assert.True (store._camera.transform.position == new Vector3 (0, 1, -3));
    }

    // Enough coins buy and deduct; too few change nothing.
    [Fact]
    public void StoreBuysWithEnoughCoins () {
        ChangeStoreUI store = Store ();
        store.ButttonShoes ();
        store.CLick_Right ();
        // The balance goes 200 − 150 = 50.
        store.Click_Buy ();
        Assert.Equal ("50", Text ("CoinLabel"));
        Assert.True (GameSaveManager.Instance.getGoodsIsBuy ("Parrot"));
        Assert.Equal ("Red", Play.Find<UIButton> ("Select").normalSprite);
        Play.Seconds (2);
        Assert.Null (GameObject.Find ("ChangeStoreUI/CoinEffect"));
        store.CLick_Right ();
        store.Click_Buy ();
        // Bunny costs 200, more than the 50 left, so the balance and its bought flag stay
        // unchanged.
        Assert.Equal (50, GameSaveManager.Instance.getCurrentCoin ());
        Assert.False (GameSaveManager.Instance.getGoodsIsBuy ("Bunny"));
        Assert.Equal ("200", Text ("BuyCoin"));
    }

    // A bought item toggles, but the last shown pet stays; the room shows the choice.
    [Fact]
    public void StoreSelectsAndTheRoomFollows () {
        ChangeStoreUI store = Store ();
        store.ButttonShoes ();
        store.Click_Select ();
        // Teddy is the only owned pet, so clicking Select leaves it selected.
        Assert.True (GameSaveManager.Instance.getGoodsIsSelect ("Teddy"));
        store.ButtonTop ();
        // Buying Ball at 50 leaves 150. The two Select clicks that follow turn it on (Green) and
        // then off again.
        store.Click_Buy ();
        store.Click_Select ();
        Assert.Equal ("Green", Play.Find<UIButton> ("Select").normalSprite);
        store.Click_Select ();
        Assert.Equal (0.3f, Play.Find<UISlider> ("Slider").value);
        store.CLick_Right ();
        // Adding 100 brings the balance to 250 before Train is bought and selected. Back in the
        // room, Ball is therefore hidden and Train is shown.
        GameSaveManager.Instance.AddCurrentCoin (100);
        store.Click_Buy ();
        store.Click_Select ();
        store.BackScene ();
        Play.Seconds (0.1f);
        Assert.Null (GameObject.Find ("Ball"));
        Assert.NotNull (GameObject.Find ("Train"));
    }

    // With the sound switch off AudioManager plays nothing.
    [Fact]
    public void SoundSwitchSilencesTheGame () {
        Play.Boot ();
        GameSaveManager.Instance.SaveIsSound (false);
        UIControl.instance.OPenSceneStore ();
        // With sound off, opening the store through its button logs no click.
        Assert.DoesNotContain ("sound click", Engine.Lines);
        GameSaveManager.Instance.SaveIsSound (true);
        // Once the switch is back on, a direct call logs the click.
        AudioManager.PlayButtonClick ();
        Assert.Contains ("sound click", Engine.Lines);
    }
}
