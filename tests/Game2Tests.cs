/*
 * Tests the second phase through simulated clicks and waits: race choice, the world clock's
 * temporary energy, cooperation, battles, events, future technology, ad awards, purchases, the gem
 * exchange, and leaving and coming back. Each test starts with ChooseRace or EnterGame2, which run
 * NewGame, load "game2" and, for ChooseRace, pick race 1. The other races then fill race rows 0, 1
 * and 2 in the order 0, 2, 3. Open windows such as battles and events hold the clock, which the
 * tests check through TempEnergy. Time spent away, set through LeaveGame_Time, is paid as
 * temporary energy on re-entry.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The second phase (scene "game2"), reached from "game" by GameLogic.EnterGame2.
public class Game2Tests
{
    /// <summary>
    /// Prefix of a race row. The row number is appended directly, as in race0, race1 and race2.
    /// </summary>
    const string Rows = "Canvas/UI/mainUI/scroll/grid/race";

    static void EnterGame2()
    {
        Play.NewGame();
        Play.Click("GameLogic.EnterGame2");
        // Three seconds lets the scene load finish before the scene name is checked.
        Play.Wait(3);
        Assert.Equal("game2", Play.Scene);
    }

    // A new player in game2 who chose race 1: the rows 0, 1, 2 are races 0, 2, 3.
    static void ChooseRace()
    {
        // Closes the tips left by the choice, so later waits are not held by them.
        EnterGame2();
        Play.Click("GameLogic2.NewGameStart_ChooseRace");
        Play.Click("UI_ChooseRace.Choose Canvas/UI/ui_chooserace/window/race1");
        Play.CloseTips();
    }

    // The relation icons a race row shows, by name.
    static string Icons(int row)
    {
        // Joins the names of the active icons with spaces, so no icons gives an empty string.
        Transform grid = GameObject.Find(Rows + row + "/relation/grid").transform;
        return string.Join(" ", Enumerable.Range(0, grid.childCount).Select(grid.GetChild).Where(c => c.gameObject.activeSelf).Select(c => c.name));
    }

    [Fact]
    public void WelcomeAndRaceChoiceDrawTheRaceRows()
    {
        EnterGame2();
        Assert.True(Play.Shown("Canvas/UI/ui_newgamestart"));
        Assert.Equal(3, GameData.Player.AllDone);
        Play.Wait(2);
        Assert.Equal("", Icons(0));
        Play.Click("GameLogic2.NewGameStart_ChooseRace");
        Assert.True(Play.Shown("Canvas/UI/ui_chooserace"));
        Assert.False(Play.Shown("Canvas/UI/ui_newgamestart"));
        Play.Click("UI_ChooseRace.Choose Canvas/UI/ui_chooserace/window/race1");
        Assert.Equal(1, GameData.Player.PlayerRace);
        // Race 1 is taken out, so the others keep their order as 0, 2, 3, and row 1 shows race 2.
        Assert.Equal(new[] { 0, 2, 3 }, GameData.World.OtherRaceID);
        Assert.False(Play.Shown("Canvas/UI/ui_chooserace"));
        Assert.True(Play.Shows("选择成功，游戏开始"));
        Assert.True(Play.Shows(GameConfig.Race.NameId[3]));
        Assert.Equal(LanguageBase.GetString(GameConfig.Race.NameId[2]), Play.Text(Rows + "1/name"));
        Assert.Equal(GameData.World.RaceFighting[2].ToString(), Play.Text(Rows + "1/fighting/num"));
        Assert.False(Play.Shown(Rows + "1/relation/zero"));
        Assert.True(Play.Shown(Rows + "1/btn_coo"));
        for (int row = 0; row < 3; row++)
            Assert.Equal("child1 child2", Icons(row));
        Play.Wait(2);
        Play.NoErrors();
    }

    [Fact]
    public void TheWorldClockAddsTemporaryEnergyThatCollectMovesIntoEnergy()
    {
        // Three seconds of clock add exactly 300 temporary energy.
        ChooseRace();
        long temp = GameData.Player.TempEnergy;
        long energy = GameData.Player.Energy;
        // Setting race 0's fighting value directly checks that row 0 redraws from the data during
        // the wait.
        GameData.World.RaceFighting[0] = 12345;
        Play.Wait(3);
        Assert.Equal(temp + 300, GameData.Player.TempEnergy);
        Assert.Equal((temp + 300).ToString(), Play.Text("Canvas/UI/mainUI/temp_energy/num"));
        Assert.Equal("12345", Play.Text(Rows + "0/fighting/num"));
        Play.Click("GameLogic2.Collect");
        // Collect moves all temporary energy into Energy.
        Assert.Equal(energy + temp + 300, GameData.Player.Energy);
        Assert.Equal((energy + temp + 300).ToString(), Play.Text("Canvas/UI/information/energy/num"));
        // The press's own frame may tick once more.
        Assert.True(GameData.Player.TempEnergy <= 100);
        Assert.Equal(GameData.Player.TempEnergy.ToString(), Play.Text("Canvas/UI/mainUI/temp_energy/num"));
        Play.NoErrors();
    }

    [Fact]
    public void CooperationMakesARaceThePartnerAndAnEarlyChangeCostsEnergy()
    {
        ChooseRace();
        // With 1000 energy, cooperation is refused and nothing changes. With 2,000,000 it costs
        // CooperationCost[0] and starts CooperationRound[0] rounds with race 0.
        GameData.Player.Energy = 1000;
        Play.Click("GameLogic2.ApplyCooperation 0");
        Assert.True(Play.Shows("钱不够"));
        Assert.Equal(-1, GameData.Player.PartnerRace);
        Assert.Equal(1000, GameData.Player.Energy);
        GameData.Player.Energy = 2000000;
        Play.Click("GameLogic2.ApplyCooperation 0");
        Assert.Equal(0, GameData.Player.PartnerRace);
        Assert.Equal(GameConfig.Race.CooperationRound[0], GameData.Player.PartnerLeftTime);
        Assert.Equal(2000000 - GameConfig.Race.CooperationCost[0], GameData.Player.Energy);
        Assert.True(Play.Shown(Rows + "0/img_coo"));
        Assert.False(Play.Shown(Rows + "0/btn_coo"));
        // Row 1 is race 2. Leaving race 0 early costs perYearCooperationPunishment for each
        // remaining round, here every round since none has passed, plus race 2's own cost.
        Play.Click("GameLogic2.ApplyCooperation 1");
        Assert.Equal(2, GameData.Player.PartnerRace);
        Assert.Equal(2000000 - GameConfig.Race.CooperationCost[0] - GameDefine.perYearCooperationPunishment * GameConfig.Race.CooperationRound[0] - GameConfig.Race.CooperationCost[2], GameData.Player.Energy);
        Assert.True(Play.Shown(Rows + "0/btn_coo"));
        Assert.True(Play.Shown(Rows + "1/img_coo"));
        Play.NoErrors();
    }

    [Fact]
    public void BattlesCostBothArmiesOnceARoundAndHoldTheClock()
    {
        ChooseRace();
        long temp = GameData.Player.TempEnergy;
        Play.Click("GameLogic2.ApplyBattle 1");
        Assert.True(Play.Shown("Canvas/UI/ui_battle"));
        Assert.Equal(0, GameData.Player.BattleRecord[2]);
        Play.Wait(5);
        // While the battle window is open, TempEnergy does not change.
        Assert.Equal(temp, GameData.Player.TempEnergy);
        Assert.Equal(1, GameData.Player.BattleRecord[2]);
        Assert.True(Play.Shows("战斗结果"));
        // Race 1 (60000) against race 2 (40000): each loses a tenth of the other's army.
        Assert.Equal(new[] { 50000, 56000, 34000, 80000 }, GameData.World.RaceArmy);
        // Armies start at 50000, 60000, 40000 and 80000. Race 1 loses 4000 (a tenth of 40000) and
        // race 2 loses 6000 (a tenth of 60000); the 6000 is the player's kill count.
        Assert.Equal(6000, GameData.Player.AllKillArmy);
        Play.CloseTips();
        Play.Click("UI_Battle.CloseWindow");
        Play.Wait(2);
        Assert.True(GameData.Player.TempEnergy > temp);
        Play.Click("GameLogic2.ApplyBattle 1");
        Assert.True(Play.Shows("已经战斗过"));
        Assert.False(Play.Shown("Canvas/UI/ui_battle"));
        Play.Click("GameLogic2.ApplyBattle 2");
        Play.Wait(5);
        // Against race 3 (80000), race 1 drops from 56000 to 48000 and race 3 loses 5600 (a tenth
        // of 56000). The kills reach 6000 + 5600 = 11600.
        Assert.Equal(new[] { 50000, 48000, 34000, 74400 }, GameData.World.RaceArmy);
        Assert.Equal(11600, GameData.Player.AllKillArmy);
        Play.CloseTips();
        Play.Click("UI_Battle.CloseWindow");
        Play.NoErrors();
    }

    [Fact]
    public void AnEventChoiceChangesRelationsAndMovesTheRoundOn()
    {
        ChooseRace();
        // Sets up a partner and a battle record so the test can see that the event's round advance
        // counts down the one and clears the other.
        Play.Click("GameLogic2.ApplyCooperation 0");
        GameData.Player.BattleRecord[3] = 1;
        int year = GameData.World.Time[0], gem = GameData.Player.Gem;
        Play.Click("UI_Event.NextEvent");
        Assert.True(Play.Shown("Canvas/UI/ui_event"));
        long temp = GameData.Player.TempEnergy;
        Play.Wait(2);
        // The event window holds the clock as well.
        Assert.Equal(temp, GameData.Player.TempEnergy);
        Assert.True(Play.Shows(GameConfig.Event.InfoId[0]));
        Assert.Equal("20", Play.Text("Canvas/UI/ui_event/window/ask/option2/reward/num"));
        // Option 1 shows no reward. Option 2 shows 20.
        Assert.False(Play.Shown("Canvas/UI/ui_event/window/ask/option1/reward"));
        // Option 2 of event 0: race 0 loses a point, race 2 gains one, 20 gems.
        Play.Click("UI_Event.Choose 1");
        // Relations start at 2 for each race. The icon count follows the relation value: races 0,
        // 2 and 3 end with one, three and two icons.
        Assert.Equal(new[] { 1, 2, 3, 2 }, GameData.Player.RaceRelationship);
        Assert.Equal(gem + 20, GameData.Player.Gem);
        Assert.Equal(1, GameData.Player.CurEventId);
        // One event choice advances the year by one, takes a round off the partnership and clears
        // the battle records.
        Assert.Equal(year + 1, GameData.World.Time[0]);
        Assert.Equal(GameConfig.Race.CooperationRound[0] - 1, GameData.Player.PartnerLeftTime);
        Assert.Equal(0, GameData.Player.BattleRecord[3]);
        // Race 0's fighting value rises while the player's race 1 keeps its initial value.
        Assert.True(GameData.World.RaceFighting[0] > GameConfig.Race.InitRaceFighting[0]);
        Assert.Equal(GameConfig.Race.InitRaceFighting[1], GameData.World.RaceFighting[1]);
        Assert.Equal("child1 child2 child3", Icons(1));
        Play.Click("UI_Event.CloseWindow");
        // After the window closes, the clock runs again and TempEnergy grows.
        Play.Wait(3.5f);
        Assert.True(GameData.Player.TempEnergy > temp);
        Assert.Equal("child1", Icons(0));
        Assert.Equal("child1 child2 child3", Icons(1));
        Assert.Equal("child1 child2", Icons(2));
        Play.NoErrors();
    }

    [Fact]
    public void FutureTechnologyResearchStartsWithItsOwnUnlocksAndEndsInTime()
    {
        ChooseRace();
        // The first phase's technology 0 is unlocked; the future technology 0 is not, 3 is.
        GameData.Player.TechUnlock[0] = 1;
        // The grid's first child precedes the tech rows, so tech n is child n+1. The #n click
        // argument still names tech n.
        GameData.Player.FutureTechUnlock[3] = 1;
        string list = "Canvas/UI/ui_technology2/window/list/scroll/grid";
        Play.Click("UI_Technology2.OpenWindow");
        Transform first = GameObject.Find(list).transform.GetChild(1);
        Assert.Equal(LanguageBase.GetString(GameConfig.Technology2.NameId[0]), first.Find("name").GetComponent<Text>().text);
        Assert.True(first.Find("cost").gameObject.activeSelf);
        Assert.False(first.Find("unLock").gameObject.activeSelf);
        Assert.True(GameObject.Find(list).transform.GetChild(4).Find("unLock").gameObject.activeSelf);
        // Tech 3 is already unlocked (tip 474). Tech 1 is refused with tip 475.
        Play.Click("UI_Technology2.GotoResearch " + list + "#3");
        Assert.True(Play.Shows(474));
        Play.Click("UI_Technology2.GotoResearch " + list + "#1");
        Assert.True(Play.Shows(475));
        // With 50000 energy, tech 0 is refused with tip 294 and no research starts. With 150000,
        // research starts and Cost[0] is taken.
        GameData.Player.Energy = 50000;
        Play.Click("UI_Technology2.GotoResearch " + list + "#0");
        Assert.True(Play.Shows(294));
        Assert.Equal(-1, GameData.Player.ResearchFutureTechId);
        Assert.Equal(50000, GameData.Player.Energy);
        GameData.Player.Energy = 150000;
        Play.Click("UI_Technology2.GotoResearch " + list + "#0");
        Assert.True(Play.Shows(476));
        Assert.Equal(0, GameData.Player.ResearchFutureTechId);
        Assert.Equal(150000 - GameConfig.Technology2.Cost[0], GameData.Player.Energy);
        // A second research while one is running is refused with tip 473, and the current one
        // keeps going.
        Play.Click("UI_Technology2.GotoResearch " + list + "#4");
        Assert.True(Play.Shows(473));
        Assert.Equal(0, GameData.Player.ResearchFutureTechId);
        Play.Wait(1);
        Assert.True(first.Find("unLocking").gameObject.activeSelf);

        // Backdates the start beyond NeedTime[0], so the next clock pass finishes the research,
        // shows tip 324 with the tech's name, clears the running id and marks the row unlocked.
        GameData.Player.ResearchFutureTech_Time = Play.Ago(GameConfig.Technology2.NeedTime[0] + 1);
        Play.Wait(2);
        Assert.True(Play.Shows(string.Format(LanguageBase.GetString(324), LanguageBase.GetString(GameConfig.Technology2.NameId[0]))));
        Assert.Equal(1, GameData.Player.FutureTechUnlock[0]);
        Assert.Equal(-1, GameData.Player.ResearchFutureTechId);
        Assert.True(first.Find("unLock").gameObject.activeSelf);
        GameData.Player.Energy = 200000;
        Play.Click("UI_Technology2.GotoResearch " + list + "#1");
        Assert.Equal(1, GameData.Player.ResearchFutureTechId);
        Play.NoErrors();
    }

    [Fact]
    public void TheAdAwardPaysGemsWhenItsTimerRunsOut()
    {
        ChooseRace();
        // The first phase's flag is reset too. The second phase's flag must stay -1 while the
        // timer still runs, showing tip 373.
        GameLogic.viewAD_Award = -1;
        GameData.Player.AwardLeftTime = 3;
        Play.Click("UI_Award2.OpenWindow");
        Play.Click("GameLogic2.ViewAd 0");
        Assert.True(Play.Shows(373));
        Assert.Equal(-1, GameLogic2.viewAD_Award);
        // Three seconds on the timer are used up by the 4 s wait.
        Play.Wait(4);
        Assert.Equal(0, GameData.Player.AwardLeftTime);
        int gem = GameData.Player.Gem;
        // Once the timer reaches zero, a view sets the flag to 1 and swaps the view button for the
        // get button.
        Play.Click("GameLogic2.ViewAd 0");
        Assert.Equal(1, GameLogic2.viewAD_Award);
        Assert.True(Play.Shown("Canvas/UI/ui_award2/window/btn_get"));
        Assert.False(Play.Shown("Canvas/UI/ui_award2/window/btn_view"));
        // Getting the award pays 40 gems, resets the flag and restarts the timer at awardTime2,
        // which then counts down by one each second.
        Play.Click("GameLogic2.GetADAward");
        Assert.Equal(gem + 40, GameData.Player.Gem);
        Assert.True(Play.Shows(375));
        Assert.Equal(-1, GameLogic2.viewAD_Award);
        Assert.Equal(GameDefine.awardTime2, GameData.Player.AwardLeftTime);
        Play.Wait(2);
        Assert.Equal(GameDefine.awardTime2 - 2, GameData.Player.AwardLeftTime);
        Play.NoErrors();
    }

    [Fact]
    public void PurchasesFailUnpaidAndPayWhenTheStoreIsPaid()
    {
        ChooseRace();
        int gem = GameData.Player.Gem;
        Play.Click("UI_Pay2.OpenWindow");
        // While the store is unpaid, a buy shows tip 546 and gives nothing.
        Play.Click("GameLogic2.ShowBuyMask 0");
        Assert.True(Play.Shows(552));
        Play.Click("Store.Buy 2");
        Assert.True(Play.Shows(546));
        Assert.False(Play.Shown("Canvas/UI/ui_restore"));
        Assert.Equal(gem, GameData.Player.Gem);
        // The store's paid setting is set by the test and is reset in finally, so a failed assert
        // here cannot leave later tests paying.
        try
        {
            Store.SetPaid(true);
            Play.Click("GameLogic2.ShowBuyMask 0");
            Play.Click("Store.Buy 2");
            Assert.True(Play.Shows(545));
            Assert.Equal(gem + 550, GameData.Player.Gem);
            Play.Click("UI_Award2.OpenWindow");
            Assert.True(Play.Shown("Canvas/UI/ui_award2/window/btn_removeAD"));
            // Product 0 writes "buy" under both "removedAD" and its IAP id. It hides the remove-ad
            // button and marks pay0 as bought.
            Play.Click("Store.Buy 0");
            Assert.Equal("buy", PlayerPrefs.GetString("removedAD"));
            Assert.Equal("buy", PlayerPrefs.GetString(GameConfig.Pay.IAPID[0]));
            Assert.False(Play.Shown("Canvas/UI/ui_award2/window/btn_removeAD"));
            Assert.True(Play.Shown("Canvas/UI/ui_pay2/window/list/pay0/bought"));
            Assert.False(Play.Shown("Canvas/UI/ui_pay2/window/list/pay0/cost"));
        }
        finally
        {
            Store.SetPaid(false);
        }
        Play.NoErrors();
    }

    [Fact]
    public void GemsExchangeForEnergy()
    {
        ChooseRace();
        GameData.Player.Gem = 100;
        long energy = GameData.Player.Energy;
        // The rate is truncated to an int in the same way as the displayed values, so 30 gems show
        // and pay 30 × rate.
        int rate = (int)(GameDefine.StartGemExchangeEnergy * GameData.GetEnergyScale());
        Play.Click("UI_Pay2.OpenWindow");
        Assert.False(Play.Shown("Canvas/UI/ui_pay2/window/exchange"));
        Play.Click("UI_Pay2.OpenExchangeUI");
        Slider slider = GameObject.Find("Canvas/UI/ui_pay2/window/exchange/img_back/Slider").GetComponent<Slider>();
        // The slider's maximum equals the gems held when the window opens.
        Assert.Equal(100, slider.maxValue);
        // An exchange with the slider still at its start does nothing that the test asserts on.
        Play.Click("UI_Pay2.Exchange");
        Play.Do("slide Canvas/UI/ui_pay2/window/exchange/img_back/Slider 50");
        GameData.Player.Gem = 10;
        // The slider asks for 50 while only 10 gems are held, so nothing is exchanged and tip 448
        // does not show.
        Play.Click("UI_Pay2.Exchange");
        Assert.Equal(10, GameData.Player.Gem);
        Assert.Equal(energy, GameData.Player.Energy);
        Assert.False(Play.Shows(448));
        GameData.Player.Gem = 100;
        Play.Do("slide Canvas/UI/ui_pay2/window/exchange/img_back/Slider 30");
        Play.Click("UI_Pay2.OnExchange");
        Assert.Equal("30", Play.Text("Canvas/UI/ui_pay2/window/exchange/img_back/gem/change"));
        Assert.Equal((30 * rate).ToString(), Play.Text("Canvas/UI/ui_pay2/window/exchange/img_back/money/change"));
        // A successful exchange resets the slider to 0 and lowers its maximum to the 70 gems left.
        Play.Click("UI_Pay2.Exchange");
        Assert.Equal(70, GameData.Player.Gem);
        Assert.Equal(energy + 30 * rate, GameData.Player.Energy);
        Assert.True(Play.Shows(448));
        Assert.Equal(0, slider.value);
        Assert.Equal(70, slider.maxValue);
        Play.NoErrors();
    }

    [Fact]
    public void TheMenuAndBackKeepProgressAndPayTheTimeAway()
    {
        ChooseRace();
        Play.Click("GameLogic2.ApplyCooperation 0");
        long energy = GameData.Player.Energy;
        // All goals done: "game" must not take the save back to its first stage.
        for (int i = 0; i < GameData.Player.Goal.Count; i++) GameData.Player.Goal[i] = 2;
        // Leaving for the menu shows the loading screen and stores the leave time, which must be
        // within a minute of now.
        Play.Click("GameLogic2.EnterMenu");
        Assert.True(Play.Shown("Canvas/UI/loading"));
        Play.Wait(1.5f);
        Assert.Equal("menu", Play.Scene);
        string left = PlayerPrefs.GetString("LeaveGame_Time");
        Assert.True(Math.Abs(GameLogic.GetRealTimeLong(left)) < 60);
        Play.Click("Menu.EnterGame");
        Play.Wait(3);
        Assert.Equal("game", Play.Scene);
        // Back in "game", the stored leave time is loaded into the player data unchanged. AllDone
        // stays 3 and the goal window stays closed.
        Assert.Equal(left, GameData.Player.LeaveGame_Time);
        Play.Wait(2);
        Assert.Equal(3, GameData.Player.AllDone);
        Assert.False(Play.Shown("Canvas/UI/ui_goal"));
        // An hour away.
        PlayerPrefs.SetString("LeaveGame_Time", DateTime.Now.AddHours(-1).ToString("yyyy-MM-dd HH:mm:ss"));
        // One hour away is 3600 s. At the 100 per second seen in the clock test, that is 360000,
        // and the range allows a few seconds more.
        long temp = GameData.Player.TempEnergy;
        Play.Click("GameLogic.EnterGame2");
        Play.Wait(2);
        Assert.Equal("game2", Play.Scene);
        Assert.InRange(GameData.Player.TempEnergy - temp, 360000, 370000);
        // Entering game2 clears the leave time once paid, so the hour is not paid twice.
        Assert.Equal("", GameData.Player.LeaveGame_Time);
        Play.Wait(1.5f);
        Assert.False(Play.Shown("Canvas/UI/ui_newgamestart"));
        Assert.Equal(1, GameData.Player.PlayerRace);
        Assert.Equal(new[] { 0, 2, 3 }, GameData.World.OtherRaceID);
        Assert.Equal(0, GameData.Player.PartnerRace);
        // The race choice, partner and energy survive the round trip. The welcome window does not
        // show again.
        Assert.Equal(energy, GameData.Player.Energy);
        Assert.True(Play.Shown(Rows + "0/img_coo"));
        Assert.Equal("child1 child2", Icons(1));
        Play.NoErrors();
    }

    [Fact]
    public void APauseInGame2SavesItAndTheNextStartReturnsToIt()
    {
        ChooseRace();
        Play.Wait(2);
        Play.Click("GameLogic2.Collect");
        long energy = GameData.Player.Energy;
        // Pausing saves at once. The keys carry save index 0 as their prefix.
        Play.Do("pause");
        Assert.Equal(3, PlayerPrefs.GetInt("0AllDone"));
        Assert.Equal(energy.ToString(), PlayerPrefs.GetString("0Energy"));
        PlayerPrefs.SetString("LeaveGame_Time", DateTime.Now.AddHours(-1).ToString("yyyy-MM-dd HH:mm:ss"));
        // After a restart, the game opens in "game". Entering game2 skips the welcome, keeps the
        // saved races and energy, and pays the hour set before the restart.
        Play.Restart();
        Assert.Equal("game", Play.Scene);
        Play.Click("GameLogic.EnterGame2");
        Play.Wait(3);
        Assert.Equal("game2", Play.Scene);
        Assert.False(Play.Shown("Canvas/UI/ui_newgamestart"));
        Assert.Equal(new[] { 0, 2, 3 }, GameData.World.OtherRaceID);
        Assert.Equal(energy, GameData.Player.Energy);
        Assert.InRange(GameData.Player.TempEnergy, 360000, 370000);
        Play.NoErrors();
    }
}
