/*
 * Shows a ranking of the player and every company, ordered by value from highest to lowest, with
 * the player's money used as the player's value. Opening the window builds one row per ranked
 * entry from a template row. While the window is visible, Update refreshes the ownership text of
 * company rows on every world tick, and closing destroys the built rows. Each row stores its entry
 * in OptionData.ID: -1 is the player, any other value is a company index, and -99 marks rows that
 * are never destroyed. Clicking a company row opens the company window on the Game object.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UI_CompanyRank : MonoBehaviour
{
    public Transform thisUI;
    public Transform Game;

    /// <summary>
    /// Grid that holds the rows. It is found in Start, so LoadData, UpdateUI and DealWithData need
    /// Start to have run first.
    /// </summary>
    private Transform list;

    /// <summary>
    /// Seconds gathered since the last refresh.
    /// </summary>
    private float timekeeping;


    #region 打开,关闭UI

    public void OpenWindow()
    {
        LoadData();
        thisUI.gameObject.SetActive(true);
    }
    public void CloseWindow()
    {
        thisUI.gameObject.SetActive(false);
        DealWithData();
    }

    #endregion


    #region 加载数据,退出处理数据

    public void LoadData()
    {
        // Ranks by insertion. -1 stands for the player and starts the list. Each company index is
        // placed before the first entry it strictly beats, so on a tie the entry already in the
        // list stays ahead, and the player stays above companies of equal value. Example: money
        // 500 and prices [300, 800, 500] give [-1], then [-1,0], then [1,-1,0], then [1,-1,2,0].
        List<int> temp_CompanyRank_ID_list = new List<int>();
        temp_CompanyRank_ID_list.Add(-1);
        long temp_money = 0;
        bool tempInserted = false;
        for (int i = 0; i < GameData.World.CompanyPrice.Count; ++i)
        {
            for (int j = 0; j < temp_CompanyRank_ID_list.Count; ++j)
            {
                if(temp_CompanyRank_ID_list[j] == -1)
                {
                    temp_money = GameData.Player.Money;
                }
                else
                {
                    temp_money = GameData.World.CompanyPrice[temp_CompanyRank_ID_list[j]];
                }

                if (GameData.World.CompanyPrice[i] > temp_money)
                {
                    temp_CompanyRank_ID_list.Insert(j, i);
                    tempInserted = true;
                    break;
                }
            }
            // A company that beats no entry goes to the end of the list.
            if (!tempInserted)
            {
                temp_CompanyRank_ID_list.Add(i);
            }
            tempInserted = false;
        }

        for (int i = 0; i < temp_CompanyRank_ID_list.Count; ++i)
        {
            // Only the first CompanyRankNum entries get a row; the rest are ranked but not shown.
            if (i < GameDefine.CompanyRankNum)
            {
                // Clones the template row. The clone's ID is overwritten just below, so
                // DealWithData will destroy it.
                Transform tempChild = Instantiate(list.Find("child"));
                tempChild.SetParent(list, false);
                tempChild.GetComponent<OptionData>().ID = temp_CompanyRank_ID_list[i];
                int temp_CompanyID = temp_CompanyRank_ID_list[i];
                if (temp_CompanyID == -1)
                {
                    Texture2D temp_CompanyIcon = (Texture2D)Resources.Load(GameDefine.MyCompanyIconPath);
                    Sprite tempSprite_CompanyIcon = Sprite.Create(temp_CompanyIcon, new Rect(new Vector2(0, 0), new Vector2(temp_CompanyIcon.width, temp_CompanyIcon.height)), new Vector2(0.5f, 0.5f));
                    tempChild.Find("icon").GetComponent<Image>().sprite = tempSprite_CompanyIcon;
                    tempChild.Find("icon").GetComponent<Image>().color = GameDefine.MyCompanyIconColor;
                    tempChild.Find("name").GetComponent<Text>().text = GameData.Player.Name;
                    tempChild.Find("info").GetComponent<Text>().text = String.Format(LanguageBase.GetString(290), GameData.Player.Name);
                    tempChild.Find("price/num").GetComponent<Text>().text = GameData.Player.Money.ToString();
                    // The player's share text is written once here. UpdateUI skips -1, so this
                    // text is not refreshed while the window is open.
                    tempChild.Find("own").GetComponent<Text>().text = String.Format(LanguageBase.GetString(461), GameData.Player.CurShare);
                }
                else
                {
                    Texture2D temp_CompanyIcon = (Texture2D)Resources.Load(GameConfig.Company.iconPath[temp_CompanyID]);
                    Sprite tempSprite_CompanyIcon = Sprite.Create(temp_CompanyIcon, new Rect(new Vector2(0, 0), new Vector2(temp_CompanyIcon.width, temp_CompanyIcon.height)), new Vector2(0.5f, 0.5f));
                    tempChild.Find("icon").GetComponent<Image>().sprite = tempSprite_CompanyIcon;
                    tempChild.Find("icon").GetComponent<Image>().color = new Color(GameConfig.Company.Color_R[temp_CompanyID] / 255f,
                    GameConfig.Company.Color_G[temp_CompanyID] / 255f, GameConfig.Company.Color_B[temp_CompanyID] / 255f);
                    tempChild.Find("name").GetComponent<Text>().text = GameData.GetCompanyName(temp_CompanyID);
                    tempChild.Find("info").GetComponent<Text>().text = LanguageBase.GetString(GameConfig.Company.InfoId[temp_CompanyID]);
                    tempChild.Find("price/num").GetComponent<Text>().text = GameData.World.CompanyPrice[temp_CompanyID].ToString();
                }
                // The rank label is the one-based position in the sorted list.
                tempChild.Find("img_rank/rank").GetComponent<Text>().text = (i + 1).ToString();
                tempChild.gameObject.SetActive(true);
            }
        }
        UpdateUI();
    }
    public void DealWithData()
    {
        foreach (Transform child in list)
        {
            // Keeps the -99 template. Destroy is deferred to the end of the frame, so removing
            // children while iterating over them works.
            int tempIndex = child.GetComponent<OptionData>().ID;
            if (tempIndex != -99)
            {
                Destroy(child.gameObject);
            }
        }
    }

    #endregion


    #region 刷新数据

    public void UpdateUI()
    {
        foreach (Transform child in list)
        {
            int tempIndex = child.GetComponent<OptionData>().ID;
            if (tempIndex != -99 && tempIndex != -1)
            {
                // A positive buy progress is shown as a percentage of GameDefine.CompanyProgress
                // with no decimals. A progress of zero or below shows text 462 instead.
                if (GameData.World.CompanyBuyProgress[tempIndex] > 0)
                {
                    float tempPercent = GameData.World.CompanyBuyProgress[tempIndex] / GameDefine.CompanyProgress * 100;
                    child.Find("own").GetComponent<Text>().text = String.Format(LanguageBase.GetString(461), tempPercent.ToString("f0"));
                }
                else
                {
                    child.Find("own").GetComponent<Text>().text = LanguageBase.GetString(462);
                }
            }
        }
    }

    #endregion


    #region 打开公司UI

    public void OpenCompanyUI(GameObject child)
    {
        int tempIndex = child.GetComponent<OptionData>().ID;
        // The player's row has no company window.
        if (tempIndex == -1)
        {
            return;
        }
        Game.GetComponent<UI_Company>().OpenWindow(tempIndex);
    }

    #endregion



    void Start()
    {
        list = thisUI.Find("window/list/scroll/grid");
    }

    // Update is called once per frame
    void Update()
    {
        if (!thisUI.gameObject.activeSelf)
        {
            return;
        }

        // Counts only while the window is visible. The counter resets to zero instead of carrying
        // the extra time over.
        timekeeping += Time.deltaTime;
        if (timekeeping >= GameDefine.perWorldTime)
        {
            timekeeping = 0;
            UpdateUI();
        }
    }
}
