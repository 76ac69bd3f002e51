/*
 * Runs a shop screen with three categories of goods: toys (tag 1), decorations (tag 2) and player
 * characters (tag 3). The current position is the pair current_big_tag and current_small_tag. The
 * category buttons reset the item index to 0 and the arrow buttons step it. Every path ends in
 * ChangeItemOfCurrentLoader, which wraps the index, shows only that item, points the camera at it
 * and switches between the buy and select panels. The GetGoods and SetGoods helpers dispatch on
 * the tag to the matching array to read and write each item's bought and selected flags, while
 * coins are read and spent through GameSaveManager.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using com.ootii.Cameras;

public class ChangeStoreUI : MonoBehaviour {

    /// <summary>
    /// Set in Awake so other scripts can reach the store without a reference; if two stores exist,
    /// the last one to wake wins.
    /// </summary>
    public static ChangeStoreUI instance;

    /// <summary>
    /// Scene that BackScene returns to; being static, it is shared by all instances and keeps its
    /// value across scene loads.
    /// </summary>
    public static string Last_Scene_Name = "Scene_LivingRoom";

    /// <summary>
    /// Category 1 goods; the index in this array is the small tag used by every GetGoods and
    /// SetGoods call.
    /// </summary>
    public ToyBase[] _alltoy;

    /// <summary>
    /// Category 2 goods, indexed the same way as the toys.
    /// </summary>
    public Decoration[] _alldecoration;

    /// <summary>
    /// Category 3 goods; name, price and flags live on each entry's info object, and the same index
    /// picks the camera pose in _allplayer_position.
    /// </summary>
    public PLayerMove[] _allplayer;

    /// <summary>
    /// Panel shown for owned items; its UIButton normal sprite is switched to reflect selection.
    /// </summary>
    public GameObject _select;

    /// <summary>
    /// Shows the selection state of an owned item: 0.7 when selected, 0.3 when not.
    /// </summary>
    public UISlider _slider;

    public UISprite _thumb;

    /// <summary>
    /// Panel shown for items not yet owned, with the price written into _buy_coin.
    /// </summary>
    public GameObject _buy;

    public UILabel _buy_coin;

    public UILabel _title_name;

    public UILabel _current_coin;

    /// <summary>
    /// Activated on every item change; nothing in this class deactivates it.
    /// </summary>
    public GameObject _panel_down;

    /// <summary>
    /// Category: 1 toys, 2 decorations, 3 players. It stays 0 until a category button is pressed,
    /// and with 0 the getters return 0, an empty name or false.
    /// </summary>
    private int current_big_tag = 0;

    /// <summary>
    /// Index within the current category, kept in range by ChangeItemOfCurrentLoader before any
    /// array is read.
    /// </summary>
    private int current_small_tag = 0;

    public AudioClip _photo_audio;

    public ParticleSystem _coin_effect;

    public CameraController _camera;

    /// <summary>
    /// Camera pose per character, matched by index to _allplayer, so it needs at least as many
    /// entries as _allplayer.
    /// </summary>
    public Transform[] _allplayer_position;

    void Awake()
    {
        instance = this;
    }

    void Start()
    {
        // Shows the saved coin total as soon as the screen opens.
        ChangeCurrentCoin(GameSaveManager.Instance.getCurrentCoin());

        StartCoroutine(WaitToGoodsVisible());
    }

    /// <summary>
    /// Hides every good in all three categories. Passing -1 as the small tag matches no index, so
    /// each toy takes the hide branch for tag 1, and the other two categories are hidden because
    /// the tag differs; the camera anchor is left unchanged. The 0.2 s wait lets each item's own
    /// Start, which activates it when bought and selected, run first so this hide comes last.
    /// </summary>
    IEnumerator WaitToGoodsVisible()
    {
        yield return new WaitForSeconds(0.2f);

        SetGoodsVisible(1, -1);

        SetGoodsVisible(2, -1);

        SetGoodsVisible(3, -1);
    }

    public void BackScene()
    {
        AudioManager.PlayButtonClick();

        if (SceneController.instance != null)
        {
            // With no SceneController the button does nothing.
            SceneController.instance.LoadingScene(Last_Scene_Name);
        }
    }

    public void ButtonTop()
    {
        AudioManager.PlayButtonClick();

        // Switching category always starts at the first item of that category.
        current_big_tag = 1;

        current_small_tag = 0;

        ChangeItemOfCurrentLoader();
    }

    public void ButtonDown()
    {
        AudioManager.PlayButtonClick();

        current_big_tag = 2;

        current_small_tag = 0;

        ChangeItemOfCurrentLoader();
    }

    public void ButttonShoes()
    {
        AudioManager.PlayButtonClick();

        current_big_tag = 3;

        current_small_tag = 0;

        ChangeItemOfCurrentLoader();
    }

    public void ButtonCamera()
    {
        if (_photo_audio != null)
        {
            AudioManager.PlaySound(_photo_audio);
        }

        StartCoroutine(PostScreenshot());
    }

    /// <summary>
    /// Starts the fade on the object named Fade, which must exist, then waits for the end of the
    /// frame so ReadPixels reads the finished image. The whole screen is copied into an RGB24
    /// texture without mipmaps, shared, and the texture is destroyed afterwards.
    /// </summary>
    IEnumerator PostScreenshot()
    {
        if (GameObject.Find("Fade").GetComponent<FadeIn>() != null)
        {
            GameObject.Find("Fade").GetComponent<FadeIn>().StartFadeIn(1);
        }

        yield return new WaitForEndOfFrame();

        int width = Screen.width;

        int height = Screen.height;

        Texture2D tex = new Texture2D(width, height, TextureFormat.RGB24, false);

        // ReadPixels copies the current render target into the texture at 0,0; Apply uploads it
        // before it is shared.
        tex.ReadPixels(new Rect(0, 0, width, height), 0, 0);

        tex.Apply();

        Debug.LogWarning("share screen shot ...");

        UM_ShareUtility.ShareMedia("Title", "Some text to share", tex);

        Destroy(tex);
    }

    public void ButtonCoin()
    {
        AudioManager.PlayButtonClick();

        // Shows the video ad only when an AdsVedio instance exists.
        if (AdsVedio.instace != null)
        {
            AdsVedio.instace.Show();
        }
    }

    /// <summary>
    /// Buys the current item when the saved coin total covers its price. For example, a price of
    /// 100 with 250 coins marks the item bought and adds -100, leaving 150; with 80 coins nothing
    /// changes. The view is refreshed either way, so a successful buy swaps the buy panel for the
    /// select panel.
    /// </summary>
    public void Click_Buy()
    {
        int price = GetGoodsPrice(current_big_tag, current_small_tag);

        if (price <= GameSaveManager.Instance.getCurrentCoin())
        {
            SetGoodsIsBuy(current_big_tag, current_small_tag);

            GameSaveManager.Instance.AddCurrentCoin(-1 * price);
        }

        ChangeItemOfCurrentLoader();
    }

    /// <summary>
    /// Toggles selection of the current item. It first counts the characters that are both bought
    /// and selected. With two selected, one can be deselected, leaving one; with only one selected,
    /// a click on that selected character is ignored.
    /// </summary>
    public void Click_Select()
    {
        int count = 0;

        for (int i = 0; i < _allplayer.Length; i++)
        {
            if (_allplayer[i].info.IsBuy() && _allplayer[i].info.IsSelect())
            {
                count++;
            }
        }

        bool is_select = GetGoodsIsSelect(current_big_tag, current_small_tag);

        if (is_select)
        {
            // The last shown character can't be deselected; the guard is for characters alone.
            if (current_big_tag == 3 && count <= 1)
            {
                return;
            }

            SetGoodsIsSelect(current_big_tag, current_small_tag, false);
        }
        else
        {
            SetGoodsIsSelect(current_big_tag, current_small_tag, true);
        }

        ChangeItemOfCurrentLoader();
    }

    /// <summary>
    /// Central refresh: moves the index by dir, wraps it, then reads name and flags, shows just
    /// this item, and switches to the select panel when bought or to the buy panel with the price
    /// when not.
    /// </summary>
    void ChangeItemOfCurrentLoader(int dir = 0)
    {
        if (_panel_down)
        {
            _panel_down.SetActive(true);
        }

        current_small_tag += dir;

        bool is_buy = false;

        // Wrapping comes before any read because the getters index the arrays directly. With 4
        // items, index 0 minus 1 becomes 3 here, and index 3 plus 1 becomes 4, which the next
        // check turns into 0.
        if (current_small_tag < 0)
        {
            current_small_tag = GetGoodsLength(current_big_tag) - 1;
        }

        if (current_small_tag >= GetGoodsLength(current_big_tag))
        {
            current_small_tag = 0;
        }

        _title_name.text = GetGoodsName(current_big_tag, current_small_tag);

        is_buy = GetGoodsIsBuy(current_big_tag, current_small_tag);

        SetGoodsVisible(current_big_tag, current_small_tag);

        if (is_buy)
        {
            if (_buy)
            {
                _buy.SetActive(false);
            }

            if (_select)
            {
                _select.SetActive(true);
            }

           ChangeCurrentSelect();
        }
        else
        {
            if (_buy)
            {
                _buy.SetActive(true);
            }

            if (_select)
            {
                _select.SetActive(false);
            }

            ChangeCurrentBuy();
        }
    }

    /// <summary>
    /// Reflects selection on the slider and the select button's sprite; it is reached only for
    /// bought items.
    /// </summary>
    void ChangeCurrentSelect()
    {
        bool is_select = GetGoodsIsSelect(current_big_tag, current_small_tag);

        if (is_select)
        {
            _slider.value = 0.7f;
            _select.GetComponent<UIButton>().normalSprite = "Green";
        }
        else
        {
            _slider.value = 0.3f;
            _select.GetComponent<UIButton>().normalSprite = "Red";
        }
    }

    void ChangeCurrentBuy()
    {
        _buy_coin.text = GetGoodsPrice(current_big_tag, current_small_tag).ToString();
    }

    /// <summary>
    /// Next item, wrapping to the first after the last.
    /// </summary>
    public void CLick_Right()
    {
        AudioManager.PlayButtonClick();

        ChangeItemOfCurrentLoader(1);
    }

    /// <summary>
    /// Previous item, wrapping to the last before the first.
    /// </summary>
    public void CLick_Left()
    {
        AudioManager.PlayButtonClick();

        ChangeItemOfCurrentLoader(-1);
    }

    /// <summary>
    /// Updates only the label; the saved total is not touched, and nothing happens when no label is
    /// assigned.
    /// </summary>
    public void ChangeCurrentCoin(int coin)
    {
        if (_current_coin != null)
        {
            _current_coin.text = coin.ToString();
        }
    }

    public void ShowCoinEffect()
    {
        StartCoroutine(WaitToEffectVisoble(_coin_effect));
    }

    /// <summary>
    /// Waits 1.5 s, plays the coin sound and the particle system, then hides it 3.5 s later, so the
    /// effect ends about 5 s after the call. _effect must be assigned.
    /// </summary>
    IEnumerator WaitToEffectVisoble(ParticleSystem _effect)
    {
        yield return new WaitForSeconds(1.5f);

        AudioManager.PlayButtonGetCoin();
        _effect.gameObject.SetActive(true);
        _effect.Play();

        yield return new WaitForSeconds(3.5f);
        _effect.gameObject.SetActive(false);
    }

    /// <summary>
    /// Item count of a category; any tag other than 1 to 3 gives 0.
    /// </summary>
    public int GetGoodsLength(int bigtag)
    {
        int count = 0;
        switch (bigtag)
        {
            case 1:
                count = _alltoy.Length;
                break;
            case 2:
                count = _alldecoration.Length;
                break;
            case 3:
                count = _allplayer.Length;
                break;
            default:
                break;
        }

       return count;
    }

    /// <summary>
    /// The helpers from here on share one pattern: the tag picks the array and smalltag indexes it
    /// without a range check, so it must be valid; an unknown tag returns the default (empty name,
    /// price 0, false) or does nothing.
    /// </summary>
    public string GetGoodsName(int bigtag, int smalltag)
    {
        string name = string.Empty;

        switch (bigtag)
        {
            case 1:
                name = _alltoy[smalltag].GetToyName();
                break;
            case 2:
                name = _alldecoration[smalltag].GetDecorationName();
                break;
            case 3:
                name = _allplayer[smalltag].info.GetPlayerName();
                break;
            default:
                break;
        }

        return name;
    }

    public int GetGoodsPrice(int bigtag, int smalltag)
    {
        int price = 0;

        switch (bigtag)
        {
            case 1:
                price = _alltoy[smalltag].GetToyPrice();
                break;
            case 2:
                price = _alldecoration[smalltag].GetDecorationPrice();
                break;
            case 3:
                // Character data is read through the info object rather than the component itself.
                price = _allplayer[smalltag].info.GetPlayerPrice();
                break;
            default:
                break;
        }

        return price;
    }

    public bool GetGoodsIsBuy(int bigtag, int smalltag)
    {
        bool is_buy = false;

        switch (bigtag)
        {
            case 1:
                is_buy = _alltoy[smalltag].GetIsBuy();
                break;
            case 2:
                is_buy = _alldecoration[smalltag].GetIsBuy();
                break;
            case 3:
                is_buy = _allplayer[smalltag].info.IsBuy();
                break;
            default:
                break;
        }

        return is_buy;
    }

    /// <summary>
    /// Only ever sets the flag to true; this class has no path that unbuys an item.
    /// </summary>
    public void SetGoodsIsBuy(int bigtag, int smalltag)
    {
        switch (bigtag)
        {
            case 1:
                _alltoy[smalltag].SetIsBuy(true);
                break;
            case 2:
                _alldecoration[smalltag].SetIsBuy(true);
                break;
            case 3:
                _allplayer[smalltag].info.SetIsBuy(true);
                break;
            default:
                break;
        }
    }

    public bool GetGoodsIsSelect(int bigtag, int smalltag)
    {
        bool is_select = false;

        switch (bigtag)
        {
            case 1:
                is_select = _alltoy[smalltag].GetIsSelect();
                break;
            case 2:
                is_select = _alldecoration[smalltag].GetIsSelect();
                break;
            case 3:
                is_select = _allplayer[smalltag].info.IsSelect();
                break;
            default:
                break;
        }

        return is_select;
    }

    public void SetGoodsIsSelect(int bigtag, int smalltag, bool is_var)
    {
        switch (bigtag)
        {
            case 1:
                _alltoy[smalltag].SetIsSelect(is_var);
                break;
            case 2:
                _alldecoration[smalltag].SetIsSelect(is_var);
                break;
            case 3:
                _allplayer[smalltag].info.SetIsSelect(is_var);
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Makes only the item at smalltag in category bigtag visible and hides everything in the other
    /// arrays. The shown item becomes the camera anchor. A smalltag that matches no index, such as
    /// -1, leaves all goods hidden and the camera unchanged.
    /// </summary>
    public void SetGoodsVisible(int bigtag, int smalltag)
    {
        for (int i = 0; i < _alltoy.Length; i++)
        {
            if (bigtag == 1)
            {
                if (i == smalltag)
                {
                    _alltoy[i].SetGameObjVisible(true);

                    _camera.Anchor = _alltoy[i].transform;
                }
                else
                {
                    _alltoy[i].SetGameObjVisible(false);
                }
            }
            else
            {
                _alltoy[i].SetGameObjVisible(false);
            }
        }

        for (int i = 0; i < _alldecoration.Length; i++)
        {
            if (bigtag == 2)
            {
                if (i == smalltag)
                {
                    _alldecoration[i].SetGameObjVisible(true);

                    _camera.Anchor = _alldecoration[i].transform;
                }
                else
                {
                    _alldecoration[i].SetGameObjVisible(false);
                }
            }
            else
            {
                _alldecoration[i].SetGameObjVisible(false);
            }
        }

        for (int i = 0; i < _allplayer.Length; i++)
        {
            if (bigtag == 3)
            {
                if (i == smalltag)
                {
                    _allplayer[i].SetGameObjVisible(true);

                    _camera.Anchor = _allplayer[i].transform;

                    // For characters the camera also snaps to a fixed pose for this index, so
                    // _allplayer_position[i] must exist.
                    _camera.transform.position = _allplayer_position[i].position;

                    _camera.transform.rotation = _allplayer_position[i].rotation;
                }
                else
                {
                    _allplayer[i].SetGameObjVisible(false);
                }
            }
            else
            {
                _allplayer[i].SetGameObjVisible(false);
            }
        }
    }
}
