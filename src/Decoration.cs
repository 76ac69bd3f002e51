/*
 * Holds one decoration's bought and selected state, stored in GameSaveManager under
 * DecorationName, so two decorations with the same name share their state. Start loads both flags
 * and keeps the object active only when it is both bought and selected. Each setter updates the
 * field and writes it back to the save at once.
 */
using UnityEngine;

public class Decoration : MonoBehaviour {

    private bool _isBuy = false;

    private bool _isselect = false;

    public string DecorationName = "Decoration";

    public int DecorationPrice = 100;

    void Start()
    {
        InitDecationData();

        InitDecationVisible();
    }

    /// <summary>
    /// Virtual, so a subclass may replace how the saved flags are loaded.
    /// </summary>
    public virtual void InitDecationData()
    {
        _isBuy = GameSaveManager.Instance.getGoodsIsBuy(DecorationName);
        _isselect = GameSaveManager.Instance.getGoodsIsSelect(DecorationName);
    }

    void InitDecationVisible()
    {
        if (_isBuy && _isselect)
        {
            gameObject.SetActive(true);
        }
        else
        {
            gameObject.SetActive(false);
        }
    }

   public string GetDecorationName()
    {
        return DecorationName;
    }

    public int GetDecorationPrice()
    {
        return DecorationPrice;
    }

    public void SetIsBuy(bool isvar)
    {
        _isBuy = isvar;
        GameSaveManager.Instance.SaveGoodsIsBuy(DecorationName, _isBuy);
    }

    public bool GetIsBuy()
    {
        return _isBuy;
    }

    public void SetIsSelect(bool isvar)
    {
        _isselect = isvar;
        GameSaveManager.Instance.SaveGoodsIsSelect(DecorationName,_isselect);
    }

    public bool GetIsSelect()
    {
        return _isselect;
    }

    // Update is called once per frame
    void Update ()
    {
	
	}

    /// <summary>
    /// Used by the store to show or hide the item regardless of its saved flags.
    /// </summary>
    public void SetGameObjVisible(bool visible)
    {
        gameObject.SetActive(visible);
    }
}
