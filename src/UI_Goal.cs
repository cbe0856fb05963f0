/*
 * Shows goals in two views that share one window. One view lists goal types, each with overall
 * progress and a marker for a reward that is ready. The other lists the individual goals of the
 * chosen type. Type rows already sit in the scene and are only refilled, while goal rows are
 * cloned from a template and destroyed on every rebuild. A goal state of 2 in GameData.Player.Goal
 * is treated as claimed, 1 as claimable, and any other value as in progress. Opening and closing
 * hide and restore the information display, and both rerun GameLogic.CheckGoal.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class UI_Goal : MonoBehaviour
{
    public Transform thisUI;

    /// <summary>
    /// Grid of the goal type rows.
    /// </summary>
    private Transform list;
    /// <summary>
    /// Grid of the cloned goal rows.
    /// </summary>
    private Transform goalList;

    /// <summary>
    /// Type that was last opened, so claiming an award can rebuild the same view.
    /// </summary>
    private int tempGoalType;

    #region 打开,关闭UI

    public void OpenWindow()
    {
        LoadData();
        thisUI.gameObject.SetActive(true);
        GameLogic.ShowInformation(false);
        GameLogic.CheckGoal();
    }
    public void CloseWindow()
    {
        thisUI.gameObject.SetActive(false);
        DealWithData();
        GameLogic.ShowInformation(true);
        GameLogic.CheckGoal();
    }

    #endregion


    #region 加载数据,退出处理数据

    public void LoadData()
    {
        LoadList();
    }

    public void DealWithData()
    {
        // Clears only the cloned goal rows. The type rows in list stay and are refilled by
        // LoadList.
        foreach (Transform child in goalList)
        {
            int tempIndex = child.GetComponent<OptionData>().ID;
            if (tempIndex != -99)
            {
                Destroy(child.gameObject);
            }
        }
    }

    #endregion

    public void LoadList()
    {

        // Drops the old goal rows before switching back to the type view.
        DealWithData();
        foreach (Transform child in list)
        {
            int tempIndex = child.GetComponent<OptionData>().ID;
            // The ID of each non-template row is the goal type it shows.
            if (tempIndex != -99)
            {
                float tempProgress = GameLogic.GetGoalsProgress(tempIndex);
                child.Find("Slider").GetComponent<Slider>().value = tempProgress;
                // Progress is a fraction from 0 to 1 shown with two decimals: 0.4567 gives 45.67%.
                child.Find("progress").GetComponent<Text>().text = (tempProgress * 100).ToString("f2") + "%";
                child.Find("name").GetComponent<Text>().text = LanguageBase.GetString(GameConfig.Goal.TypeNameId[tempIndex]);

                Texture2D temp_Texture2D = (Texture2D)Resources.Load(GameConfig.Goal.TypeIconPath[tempIndex]);
                Sprite tempSprite = Sprite.Create(temp_Texture2D, new Rect(new Vector2(0, 0), new Vector2(temp_Texture2D.width, temp_Texture2D.height)), new Vector2(0.5f, 0.5f));
                child.Find("icon").GetComponent<Image>().sprite = tempSprite;

                bool tempShowGoalTip = false;
                //显示奖励提醒
                for (int i = 0; i < GameData.Player.Goal.Count; ++i)
                {
                    // The marker shows when any goal of this type is claimable, skipping the two
                    // NeedRepair goal indices. Player.Goal must line up by index with
                    // GameConfig.Goal.
                    if (GameConfig.Goal.Type[i] == tempIndex && i != GameDefine.NeedRepair_GoalIndex01 && i != GameDefine.NeedRepair_GoalIndex02 &&
                    GameData.Player.Goal[i] == 1)
                    {
                        tempShowGoalTip = true;
                        break;
                    }
                }
                child.Find("tip").gameObject.SetActive(tempShowGoalTip);

                child.gameObject.SetActive(true);
            }
        }
        // Shows the type view and hides the content view.
        thisUI.Find("window/list").gameObject.SetActive(true);
        thisUI.Find("window/content").gameObject.SetActive(false);
        UpdateSkyNet();
    }

    void UpdateSkyNet()
    {
        float tempProgress = GameData.GetAllGoalProgress();
        string text = LanguageBase.GetString(526);
        // Text 527 replaces text 526 once overall progress reaches 1.
        if(tempProgress >= 1)
        {
            text = LanguageBase.GetString(527);
        }
        thisUI.Find("window/list/skynet/Slider").GetComponent<Slider>().value = tempProgress;
        thisUI.Find("window/list/skynet/Image/Text").GetComponent<Text>().text = text;
    }

    public void LoadGoals(GameObject goal)
    {
        int tempIndex = goal.GetComponent<OptionData>().ID;
        // Remembered so GetAward can rebuild this same type.
        tempGoalType = tempIndex;
        LoadGoals_(tempIndex);
        thisUI.Find("window/list").gameObject.SetActive(false);
        thisUI.Find("window/content").gameObject.SetActive(true);
    }

    void LoadGoals_(int goalType)
    {

        DealWithData();
        for (int i = 0; i < GameConfig.Goal.InfoId.Length; ++i)
        {
            // Uses the same type filter and the same excluded indices as the marker in LoadList.
            if (GameConfig.Goal.Type[i] == goalType && i != GameDefine.NeedRepair_GoalIndex01 && i != GameDefine.NeedRepair_GoalIndex02)
            {
                Transform tempChild = Instantiate(goalList.Find("child"));
                tempChild.SetParent(goalList, false);
                tempChild.GetComponent<OptionData>().ID = i;

                // Claimed goals show only the finished mark. Other goals show their progress, the
                // icon and amount of their award, and the claim button only in state 1.
                if (GameData.Player.Goal[i] == 2)
                {
                    tempChild.Find("finish").gameObject.SetActive(true);
                    tempChild.Find("processing").gameObject.SetActive(false);
                }
                else
                {

                    tempChild.Find("finish").gameObject.SetActive(false);
                    tempChild.Find("processing").gameObject.SetActive(true);

                    float tempProgress = GameLogic.GetOneGoalProgress(i);
                    tempChild.Find("processing/progress/Slider").GetComponent<Slider>().value = tempProgress;

                    tempChild.Find("processing/progress/txt").GetComponent<Text>().text = (tempProgress * 100).ToString("f2") + "%";

                    Texture2D temp_Texture2D = (Texture2D)Resources.Load(GameDefine.AwardIconPath[GameConfig.Goal.AwardType[i]]);
                    Sprite tempSprite = Sprite.Create(temp_Texture2D, new Rect(new Vector2(0, 0), new Vector2(temp_Texture2D.width, temp_Texture2D.height)), new Vector2(0.5f, 0.5f));
                    tempChild.Find("processing/award/icon").GetComponent<Image>().sprite = tempSprite;

                    tempChild.Find("processing/award/num").GetComponent<Text>().text = GameConfig.Goal.Award[i].ToString();
                    if (GameData.Player.Goal[i] == 1)
                    {
                        tempChild.Find("processing/award/btn_get").gameObject.SetActive(true);
                    }
                    else
                    {
                        tempChild.Find("processing/award/btn_get").gameObject.SetActive(false);
                    }
                }

                tempChild.Find("name").GetComponent<Text>().text = LanguageBase.GetString(GameConfig.Goal.InfoId[i]);
                Texture2D temp_Texture2D1 = (Texture2D)Resources.Load(GameConfig.Goal.iconPath[i]);
                Sprite tempSprite1 = Sprite.Create(temp_Texture2D1, new Rect(new Vector2(0, 0), new Vector2(temp_Texture2D1.width, temp_Texture2D1.height)), new Vector2(0.5f, 0.5f));
                tempChild.Find("icon").GetComponent<Image>().sprite = tempSprite1;
                tempChild.gameObject.SetActive(true);
            }
        }

    }

    public void GetAward(GameObject goal)
    {
        int tempIndex = goal.GetComponent<OptionData>().ID;
        GameData.GetAward(GameConfig.Goal.AwardType[tempIndex], GameConfig.Goal.Award[tempIndex]);
        // Marks the goal claimed and rebuilds the current type's rows so its claim button
        // disappears.
        GameData.Player.Goal[tempIndex] = 2;
        LoadGoals_(tempGoalType);
        GameLogic.CheckGoal();
    }

    public void CloseFinalInfo()
    {
        thisUI.Find("window/final").gameObject.SetActive(false);
    }

    void Start()
    {
        // Both grids are found in Start, so LoadList and LoadGoals need Start to have run.
        list = thisUI.Find("window/list/scroll/grid");
        goalList = thisUI.Find("window/content/list/scroll/grid");
    }

    // Update is called once per frame
    void Update()
    {

    }
}
