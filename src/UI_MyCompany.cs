/*
 * Shows the player's company card and event record, plus dialogs for buying back shares and for
 * renaming. Start caches the card and the record grid, which the other methods use, so they work
 * only after Start has run. LoadData sets the icon, clones one row per record with the newest
 * first, then UpdateUI writes the name, last-year money and share; CloseWindow destroys the cloned
 * rows. ReBuyShare and ChangeName change GameData.Player and then call UpdateUI to redraw the
 * card.
 */
using UnityEngine;
using UnityEngine.UI;

public class UI_MyCompany : MonoBehaviour
{
    public Transform thisUI;
    public Transform Game;

    private Transform company;
    private Transform record;

    // Start is called before the first frame update
    void Start()
    {
        company = thisUI.Find("window/company");
        record = thisUI.Find("window/record/scroll/grid");
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void OpenWindow()
    {
        GuideTip.CloseGuideTip(14);

        thisUI.gameObject.SetActive(true);
        LoadData();
    }

    public void CloseWindow()
    {
        thisUI.gameObject.SetActive(false);
        DealWithData();
    }

    public void LoadData()
    {
        //icon
        Texture2D tex2d = (Texture2D)Resources.Load(GameDefine.MyCompanyIconPath);
        Sprite s = Sprite.Create(tex2d, new Rect(new Vector2(0, 0), new Vector2(tex2d.width, tex2d.height)), new Vector2(0.5f, 0.5f));
        company.Find("icon").GetComponent<Image>().sprite = s;
        // A three-component Color has alpha 1, so only the first three entries of
        // MyCompanyIconColor tint the icon.
        company.Find("icon").GetComponent<Image>().color = new Color(GameDefine.MyCompanyIconColor[0], GameDefine.MyCompanyIconColor[1], GameDefine.MyCompanyIconColor[2]);

        //record
        for (int i = GameData.Player.EventRecord.Count - 1; i >= 0; i--)
        {
            Transform child = Instantiate(record.Find("child"));
            child.SetParent(record, false);
            child.GetComponent<OptionData>().ID = i;

            child.Find("txt").GetComponent<Text>().text = GameData.Player.EventRecord[i];

            child.gameObject.SetActive(true);
        }

        UpdateUI();
        // Coloured after UpdateUI has written the price, which ColorMoney reads back.
        GameLogic.ColorMoney(company.Find("state/price/num").gameObject);
    }

    public void DealWithData()
    {
        foreach (Transform child in record)
        {
            int id = child.GetComponent<OptionData>().ID;
            if (id != -99)
            {
                Destroy(child.gameObject);
            }
        }

    }

    private void UpdateUI()
    {
        company.Find("name").GetComponent<Text>().text = GameData.Player.Name;
        company.Find("state/price/num").GetComponent<Text>().text = GameData.Player.LastYearMoney.ToString();
        company.Find("state/share/num").GetComponent<Text>().text = GameData.Player.CurShare.ToString() + "%";

        // The buy-back button is shown only while CurShare is below 100.
        bool canbuy = false;
        if (GameData.Player.CurShare < 100)
        {
            canbuy = true;
        }
        company.Find("btn_rebuyshare").gameObject.SetActive(canbuy);
    }

    public void ReBuyShare()
    {
        if(GameData.Player.CurShare >= 100)
        {
            return;
        }

        // The cost is computed before CurShare changes. The same GetCanBuyProgress result is then
        // added to CurShare and reported in the message.
        long needcost = GetBuyCost();
        //钱不够
        if (GameData.Player.Money < needcost)
        {
            GameLogic.SystemMsg(LanguageBase.GetString(294)); // 资金不足
            return;
        }

        GameData.SetMoney_L( -needcost);

        float gain = GetCanBuyProgress();
        GameData.Player.CurShare += GetCanBuyProgress();

        GameLogic.SystemMsg(string.Format(LanguageBase.GetString(467), gain));
        CloseReBuyShare();
        UpdateUI();
    }

    /// <summary>
    /// Example: LastYearMoney 5000, progress 10 and factor 2 give 5000 * 10 / 100 * 2 = 1000. The
    /// progress is cut to a whole number and the division by 100 is integer, so 7.5 becomes 7 and
    /// any remainder is dropped before the factor applies.
    /// </summary>
    private long GetBuyCost()
    {
        return GameData.Player.LastYearMoney * (long)GetCanBuyProgress() / 100 * (int)GameDefine.ReBuyShareEventFactor;
    }

    /// <summary>
    /// Returns the smaller of the room left up to CompanyProgress and BuyShareEventShare. With
    /// CompanyProgress 100, CurShare 95 and BuyShareEventShare 10 it gives 5.
    /// </summary>
    private float GetCanBuyProgress()
    {
        if (GameDefine.CompanyProgress - GameData.Player.CurShare < GameDefine.BuyShareEventShare)
        {
            return GameDefine.CompanyProgress - GameData.Player.CurShare;
        }
        return GameDefine.BuyShareEventShare;
    }

    public void OpenReBuyShare()
    {
        thisUI.Find("window/rebuyshare").gameObject.SetActive(true);

        thisUI.Find("window/rebuyshare/img_back/img_txtback/txt_tip").GetComponent<Text>().text =
            string.Format(LanguageBase.GetString(333), GetBuyCost(), GetCanBuyProgress());
    }

    public void CloseReBuyShare()
    {
        thisUI.Find("window/rebuyshare").gameObject.SetActive(false);
    }

    public void OpenChangeName()
    {
        thisUI.Find("window/changename").gameObject.SetActive(true);
        // The input is cleared on each open, so text from an earlier attempt never carries over.
        thisUI.Find("window/changename/img_back/InputField").GetComponent<InputField>().text = string.Empty;
    }

    public void CloseChangeName()
    {
        thisUI.Find("window/changename").gameObject.SetActive(false);
    }

    public void ChangeName(Text name)
    {
        // Only an exactly empty string is rejected; a name made only of spaces is accepted.
        if(name.text == string.Empty)
        {
            GameLogic.SystemMsg(LanguageBase.GetString(332));
            return;
        }
        GameData.Player.Name = name.text;
        CloseChangeName();
        UpdateUI();
        GameLogic.RefreshCompany();
    }
}
