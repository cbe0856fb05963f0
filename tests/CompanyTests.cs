/*
 * Drives the company screens end to end through simulated clicks and frame steps, then checks the
 * game's data arrays and the UI that shows them. Every test starts from Play.NewGame, so no state
 * carries from one test to the next. Tests change GameData fields directly to reach a case
 * quickly, such as money, ability, talent levels or backdated start times, and then let the game
 * react. Tick and Play.Wait advance the clock so that timed steps finish and dividends, price
 * rises and autosave take effect. Each test ends with Play.NoErrors.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// Issue 7, jobs 6-10: buying rival companies, a robot's career in one, renaming, the ranking, my company.
public class CompanyTests
{
    /// <summary>
    /// Path prefix of the company window. Callers append a child path, so it must keep its trailing
    /// slash.
    /// </summary>
    const string Co = "Canvas/UI/ui_company/window/";
    const string RankGrid = "Canvas/UI/ui_companyrank/window/list/scroll/grid";
    const string Mine = "Canvas/UI/ui_mycompany/window/";

    /// <summary>
    /// Counts only the active children of the object at parent. The lists keep unused rows as
    /// inactive children, so the total childCount can be larger than the number of rows shown.
    /// </summary>
    static int Rows(string parent)
    {
        Transform t = Scenes.Walk(null, parent);
        return Enumerable.Range(0, t.childCount).Select(t.GetChild).Count(c => c.gameObject.activeSelf);
    }

    // Closes the popups (they hold the clock), then runs frames until the world clock ticks once.
    static void Tick()
    {
        Play.CloseTips();
        // Index 4 of the world time is the field watched for a tick. The loop stops as soon as
        // that field changes.
        int tick = GameData.World.Time[4];
        // Gives up after 30 frames without failing. A clock that never ticks shows up only in the
        // caller's next assertion.
        for (int i = 0; i < 30 && tick == GameData.World.Time[4]; i++) EngineLoop.Step(EngineLoop.FrameTime);
    }


    /// <summary>
    /// Buys a company share by share and checks money, the dark-tech unlock states, the refusal
    /// tips, dividends and the monthly price rise.
    /// </summary>
    [Fact]
    public void BuyingACompanyGivesItsDarkTechAndItsDividends()
    {
        Play.NewGame();
        GameData.Player.Money = 20000000;
        Play.Click("GameLogic.OpenCompanyUI World/map#0");
        Assert.True(Play.Shown("Canvas/UI/ui_company"));
        // One share costs 100000. Ten clicks bring progress from 0 to 100, so each share is 10%,
        // and the full purchase costs 1,000,000: 20,000,000 falls to 19,000,000.
        Assert.Equal("100000", Play.Text(Co + "company/btn_buy/cost"));
        for (int i = 0; i < 5; i++) Play.Click("UI_Company.BuyShare");
        Assert.Equal(50f, GameData.World.CompanyBuyProgress[0]);
        Assert.Equal(0, GameData.Player.TechUnlock[31]);
        // The sixth share (50 to 60%) sets tech 31 and the company's award state to 2. Reaching
        // 100% then sets the tech to 1.
        Play.Click("UI_Company.BuyShare");
        Assert.Equal(2, GameData.Player.TechUnlock[31]);
        Assert.Equal(2, GameData.World.GetCompanyBlackAward[0]);
        Assert.NotEqual("???", Play.Text(Co + "company/blacktech/txt"));
        for (int i = 0; i < 4; i++) Play.Click("UI_Company.BuyShare");
        Assert.Equal(100f, GameData.World.CompanyBuyProgress[0]);
        Assert.Equal(1, GameData.Player.TechUnlock[31]);
        Assert.Equal(1, GameData.Player.BuyCompanyNum);
        Assert.Equal(19000000, GameData.Player.Money);
        Assert.True(Play.Shows(288));
        Assert.False(Play.Shown(Co + "company/btn_buy"));
        Play.CloseTips();
        // A buy after 100% shows tip 289 and takes no money.
        Play.Click("UI_Company.BuyShare");
        Assert.True(Play.Shows(289));
        Assert.Equal(19000000, GameData.Player.Money);
        Play.Click("UI_Company.CloseWindow");

        // Not enough money for a share of another company.
        GameData.Player.Money = 1000;
        // With 1000 money, a share of company 1 is refused. Both the progress and the money stay
        // unchanged.
        Play.Click("GameLogic.OpenCompanyUI World/map#1");
        Play.Click("UI_Company.BuyShare");
        Assert.True(Play.Shows(294));
        Assert.Equal(0f, GameData.World.CompanyBuyProgress[1]);
        Assert.Equal(1000, GameData.Player.Money);
        Play.Click("UI_Company.CloseWindow");

        // Dividends on month 6, week 1, day 5; the marker shows them and opening the company pays them.
        GameData.World.Time = new[] { GameData.World.Time[0], 6, 1, 4, 5 };
        Tick();
        // Recomputes the payout exactly as an int truncation of price × 0.5 × the bonus factor, so
        // any rounding change in the game breaks this equality.
        int bonus = (int)(GameData.World.CompanyPrice[0] * 0.5f * GameDefine.CompanyBonusFactor);
        Assert.Equal(bonus, GameData.World.CompanyBonus[0]);
        Assert.True(Play.Shows(326));
        Assert.True(Play.Row("World/map", 0).Find("Canvas/rewardtip").gameObject.activeSelf);
        Play.CloseTips();
        Play.Click("GameLogic.OpenCompanyUI World/map#0");
        // Opening the company pays the stored bonus and clears it. The window itself does not stay
        // open; tip 284 shows instead.
        Assert.Equal(1000 + bonus, GameData.Player.Money);
        Assert.Equal(0, GameData.World.CompanyBonus[0]);
        Assert.True(Play.Shows(284));
        Assert.False(Play.Shown("Canvas/UI/ui_company"));
        Play.CloseTips();

        // Prices rise on week 2 of each month.
        long[] before = GameData.World.CompanyPrice.ToArray();
        // Moves the date to the price-rise week, keeping the year.
        GameData.World.Time = new[] { GameData.World.Time[0], 6, 1, 15, 5 };
        Tick();
        for (int i = 0; i < before.Length; i++)
            Assert.InRange(GameData.World.CompanyPrice[i], (long)(before[i] * 1.005f) - 1, (long)(before[i] * 1.01f));
        // Company 9 has a multi-million price, so even the smallest allowed rise cannot truncate
        // to no change at all.
        Assert.True(GameData.World.CompanyPrice[9] > before[9]);
        Play.NoErrors();
    }

    /// <summary>
    /// Follows robot 0 from leaving its lab, through a refused and an accepted interview, a
    /// dark-tech search and two leader runs, to the shares it earns.
    /// </summary>
    [Fact]
    public void ARobotIsHiredByACompanyFindsItsTechAndLeadsIt()
    {
        Play.NewGame();
        // Robot 0 leaves lab 0 and takes a job, as the player does.
        Play.Click("GameLogic.NpcLeaveLab_BtnClick Scene/Lab/lab0/Canvas/npc/btn_leave");
        // Picks the first job for which the robot's talent 0 is above zero. After that job, the
        // robot's state is 2.
        int job = Enumerable.Range(0, GameData.Npc.Talent.Count).First(i => GameData.Npc.Talent[i][0] > 0);
        Play.Click("UI_SelectWork.SelectWork Canvas/UI/ui_selectwork/window/list/scroll/grid#" + job);
        Play.Click("UI_Outside.CloseWindow");
        Play.CloseTips();
        Assert.Equal(2, GameData.Npc.State[0]);
        string list = Co + "robotlist/window/list/scroll/grid";

        // A weak robot is refused (seeded), and may not try the same company again.
        GameData.Npc.Ability[0] = GameDefine.InterviewCondition;
        Play.Click("GameLogic.OpenCompanyUI World/map#0");
        Play.Click("UI_Company.OpenRobotList");
        Assert.Equal(1, Rows(list));
        // Seeding Unity's random generator makes the interview outcome repeatable. The refusal
        // asserted below depends on seed 3 together with the ability set just above.
        UnityEngine.Random.InitState(3);
        Play.Click("UI_Company.Interview " + list + "#0");
        // The interview resolves only after time passes, hence the 6.5 s wait before the result
        // tip.
        Play.Wait(6.5f);
        Assert.True(Play.Shows(299));
        // The refused robot is recorded against company 0. That record is why the second try shows
        // tip 297 rather than a new interview.
        Assert.Equal(0, GameData.World.CompanyInterviewRobotId[0]);
        Assert.Equal(-1, GameData.World.CompanyRobotId[0]);
        Assert.Equal(2, GameData.Npc.State[0]);
        Play.CloseTips();
        Play.Click("UI_Company.OpenRobotList");
        Play.Click("UI_Company.Interview " + list + "#0");
        Assert.True(Play.Shows(297));
        Play.Click("UI_Company.CloseRobotList");
        Play.Click("UI_Company.CloseWindow");

        // A strong robot is hired by company 10 (a gem dark tech).
        GameData.Npc.Ability[0] = GameDefine.maxNpcAbility;
        // The same robot at maximum ability is accepted by company 10. It leaves its job (WorkId
        // -1), takes state 3 and starts with robot state -1.
        Play.Click("GameLogic.OpenCompanyUI World/map#10");
        Play.Click("UI_Company.OpenRobotList");
        Play.Click("UI_Company.Interview " + list + "#0");
        Play.Wait(6.5f);
        Assert.True(Play.Shows(298));
        Assert.Equal(0, GameData.World.CompanyRobotId[10]);
        Assert.Equal(-1, GameData.World.CompanyRobotState[10]);
        Assert.Equal(3, GameData.Npc.State[0]);
        Assert.Equal(10, GameData.Npc.CompanyId[0]);
        Assert.Equal(-1, GameData.Npc.WorkId[0]);
        Assert.True(Play.Shown(Co + "robot/haverobot/btn_lookingfor"));

        // It looks for the dark tech; the search ends when its time has passed.
        Play.Click("UI_Company.LookingForBlackTech");
        // The company's robot state then moves through 0 (searching), 1 (found), 2 (first leader
        // run), 3 (leader), 4 (second run) and back to 3.
        Assert.Equal(0, GameData.World.CompanyRobotState[10]);
        // Backdates the search start by its configured duration plus 5 s, so the next tick finds
        // the search already over.
        GameData.World.StartGetCompanyBlackTechTime[10] = Play.Ago(GameConfig.Company.GetBlackTechTime[10] + 5);
        Tick();
        Assert.Equal(1, GameData.World.CompanyRobotState[10]);
        Assert.Equal(2, GameData.World.GetCompanyBlackAward[10]);
        Assert.True(Play.Shows(328));
        Play.CloseTips();
        int gem = GameData.Player.Gem;
        // Clicked twice on purpose: the award state drops from 2 to 1 and the gems are paid only
        // once.
        Play.Click("UI_Company.GetBlackAwardGem");
        Play.Click("UI_Company.GetBlackAwardGem");
        Assert.Equal(gem + GameConfig.Company.BlackTechEffect[10], GameData.Player.Gem);
        Assert.Equal(1, GameData.World.GetCompanyBlackAward[10]);

        // Leading needs a talent at the top level.
        string haverobot = Co + "robot/haverobot";
        // The top level is the last index of the experience table. Capping every talent at one
        // below it leaves no talent that qualifies, so tip 286 shows and the state stays 1.
        int top = GameConfig.Work.UpgradeNeedExp.Length - 1;
        for (int i = 0; i < GameData.Npc.Talent.Count; i++) GameData.Npc.Talent[i][0] = Math.Min(GameData.Npc.Talent[i][0], top - 1);
        Play.Click("UI_Company.IntoLeader " + haverobot);
        Assert.True(Play.Shows(286));
        Assert.Equal(1, GameData.World.CompanyRobotState[10]);
        GameData.Npc.Talent[0][0] = top;
        Play.Click("UI_Company.IntoLeader " + haverobot);
        Assert.Equal(2, GameData.World.CompanyRobotState[10]);

        // Finishing at once costs gems; then the step takes a second instead of its full time.
        GameData.Player.Gem = 0;
        // With no gems, finishing at once is refused with tip 295 and the reduce state stays 0.
        Play.Click("UI_Company.OpenReduce");
        Play.Click("UI_Company.RobotFinishRightNow");
        Assert.True(Play.Shows(295));
        Assert.Equal(0, GameData.World.CompanyReduceTime[10]);
        GameData.Player.Gem = 1000;
        Play.Click("UI_Company.RobotFinishRightNow");
        // Paying takes MinCompanyRightNowCost gems and sets the reduce state to 2. A start 5 s ago
        // is then long enough for the shortened step.
        Assert.Equal(1000 - (int)GameDefine.MinCompanyRightNowCost, GameData.Player.Gem);
        Assert.Equal(2, GameData.World.CompanyReduceTime[10]);
        GameData.World.StartIntoCompanyLeaderTime[10] = Play.Ago(5);
        Tick();
        Assert.Equal(3, GameData.World.CompanyRobotState[10]);
        // The leader run gives the robot post 522 and the first entry of RobotGetShares as the
        // company's progress.
        Assert.Equal(522, GameData.Npc.CompanyPostId[0]);
        Assert.Equal(GameDefine.RobotGetShares[0], GameData.World.CompanyBuyProgress[10]);
        Assert.True(Play.Shows(329));
        Play.CloseTips();

        // A second leader run, cut by a video (once): 100 s ago is enough with the cut, not without.
        GameData.Npc.Talent[1][0] = top;
        // Raising talent 1 to the top allows a second leader run, state 4.
        Play.Click("UI_Company.IntoLeader " + haverobot);
        Assert.Equal(4, GameData.World.CompanyRobotState[10]);
        // The first ad cut sets the reduce state to 1. A second ad is refused with tip 374.
        Play.Click("UI_Company.ReduceTimeByAd");
        Assert.Equal(1, GameData.World.CompanyReduceTime[10]);
        Play.Click("UI_Company.ReduceTimeByAd");
        Assert.True(Play.Shows(374));
        GameData.World.StartIntoCompanyLeaderTime[10] = Play.Ago(100);
        Tick();
        Assert.Equal(3, GameData.World.CompanyRobotState[10]);
        // Shares from the two runs add up.
        Assert.Equal(GameDefine.RobotGetShares[0] + GameDefine.RobotGetShares[1], GameData.World.CompanyBuyProgress[10]);
        Assert.True(Play.Shows(330));
        Play.NoErrors();
    }

    /// <summary>
    /// Renames company 0 and checks the new name in the company window, map label, ranking, robot
    /// details and the autosave.
    /// </summary>
    [Fact]
    public void ARenamedCompanyShowsItsNewNameEverywhere()
    {
        Play.NewGame();
        // Robot 1 works at company 0 (job 7 puts it there).
        GameData.Npc.State[1] = 3;
        GameData.Npc.CompanyId[1] = 0;
        GameData.Npc.CompanyPostId[1] = GameDefine.CompanyPostInfoId[0];
        GameData.World.CompanyRobotId[0] = 1;
        // At 70% progress, renaming is refused with tip 331. At 80% the rename window opens, so
        // the threshold lies between the two.
        GameData.World.CompanyBuyProgress[0] = 70;
        Play.Click("GameLogic.OpenCompanyUI World/map#0");
        Play.Click("UI_Company.OpenChangeName");
        Assert.True(Play.Shows(331));
        Play.Click("UI_Company.CloseWindow");

        GameData.World.CompanyBuyProgress[0] = 80;
        Play.Click("GameLogic.OpenCompanyUI World/map#0");
        Play.Click("UI_Company.OpenChangeName");
        Assert.True(Play.Shown(Co + "changename"));
        // An empty name shows tip 332 and leaves the stored name as it was after NewGame.
        Play.Click("UI_Company.ChangeName \"\"");
        Assert.True(Play.Shows(332));
        Assert.Equal("", GameData.World.CompanyName[0]);
        Play.Click("UI_Company.ChangeName Acme");
        Assert.Equal("Acme", GameData.World.CompanyName[0]);
        Assert.False(Play.Shown(Co + "changename"));
        Assert.Equal("Acme", Play.Text(Co + "company/name"));
        Assert.Equal("Acme", Play.Row("World/map", 0).Find("Canvas/info_back/name").GetComponent<Text>().text);
        Play.Click("UI_Company.CloseWindow");

        Play.Click("UI_CompanyRank.OpenWindow");
        Assert.Equal("Acme", Play.Row(RankGrid, 0).Find("name").GetComponent<Text>().text);
        Play.Click("UI_CompanyRank.CloseWindow");
        Play.Click("UI_NpcDetail.OpenWindow2 1");
        Assert.Contains("Acme", Play.Text("Canvas/UI/ui_npcdetail/window/info"));
        Play.Click("UI_NpcDetail.CloseWindow");

        Play.CloseTips();
        // Waits one autosave period plus a second, then reads the saved array straight from
        // PlayerPrefsX under the current save index.
        Play.Wait(GameDefine.perAutoSaveTime + 1);
        Assert.Equal("Acme", PlayerPrefsX.GetStringArray(GameData.SaveIndex + "World_CompanyName")[0]);
        Play.NoErrors();
    }

    /// <summary>
    /// Checks that the ranking lists every company plus the player, sorted by price, with rank
    /// numbers, ownership text and row clicks.
    /// </summary>
    [Fact]
    public void TheRankingListsCompaniesByPriceWithThePlayer()
    {
        Play.NewGame();
        // 1,300,000 money places the player between companies priced 1.5M and 1.2M.
        GameData.Player.Money = 1300000;
        GameData.World.CompanyBuyProgress[2] = 20;
        Play.Click("UI_CompanyRank.OpenWindow");
        Assert.True(Play.Shown("Canvas/UI/ui_companyrank"));
        Assert.Equal(GameData.World.CompanyPrice.Count + 1, Rows(RankGrid));
        // Prices 6M..1.5M (companies 9..2), the player's 1.3M, then 1.2M, 1M, 1M, 0.8M.
        Assert.Equal("1", Play.Row(RankGrid, 9).Find("img_rank/rank").GetComponent<Text>().text);
        // Row -1 is the player's row. Eight companies (9 down to 2) rank above it, so it is 9th.
        // Company 0 is 11th and company 10 is 13th among the four below.
        Assert.Equal("9", Play.Row(RankGrid, -1).Find("img_rank/rank").GetComponent<Text>().text);
        Assert.Equal("11", Play.Row(RankGrid, 0).Find("img_rank/rank").GetComponent<Text>().text);
        Assert.Equal("13", Play.Row(RankGrid, 10).Find("img_rank/rank").GetComponent<Text>().text);
        Assert.Equal(GameData.Player.Name, Play.Row(RankGrid, -1).Find("name").GetComponent<Text>().text);
        Assert.Equal("1300000", Play.Row(RankGrid, -1).Find("price/num").GetComponent<Text>().text);
        // Company 2 shows text 461 filled with its 20% progress. Company 3, with no shares, shows
        // text 462.
        Assert.Equal(string.Format(LanguageBase.GetString(461), 20), Play.Row(RankGrid, 2).Find("own").GetComponent<Text>().text);
        Assert.Equal(LanguageBase.GetString(462), Play.Row(RankGrid, 3).Find("own").GetComponent<Text>().text);

        // The player's row opens nothing; a company's row opens that company.
        Play.Click("UI_CompanyRank.OpenCompanyUI " + RankGrid + "#-1");
        Assert.False(Play.Shown("Canvas/UI/ui_company"));
        Play.Click("UI_CompanyRank.OpenCompanyUI " + RankGrid + "#2");
        Assert.True(Play.Shown("Canvas/UI/ui_company"));
        Assert.Equal(GameData.GetCompanyName(2), Play.Text(Co + "company/name"));
        Play.Click("UI_Company.CloseWindow");

        // Closing and reopening must rebuild the list to the same count, without added rows.
        Play.Click("UI_CompanyRank.CloseWindow");
        Play.Click("UI_CompanyRank.OpenWindow");
        Assert.Equal(GameData.World.CompanyPrice.Count + 1, Rows(RankGrid));
        Play.NoErrors();
    }

    /// <summary>
    /// Checks the player's own company: its value and colour, share, record list, buying back
    /// shares and renaming.
    /// </summary>
    [Fact]
    public void MyCompanyShowsItsValueBuysBackSharesAndIsRenamed()
    {
        Play.NewGame();
        GameData.Player.LastYearMoney = 50000000;
        GameData.Player.CurShare = 80;
        Play.Do("touch World/map/company_mine");
        Play.Wait(0.3f);
        Assert.True(Play.Shown("Canvas/UI/ui_mycompany"));
        Assert.Equal(GameData.Player.Name, Play.Text(Mine + "company/name"));
        Assert.Equal("50000000", Play.Text(Mine + "company/state/price/num"));
        // LastYearMoney decides the colour: 50,000,000 gives Text_Money[1] and 500,000,000 gives
        // Text_Money[2].
        Assert.Equal(GameDefine.Text_Money[1], GameObject.Find(Mine + "company/state/price/num").GetComponent<Text>().color);
        Assert.Equal("80%", Play.Text(Mine + "company/state/share/num"));
        Assert.Equal(GameData.Player.EventRecord.Count, Rows(Mine + "record/scroll/grid"));
        Assert.True(Play.Shown(Mine + "company/btn_rebuyshare"));

        // Buying back 10% costs last year's value x 10% x 3.
        Play.Click("UI_MyCompany.OpenReBuyShare");
        // Buying back is refused at 1000 money with tip 294 and leaves the share at 80%.
        Assert.True(Play.Shows(333));
        GameData.Player.Money = 1000;
        Play.Click("UI_MyCompany.ReBuyShare");
        Assert.True(Play.Shows(294));
        Assert.Equal(80f, GameData.Player.CurShare);
        // 50,000,000 × 10% × 3 = 15,000,000, so 20,000,000 leaves 5,000,000 and the share rises
        // from 80% to 90%.
        GameData.Player.Money = 20000000;
        Play.Click("UI_MyCompany.ReBuyShare");
        Assert.Equal(90f, GameData.Player.CurShare);
        Assert.Equal(5000000, GameData.Player.Money);
        Assert.True(Play.Shows(467));
        Assert.Equal("90%", Play.Text(Mine + "company/state/share/num"));

        // The empty-name refusal is tip 332, as for a company. A valid name updates the player's
        // name, the window and the map label.
        Play.Click("UI_MyCompany.OpenChangeName");
        Play.Click("UI_MyCompany.ChangeName \"\"");
        Assert.True(Play.Shows(332));
        Play.Click("UI_MyCompany.ChangeName Acme");
        Assert.Equal("Acme", GameData.Player.Name);
        Assert.Equal("Acme", Play.Text(Mine + "company/name"));
        Assert.Equal("Acme", Play.Text("World/map/company_mine/Canvas/info_back/name"));

        // Opened again: the current value and colour, and the record listed once.
        Play.Click("UI_MyCompany.CloseWindow");
        // Reopening must rebuild the record list to exactly the EventRecord count, without
        // doubling it.
        GameData.Player.LastYearMoney = 500000000;
        Play.Do("touch World/map/company_mine");
        Play.Wait(0.3f);
        Assert.Equal(GameDefine.Text_Money[2], GameObject.Find(Mine + "company/state/price/num").GetComponent<Text>().color);
        Assert.Equal(GameData.Player.EventRecord.Count, Rows(Mine + "record/scroll/grid"));
        Play.NoErrors();
    }
}
