/*
 * Drives the shop and reward screens through the Play harness the way a player would, by clicking
 * named handlers and waiting game seconds, then checks gems, money, saved PlayerPrefs keys and
 * which UI objects are shown. Each test starts from Ready, which gives a new game with its opening
 * windows closed and a fixed random seed, so random rolls repeat from run to run. The tests cover
 * rewarded video, paid products, the gem exchange, sharing, the review and redeem-code rewards,
 * the new-game offer and the on-screen notices.
 */
using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ShopTests
{
    // A new player with the opening notice and the welcome chat closed.
    static void Ready()
    {
        Play.NewGame();
        Play.CloseTips();
        Play.Click("UI_Start.CloseWindow");
        UnityEngine.Random.InitState(8);
        Play.Wait(0.2f);
    }

    /// <summary>
    /// Counts the notices stacked under Canvas/UI/tip; the notice tests expect it to fall as each
    /// one is handled and to reach 0 when none are left.
    /// </summary>
    static int TipCount { get { return GameObject.Find("Canvas/UI/tip").transform.childCount; } }

    [Fact]
    public void RewardAdUnlocksTheClaimOnceTheTimerIsOut()
    {
        Ready();
        int gem = GameData.Player.Gem;
        // With 5 seconds still on the timer, the video button only shows toast 373 and leaves
        // viewAD_Award at -1, which stands here for no reward pending.
        GameData.Player.AwardLeftTime = 5;
        Play.Click("GameLogic.ViewAd 0");
        Assert.True(Play.Shows(373));
        Assert.Equal(-1, GameLogic.viewAD_Award);

        // Setting 2 and waiting 3 s expects the timer to stop at 0 rather than go below it; only
        // then does the same click set viewAD_Award to 1, and the award window offers btn_get
        // instead of btn_view.
        GameData.Player.AwardLeftTime = 2;
        Play.Wait(3);
        Assert.Equal(0, GameData.Player.AwardLeftTime);
        Play.Click("GameLogic.ViewAd 0");
        Assert.Equal(1, GameLogic.viewAD_Award);
        Play.Click("UI_Award.OpenWindow");
        Assert.True(Play.Shown("Canvas/UI/ui_award/window/btn_get"));
        Assert.False(Play.Shown("Canvas/UI/ui_award/window/btn_view"));

        // Reseeding with 2 fixes any roll GetADAward makes; the claim must add exactly
        // GameDefine.awardGem, clear the pending flag and restart the timer at
        // GameDefine.awardTime.
        UnityEngine.Random.InitState(2);
        Play.Get<GameLogic>().GetADAward();
        Assert.Equal(gem + GameDefine.awardGem, GameData.Player.Gem);
        Assert.True(Play.Shows(375));
        Assert.Equal(-1, GameLogic.viewAD_Award);
        Assert.Equal(GameDefine.awardTime, GameData.Player.AwardLeftTime);
        Play.NoErrors();
    }

    [Fact]
    public void StoreRefusesUnpaidAndGivesPaidProductsOnceWhenLimited()
    {
        Ready();
        Play.Click("UI_Pay.OpenWindow");
        Assert.True(Play.Shown("Canvas/UI/ui_pay/window/list/pay5/cost"));
        Assert.True(Play.Shown("Canvas/UI/ui_pay/window/list/pay5/limit"));
        Assert.False(Play.Shown("Canvas/UI/ui_pay/window/list/pay1/limit"));
        int gem = GameData.Player.Gem;

        // ShowBuyMask opens ui_restore and stops the game clock (TimeGo false); Store.Buy must
        // close it and restart the clock whether or not the purchase goes through.
        Play.Click("GameLogic.ShowBuyMask 0");
        Assert.True(Play.Shown("Canvas/UI/ui_restore"));
        Assert.False(GameLogic.TimeGo);
        Play.Click("Store.Buy 5");
        Assert.True(Play.Shows(546));
        Assert.False(Play.Shown("Canvas/UI/ui_restore"));
        Assert.True(GameLogic.TimeGo);
        // An unpaid purchase leaves gems alone and writes nothing under the product's IAPID key.
        Assert.Equal(gem, GameData.Player.Gem);
        Assert.Equal("", PlayerPrefs.GetString(GameConfig.Pay.IAPID[5]));

        // SetPaid(true) makes Store report payment; the finally resets it so a failed assert
        // cannot leave later tests with a paying store.
        Store.SetPaid(true);
        try
        {
            Play.Click("GameLogic.ShowBuyMask 0");
            Play.Click("Store.Buy 5");
            Assert.True(Play.Shows(545));
            // Product 5 adds 1000 gems, and the new total is already stored under 0Gem, so the
            // purchase is expected to save at once.
            Assert.Equal(gem + 1000, GameData.Player.Gem);
            Assert.Equal(gem + 1000, PlayerPrefs.GetInt("0Gem"));
            // The value buy under the IAPID key marks the limited product as owned; its row then
            // swaps the cost label for bought.
            Assert.Equal("buy", PlayerPrefs.GetString(GameConfig.Pay.IAPID[5]));
            Assert.True(Play.Shown("Canvas/UI/ui_pay/window/list/pay5/bought"));
            Assert.False(Play.Shown("Canvas/UI/ui_pay/window/list/pay5/cost"));

            // A second buy of the limited product only shows toast 446, and gems stay at gem +
            // 1000.
            Play.Click("GameLogic.ShowBuyMask 0");
            Play.Click("Store.Buy 5");
            Assert.True(Play.Shows(446));
            Assert.Equal(gem + 1000, GameData.Player.Gem);

            // Product 1 has no limit: it adds 100 gems (total gem + 1100) and leaves its IAPID key
            // empty, so it can be bought again.
            Play.Click("Store.Buy 1");
            Assert.Equal(gem + 1100, GameData.Player.Gem);
            Assert.Equal("", PlayerPrefs.GetString(GameConfig.Pay.IAPID[1]));

            // Product 0 removes ads: IsADRemoved turns true, the flag is stored under removedAD
            // and the row shows bought.
            Play.Click("Store.Buy 0");
            Assert.True(GameLogic.IsADRemoved());
            Assert.Equal("buy", PlayerPrefs.GetString("removedAD"));
            Assert.True(Play.Shown("Canvas/UI/ui_pay/window/list/pay0/bought"));
        }
        finally
        {
            Store.SetPaid(false);
        }
        Play.NoErrors();
    }

    [Fact]
    public void ExchangeTradesTheSlidersGemsForMoney()
    {
        Ready();
        const string slide = "slide Canvas/UI/ui_pay/window/exchange/img_back/Slider ";
        Play.Click("UI_Pay.OpenWindow");
        Assert.False(Play.Shown("Canvas/UI/ui_pay/window/exchange"));
        Play.Click("UI_Pay.OpenExchangeUI");
        Assert.True(Play.Shown("Canvas/UI/ui_pay/window/exchange"));
        Slider slider = GameObject.Find("Canvas/UI/ui_pay/window/exchange/img_back/Slider").GetComponent<Slider>();
        // The slider range covers exactly the gems held when the exchange opens.
        Assert.Equal(GameData.Player.Gem, (int)slider.maxValue);
        int gem = GameData.Player.Gem;
        // Money per gem, read before any trade: the base rate times GameData.GetMoneyScale, cast
        // to long; 30 gems must then give 30 * per.
        long per = (long)(GameDefine.StartGemExchangeMoney * GameData.GetMoneyScale());

        // With the slider at 0 the exchange changes nothing and shows no toast 448.
        Play.Click("UI_Pay.Exchange");
        Assert.Equal(gem, GameData.Player.Gem);
        Assert.False(Play.Shows(448));

        Play.Do(slide + 30);
        Play.Click("UI_Pay.OnExchange");
        Assert.Equal("30", Play.Text("Canvas/UI/ui_pay/window/exchange/img_back/gem/change"));
        Assert.Equal((30 * per).ToString(), Play.Text("Canvas/UI/ui_pay/window/exchange/img_back/money/change"));
        long money = GameData.Player.Money;
        Play.Click("UI_Pay.Exchange");
        Assert.Equal(gem - 30, GameData.Player.Gem);
        Assert.Equal(money + 30 * per, GameData.Player.Money);
        Assert.True(Play.Shows(448));
        // After a trade the slider goes back to 0, and its maximum shrinks by the 30 gems spent.
        Assert.Equal(0, slider.value);
        Assert.Equal(gem - 30, (int)slider.maxValue);

        // The slider still holds all the gems when some are spent elsewhere.
        Play.Do(slide + (gem - 30));
        // Spending 10 gems after the slider was set leaves it asking for more than is held;
        // Exchange is then expected to change nothing, so gems end at gem - 40 from the outside
        // spend alone and money stays put.
        GameData.SetGem(-10);
        money = GameData.Player.Money;
        Play.Click("UI_Pay.Exchange");
        Assert.Equal(gem - 40, GameData.Player.Gem);
        Assert.Equal(money, GameData.Player.Money);
        Play.NoErrors();
    }

    [Fact]
    public void SharingPaysTheDailyRewardOnce()
    {
        Ready();
        // A new game seeds one key per calendar day, named yyyy-MM-dd: canget for today and the
        // next shareAwardTimes - 1 days, none after. With shareAwardTimes 3, for example, today,
        // +1 and +2 are set and +3 is empty.
        string today = DateTime.Today.ToString("yyyy-MM-dd");
        Assert.Equal("canget", PlayerPrefs.GetString(today));
        Assert.Equal("canget", PlayerPrefs.GetString(DateTime.Today.AddDays(GameDefine.shareAwardTimes - 1).ToString("yyyy-MM-dd")));
        Assert.Equal("", PlayerPrefs.GetString(DateTime.Today.AddDays(GameDefine.shareAwardTimes).ToString("yyyy-MM-dd")));
        int gem = GameData.Player.Gem;
        Play.Click("UI_Share.OpenWindow");
        Assert.False(Play.Shown("Canvas/UI/ui_share/window/tip/state"));

        // Sharing pays 150 gems, shows toasts 376 and 542, closes the share window, flips today's
        // key to got and saves the remaining count under 0ShareAwardLeft.
        Play.Click("Share.ShareGame weixin");
        Assert.Equal(gem + 150, GameData.Player.Gem);
        Assert.True(Play.Shows(376));
        Assert.True(Play.Shows(542));
        Assert.False(Play.Shown("Canvas/UI/ui_share"));
        Assert.Equal("got", PlayerPrefs.GetString(today));
        Assert.Equal(GameDefine.shareAwardTimes - 1, PlayerPrefs.GetInt("0ShareAwardLeft"));
        Play.CloseTips();

        // The saved count survives a restart, and today's reward is taken.
        Play.Restart();
        // Restart reads back from PlayerPrefs, so this count proves it was saved; a share with
        // today's key at got then pays nothing and raises no notice.
        Assert.Equal(GameDefine.shareAwardTimes - 1, GameData.Player.ShareAwardLeft);
        Play.CloseTips();
        Play.Click("Share.ShareGame facebook");
        Assert.Equal(gem + 150, GameData.Player.Gem);
        Assert.Equal(0, TipCount);
        Play.Click("UI_Share.OpenWindow");
        Assert.True(Play.Shown("Canvas/UI/ui_share/window/tip/state"));
        Play.NoErrors();
    }

    [Fact]
    public void ReviewRewardPaysOnceAfterTheReview()
    {
        Ready();
        int gem = GameData.Player.Gem;
        // Claiming before ToReview pays nothing and only closes the review window.
        Play.Click("GameLogic.OpenReivewUI");
        Assert.True(Play.Shown("Canvas/UI/ui_review/window/btn_review"));
        Play.Click("GameLogic.GetReviewaward");
        Assert.Equal(gem, GameData.Player.Gem);
        Assert.False(Play.Shown("Canvas/UI/ui_review"));

        Play.Click("GameLogic.OpenReivewUI");
        // ToReview arms the reward; after 2.5 s btn_getaward shows, and a claim pays 300 gems
        // once, recorded as yes under getreviewaward so a repeat pays nothing.
        Play.Click("GameLogic.ToReview");
        Play.Wait(2.5f);
        Assert.True(Play.Shown("Canvas/UI/ui_review/window/btn_getaward"));
        Play.Click("GameLogic.GetReviewaward");
        Assert.Equal(gem + 300, GameData.Player.Gem);
        Assert.Equal("yes", PlayerPrefs.GetString("getreviewaward"));
        Play.Click("GameLogic.GetReviewaward");
        Assert.Equal(gem + 300, GameData.Player.Gem);
        Play.NoErrors();
    }

    [Fact]
    public void RedeemCodePaysOnceForTheRightCode()
    {
        Ready();
        int gem = GameData.Player.Gem;
        Play.Click("UI_Focus.OpenWindow");
        // The redeem window stops the clock until a correct code closes it.
        Assert.False(GameLogic.TimeGo);
        Play.Click("UI_Focus.GetAward WRONG");
        Assert.True(Play.Shows("兑换码错误"));
        Assert.Equal(gem, GameData.Player.Gem);
        Assert.Equal(0, GameData.Player.GetFocusAward);

        // The right code pays 300 gems, sets GetFocusAward to 1, closes the window, hides the
        // settings badge and restarts the clock; a repeat pays nothing.
        Play.Click("UI_Focus.GetAward " + GameDefine.focusCode);
        Assert.True(Play.Shows("兑换成功"));
        Assert.Equal(gem + 300, GameData.Player.Gem);
        Assert.Equal(1, GameData.Player.GetFocusAward);
        Assert.False(Play.Shown("Canvas/UI/ui_focus"));
        Assert.False(Play.Shown("Canvas/UI/ui_setting/window/btns/btn_focus/tip"));
        Assert.True(GameLogic.TimeGo);

        Play.Click("UI_Focus.GetAward " + GameDefine.focusCode);
        Assert.True(Play.Shows("已经兑换过了"));
        Assert.Equal(gem + 300, GameData.Player.Gem);
        Play.NoErrors();
    }

    [Fact]
    public void DoneGoalsOfferTheNewGameAndGame2OpensItsWelcome()
    {
        Ready();
        Play.Click("UI_Goal.OpenWindow");
        Play.Click("UI_Goal.CloseWindow");
        Assert.False(Play.Shown("Canvas/UI/function2/btn_newgame"));
        Assert.Equal(0, GameData.Player.AllDone);

        // Goal value 2 is used here as claimed; opening and closing the goal window then sets
        // AllDone to 1 and shows the new-game button with its over flag.
        for (int i = 0; i < GameData.Player.Goal.Count; i++) GameData.Player.Goal[i] = 2;
        Play.Click("UI_Goal.OpenWindow");
        Play.Click("UI_Goal.CloseWindow");
        Assert.Equal(1, GameData.Player.AllDone);
        Assert.True(Play.Shown("Canvas/UI/function2/btn_newgame"));
        Assert.True(GameObject.Find("Canvas/UI/function2/btn_newgame").GetComponent<Animator>().GetBool("over"));

        Play.Click("GameLogic.OpenWindow_NewGame");
        Assert.True(Play.Shown("Canvas/UI/ui_newgame"));
        // DownloadNewGame writes the address it opens to the console; Console.Out is swapped for a
        // StringWriter to catch it and put back in finally so a throw cannot leave output
        // captured.
        StringWriter printed = new StringWriter();
        TextWriter console = Console.Out;
        Console.SetOut(printed);
        try { Play.Click("GameLogic.DownloadNewGame 0"); }
        finally { Console.SetOut(console); }
        Assert.Contains("http://newgame.example/homepage", printed.ToString());
        Play.Click("GameLogic.CloseWindow_NewGame");
        Assert.False(Play.Shown("Canvas/UI/ui_newgame"));

        int gem = GameData.Player.Gem;
        // EnterGame2 shows loading, stops the clock and saves AllDone 2 at once; 2 s later game2
        // is up with its welcome window, AllDone in memory is 3 and gems are untouched.
        Play.Click("GameLogic.EnterGame2");
        Assert.True(Play.Shown("Canvas/UI/loading"));
        Assert.False(GameLogic.TimeGo);
        Assert.Equal(2, PlayerPrefs.GetInt("0AllDone"));
        Play.Wait(2);
        Assert.Equal("game2", Play.Scene);
        Assert.True(Play.Shown("Canvas/UI/ui_newgamestart"));
        Assert.Equal(3, GameData.Player.AllDone);
        Assert.Equal(gem, GameData.Player.Gem);
        Play.NoErrors();
    }

    [Fact]
    public void NoticesToastPauseOpenAndShowIncome()
    {
        Ready();
        // A plain message toast is gone again after 3.2 s.
        Play.Click("GameLogic.SystemMsg hello");
        Assert.True(Play.Shows("hello"));
        Play.Wait(3.2f);
        Assert.False(Play.Shows("hello"));

        // Three notices stack, one for npc -1; while any is open the clock stops, tip_back shows
        // and the world date holds over 3 s.
        Play.Click("GameLogic.SystemTip_Npc nobody -1");
        Play.Click("GameLogic.SystemTip_Npc robot 0");
        Play.Click("GameLogic.SystemTip_BlackTech company 2");
        Assert.Equal(3, TipCount);
        Assert.False(GameLogic.TimeGo);
        Assert.True(Play.Shown("Canvas/UI/tip_back"));
        int[] date = (int[])GameData.World.Time.Clone();
        Play.Wait(3);
        Assert.Equal(date, GameData.World.Time);

        // The first notice is the npc -1 one: viewing it opens no detail but still removes it,
        // leaving 2.
        Play.Click("SystemTip.ViewNpc Canvas/UI/tip/systemtip_npc(Clone)");
        Assert.False(Play.Shown("Canvas/UI/ui_npcdetail"));
        Assert.Equal(2, TipCount);
        // Viewing the robot 0 notice opens its detail by name, keeps the clock stopped and hides
        // both function bars.
        Play.Click("SystemTip.ViewNpc Canvas/UI/tip/systemtip_npc(Clone)");
        Assert.True(Play.Shown("Canvas/UI/ui_npcdetail"));
        Assert.Equal(GameData.Npc.Name[0], Play.Text("Canvas/UI/ui_npcdetail/window/img_infoback/name"));
        Assert.False(GameLogic.TimeGo);
        Assert.False(Play.Shown("Canvas/UI/function"));
        Assert.False(Play.Shown("Canvas/UI/function2"));
        // The company notice opens company 2 and clears the rest, so with no notices left the
        // clock runs again and tip_back hides.
        Play.Click("SystemTip.ViewConpany Canvas/UI/tip/systemtip_blacktech(Clone)");
        Assert.True(Play.Shown("Canvas/UI/ui_company"));
        Assert.Equal(GameData.GetCompanyName(2), Play.Text("Canvas/UI/ui_company/window/company/name"));
        Assert.Equal(0, TipCount);
        Assert.True(GameLogic.TimeGo);
        Assert.False(Play.Shown("Canvas/UI/tip_back"));

        // The function bars come back only after both the company and the npc detail windows are
        // closed, plus 0.2 s.
        Play.Click("UI_Company.CloseWindow");
        Assert.False(Play.Shown("Canvas/UI/function"));
        Play.Click("UI_NpcDetail.CloseWindow");
        Play.Wait(0.2f);
        Assert.True(Play.Shown("Canvas/UI/function"));
        Assert.True(Play.Shown("Canvas/UI/function2"));

        // SetMoney(500) adds a flying number showing 500 as the last child of uiani; after 2 s it
        // is destroyed, which Unity's overloaded == reports as null.
        GameData.SetMoney(500);
        Transform ani = GameObject.Find("Canvas/UI/uiani").transform;
        Transform fly = ani.GetChild(ani.childCount - 1);
        Assert.Equal("500", fly.Find("back/num").GetComponent<Text>().text);
        Play.Wait(2);
        Assert.True(fly == null);
        Play.NoErrors();
    }
}
