/*
 * Holds one pet's runtime flags (moving, sitting, on a chair) and its bought and selected status.
 * The status is loaded from GameSaveManager in Awake and saved back whenever it is set. PLayerMove
 * writes the state flags, and other components read them to decide visibility and taps.
 */
using UnityEngine;

public class PlayerInfo : MonoBehaviour {
    private bool s_m_isMoving = false;
    private bool s_m_isSit = false;
    private bool s_m_isSitChair = false;
    private bool s_m_isBuy = false;
    private bool s_m_isselect = false;

    public string PlayerName = "Teddy Bear";
    public int PlayerPrice = 100;

    void Awake () {
        InitPlayerData ();
    }

    public void InitPlayerData () {
        // Runs only while IsFirst is unset or 1. It marks a pet named exactly "Teddy" as bought
        // and selected, then clears IsFirst so later runs skip this. The default name "Teddy Bear"
        // does not match.
        if (PlayerName == "Teddy" && PlayerPrefs.GetInt ("IsFirst", 1) == 1) {
            PlayerPrefs.SetInt ("IsFirst", 0);
            Singleton<GameSaveManager>.Instance.SaveGoodsIsBuy (PlayerName, true);
            Singleton<GameSaveManager>.Instance.SaveGoodsIsSelect (PlayerName, true);
        }

        // PlayerName is the save key, so two pets with the same name share their bought and
        // selected state.
        s_m_isBuy = Singleton<GameSaveManager>.Instance.getGoodsIsBuy (PlayerName);
        s_m_isselect = Singleton<GameSaveManager>.Instance.getGoodsIsSelect (PlayerName);
    }

    public string GetPlayerName () {
        return PlayerName;
    }

    public int GetPlayerPrice () {
        return PlayerPrice;
    }

    /**
     * 移动状态
     */
    public void SetMoving (bool isMoving) {
        s_m_isMoving = isMoving;
    }

    public bool IsMoving () {
        return s_m_isMoving;
    }

    /**
     * 坐下状态
     */
    public void SetSit (bool issit) {
        s_m_isSit = issit;
    }

    public bool IsSit () {
        return s_m_isSit;
    }

    public void SetSitChair (bool issitchair) {
        s_m_isSitChair = issitchair;
    }

    public bool IsSitChair () {
        return s_m_isSitChair;
    }

    /**
     * 是否被购买
     */
    public void SetIsBuy (bool isbuy) {
        s_m_isBuy = isbuy;
        Singleton<GameSaveManager>.Instance.SaveGoodsIsBuy (PlayerName, s_m_isBuy);
    }

    public bool IsBuy () {
        return s_m_isBuy;
    }

    /**
     * 是否被选中
     */
    public void SetIsSelect (bool isvar) {
        s_m_isselect = isvar;
        Singleton<GameSaveManager>.Instance.SaveGoodsIsSelect (PlayerName, s_m_isselect);
    }

    public bool IsSelect () {
        return s_m_isselect;
    }

}
