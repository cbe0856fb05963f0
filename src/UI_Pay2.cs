/*
 * Runs a shop window of purchase rows and a panel for trading gems for energy. The rows already
 * exist under window/list. LoadData fills each row's icon, text, discount and price from
 * GameConfig.Pay, using the row's OptionData ID as the index, then calls UpdateUI to set bought
 * state and reset the exchange panel. A slider drives the exchange panel: OnExchange previews a
 * trade, and Exchange applies it and calls UpdateUI to redraw everything. list and exchange are
 * looked up in Start, so the other methods need Start to have run first.
 */
using UnityEngine;
using UnityEngine.UI;

public class UI_Pay2 : MonoBehaviour
{
    public Transform thisUI;
    /// <summary>
    /// Child transforms of thisUI, set in Start and null until then.
    /// </summary>
    Transform list, exchange;
    
    public void OpenWindow()
    {
        LoadData();
        thisUI.gameObject.SetActive(true);
    }
    
    public void CloseWindow()
    {
        thisUI.gameObject.SetActive(false);
    }
    
    public void LoadData()
    {
        // Rows whose OptionData ID is -99 are skipped. Any other ID is used directly as an index
        // into the GameConfig.Pay arrays.
        foreach (Transform child in list)
        {
            int PayId = child.GetComponent<OptionData>().ID;
            if (PayId != -99)
            {
                Texture2D texture = (Texture2D)Resources.Load(GameConfig.Pay.iconPath[PayId]);
                // The sprite covers the whole texture with a centred pivot, so a 128x128 icon
                // gives a 128x128 rect.
                Sprite icon = Sprite.Create(texture, new Rect(new Vector2(0, 0), new Vector2(texture.width, texture.height)), new Vector2(0.5f, 0.5f));
                child.Find("icon").GetComponent<Image>().sprite = icon;
                child.Find("info").GetComponent<Text>().text = LanguageBase.GetString(GameConfig.Pay.InfoId[PayId]);
                // A DiscountId above 0 fills in the discount label, and 0 or below hides it.
                if (GameConfig.Pay.DiscountId[PayId] > 0)
                    child.Find("discount/num").GetComponent<Text>().text = LanguageBase.GetString(GameConfig.Pay.DiscountId[PayId]);
                else
                    child.Find("discount").gameObject.SetActive(false);
                // Both branches set both the cost and bought objects, so the row is right whatever
                // state it was in before.
                if (!IsBought(PayId))
                {
                    child.Find("cost").gameObject.SetActive(true);
                    child.Find("bought").gameObject.SetActive(false);
                    child.Find("cost/num").GetComponent<Text>().text = LanguageBase.GetString(GameConfig.Pay.CostId[PayId]);
                }
                else
                {
                    child.Find("cost").gameObject.SetActive(false);
                    child.Find("bought").gameObject.SetActive(true);
                }
                // The limit marker uses a different threshold from the discount label. With a
                // DiscountId of 0, the limit marker shows but the discount is hidden.
                if (GameConfig.Pay.DiscountId[PayId] > -1)
                    child.Find("limit").gameObject.SetActive(true);
                else
                    child.Find("limit").gameObject.SetActive(false);
            }
        }
        UpdateUI();
    }
           
    /// <summary>
    /// Destroys every row whose ID is not -99 and leaves rows marked -99 in place.
    /// </summary>
    public void DealWithData()
    {
        foreach (Transform child in list)
        {
            int PayId = child.GetComponent<OptionData>().ID;
            if (PayId != -99)
            {
                Destroy(child.gameObject);
            }
        }
    }
           
    private bool IsBought(int payId)
    {
        // A purchase counts only when the PlayerPrefs entry under the item's IAPID key holds
        // exactly "buy". Any other stored value, or no entry, reads as not bought.
        if (PlayerPrefs.GetString(GameConfig.Pay.IAPID[payId]) == "buy")
            return true;
        return false;
    }
    
