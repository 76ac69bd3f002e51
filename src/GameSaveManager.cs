/*
 * Stores coins, the player name, the sound and music switches, and per-item bought and selected
 * flags in PlayerPrefs. Coin changes are also pushed to whichever coin displays exist in the
 * scene. Booleans are stored as the ints 1 and 0.
 */
using UnityEngine;

public class GameSaveManager : Singleton<GameSaveManager> {
    private void SaveCurrentCoin (int num) {
        PlayerPrefs.SetInt ("CurrentCoin", num);
    }

    /// <summary>
    /// If nothing has been saved yet, the first read returns 200 coins.
    /// </summary>
    public int getCurrentCoin () {
        return PlayerPrefs.GetInt ("CurrentCoin", 200);
    }

    /// <summary>
    /// Adds num, which is negative when spending, and floors the total at 0. For example, with 200
    /// saved, AddCurrentCoin(-250) saves 0. Each display present gets the new total. The coin
    /// effect plays only on gains, and UISceneTalking never plays it.
    /// </summary>
    public void AddCurrentCoin (int num) {
        int current_coin = getCurrentCoin () + num;

        if (current_coin <= 0) {
            current_coin = 0;
        }

        SaveCurrentCoin (current_coin);

        if (UIControl.instance != null) {
            UIControl.instance.ChangeCurrentCoin (current_coin);

            if (num > 0) {
                UIControl.instance.ShowCoinEffect ();
            }
        }

        if (ChangeStoreUI.instance != null) {
            ChangeStoreUI.instance.ChangeCurrentCoin (current_coin);

            if (num > 0) {
                ChangeStoreUI.instance.ShowCoinEffect ();
            }
        }

        if (UISceneTalking.instance != null) {
            UISceneTalking.instance.ChangeCurrentCoin (current_coin);
        }
    }

    public void SavePlayerName (string player_name) {
        PlayerPrefs.SetString ("PlayerName", player_name);
    }

    public string getPLayerName () {
        return PlayerPrefs.GetString ("PlayerName", "Parrot");
    }

    //声音开关
    public void SaveIsSound (bool is_var) {
        if (is_var) {
            PlayerPrefs.SetInt ("IsSound", 1);
        } else {
            PlayerPrefs.SetInt ("IsSound", 0);
        }
    }

    public bool GetIsSound () {
        // Sound and music both read as on until they are first saved.
        return PlayerPrefs.GetInt ("IsSound", 1) == 1;
    }

    //音乐开关
    public void SaveIsMusic (bool is_var) {
        if (is_var) {
            PlayerPrefs.SetInt ("IsMusic", 1);
        } else {
            PlayerPrefs.SetInt ("IsMusic", 0);
        }
    }

    public bool GetIsMusic () {
        return PlayerPrefs.GetInt ("IsMusic", 1) == 1;
    }

    /// <summary>
    /// The key is the item name with a prefix, so two items with the same name share one flag.
    /// Items never saved read as not bought and not selected.
    /// </summary>
    public void SaveGoodsIsBuy (string goods_name, bool is_var) {
        if (is_var) {
            PlayerPrefs.SetInt ("buy" + goods_name, 1);
        } else {
            PlayerPrefs.SetInt ("buy" + goods_name, 0);
        }
    }

    public bool getGoodsIsBuy (string goods_name) {
        return PlayerPrefs.GetInt ("buy" + goods_name, 0) == 1;
    }

    public void SaveGoodsIsSelect (string goods_name, bool is_var) {
        if (is_var) {
            PlayerPrefs.SetInt ("select" + goods_name, 1);
        } else {
            PlayerPrefs.SetInt ("select" + goods_name, 0);
        }
    }

    public bool getGoodsIsSelect (string goods_name) {
        return PlayerPrefs.GetInt ("select" + goods_name, 0) == 1;
    }
}
