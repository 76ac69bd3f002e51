/*
 * Base for shop toys. It keeps bought and selected flags stored through GameSaveManager under
 * ToyName, so toys with the same name share their state. Start loads the flags, then keeps the
 * object active only if it is both bought and selected. The setters write through to the save at
 * once, and Click is an empty hook for subclasses.
 */
using UnityEngine;

public class ToyBase : MonoBehaviour
{

    private bool _isBuy = false;

    private bool _isselect = false;

    public string ToyName = "Toy";

    public int ToyPrice = 100;

    void Start()
    {

        // Flags must be loaded before visibility is decided from them.
        InitToyData();

        InitToyVisible();
    }

    public virtual void InitToyData()
    {
        _isBuy = GameSaveManager.Instance.getGoodsIsBuy(ToyName);
        _isselect = GameSaveManager.Instance.getGoodsIsSelect(ToyName);
    }

    void InitToyVisible()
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

    public string GetToyName()
    {
        return ToyName;
    }

    public int GetToyPrice()
    {
        return ToyPrice;
    }

    public void SetIsBuy(bool isvar)
    {
        _isBuy = isvar;
        GameSaveManager.Instance.SaveGoodsIsBuy(ToyName, _isBuy);
    }

    public bool GetIsBuy()
    {
        return _isBuy;
    }

    public void SetIsSelect(bool isvar)
    {
        _isselect = isvar;
        GameSaveManager.Instance.SaveGoodsIsSelect(ToyName, _isselect);
    }

    public bool GetIsSelect()
    {
        return _isselect;
    }

    public virtual void Click()
    {
        
    }

    public void SetGameObjVisible(bool visible)
    {
        gameObject.SetActive(visible);
    }
}