    /// <summary>
    /// Redraws purchase state and then rebuilds the exchange panel, so this is the refresh point
    /// after a load or a completed trade.
    /// </summary>
    public void UpdateUI()
    {
        foreach (Transform child in list)
        {
            int PayId = child.GetComponent<OptionData>().ID;
            if (PayId != -99)
            {
                if (!IsBought(PayId))
                {
                    child.Find("cost").gameObject.SetActive(true);
                    child.Find("bought").gameObject.SetActive(false);
                    child.Find("cost/num").GetComponent<Text>().text = LanguageBase.GetString(GameConfig.Pay.CostId[PayId]);
                }
                else
                {
                    child.Find("cost").gameObject.SetActive(false);
                    child.Find("bought").gameObject.SetActive(true);
                }
                if (GameConfig.Pay.DiscountId[PayId] > -1)
                    child.Find("limit").gameObject.SetActive(true);
                else
                    child.Find("limit").gameObject.SetActive(false);
            }
        }
        
        UpdateMoney();
        // InitExchange puts the slider back at 0, and UpdateExchange(0) hides the change markers
        // to match.
        InitExchange();
        UpdateExchange(0);
    }
    
    public void OpenExchangeUI()
    {
        exchange.gameObject.SetActive(true);
    }
    
    public void CloseExchangeUI()
    {
        exchange.gameObject.SetActive(false);
    }
           
    private void InitExchange()
    {
        exchange.Find("img_back/Slider").GetComponent<Slider>().value = 0;
        exchange.Find("img_back/Slider").GetComponent<Slider>().minValue = 0;
        // The slider's range runs from 0 to the gem count at the time of the refresh, so the
        // player cannot pick more gems than they held then.
        exchange.Find("img_back/Slider").GetComponent<Slider>().maxValue = GameData.Player.Gem;
        // The rate shown uses the same formula as GetPerMoney, so the tip matches what Exchange
        // pays out.
        exchange.Find("img_back/scaletip").GetComponent<Text>().text = string.Format(LanguageBase.GetString(447), (int)(GameData.GetEnergyScale() * GameDefine.StartGemExchangeEnergy));
    }
           
    private void UpdateMoney()
    {
        exchange.Find("img_back/gem/num").GetComponent<Text>().text = GameData.Player.Gem.ToString();
        exchange.Find("img_back/money/num").GetComponent<Text>().text = GameData.Player.Energy.ToString();
    }
           
    private void UpdateExchange(int gem)
    {
        // At 0 gems the change numbers and the -/+ markers are hidden instead of showing a zero
        // trade.
        if (gem == 0)
        {
            exchange.Find("img_back/gem/change").gameObject.SetActive(false);
            exchange.Find("img_back/gem/-").gameObject.SetActive(false);
            exchange.Find("img_back/money/change").gameObject.SetActive(false);
            exchange.Find("img_back/money/+").gameObject.SetActive(false);
        }
        else
        {
            exchange.Find("img_back/gem/change").gameObject.SetActive(true);
            exchange.Find("img_back/gem/-").gameObject.SetActive(true);
            exchange.Find("img_back/money/change").gameObject.SetActive(true);
            exchange.Find("img_back/money/+").gameObject.SetActive(true);
            exchange.Find("img_back/gem/change").GetComponent<Text>().text = gem.ToString();
            // The product is computed as a long. For example, 50,000 gems at a rate of 50,000
            // gives 2,500,000,000, which is past int's limit of 2,147,483,647.
            exchange.Find("img_back/money/change").GetComponent<Text>().text = ((long)gem * GetPerMoney()).ToString();
        }
    }
           
    public void OnExchange()
    {
        // The slider's float value is truncated, so 3.7 previews as 3.
        int num = (int)exchange.Find("img_back/Slider").GetComponent<Slider>().value;
        UpdateExchange(num);
    }
           
    public void Exchange()
    {
        int num = (int)exchange.Find("img_back/Slider").GetComponent<Slider>().value;
        // The gem count is checked again here because it may have changed since the slider's
        // maximum was set.
        if (num > 0 && GameData.Player.Gem >= num)
        {
            GameData.SetGem(-num);
            GameData.SetEnergy_L((long)num * GetPerMoney());
            GameLogic.SystemMsg(LanguageBase.GetString(448));
            // UpdateUI resets the slider to 0, with the reduced gem count as its new maximum.
            UpdateUI();
        }
    }

    private int GetPerMoney()
    {
        // The product is truncated to an int: a base of 100 with a scale of 1.257 gives 125, not
        // 126.
        return (int)(GameDefine.StartGemExchangeEnergy * GameData.GetEnergyScale());
    }
    
    void Start()
    {
        list = thisUI.Find("window/list");
        exchange = thisUI.Find("window/exchange");
    }
    
    void Update()
    {
        
    }
}
