/*
 * Checks that GameSaveManager values stored through the stub's PlayerPrefs survive an
 * Engine.Reset. The prefs are pointed at a temp file with Load, written with Save, and read back
 * with a second Load after the reset.
 */
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

public class SaveTests {
    /// <summary>
    /// xUnit builds a new instance for each test, so every test starts from a reset engine.
    /// </summary>
    public SaveTests () {
        Engine.Reset ();
    }

    // Coins, switches, the player name and goods flags survive a restart.
    [Fact]
    public void SavedDataSurvivesRestart () {
        string file = System.IO.Path.GetTempFileName ();
        PlayerPrefs.Load (file);
        GameSaveManager save = GameSaveManager.Instance;
        Assert.Equal (200, save.getCurrentCoin ());
        save.AddCurrentCoin (-80);
        Assert.Equal (120, save.getCurrentCoin ());
        // Taking 500 from 120 clamps the balance at 0 rather than going to -380.
        save.AddCurrentCoin (-500);
        Assert.Equal (0, save.getCurrentCoin ());

        Assert.True (save.GetIsSound ());
        save.SaveIsSound (false);
        save.SaveIsMusic (false);

        save.SavePlayerName ("Bunny");
        save.SaveGoodsIsBuy ("Lamp", true);
        PlayerPrefs.Save ();
        Engine.Reset ();
        PlayerPrefs.Load (file);

        Assert.Equal (0, save.getCurrentCoin ());
        Assert.False (save.GetIsSound ());
        Assert.False (save.GetIsMusic ());
        Assert.Equal ("Bunny", save.getPLayerName ());
        Assert.True (save.getGoodsIsBuy ("Lamp"));
        // Lamp was bought but never selected, so its select flag is still false after the reload.
        Assert.False (save.getGoodsIsSelect ("Lamp"));
        System.IO.File.Delete (file);
    }
}
