/*
 * Runs a company detail window. Opening it either pays out a pending company bonus or shows the
 * company's icon, price, purchase progress, black-tech status and assigned robot NPC. Player
 * actions write straight into per-company arrays in GameData.World, indexed by curCompany, and
 * then call UpdateUI and GameLogic.RefreshCompany to redraw. These actions include buying shares,
 * hiring a robot through an interview animation, starting robot timers, renaming, claiming gems
 * and paying to skip timers. OpenWindow must set curCompany before any other method runs, and
 * Start must cache the child panels first. While the window is visible, Update redraws it at a
 * fixed interval so countdowns advance.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class UI_Company : MonoBehaviour
{
    /// <summary>
    /// Root of the window. Its active state decides whether Update redraws and which child panels
    /// are found in Start.
    /// </summary>
    public Transform thisUI;
    /// <summary>
    /// Object that carries the GameLogic and UI_CompanyRank components, which are reached with
    /// GetComponent.
    /// </summary>
    public Transform Game;
    /// <summary>
    /// OtherCamera and UICamera are swapped on and off around the interview animation. SmallScene
    /// holds the "Npc" parent that the animated model is placed under.
    /// </summary>
    public Transform OtherCamera;
    public Transform UICamera;
    public Transform SmallScene;
    /// <summary>
    /// The four panels below are looked up from thisUI in Start, so they are null until Start has
    /// run.
    /// </summary>
    private Transform company;
    private Transform robot;
    private Transform robotlist;
    private Transform reduce;

    /// <summary>
    /// Index into every per-company array in GameData.World and GameConfig.Company. It starts at 0,
    /// not -1, so the -1 check in ChangeName only triggers if something sets it to -1.
    /// </summary>
    private int curCompany = default(int);
    /// <summary>
    /// Frame time gathered by Update until it reaches GameDefine.perWorldTime.
    /// </summary>
    private float timekeeping = default(float);

    /// <summary>
    /// A pending bonus is paid instead of opening the window. For example, a bonus of 500 adds 500
    /// to both money and monthly money, shows a tip and is zeroed. Only a later call then opens the
    /// window.
    /// </summary>
    public void OpenWindow(int company)
    {
        curCompany = company;
        if (GameData.World.CompanyBonus[curCompany] > 0)
        {
            GameData.SetMoney(GameData.World.CompanyBonus[curCompany]);
            GameData.SetMonthMoney(GameData.World.CompanyBonus[curCompany]);
            GameLogic.SystemTip(string.Format(LanguageBase.GetString(284), GameData.World.CompanyBonus[curCompany]));
            GameData.World.CompanyBonus[curCompany] = 0;
            GameLogic.RefreshCompany();
            return;
        }
        thisUI.gameObject.SetActive(true);
        LoadData();
    }

    /// <summary>
    /// DealWithData has an empty body, so closing only hides the window.
    /// </summary>
    public void CloseWindow()
    {
        thisUI.gameObject.SetActive(false);
        DealWithData();
    }

    /// <summary>
    /// Fills the parts of the panel that do not change while it is open, then calls UpdateUI for
    /// the rest.
    /// </summary>
    public void LoadData()
    {
        Texture2D t = (Texture2D)Resources.Load(GameConfig.Company.iconPath[curCompany]);
        // The sprite covers the whole loaded texture with a centred pivot. The same pattern is
        // used for every icon in this class.
        Sprite s = Sprite.Create(t, new Rect(new Vector2(), new Vector2(t.width, t.height)), new Vector2(0.5f, 0.5f));
        company.Find("icon").GetComponent<Image>().sprite = s;
        // Config colours are stored as 0–255 components, so each is divided by 255 to give Unity's
        // 0–1 range.
        company.Find("icon").GetComponent<Image>().color = new Color(GameConfig.Company.Color_R[curCompany] / 255f, GameConfig.Company.Color_G[curCompany] / 255f, GameConfig.Company.Color_B[curCompany] / 255f);
        company.Find("info").GetComponent<Text>().text = LanguageBase.GetString(GameConfig.Company.InfoId[curCompany]);
        company.Find("state/price/num").GetComponent<Text>().text = GameData.World.CompanyPrice[curCompany].ToString();
        GameLogic.ColorMoney(company.Find("state/price/num").gameObject);
        // The bonus shown is the price times CompanyBonusFactor, cut to an int. For example, 1000
        // × 0.15 shows 150.
        company.Find("state/bonus/num").GetComponent<Text>().text = ((int)(GameData.World.CompanyPrice[curCompany] * GameDefine.CompanyBonusFactor)).ToString();
        UpdateUI();
    }

    public void DealWithData()
    {

    }

    /// <summary>
    /// Redraws everything that can change: name, progress, buy button, black-tech text and the
    /// robot panel. It runs after every state change in this class and on Update's timer.
    /// </summary>
    public void UpdateUI()
    {
        company.Find("name").GetComponent<Text>().text = GameData.GetCompanyName(curCompany);
        // Progress is shown as a whole percentage of CompanyProgress. For example, 30 out of 120
        // reads "25%".
        company.Find("state/curProgress/num").GetComponent<Text>().text = (GameData.World.CompanyBuyProgress[curCompany] / GameDefine.CompanyProgress * 100).ToString("f0") + "%";
        company.Find("btn_buy/Text").GetComponent<Text>().text = string.Format(LanguageBase.GetString(266), GetCanBuyProgress());
        company.Find("btn_buy/cost").GetComponent<Text>().text = GetBuyCost().ToString();
        GameLogic.ColorCost(-1, GetBuyCost(), 0, company.Find("btn_buy/cost").gameObject);
        // The real black-tech description is revealed if any of three things holds: the robot
        // state is 1 or higher, the half effect is available, or the award state is 1 or higher.
        // Otherwise the text shows "???".
        bool getInfo = false;
        if (GameData.World.CompanyRobotState[curCompany] >= 1)
        { getInfo = true; }
        if (GameLogic.CanGetHalfBlackTechEffect(curCompany))
        { getInfo = true; }
        if (GameData.World.GetCompanyBlackAward[curCompany] >= 1)
        { getInfo = true; }
        if (GameLogic.IsBoughtCompany(curCompany))
        {
            company.Find("btn_buy").gameObject.SetActive(false);
            company.Find("buytip").gameObject.SetActive(true);
        }
        else
        {
            company.Find("btn_buy").gameObject.SetActive(true);
            company.Find("buytip").gameObject.SetActive(false);
        }
        if (getInfo)
        {
            company.Find("blacktech/txt").GetComponent<Text>().text = LanguageBase.GetString(GameConfig.Company.BlackTechInfoId[curCompany]);
        }
        else
        {
            company.Find("blacktech/txt").GetComponent<Text>().text = "???";
        }
        // For black-tech type 0, award state 1 (gem already claimed) swaps in string 280. Award
        // state 2 instead shows the claim-gem button.
        bool showGetGem = false;
        if (GameData.World.GetCompanyBlackAward[curCompany] == 1 && GameConfig.Company.BlackTechType[curCompany] == 0)
        {
            company.Find("blacktech/txt").GetComponent<Text>().text = LanguageBase.GetString(280);
        }
        if (GameData.World.GetCompanyBlackAward[curCompany] == 2 && GameConfig.Company.BlackTechType[curCompany] == 0)
        { 
            showGetGem = true; 
        }
        company.Find("blacktech/btn_getgem").gameObject.SetActive(showGetGem);
        // A robot id of -1 or lower means no robot is assigned, and the "norobot" panel is shown
        // instead.
        if (GameData.World.CompanyRobotId[curCompany] > -1)
        {
            // The NPC id is stored on the button container so that IntoLeader can read it back
            // from the clicked object.
            robot.Find("haverobot").GetComponent<OptionData>().ID = GameData.World.CompanyRobotId[curCompany];
            robot.Find("norobot").gameObject.SetActive(false);
            robot.Find("haverobot").gameObject.SetActive(true);
            int curNpc = GameData.World.CompanyRobotId[curCompany];
            Texture2D tIcon = (Texture2D)Resources.Load(GameConfig.Npc.iconPath[GameData.Npc.PrefabId[curNpc]]);
            Sprite sIcon = Sprite.Create(tIcon, new Rect(new Vector2(), new Vector2(tIcon.width, tIcon.height)), new Vector2(0.5f, 0.5f));
            robot.Find("haverobot/icon").GetComponent<Image>().sprite = sIcon;
            robot.Find("haverobot/name").GetComponent<Text>().text = GameData.Npc.Name[curNpc];
            int workState = GameData.World.CompanyRobotState[curCompany];
            robot.Find("haverobot/tip").GetComponent<Text>().text = GetRobotTip(curNpc);
            string intoLeaderText = string.Empty;
            string condition = string.Empty;
            // State 5 shows only the tip, with no timer and no action buttons.
            if (workState == 5)
            {
                robot.Find("haverobot/tip").gameObject.SetActive(true);
                robot.Find("haverobot/Slider").gameObject.SetActive(false);
                robot.Find("haverobot/btn_speedup").gameObject.SetActive(false);
                robot.Find("haverobot/btn_intoleader").gameObject.SetActive(false);
                robot.Find("haverobot/btn_lookingfor").gameObject.SetActive(false);
            }
            else if (workState == 3)
            {
                robot.Find("haverobot/tip").gameObject.SetActive(true);
                robot.Find("haverobot/Slider").gameObject.SetActive(false);
                robot.Find("haverobot/btn_speedup").gameObject.SetActive(false);
                robot.Find("haverobot/btn_intoleader").gameObject.SetActive(true);
                robot.Find("haverobot/btn_lookingfor").gameObject.SetActive(false);
                intoLeaderText = LanguageBase.GetString(275);
                // The share count picks which entry of RobotGetSharesCondition is shown as the
                // requirement for this state.
                int shareConditionIndex = GameData.World.CompanyRobotGetSharesCount[curCompany];
                condition = string.Format(LanguageBase.GetString(276), GameDefine.RobotGetSharesCondition[shareConditionIndex]);
            }
            else if (workState == 0 || workState == 2 || workState == 4)
            {
                robot.Find("haverobot/tip").gameObject.SetActive(true);
                robot.Find("haverobot/Slider").gameObject.SetActive(true);
                robot.Find("haverobot/btn_speedup").gameObject.SetActive(true);
                robot.Find("haverobot/btn_intoleader").gameObject.SetActive(false);
                robot.Find("haverobot/btn_lookingfor").gameObject.SetActive(false);
                float slider = default(float);
                string tip = string.Empty;
                float leftTime = default(float);
                if (workState == 0)
                {
                    // The slider is elapsed time over total time, capped at 1. For example, 300 of
                    // 1200 seconds gives 0.25.
                    slider = Mathf.Min(1.0f, GameLogic.GetRealTimeLong(GameData.World.StartGetCompanyBlackTechTime[curCompany]) / GameConfig.Company.GetBlackTechTime[curCompany]);
                    tip = LanguageBase.GetString(277);
                    leftTime = GameLogic.GetCompanyRobotLeftTime(0, curCompany);
                }
                else if (workState == 2)
                {
                    slider = Mathf.Min(1.0f, GameLogic.GetRealTimeLong(GameData.World.StartIntoCompanyLeaderTime[curCompany]) / GameConfig.Company.IntoLeaderTime[curCompany]);
                    tip = LanguageBase.GetString(278);
                    leftTime = GameLogic.GetCompanyRobotLeftTime(1, curCompany);
                }
                else
                {
                    slider = Mathf.Min(1.0f, GameLogic.GetRealTimeLong(GameData.World.StartIntoCompanyLeaderTime[curCompany]) / GameConfig.Company.IntoLeaderTime[curCompany]);
                    tip = LanguageBase.GetString(279);
                    leftTime = GameLogic.GetCompanyRobotLeftTime(1, curCompany);
                }
                robot.Find("haverobot/Slider").GetComponent<Slider>().value = slider;
                robot.Find("haverobot/Slider/lefttime").GetComponent<Text>().text = GameLogic.GetCountdown(leftTime);
                robot.Find("haverobot/Slider/txt_tip").GetComponent<Text>().text = tip;
            }
            else if (workState == 1)
            {
                robot.Find("haverobot/tip").gameObject.SetActive(true);
                robot.Find("haverobot/Slider").gameObject.SetActive(false);
                robot.Find("haverobot/btn_speedup").gameObject.SetActive(false);
                robot.Find("haverobot/btn_intoleader").gameObject.SetActive(true);
                string botAddInfo = string.Empty;
                // The extra share reward is shown only while the company is not bought and unused
                // entries remain in RobotGetShares.
                if (!GameLogic.IsBoughtCompany(curCompany) && GameData.World.CompanyRobotGetSharesCount[curCompany] < GameDefine.RobotGetShares.Length)
                {
                    botAddInfo = string.Format(LanguageBase.GetString(535), GameDefine.RobotGetShares[GameData.World.CompanyRobotGetSharesCount[curCompany]]);
                }
                intoLeaderText = string.Format(LanguageBase.GetString(269) + botAddInfo);
                condition = string.Format(LanguageBase.GetString(276), GetRobotGetSharesCondition());
                robot.Find("haverobot/btn_lookingfor").gameObject.SetActive(false);
            }
            else if (workState == -1)
            {
                robot.Find("haverobot/tip").gameObject.SetActive(true);
                robot.Find("haverobot/Slider").gameObject.SetActive(false);
                robot.Find("haverobot/btn_speedup").gameObject.SetActive(false);
                robot.Find("haverobot/btn_intoleader").gameObject.SetActive(false);
                robot.Find("haverobot/btn_lookingfor").gameObject.SetActive(true);
            }
            // Once the company is bought and the state is 3 or higher, both action buttons are
            // hidden, whatever the branch above decided.
            if (GameLogic.IsBoughtCompany(curCompany) && GameData.World.CompanyRobotState[curCompany] >= 3)
            {
                robot.Find("haverobot/btn_lookingfor").gameObject.SetActive(false);
                robot.Find("haverobot/btn_intoleader").gameObject.SetActive(false);
            }
            // intoLeaderText and condition are filled only in states 1 and 3. In every other state
            // these labels are set to empty.
            robot.Find("haverobot/btn_intoleader/Text").GetComponent<Text>().text = intoLeaderText;
            robot.Find("haverobot/btn_intoleader/tip").GetComponent<Text>().text = condition;
        }
        else
        {
            robot.Find("norobot").gameObject.SetActive(true);
            robot.Find("haverobot").gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Post and salary come from the values given to the NPC when it was hired in Interview_.
    /// </summary>
    private string GetRobotTip(int botId)
    {
        return string.Format(LanguageBase.GetString(285), LanguageBase.GetString(GameData.Npc.CompanyPostId[botId]), GameData.Npc.CompanySalary[botId]);
    }

    /// <summary>
    /// Stamps the current local time as a string and sets state 0. This starts the black-tech timer
    /// that UpdateUI and GetReduceCost measure from.
    /// </summary>
    public void LookingForBlackTech()
    {
        GameData.World.StartGetCompanyBlackTechTime[curCompany] = System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
        GameData.World.CompanyRobotState[curCompany] = 0;
        UpdateUI();
        GameLogic.RefreshCompany();
    }

    /// <summary>
    /// In state 1 this always returns the first condition. Otherwise it returns the entry for the
    /// current share count, or the first entry if the count is past the end. For example, a count
    /// of 2 with three entries gives entry [2].
    /// </summary>
    private int GetRobotGetSharesCondition()
    {
        int condition = GameDefine.RobotGetSharesCondition[0];
        if (GameData.World.CompanyRobotState[curCompany] != 1 && GameData.World.CompanyRobotGetSharesCount[curCompany] < GameDefine.RobotGetSharesCondition.Length)
        {
            condition = GameDefine.RobotGetSharesCondition[GameData.World.CompanyRobotGetSharesCount[curCompany]];
        }
        return condition;
    }

    /// <summary>
    /// If the robot's talent level meets the condition, the leader timer starts. State 1 moves to 2
    /// and any other state moves to 4, so later code can tell the two paths apart.
    /// </summary>
    public void IntoLeader(GameObject btnobj)
    {
        int curNpc = btnobj.GetComponent<OptionData>().ID;
        // The third argument is the last index of UpgradeNeedExp.
        if (!GameData.IsNpcTalentLvEnough(curNpc, GetRobotGetSharesCondition(), GameConfig.Work.UpgradeNeedExp.Length - 1))
        {
            GameLogic.SystemMsg(string.Format(LanguageBase.GetString(286), GameData.Npc.Name[curNpc]));
            return;
        }
        GameData.World.StartIntoCompanyLeaderTime[curCompany] = System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
        if (GameData.World.CompanyRobotState[curCompany] == 1)
        {
            GameData.World.CompanyRobotState[curCompany] = 2;
        }
        else
        {
            GameData.World.CompanyRobotState[curCompany] = 4;
        }
        UpdateUI();
        GameLogic.RefreshCompany();
    }

    /// <summary>
    /// Buys one progress step: validate, charge, report, advance progress, then apply the effects
    /// of the new progress in FinishBuy.
    /// </summary>
    public void BuyShare()
    {
        if (!CheckBuy(0))
        { return; }
        long cost = GetBuyCost();
        GameData.SetMoney_L(-cost);
        // The message is built before progress changes, so it reports the amount being bought now.
        GameLogic.SystemMsg(string.Format(LanguageBase.GetString(287), GetCanBuyProgress()));
        // When this step reaches or passes the total, progress is set to exactly CompanyProgress
        // so it never goes over.
        if (GameData.World.CompanyBuyProgress[curCompany] + GameDefine.PerBuyCompanyProgress >= GameDefine.CompanyProgress)
        {
            GameData.World.CompanyBuyProgress[curCompany] = GameDefine.CompanyProgress;
        }
        else
        {
            GameData.World.CompanyBuyProgress[curCompany] = GameData.World.CompanyBuyProgress[curCompany] + GetCanBuyProgress();
        }
        FinishBuy();
    }

    /// <summary>
    /// Multiplies before dividing so the integer division loses as little as possible. For example,
    /// a price of 20000 and a step of 5 cost 1000. The float step is cut to a long first.
    /// </summary>
    private long GetBuyCost()
    {
        return GameData.World.CompanyPrice[curCompany] * (long)GetCanBuyProgress() / 100L;
    }

    /// <summary>
    /// Returns the smaller of the remaining progress and one standard step. For example, with a
    /// total of 100, 97 bought and a step of 5, it returns 3.
    /// </summary>
    private float GetCanBuyProgress()
    {
        if (GameDefine.CompanyProgress - GameData.World.CompanyBuyProgress[curCompany] < GameDefine.PerBuyCompanyProgress)
        {
            return GameDefine.CompanyProgress - GameData.World.CompanyBuyProgress[curCompany];
        }
        return GameDefine.PerBuyCompanyProgress;
    }

    /// <summary>
    /// Applies what the new progress unlocks, then redraws this window, the company list and, if
    /// open, the rank window.
    /// </summary>
    private void FinishBuy()
    {
        string tipinfo = string.Empty;
        // At the half-effect point, several things move forward together: a state-0 robot goes to
        // 1, an unclaimed award (0) goes to 2, and a type-1 tech is marked 2 in TechUnlock.
        if (GameLogic.CanGetHalfBlackTechEffect(curCompany))
        {
            if (GameData.World.CompanyRobotState[curCompany] == 0)
            {
                GameData.World.CompanyRobotState[curCompany] = 1;
            }
            if (GameData.World.GetCompanyBlackAward[curCompany] == 0)
            {
                GameData.World.GetCompanyBlackAward[curCompany] = 2;
            }
            if (GameConfig.Company.BlackTechType[curCompany] == 1)
            {
                GameData.Player.TechUnlock[GameConfig.Company.BlackTechEffect[curCompany]] = 2;
            }
        }
        // CheckBuy refuses companies that are already bought, so this block runs on the purchase
        // that completes ownership. It then counts the purchase and may finish a state-4 robot at
        // 5.
        if (GameLogic.IsBoughtCompany(curCompany))
        {
            if (GameConfig.Company.BlackTechType[curCompany] == 1)
            {
                // Type-1 black tech is fully unlocked (value 1), its effect is applied, and the
                // event is recorded.
                GameData.Player.TechUnlock[GameConfig.Company.BlackTechEffect[curCompany]] = 1;
                GameLogic.UnlockTechEffect(GameConfig.Company.BlackTechEffect[curCompany]);
                GameData.Player.UnlockTechNum++;
                GameLogic.RecordEvent(6, curCompany);
            }
            if (GameData.World.CompanyRobotState[curCompany] == 4)
            {
                GameData.World.CompanyRobotState[curCompany] = 5;
            }
            GameLogic.CheckGoal();
            tipinfo = string.Format(LanguageBase.GetString(288), GameData.GetCompanyName(curCompany));
            GameLogic.SystemTip(tipinfo);
            GameData.Player.BuyCompanyNum++;
        }
        
        UpdateUI();
        GameLogic.RefreshCompany();
        if (Game.GetComponent<UI_CompanyRank>().thisUI.gameObject.activeSelf)
        { Game.GetComponent<UI_CompanyRank>().UpdateUI(); }
    }

    /// <summary>
    /// buyType 0 charges the cost of one step, and any other type the full price. The checks run in
    /// order: already owned, not enough money, then CanBuy, and each failure shows its own message.
    /// </summary>
    private bool CheckBuy(int buyType)
    {
        if (GameLogic.IsBoughtCompany(curCompany))
        {
            GameLogic.SystemMsg(LanguageBase.GetString(289));
            return false;
        }
        long cost = GameData.World.CompanyPrice[curCompany];
        if (buyType == 0)
        { cost = GetBuyCost(); }
        if (cost > GameData.Player.Money)
        {
            GameLogic.SystemMsg(LanguageBase.GetString(294));
            return false;
        }
        if (!CanBuy(buyType))
        {
            GameLogic.SystemMsg(LanguageBase.GetString(290));
            return false;
        }
        return true;
    }

    /// <summary>
    /// For a share purchase, CheckCondition matters only once progress is full. Any incomplete
    /// progress passes.
    /// </summary>
    private bool CanBuy(int buyType)
    {
        if (buyType == 0)
        {
            if (CheckCondition())
            { return true; }
            if (GameData.World.CompanyBuyProgress[curCompany] < GameDefine.CompanyProgress)
            { return true; }
            return false;
        }
        else
        {
            return CheckCondition();
        }
    }

    /// <summary>
    /// The player must hold at least price × BuyCompanyConditionFactor. In robot state 3, price ×
    /// IntoCompanyLeaderEffect is counted as extra money. For example, price 10000, factor 0.5 and
    /// effect 0.2 means 3000 in hand is enough.
    /// </summary>
    private bool CheckCondition()
    {
        long canMoney = GameData.Player.Money;
        long lowerCost = (long)(GameData.World.CompanyPrice[curCompany] * GameDefine.BuyCompanyConditionFactor);
        if (GameData.World.CompanyRobotState[curCompany] == 3)
        {
            canMoney += (long)(GameData.World.CompanyPrice[curCompany] * GameDefine.IntoCompanyLeaderEffect);
        }
        if (lowerCost <= canMoney)
        {
            return true;
        }
        else
        {
            return false;
        }
    }

    /// <summary>
    /// Lists up to 30 NPCs whose state is 2, who have no company and whose ability is at least
    /// InterviewCondition. Each one is shown by cloning the grid's "child" template.
    /// </summary>
    public void OpenRobotList()
    {
        robotlist.gameObject.SetActive(true);
        List<int> npcIds = new List<int>();
        int index = 0;
        for (int i = 0; i < GameData.Npcs.Count; i++)
        {
            int curNpcId = GameData.Npcs[i];
            if (GameData.Npc.State[curNpcId] == 2 && GameData.Npc.CompanyId[curNpcId] == -1 && GameData.Npc.Ability[curNpcId] >= GameDefine.InterviewCondition)
            {
                npcIds.Add(curNpcId);
                index++;
                if (index >= 30)
                {
                    break;
                }
            }
        }
        Transform grid = robotlist.Find("window/list/scroll/grid");
        for (int i = 0; i < npcIds.Count; i++)
        {
            // The template stays in the grid, and CloseRobotList later removes only the clones.
            Transform newChild = Instantiate(grid.Find("child"));
            newChild.SetParent(grid, false);
            newChild.GetComponent<OptionData>().ID = npcIds[i];
            int curNpc = npcIds[i];
            Texture2D icon = (Texture2D)Resources.Load(GameConfig.Npc.iconPath[GameData.Npc.PrefabId[curNpc]]);
            Sprite sicon = Sprite.Create(icon, new Rect(new Vector2(), new Vector2(icon.width, icon.height)), new Vector2(0.5f, 0.5f));
            newChild.Find("icon").GetComponent<Image>().sprite = sicon;
            newChild.Find("name").GetComponent<Text>().text = GameData.Npc.Name[curNpc];
            Texture2D worktexture = (Texture2D)Resources.Load(GameConfig.Work.iconPath[GameData.Npc.WorkId[curNpc]]);
            Sprite worksprite = Sprite.Create(worktexture, new Rect(new Vector2(), new Vector2(worktexture.width, worktexture.height)), new Vector2(0.5f, 0.5f));
            newChild.Find("workicon").GetComponent<Image>().sprite = worksprite;
            // The level shown is the NPC's talent in its current work.
            newChild.Find("workicon/lv").GetComponent<Text>().text = GameData.Npc.Talent[GameData.Npc.WorkId[curNpc]][curNpc].ToString();
            newChild.Find("ability/num").GetComponent<Text>().text = GameData.Npc.Ability[curNpc].ToString("f2");
            newChild.gameObject.SetActive(true);
        }
        if (npcIds.Count == 0)
        {
            robotlist.Find("window/norobottip").gameObject.SetActive(true);
        }
        else
        {
            robotlist.Find("window/norobottip").gameObject.SetActive(false);
        }
        robotlist.Find("window/txt_tip").GetComponent<Text>().text = string.Format(LanguageBase.GetString(296), GameDefine.InterviewCondition);
    }

    /// <summary>
    /// Destroys every grid entry except those whose OptionData ID is -99. The template must carry
    /// -99 to survive between openings.
    /// </summary>
    public void CloseRobotList()
    {
        Transform grid = robotlist.Find("window/list/scroll/grid");
        foreach (Transform child in grid)
        {
            int curNpc = child.GetComponent<OptionData>().ID;
            if (curNpc == -99)
            { continue; }
            Destroy(child.gameObject);
        }
        robotlist.gameObject.SetActive(false);
    }

    /// <summary>
    /// Holds the chosen NPC across the 6-second animation delay until Interview_ runs.
    /// </summary>
    int curInterviewNpcId = -1;
    /// <summary>
    /// An NPC that has already failed an interview for this company is refused straight away.
    /// Otherwise the outcome is rolled now and applied when the animation ends.
    /// </summary>
    public void Interview(GameObject child)
    {
        curInterviewNpcId = child.GetComponent<OptionData>().ID;
        if (GameData.World.CompanyInterviewRobotId[curCompany] == curInterviewNpcId)
        {
            GameLogic.SystemMsg(string.Format(LanguageBase.GetString(297), GameData.Npc.Name[curInterviewNpcId]));
            return;
        }
        // Higher ability raises the lower bound of the roll, so success (a roll above
        // RobotInterviewProb[1]) becomes more likely. For example, with a lower bound of 0.3, an
        // upper bound of 1 and a threshold of 0.6, rolls in (0.6, 1] succeed.
        if (UnityEngine.Random.Range(GameDefine.InterviewProbAddBase * GameData.Npc.Ability[curInterviewNpcId] / GameDefine.maxNpcAbility, GameDefine.RobotInterviewProb[0]) > GameDefine.RobotInterviewProb[1])
        {
            GameLogic.InterviewSuccess = true;
        }
        PlayInterviewAni();
    }

    /// <summary>
    /// Applies the outcome rolled in Interview, resets the shared success flag so the next
    /// interview starts false, and closes the list in both cases.
    /// </summary>
    private void Interview_()
    {
        if (GameLogic.InterviewSuccess)
        {
            GameData.World.CompanyRobotId[curCompany] = curInterviewNpcId;
            // The robot starts at state -1 (idle). It is moved to 1 if the half effect is
            // available, the award is pending or claimed, or every share reward is used up.
            GameData.World.CompanyRobotState[curCompany] = -1;
            if (GameLogic.CanGetHalfBlackTechEffect(curCompany))
            {
                GameData.World.CompanyRobotState[curCompany] = 1;
            }
            if (GameData.World.GetCompanyBlackAward[curCompany] == 2 || GameData.World.GetCompanyBlackAward[curCompany] == 1) 
            { 
                GameData.World.CompanyRobotState[curCompany] = 1;
            }
            if (GameData.World.CompanyRobotGetSharesCount[curCompany] >= GameDefine.RobotGetShares.Length)
            {
                GameData.World.CompanyRobotState[curCompany] = 1; 
            }
            // The hired NPC gets a random post and a salary, is bound to this company with state
            // 3, and has its work cleared.
            GameData.Npc.CompanyPostId[curInterviewNpcId] = GameDefine.CompanyPostInfoId[UnityEngine.Random.Range(0, GameDefine.CompanyPostInfoId.Length)];
            GameData.Npc.CompanySalary[curInterviewNpcId] = GameData.GetNpcCompanyPay(curInterviewNpcId, 0);
            GameData.Npc.CompanyId[curInterviewNpcId] = curCompany;
            GameData.Npc.State[curInterviewNpcId] = 3;
            GameData.Npc.WorkId[curInterviewNpcId] = -1;
            GameData.Npc.WorkState[curInterviewNpcId] = -1;
            GameData.Npc.WorkIncome[curInterviewNpcId] = 0;
            GameLogic.SystemMsg_Big(LanguageBase.GetString(298));
            GameLogic.RefreshCompany();
            UpdateUI();
        }
        else
        {
            // Remembering the failed NPC is what makes Interview refuse it next time.
            GameData.World.CompanyInterviewRobotId[curCompany] = curInterviewNpcId;
            GameLogic.SystemTip(LanguageBase.GetString(299));
        }
        GameLogic.InterviewSuccess = false;
        CloseRobotList();
    }

    /// <summary>
    /// Shows the NPC model in the small scene for 6 seconds on the other camera. It then calls
    /// StopInterviewAni by name through Invoke, and the UI cover lasts the same time.
    /// </summary>
    private void PlayInterviewAni()
    {
        OtherCamera.gameObject.SetActive(true);
        UICamera.gameObject.SetActive(false);
        GameObject prefab = Resources.Load<GameObject>(GameConfig.Npc.prefabPath[GameData.Npc.PrefabId[curInterviewNpcId]]);
        GameObject npcObj = Instantiate(prefab);
        npcObj.transform.position = new Vector3(GameDefine.SmallSceneX, GameDefine.SmallSceneY, 0);
        // With worldPositionStays false, the position set above becomes the model's local position
        // under the Npc parent.
        npcObj.transform.SetParent(SmallScene.Find("Npc"), false);
        npcObj.GetComponent<OptionData>().ID = curInterviewNpcId;
        npcObj.GetComponent<Touch2D>().index = -1;
        npcObj.GetComponent<RoleAni>().STATE_INTERVIEW = 1;
        // Layer 8 is set on the root and on every child, inactive ones included, so the whole
        // model shares one layer.
        npcObj.layer = 8;
        foreach (Transform child in npcObj.transform.GetComponentsInChildren<Transform>(true))
        {
            child.gameObject.layer = 8;
        }
        float time = 6f;
        Invoke("StopInterviewAni", time);
        Game.GetComponent<GameLogic>().ShowUICover(time);
    }

    /// <summary>
    /// Restores the UI camera and removes every model under the Npc parent before applying the
    /// interview result.
    /// </summary>
    private void StopInterviewAni()
    {
        OtherCamera.gameObject.SetActive(false);
        UICamera.gameObject.SetActive(true);
        foreach (Transform child in SmallScene.Find("Npc"))
        {
            Destroy(child.gameObject);
        }
        Interview_();
    }

    public void OpenBlackTechTip()
    {
        GameLogic.SystemTip(LanguageBase.GetString(300));
    }

    //改名
    public void OpenChangeName()
    {
        // Renaming is allowed only once purchase progress reaches ChangeCompanyNameProgress.
        if (GameData.World.CompanyBuyProgress[curCompany] < GameDefine.ChangeCompanyNameProgress)
        {
            GameLogic.SystemMsg(LanguageBase.GetString(331));
            return;
        }
        thisUI.Find("window/changename").gameObject.SetActive(true);
        thisUI.Find("window/changename/img_back/InputField").GetComponent<InputField>().text = string.Empty;
    }

    public void CloseChangeName()
    {
        thisUI.Find("window/changename").gameObject.SetActive(false);
    }

    /// <summary>
    /// Empty text is refused, and any other text is stored as the company name unchanged.
    /// </summary>
    public void ChangeName(Text name)
    {
        if (curCompany == -1)
        { return; }
        if (name.text == string.Empty)
        {
            GameLogic.SystemMsg(LanguageBase.GetString(332));
            return;
        }
        GameData.World.CompanyName[curCompany] = name.text;
        CloseChangeName();
        UpdateUI();
        GameLogic.RefreshCompany();
    }

    /// <summary>
    /// Award state 1 means the gem has been claimed, so repeat calls do nothing. The gem amount is
    /// the company's BlackTechEffect value.
    /// </summary>
    public void GetBlackAwardGem()
    {
        if (GameData.World.GetCompanyBlackAward[curCompany] == 1)
        { return; }
        GameData.SetGem(GameConfig.Company.BlackTechEffect[curCompany]);
        GameData.World.GetCompanyBlackAward[curCompany] = 1;
        UpdateUI();
    }

    public void ReduceTimeByAd()
    {
        // The company index is stored on GameLogic before ViewAd(3), so the ad result can be
        // matched to this company.
        GameLogic.viewAD_Company = curCompany;
        Game.GetComponent<GameLogic>().ViewAd(3);
    }
    public void OpenReduce()
    {
        reduce.gameObject.SetActive(true);
        reduce.Find("img_back/btn_reducebygem/cost").GetComponent<Text>().text = GetReduceCost().ToString();
        GameLogic.ColorCost(GetReduceCost(), -1, 1, reduce.Find("img_back/btn_reducebygem/cost").gameObject);
    }

    /// <summary>
    /// The cost scales with the time left on the active timer: the leader timer from state 2
    /// upward, otherwise the black-tech timer. It is clamped between MinCompanyRightNowCost and
    /// CompanyRightNowCostBase.
    /// </summary>
    private int GetReduceCost()
    {
        float maxWorkTime = GameConfig.Company.GetBlackTechTime[curCompany];
        string startTimeTxt = GameData.World.StartGetCompanyBlackTechTime[curCompany];
        if (GameData.World.CompanyRobotState[curCompany] >= 2)
        {
            maxWorkTime = GameConfig.Company.IntoLeaderTime[curCompany];
            startTimeTxt = GameData.World.StartIntoCompanyLeaderTime[curCompany];
        }
        // For example, 1800 seconds left with a base time of 3600 and a base cost of 50 gives 25.
        float cost = (maxWorkTime - GameLogic.GetRealTimeLong(startTimeTxt)) / GameDefine.CompanyRightNowCostBaseTime * GameDefine.CompanyRightNowCostBase;
        if (cost > GameDefine.CompanyRightNowCostBase)
        {
            cost = GameDefine.CompanyRightNowCostBase;
        }
        else if (cost < GameDefine.MinCompanyRightNowCost)
        {
            cost = GameDefine.MinCompanyRightNowCost;
        }
        return (int)cost;
    }

    public void CloseReduce()
    {
        reduce.gameObject.SetActive(false);
    }

    /// <summary>
    /// Charges gems equal to the current reduce cost and sets the company's CompanyReduceTime entry
    /// to 2. It then closes the panel and covers the UI for 1.1 seconds.
    /// </summary>
    public void RobotFinishRightNow()
    {
        int cost = GetReduceCost();
        if (GameData.Player.Gem < cost)
        {
            GameLogic.SystemMsg(LanguageBase.GetString(295));
            return;
        }
        GameData.SetGem(-cost);
        GameData.World.CompanyReduceTime[curCompany] = 2;
        CloseReduce();
        Game.GetComponent<GameLogic>().ShowUICover(1.1f);
    }

    /// <summary>
    /// Caches the panels that every other method reads through company, robot, robotlist and
    /// reduce.
    /// </summary>
    private void Start()
    {
        company = thisUI.Find("window/company");
        robot = thisUI.Find("window/robot");
        robotlist = thisUI.Find("window/robotlist");
        reduce = thisUI.Find("window/reduce");
    }

    /// <summary>
    /// Redraws only while the window is visible. The counter resets to 0 rather than subtracting,
    /// so any leftover time in a frame is dropped.
    /// </summary>
    private void Update()
    {
        if (!thisUI.gameObject.activeSelf)
        { return; }
        timekeeping += Time.deltaTime;
        if (timekeeping >= GameDefine.perWorldTime)
        {
            timekeeping = 0f;
            UpdateUI();
        }
    }
}
