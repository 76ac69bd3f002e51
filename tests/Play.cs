using UnityEngine;
using UnityEngine.SceneManagement;

// Runs the game as the example program joins it: its scenes, booted from Loading.
static class Play {
    public static void Reset () {
        Engine.Reset ();
        PlayerManager.CurrentPlayerName = string.Empty;
        Scenes.Register ();
    }

    // Boots with those goods owned and waits until the living room has started.
    public static void Boot (params string[] owned) {
        Reset ();
        foreach (string goods in owned) {
            Own (goods);
        }
        Engine.LoadScene ("Loading");
        Engine.Frames (125);
    }

    public static void Open (string scene) {
        Engine.LoadScene (scene);
        Engine.Frame ();
    }

    public static string Scene {
        get { return SceneManager.GetActiveScene ().name; }
    }

    public static T Find<T> (string name) {
        return GameObject.Find (name).GetComponent<T> ();
    }

    public static void Own (string goods) {
        GameSaveManager.Instance.SaveGoodsIsBuy (goods, true);
        GameSaveManager.Instance.SaveGoodsIsSelect (goods, true);
    }

    // Runs frames until done, for at most that many seconds.
    public static bool Until (System.Func<bool> done, float seconds) {
        for (int i = 0; i < seconds * 60 && !done (); i++) {
            Engine.Frame ();
        }
        return done ();
    }

    public static void Seconds (float seconds) {
        Engine.Frames ((int)(seconds * 60));
    }
}
