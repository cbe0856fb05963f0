/*
 * Plays the running world through the Play harness: the clock and its display, robots leaving a
 * lab for a job, the job board's income and human deals, research, the world map, calendar news
 * with taxes, dark-technology gem payouts and goals. Begin gives a new game with the first news
 * closed, and SendToWork puts robot 0 into its first job. Tests jump to a state by setting
 * GameData fields directly, such as a start time in the past through Play.Ago or a chosen date,
 * then wait game seconds and check data, saves and shown UI.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// Issue 7, jobs 1-5 and 11-13: world clock, jobs, job board, research, world map, news, dark-tech gems, goals.
public class WorldTests
{
    // A new player past the first news tip and the news list it opens.
    static void Begin()
    {
        Play.NewGame();
        Play.CloseTips();
        Play.Click("UI_News.CloseWindow");
    }

    // Robot 0 leaves lab 0 and takes its first (Hardware) job.
    static void SendToWork()
    {
        Play.Click("GameLogic.NpcLeaveLab_BtnClick Scene/Lab/lab0/Canvas/npc/btn_leave");
        Play.CloseTips();
        Play.Click("UI_SelectWork.SelectWork Canvas/UI/ui_selectwork/window/list/scroll/grid#0");
    }



    [Fact]
    public void ClockTicksEverySecondAndTheHudShowsIt()
    {
        Begin();
        // World.Time holds year, month, week, day and a last step that advances once per second
        // and rolls over after 5: ten ticks take day 1 step 1 to day 3 step 1.
        Assert.Equal(new[] { 2030, 1, 1, 1, 1 }, GameData.World.Time);
        Play.Wait(10);
        Assert.Equal(new[] { 2030, 1, 1, 3, 1 }, GameData.World.Time);
        Assert.Equal("2030", Play.Text("Canvas/UI/information/time/year"));
        Assert.Equal(string.Format(LanguageBase.GetString(10), 1), Play.Text("Canvas/UI/information/time/week"));
        // The week bar fits 15 days of 5 steps, 75 in all: day 3 step 1 reads ((3 - 1) * 5 + 1) /
        // 75 = 11/75.
        Assert.Equal(11 / 75f, GameObject.Find("Canvas/UI/information/time/Slider").GetComponent<Slider>().value, 4);
        // A new player holds 150000 money and 100 gems, and the research badge shows while no
        // research runs.
        Assert.Equal("150000", Play.Text("Canvas/UI/information/money/num"));
        Assert.Equal("100", Play.Text("Canvas/UI/information/gem/num"));
        Assert.True(Play.Shown("Canvas/UI/function/img_back/btn_tech/tip"));

        // Ten billion and more is shortened; a running research takes the research badge away.
        GameData.Player.Money = 12500000000;
        Play.Click("UI_Technology.OpenWindow");
        Play.Click("UI_Technology.GotoResearch Canvas/UI/ui_technology/window/list/scroll/grid#0");
        Play.Click("UI_Technology.CloseWindow");
        Play.Wait(1);
        Assert.Equal("12.50 B", Play.Text("Canvas/UI/information/money/num"));
        Assert.False(Play.Shown("Canvas/UI/function/img_back/btn_tech/tip"));

        // A tip (here: the research is done) stops the clock until it is closed.
        GameData.Player.Research_Time = Play.Ago(31);
        Play.Wait(1);
        int[] held = (int[])GameData.World.Time.Clone();
        Play.Wait(5);
        Assert.Equal(held, GameData.World.Time);
        Play.CloseTips();
        Play.Wait(5);
        Assert.Equal(5, GameLogic.GetTimeLong(held));
        Play.NoErrors();
    }

    [Fact]
    public void ALeavingRobotChoosesItsJobAndTheFirstOpensTheBoard()
    {
        Begin();
        Play.Click("GameLogic.NpcLeaveLab_BtnClick Scene/Lab/lab0/Canvas/npc/btn_leave");
        Assert.True(Play.Shown("Canvas/UI/ui_selectwork"));
        // The job picker opens with the clock stopped.
        Assert.False(GameLogic.TimeGo);
        // Only the talents it has are offered: a new robot has Hardware only.
        Assert.Equal(2, GameObject.Find("Canvas/UI/ui_selectwork/window/list/scroll/grid").transform.childCount);
        Play.CloseTips();
        Play.Click("UI_SelectWork.SelectWork Canvas/UI/ui_selectwork/window/list/scroll/grid#0");
        // Choosing job 0 sets the robot working (State 2), out of any lab (Lab -1), WorkState 0,
        // with a start under 5 real seconds ago; the first time also sets IsFirstRobotGotoWork,
        // unlocks the board button and opens the board a second later.
        Assert.True(Play.Shows(321));
        Assert.Equal(0, GameData.Npc.WorkId[0]);
        Assert.Equal(2, GameData.Npc.State[0]);
        Assert.Equal(-1, GameData.Npc.Lab[0]);
        Assert.Equal(0, GameData.Npc.WorkState[0]);
        Assert.True(GameLogic.GetRealTimeLong(GameData.Npc.StartWork_Time[0]) < 5);
        Assert.Equal(1, GameData.Player.IsFirstRobotGotoWork);
        Assert.False(Play.Shown("Canvas/UI/function2/btn_outside/lock"));
        Play.Wait(1);
        Assert.True(Play.Shown("Canvas/UI/ui_outside"));
        Assert.False(Play.Shown("Canvas/UI/ui_selectwork"));

        // The next robot (auto-study took it into lab 0) leaves with the picker closed unchosen: the
        // tick gives it its job and a work place, without the board opening.
        Play.Click("UI_Outside.CloseWindow");
        Play.CloseTips();
        Play.Wait(4);
        // Within 4 s auto-study has put robot 1 into lab 0.
        Assert.Equal(1, GameData.Lab.NpcId[0]);
        Play.Click("GameLogic.NpcLeaveLab_BtnClick Scene/Lab/lab0/Canvas/npc/btn_leave");
        Play.CloseTips();
        Play.Click("UI_SelectWork.CloseWindow");
        Play.Wait(1);
        // The unchosen robot still gets job 0 and a place index from 0 to maxWorkPlace - 1, whose
        // portrait shows when the board opens.
        Assert.Equal(0, GameData.Npc.WorkId[1]);
        Assert.InRange(GameData.Npc.WorkPlaceId[1], 0, GameDefine.maxWorkPlace - 1);
        Assert.False(Play.Shown("Canvas/UI/ui_outside"));
        Play.Click("UI_Outside.OpenWindow");
        Play.Wait(1);
        Assert.True(Play.Shown("Canvas/UI/ui_outside/window/world/map/portrait (" + GameData.Npc.WorkPlaceId[1] + ")"));
        Play.Click("UI_Outside.CloseWindow");

        Play.Do("pause");
        // Pausing saves: the three robots' work ids are stored pipe-joined, robot 2 with -1 for no
        // job.
        Assert.Equal(1, PlayerPrefs.GetInt("0IsFirstRobotGotoWork"));
        Assert.Equal("0|0|-1", PlayerPrefs.GetString("0Npc_WorkId"));
        Play.NoErrors();
    }

    [Fact]
    public void TheJobBoardCollectsTheJobPoolAndCalmsHumans()
    {
        Begin();
        UnityEngine.Random.InitState(3);
        Play.Click("UI_Outside.OpenWindow");
        // Before any robot works, the board shows toast 405 and is closed within a second.
        Assert.True(Play.Shows(405));
        Play.Wait(1);
        Assert.False(Play.Shown("Canvas/UI/ui_outside"));

        SendToWork();
        Play.Wait(1);
        Play.CloseTips();
        // A start 301 s back lets the next tick pay into WorkIncome[0]; with seed 3 the pool lies
        // between 4500 and 5500.
        GameData.Npc.StartWork_Time[0] = Play.Ago(301);
        Play.Wait(1);
        int pool = GameData.World.WorkIncome[0];
        Assert.InRange(pool, 4500, 5500);
        Assert.True(Play.Shown("Canvas/UI/ui_outside/window/info/income/btn_getincome"));
        long money = GameData.Player.Money;
        // Collecting moves the whole pool into Money and MonthMoney and zeroes it and its label.
        Play.Click("UI_Outside.ObtainIncome Canvas/UI/ui_outside/window/info");
        Assert.Equal(money + pool, GameData.Player.Money);
        Assert.Equal(pool, GameData.Player.MonthMoney);
        Assert.Equal(0, GameData.World.WorkIncome[0]);
        Assert.Equal("0", Play.Text("Canvas/UI/ui_outside/window/info/income/num"));

        Play.Click("UI_Outside.OpenBotList");
        Assert.True(Play.Shown("Canvas/UI/ui_outside/window/botlist"));
        Assert.Equal(GameData.Npc.Name[0], Play.Row("Canvas/UI/ui_outside/window/botlist/list/scroll/grid", 0).Find("name").GetComponent<Text>().text);
        Play.Click("UI_Outside.CloseBotList");

        // Resistance at level 1: the cheap deal costs 10000 and takes about 500 off it.
        GameData.World.HumanReplyLevel[0] = 1;
        GameData.World.HumanReplyExp[0] = 1500;
        Play.Click("UI_Outside.OpenHumanUI");
        Assert.Equal(LanguageBase.GetString(GameConfig.Human.LongInfoId[1]), Play.Text("Canvas/UI/ui_outside/window/humanUI/content/info"));
        money = GameData.Player.Money;
        // The cheap deal costs 10000, cuts resistance from 1500 to within 900..1100, sets the cost
        // factor to 1.5 and closes the panel.
        Play.Click("UI_Outside.HumanDeal 0");
        Assert.True(Play.Shows(410));
        Assert.Equal(money - 10000, GameData.Player.Money);
        Assert.InRange(GameData.World.HumanReplyExp[0], 900, 1100);
        Assert.Equal(1.5f, GameData.World.HumanDealCostFactor[0]);
        Assert.False(Play.Shown("Canvas/UI/ui_outside/window/humanUI"));

        // At 1000 money the second deal is refused with 294, leaving money and factor as they
        // were.
        GameData.Player.Money = 1000;
        Play.Click("UI_Outside.OpenHumanUI");
        Play.Click("UI_Outside.HumanDeal 1");
        Assert.True(Play.Shows(294));
        Assert.Equal(1000, GameData.Player.Money);
        Assert.Equal(1.5f, GameData.World.HumanDealCostFactor[0]);

        // A faulted robot: repairing all costs a gem each.
        GameData.Npc.ErrorState[0] = 2;
        // With 0 gems repair is refused (295) and the fault stays; 1 gem repairs the one faulted
        // robot and leaves 0.
        GameData.Player.Gem = 0;
        Play.Click("UI_Outside.RepairAll");
        Assert.True(Play.Shows(295));
        Assert.Equal(2, GameData.Npc.ErrorState[0]);
        GameData.Player.Gem = 1;
        Play.Click("UI_Outside.RepairAll");
        Assert.Equal(0, GameData.Npc.ErrorState[0]);
        Assert.Equal(0, GameData.Player.Gem);
        Play.NoErrors();
    }

    [Fact]
    public void ResearchPaysRunsAndUnlocks()
    {
        Begin();
        Play.Click("UI_Technology.OpenWindow");
        const string grid = "UI_Technology.GotoResearch Canvas/UI/ui_technology/window/list/scroll/grid#";
        // Tech 12 is refused with 475 at the starting 150000, and nothing is spent.
        Play.Click(grid + "12");
        Assert.True(Play.Shows(475));
        Assert.Equal(-1, GameData.Player.ResearchTechId);
        Assert.Equal(150000, GameData.Player.Money);

        // Tech 0 costs 30000 (150000 to 120000); with it running, tech 9 gets 473 instead of
        // starting.
        Play.Click(grid + "0");
        Assert.Equal(0, GameData.Player.ResearchTechId);
        Assert.Equal(120000, GameData.Player.Money);
        Play.Click(grid + "9");
        Assert.True(Play.Shows(473));
        Assert.Equal(0, GameData.Player.ResearchTechId);
        Play.Wait(1);
        Assert.True(Play.Shown("Canvas/UI/ui_technology/window/research"));

        int energy = GameData.Npc.maxEnergy[0];
        // Once finished, research 0 is unlocked and counted, the slot frees and robot 0's
        // maxEnergy rises by 500; choosing it again gives 474.
        GameData.Player.Research_Time = Play.Ago(31);
        Play.Wait(1);
        Assert.True(Play.Shows(324));
        Assert.Equal(1, GameData.Player.TechUnlock[0]);
        Assert.Equal(1, GameData.Player.UnlockTechNum);
        Assert.Equal(-1, GameData.Player.ResearchTechId);
        Assert.Equal(energy + 500, GameData.Npc.maxEnergy[0]);
        Assert.True(Play.Row("Canvas/UI/ui_technology/window/list/scroll/grid", 0).Find("unLock").gameObject.activeSelf);
        Play.CloseTips();
        Play.Click(grid + "0");
        Assert.True(Play.Shows(474));

        // The next one is cut by a video (once), then finished with gems.
        Play.Click(grid + "9");
        // The video cuts tech 9's time to 45 * 0.6 = 27; a second video only shows 374.
        Play.Click("GameLogic.ViewAd 2");
        Assert.Equal(1, GameData.Player.IsViewAD_ReduceResearchTime);
        Assert.Equal(45 * 0.6f, GameLogic.GetResearchTechTime(9), 3);
        Play.Click("GameLogic.ViewAd 2");
        Assert.True(Play.Shows(374));
        Play.Click("UI_Technology.OpenReduce");
        // Finishing costs 100 gems here: 99 is refused with 295, while 100 completes tech 9,
        // leaves 0 gems, resets the video flag and hides the reduce panel.
        GameData.Player.Gem = 99;
        Play.Click("UI_Technology.FinishResearch");
        Assert.True(Play.Shows(295));
        Assert.Equal(9, GameData.Player.ResearchTechId);
        GameData.Player.Gem = 100;
        Play.Click("UI_Technology.FinishResearch");
        Assert.Equal(1, GameData.Player.TechUnlock[9]);
        Assert.Equal(0, GameData.Player.Gem);
        Assert.Equal(-1, GameData.Player.IsViewAD_ReduceResearchTime);
        Assert.False(Play.Shown("Canvas/UI/ui_technology/window/reduce"));

        // Tech 13 at 1000 money is refused with 294 and nothing starts.
        GameData.Player.Money = 1000;
        Play.Click(grid + "13");
        Assert.True(Play.Shows(294));
        Assert.Equal(-1, GameData.Player.ResearchTechId);
        Assert.Equal(1000, GameData.Player.Money);

        // A dark technology (held half through its company) opens that company.
        GameData.World.CompanyBuyProgress[0] = 60;
        // TechUnlock 2 with company progress 60 marks row 31 half_black in the dark list, and
        // clicking it opens the company instead of a research.
        GameData.Player.TechUnlock[31] = 2;
        Play.Click("UI_Technology.ChangeSelectType true");
        Assert.True(Play.Row("Canvas/UI/ui_technology/window/list/scroll/grid", 31).Find("half_black").gameObject.activeSelf);
        Play.Click(grid + "31");
        Assert.True(Play.Shown("Canvas/UI/ui_company"));
        Assert.Equal(-1, GameData.Player.ResearchTechId);

        Play.Do("pause");
        // The saved TechUnlock is pipe-joined per tech: techs 0 and 9 read 1.
        Assert.StartsWith("1|0|0|0|0|0|0|0|0|1|", PlayerPrefs.GetString("0TechUnlock"));
        Play.NoErrors();
    }

    [Fact]
    public void TheWorldMapOpensWithNineRobots()
    {
        Begin();
        // With the starting 3 robots the map is refused (325) and the scene stays 0; after 6 more,
        // 9 in all, it opens scene 1 with the camera x at SceneInitPos[1][0].
        Play.Click("GameLogic.OpenWorldMap 1");
        Assert.True(Play.Shows(325));
        Play.Wait(2);
        Assert.Equal(0, GameLogic.OpenSceneIndex);

        for (int i = 0; i < 6; i++) GameLogic.CreateNpc(GameLogic.GetNpcRandomPrefab(0));
        Play.Click("GameLogic.OpenWorldMap 1");
        Play.Wait(2);
        Assert.Equal(1, GameLogic.OpenSceneIndex);
        Assert.Equal(GameDefine.SceneInitPos[1][0], Camera.main.transform.position.x);
        Assert.True(Play.Shown("Canvas/UI/function2/btn_companyrank"));
        Assert.False(Play.Shown("Canvas/UI/function2/btn_backtoworld"));
        // Map child 3 carries company 3's name and opens that company's info.
        Assert.Equal(GameData.GetCompanyName(3), Play.Row("World/map", 3).Find("Canvas/info_back/name").GetComponent<Text>().text);

        Play.Click("GameLogic.OpenCompanyUI World/map#3");
        Assert.True(Play.Shown("Canvas/UI/ui_company"));
        Assert.Equal(LanguageBase.GetString(GameConfig.Company.InfoId[3]), Play.Text("Canvas/UI/ui_company/window/company/info"));
        Play.Click("UI_Company.CloseWindow");

        // OpenLab returns to scene 0 with the camera y from SceneInitPos[0][1] and swaps the rank
        // button for an unlocked back-to-world button.
        Play.Click("GameLogic.OpenLab");
        Play.Wait(2);
        Assert.Equal(0, GameLogic.OpenSceneIndex);
        Assert.Equal(GameDefine.SceneInitPos[0][1], Camera.main.transform.position.y);
        Assert.True(Play.Shown("Canvas/UI/function2/btn_backtoworld"));
        Assert.False(Play.Shown("Canvas/UI/function2/btn_backtoworld/lock"));
        Assert.False(Play.Shown("Canvas/UI/function2/btn_companyrank"));
        Play.NoErrors();
    }

    [Fact]
    public void CalendarEventsComeAsNewsAndAreSettled()
    {
        Begin();
        const string news = "Canvas/UI/ui_news/window/list/img_back/scroll/grid#";
        // The configured news of month 2 sets the tax to 10%.
        GameData.World.Time = new[] { 2030, 1, 4, 15, 5 };
        Play.Wait(1);
        Assert.True(Play.Shows(GameConfig.News.InfoId[1]));
        Assert.Equal(0.1f, GameData.Player.TaxFactor);
        Play.CloseTips();
        Play.Click("UI_News.CloseWindow");

        // Month 4: the item sale, then the tax on 200000 earned this month.
        GameData.World.Time = new[] { 2030, 4, 4, 1, 3 };
        GameData.Player.MonthMoney = 200000;
        GameData.Player.Gem = 10;
        Play.Wait(1);
        Assert.True(Play.Shows(562));
        Assert.Equal(3, GameData.News.Info.Count);
        Play.CloseTips();
        Assert.True(Play.Shown("Canvas/UI/ui_news"));
        // Accepting the sale with 10 gems is refused (295) and leaves it open at state 0;
        // declining sets state 1 with 564.
        Play.Click("UI_News.SelectYes " + news + "2");
        Assert.True(Play.Shows(295));
        Assert.Equal(0, GameData.News.State[2]);
        Assert.Equal(10, GameData.Player.Gem);
        Play.Click("UI_News.SelectNo " + news + "2");
        Assert.True(Play.Shows(564));
        Assert.Equal(1, GameData.News.State[2]);
        Play.Click("UI_News.CloseWindow");

        // Eight ticks in all reach day 3 step 1, where the monthly tax arrives (479), MonthMoney
        // resets and the news badge shows; paying costs 10% of 200000 = 20000 and sets PayTaxCount
        // to 1.
        Play.Wait(7);
        Assert.Equal(new[] { 2030, 4, 4, 3, 1 }, GameData.World.Time);
        Assert.True(Play.Shows(479));
        Assert.Equal(0, GameData.Player.MonthMoney);
        Assert.True(Play.Shown("Canvas/UI/function/img_back/btn_news/tip"));
        Play.CloseTips();
        long money = GameData.Player.Money;
        Play.Click("UI_News.SelectYes " + news + "3");
        Assert.Equal(money - 20000, GameData.Player.Money);
        Assert.Equal(1, GameData.Player.PayTaxCount);
        Assert.True(Play.Row("Canvas/UI/ui_news/window/list/img_back/scroll/grid", 3).Find("solved").gameObject.activeSelf);
        Play.Click("UI_News.CloseWindow");

        // A tax left open past its 300 s costs 20% more.
        GameData.World.Time = new[] { 2030, 5, 4, 2, 5 };
        GameData.Player.MonthMoney = 100000;
        Play.Wait(1);
        Play.CloseTips();
        Play.Click("UI_News.CloseWindow");
        Assert.Equal(0, GameData.News.State[4]);
        // Month 5's tax on 100000 would be 10000; created 301 s back and still open, the next tick
        // settles it at 10000 * 1.2 = 12000, state 2, toast 493, and the badge then goes.
        GameData.News.CreateTime[4] = Play.Ago(301);
        money = GameData.Player.Money;
        Play.Wait(1);
        Assert.Equal(2, GameData.News.State[4]);
        Assert.Equal(money - 12000, GameData.Player.Money);
        Assert.True(Play.Shows(493));
        Play.CloseTips();
        Play.Wait(1);
        Assert.False(Play.Shown("Canvas/UI/function/img_back/btn_news/tip"));
        Play.NoErrors();
    }

    [Fact]
    public void DarkTechnologiesPayGemsEverySixtyTicks()
    {
        Begin();
        // Company 9 at 60 is half-owned; BlackAwardLeftTime 3 counts down one per tick, so 2 s pay
        // nothing.
        GameData.Player.TechUnlock[40] = 1;
        GameData.World.CompanyBuyProgress[9] = 60;
        GameData.Player.BlackAwardLeftTime = 3;
        int gem = GameData.Player.Gem;
        Play.Wait(2);
        Assert.Equal(gem, GameData.Player.Gem);
        // Tech 40 in full (4) and tech 41 half, through its half-owned company (5).
        Play.Wait(1);
        // The third tick pays 9 gems, updates the HUD and restarts the countdown at 60; the next
        // 59 ticks pay nothing and the 60th pays 9 more.
        Assert.Equal(gem + 9, GameData.Player.Gem);
        Assert.Equal((gem + 9).ToString(), Play.Text("Canvas/UI/information/gem/num"));
        Assert.Equal(60, GameData.Player.BlackAwardLeftTime);
        Play.Wait(59);
        Assert.Equal(gem + 9, GameData.Player.Gem);
        Play.Wait(1);
        Assert.Equal(gem + 18, GameData.Player.Gem);
        Play.NoErrors();
    }

    [Fact]
    public void GoalsAreMarkedListedAndPaidAndAllDoneOffersTheNewGame()
    {
        Begin();
        // Every goal but "1 robot working in Hardware" (8) already claimed.
        for (int i = 0; i < GameData.Player.Goal.Count; i++) GameData.Player.Goal[i] = i == 8 ? 0 : 2;
        SendToWork();
        // Working in Hardware marks goal 8 as 1, reached but not claimed, with toast 370 and the
        // goal badge; with goal 8 only reached, AllDone already turns 1.
        Assert.Equal(1, GameData.Player.Goal[8]);
        Assert.True(Play.Shows(370));
        Assert.True(Play.Shown("Canvas/UI/function/img_back/btn_goal/tip"));
        Assert.Equal(1, GameData.Player.AllDone);
        Assert.True(Play.Shown("Canvas/UI/function2/btn_newgame"));
        Assert.True(GameObject.Find("Canvas/UI/function2/btn_newgame").GetComponent<Animator>().GetBool("over"));
        // The first working robot opens the board after a second; it and the notices are closed
        // before the goal window.
        Play.Wait(1);
        Play.Click("UI_Outside.CloseWindow");
        Play.CloseTips();

        Play.Click("UI_Goal.OpenWindow");
        // Only the category holding goal 8 (type1) shows a badge, and in its list goal 8 offers
        // btn_get.
        Assert.True(Play.Shown("Canvas/UI/ui_goal/window/list/scroll/grid/type1/tip"));
        Assert.False(Play.Shown("Canvas/UI/ui_goal/window/list/scroll/grid/type0/tip"));
        Play.Click("UI_Goal.LoadGoals Canvas/UI/ui_goal/window/list/scroll/grid#1");
        Assert.True(Play.Shown("Canvas/UI/ui_goal/window/content"));
        Transform row = Play.Row("Canvas/UI/ui_goal/window/content/list/scroll/grid", 8);
        Assert.True(row.Find("processing/award/btn_get").gameObject.activeSelf);
        long money = GameData.Player.Money;
        // Claiming pays 20000 and sets the goal to 2; 0.1 s later the row shows finish and the
        // badge is gone.
        Play.Click("UI_Goal.GetAward Canvas/UI/ui_goal/window/content/list/scroll/grid#8");
        Assert.Equal(money + 20000, GameData.Player.Money);
        Assert.Equal(2, GameData.Player.Goal[8]);
        Play.Wait(0.1f);
        Assert.True(Play.Row("Canvas/UI/ui_goal/window/content/list/scroll/grid", 8).Find("finish").gameObject.activeSelf);
        Assert.False(Play.Shown("Canvas/UI/function/img_back/btn_goal/tip"));
        Play.Click("UI_Goal.CloseWindow");

        // With all done the goals open at the next start.
        Play.Do("pause");
        // Pause saves first, so the restart reads the finished goals from PlayerPrefs and opens
        // the goal window.
        Play.Restart();
        Play.Wait(1);
        Assert.Equal("game", Play.Scene);
        Assert.True(Play.Shown("Canvas/UI/ui_goal"));
        Play.NoErrors();
    }
}
