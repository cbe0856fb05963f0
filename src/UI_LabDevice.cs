/*
 * Shows the devices of one lab as a list of rows and lets the player start building one. Either
 * OpenWindow overload stores the lab in curLabId, and LoadData then clones the hidden template row
 * once per matching device; CloseWindow destroys the clones, so each LoadData needs a DealWithData
 * before the next open. While the window is active, Update redraws every row once per
 * GameDefine.perWorldTime seconds through UpdateInfo. Build runs a chain of checks, spends money
 * and hands the device to GameLogic.LabAddDevice.
 */
using UnityEngine;
using UnityEngine.UI;
using System.IO;

public class UI_LabDevice : MonoBehaviour
{
    public Transform thisUI;
    private Transform list;

    /// <summary>
    /// Lab whose devices are listed; LoadData filters by it, and UpdateInfo uses it to find the
    /// device that lab is building.
    /// </summary>
    int curLabId;
    /// <summary>
    /// Seconds since the last periodic redraw; it is reset to zero rather than reduced, so any
    /// overshoot past perWorldTime is dropped.
    /// </summary>
    float timekeeping;
    // Start is called before the first frame update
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
        timekeeping += Time.deltaTime;
        if (timekeeping >= GameDefine.perWorldTime)
        {
            timekeeping = 0;
            UpdateUI();
        }
    }

    public void OpenWindow(GameObject lab)
    {
        curLabId = lab.GetComponent<OptionData>().ID;
        LoadData();
        thisUI.gameObject.SetActive(true);
    }

    public void OpenWindow2(int lab)
    {
        curLabId = lab;
        LoadData();
        thisUI.gameObject.SetActive(true);
    }

    public void CloseWindow()
    {
        thisUI.gameObject.SetActive(false);
        DealWithData();
    }

    public void LoadData()
    {
        thisUI.Find("window/img_name/name").GetComponent<Text>().text = LanguageBase.GetString(GameConfig.Lab.NameId[curLabId]);

        // Devices appear in the sequence their indices occur in Order, and only those whose Lab
        // entry equals curLabId. Each row's OptionData.ID is the device index j, which UpdateInfo
        // and Build use to index the device tables.
        for (int i = 0; i < GameConfig.LabDevice.Order.Length; i++)
        {
            int j = GameConfig.LabDevice.Order[i];
            if (GameConfig.LabDevice.Lab[j] == curLabId)
            {
                Transform child = Instantiate(list.Find("child"));
                child.SetParent(list, false);
                child.GetComponent<OptionData>().ID = j;

                Texture2D tex2d = (Texture2D)Resources.Load(GameConfig.LabDevice.iconPath[j]);
                Sprite s = Sprite.Create(tex2d, new Rect(new Vector2(0, 0), new Vector2(tex2d.width, tex2d.height)), new Vector2(0.5f, 0.5f));
                child.Find("icon").GetComponent<Image>().sprite = s;

                child.Find("name").GetComponent<Text>().text = LanguageBase.GetString(GameConfig.LabDevice.NameId[j]);
                child.Find("info").GetComponent<Text>().text = LanguageBase.GetString(GameConfig.LabDevice.InfoId[j]);

                UpdateInfo(child);
                child.gameObject.SetActive(true);
            }
        }
    }

    public void DealWithData()
    {
        foreach (Transform child in list)
        {
            int id = child.GetComponent<OptionData>().ID;
            if (id != -99)
            {
                Destroy(child.gameObject);
            }
        }
    }

    private void UpdateInfo(Transform child)
    {
        int id = child.GetComponent<OptionData>().ID;
        // A device shows as building only when it is the one recorded for this lab in LabBuildId.
        // Otherwise the literal string finish in LabBuild_Time marks it done, and anything else
        // shows its cost.
        if(GameData.Player.LabBuildId[curLabId] == id)
        {
            child.Find("building").gameObject.SetActive(true);
            child.Find("cost").gameObject.SetActive(false);
            child.Find("finish").gameObject.SetActive(false);

            // The value GetRealTimeLong gives for the stored start time is divided by NeedTime and
            // capped at 1, so an overdue build shows a full bar. For example, 40 against a need
            // time of 100 gives 0.4 and a countdown of 60.
            float nowProgress = GameLogic.GetRealTimeLong(GameData.Player.LabBuild_Time[id]) / GameConfig.LabDevice.NeedTime[id];
            nowProgress = Mathf.Min(1, nowProgress);
            child.Find("building").GetComponent<Slider>().value = nowProgress;
            float lefttime = GameConfig.LabDevice.NeedTime[id] - GameLogic.GetRealTimeLong(GameData.Player.LabBuild_Time[id]);
            child.Find("building/time").GetComponent<Text>().text = GameLogic.GetCountdown(lefttime);
            child.Find("building/state").GetComponent<Text>().text = LanguageBase.GetString(463);     //正在研发
        }
        else if(GameData.Player.LabBuild_Time[id] == "finish")
        {
            child.Find("building").gameObject.SetActive(false);
            child.Find("cost").gameObject.SetActive(false);
            child.Find("finish").gameObject.SetActive(true);
        }
        else
        {
            child.Find("building").gameObject.SetActive(false);
            child.Find("cost").gameObject.SetActive(true);
            child.Find("finish").gameObject.SetActive(false);
            child.Find("cost/num").GetComponent<Text>().text = GameConfig.LabDevice.Cost[id].ToString();
            GameLogic.ColorCost(-1, GameConfig.LabDevice.Cost[id], 0, child.Find("cost/num").gameObject);
        }
    }

    /// <summary>
    /// Called by Update's timer and after Build; rows are redrawn in place, not recreated.
    /// </summary>
    public void UpdateUI()
    {
        foreach (Transform child in list)
        {
            int id = child.GetComponent<OptionData>().ID;
            if (id != -99)
            {
                UpdateInfo(child);
            }
        }
    }

    /// <summary>
    /// Checks run in a fixed order and stop at the first failure with a message: already finished,
    /// the extra rule for device 8, one build per lab, the FrontUnlock prerequisite, then funds.
    /// Money is deducted only after every check passes.
    /// </summary>
    public void Build(GameObject child)
    {
        int id = child.GetComponent<OptionData>().ID;
        if (GameData.Player.LabBuild_Time[id] == "finish")
        {
           GameLogic.SystemMsg(LanguageBase.GetString(536));  //这个已经研发结束了
            return;
        }

        //找个存在的是否研发完成判定
        if (id == 8)
        {
            // Device 8 is blocked while any technology whose EffectType is 3 has a TechUnlock
            // value other than 1. The loop stops at the first such technology.
            bool haveunfinished = false;
            for (int i = 0; i < GameData.Player.TechUnlock.Count; i++)
            {
                if(GameConfig.Technology.EffectType[i] == 3)
                if(GameData.Player.TechUnlock[i] != 1)
                    {
                        haveunfinished = true;
                        break;
                    }
            }
            if (haveunfinished)
            {
                GameLogic.SystemTip(LanguageBase.GetString(464));  //需先研发以下已有的科技
                return;
            }
        }

        //实验室只能造一个
        if (GameData.Player.LabBuildId[GameConfig.LabDevice.Lab[id]] > -1)
        {
            GameLogic.SystemMsg(LanguageBase.GetString(465));
            return;
        }
        //解锁判定
        if (GameConfig.LabDevice.FrontUnlock[id] > -1 
            && GameData.Player.LabBuild_Time[GameConfig.LabDevice.FrontUnlock[id]] != "finish")
        {
            GameLogic.SystemMsg(LanguageBase.GetString(466));
            return;
        }
        if (GameData.Player.Money < GameConfig.LabDevice.Cost[id])
        {
            GameLogic.SystemMsg(LanguageBase.GetString(294));
            return;
        }
        GameData.SetMoney_L(-GameConfig.LabDevice.Cost[id]);

        GameLogic.LabAddDevice(id);

        // Redraws at once so the new building row shows without waiting for the timer.
        UpdateUI();
    }
}
