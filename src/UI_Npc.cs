/*
 * Drives the robot production window: starting a timed build for money, paying gems to skip the
 * wait, and showing the idle-robot count and the draw cooldown. Start caches the reduce dialog and
 * the cost text that OpenReduce and UpdateCost need. UpdateUI rebuilds every shown value from
 * GameData.Player on open, after ProduceNpc, and every perWorldTime seconds while the window is
 * active. The production state lives in IsProduceNpc and ProduceNpc_Time, which ProduceNpc sets.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class UI_Npc : MonoBehaviour
{
    private float timekeeping;
    public Transform thisUI;
    Transform reduce;

    // Start is called before the first frame update
    void Start()
    {
        reduce = thisUI.Find("window/reduce");
        costobj = thisUI.Find("window/btn_produce/cost/num").gameObject;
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

    public void OpenWindow()
    {
        GuideTip.CloseGuideTip(0);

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
        UpdateUI();
    }

    public void DealWithData()
    {

    }

    //零时信息更新
    private void UpdateUI()
    {

        // While IsProduceNpc is 1, the slider and reduce-time button replace the produce button
        // and the robot animation runs. The slider is the value GetRealTimeLong gives for
        // ProduceNpc_Time divided by GetProduceNpcTime.
        if (GameData.Player.IsProduceNpc == 1)
        {
            if(!thisUI.Find("window/Slider").gameObject.activeSelf)
            {
                thisUI.Find("window/Slider").gameObject.SetActive(true);
            } 
            thisUI.Find("window/btn_produce").gameObject.SetActive(false);
            thisUI.Find("window/btn_reducetime").gameObject.SetActive(true);
            float tottime = GameLogic.GetProduceNpcTime();
            thisUI.Find("window/Slider").GetComponent<Slider>().value = GameLogic.GetRealTimeLong(GameData.Player.ProduceNpc_Time) / tottime;
            thisUI.Find("window/Slider/lefttime").GetComponent<Text>().text = GameLogic.GetCountdown(tottime - GameLogic.GetRealTimeLong(GameData.Player.ProduceNpc_Time));

            thisUI.Find("window/robot").GetComponent<Animator>().SetBool("produce", true);
        }
        else
        {
            thisUI.Find("window/Slider").gameObject.SetActive(false);
            thisUI.Find("window/btn_produce").gameObject.SetActive(true);
            thisUI.Find("window/btn_reducetime").gameObject.SetActive(false);

            thisUI.Find("window/robot").GetComponent<Animator>().SetBool("produce", false);
        }


        // When the value changes, assigning isOn fires the toggle's onValueChanged listeners, so
        // any handler attached to it runs here too.
        thisUI.Find("window/tog_auto").GetComponent<Toggle>().isOn = GameLogic.IsAutoStudyNpc();

        thisUI.Find("window/npcnum_idle/name/num").GetComponent<Text>().text = GameData.GetNpcNum()[0].ToString();

        // Cleared first so the countdown disappears when the cooldown has ended or no draw has
        // happened.
        thisUI.Find("window/btn_chou/countdown").GetComponent<Text>().text = string.Empty;
        if (GameData.Player.Chou_Time != string.Empty)
        {
            float remainingtime = GameDefine.ChouTime - GameLogic.GetRealTimeLong(GameData.Player.Chou_Time);
            if(remainingtime > 0)
            {
                thisUI.Find("window/btn_chou/countdown").GetComponent<Text>().text = GameLogic.GetCountdown(remainingtime);
            }
        }

        UpdateCost();
    }

    /// <summary>
    /// Cached in Start and read only by UpdateCost.
    /// </summary>
    GameObject costobj;

    void UpdateCost()
    {
        costobj.GetComponent<Text>().text = GameDefine.ProduceNpcCost.ToString();
        GameLogic.ColorCost(GameDefine.ProduceNpcCost, -1, 0, costobj);
    }

    /// <summary>
    /// Refuses, in this order, when the robot count cap is reached, when a build is already
    /// running, and when money is short. Only after that is the cost charged and the start time
    /// stamped.
    /// </summary>
    public void ProduceNpc()
    {
        //机器人数量达到上限
        if(GameData.Npcs.Count >= GameDefine.MaxProduceRobotCount)
        {
            GameLogic.SystemMsg(LanguageBase.GetString(565));
            return;
        }

        if (GameData.Player.IsProduceNpc == 1)
        {
            GameLogic.SystemMsg(LanguageBase.GetString(469));    //正在生产中
            return;
        }
        if (GameDefine.ProduceNpcCost > GameData.Player.Money)
        {
            GameLogic.SystemMsg(LanguageBase.GetString(294));   // 资金不足
            return;
        }

        GuideTip.CloseGuideTip(1);

        GameData.SetMoney(- GameDefine.ProduceNpcCost);
        GameData.Player.IsProduceNpc = 1;
        GameData.Player.ProduceNpc_Time = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");    //开始生产
        UpdateUI();
    }

    public void OpenReduce()
    {
        reduce.gameObject.SetActive(true);

        reduce.Find("img_back/btn_reducebygem/cost").GetComponent<Text>().text = GetReduceCost().ToString();
        GameLogic.ColorCost(GetReduceCost(), -1, 1, reduce.Find("img_back/btn_reducebygem/cost").gameObject);
    }

    private int GetReduceCost()
    {
        // Cost scales with the share of ProduceNpcTime still left, clamped between
        // MinProduceNpcRightNowCost and ProduceNpcRightNowCost, then cut to an int. With 150 of
        // 600 elapsed and a full cost of 40 it gives 0.75 * 40 = 30; with 590 elapsed the raw
        // value is about 0.67 and is raised to the minimum.
        float cost = ((GameDefine.ProduceNpcTime - GameLogic.GetRealTimeLong(GameData.Player.ProduceNpc_Time))
            / GameDefine.ProduceNpcTime) * GameDefine.ProduceNpcRightNowCost;
        if (cost > GameDefine.ProduceNpcRightNowCost)
        {
            cost = GameDefine.ProduceNpcRightNowCost;
        }
        else if(cost < GameDefine.MinProduceNpcRightNowCost)
        {
            cost = GameDefine.MinProduceNpcRightNowCost;
        }

        return (int)cost;
    }

    public void CloseReduce()
    {
        reduce.gameObject.SetActive(false);
    }

    public void ProduceNow()
    {
        // The cost is recomputed at click time, so it can be lower than the figure OpenReduce
        // showed.
        int gemnum = GetReduceCost();
        if (GameData.Player.Gem < gemnum)
        {
            GameLogic.SystemMsg(LanguageBase.GetString(295)); // 星钻不足
            return;
        }

        GameData.SetGem(- gemnum);
        GameLogic.ProduceNpc();
        CloseReduce();
    }
}
