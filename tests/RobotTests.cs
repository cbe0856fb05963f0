/*
 * Drives new games through Play's host commands and checks the robot side of the shared GameData
 * state: the welcome chat, the guide steps, producing robots for money, gems or an ad, the mystery
 * draw, the robot list and detail window, talent training and repair. Each test begins with
 * Play.NewGame and CloseTips. It mixes clicks with direct writes to GameData fields to reach a
 * state quickly, and moves timers on either by Play.Wait or by backdating wall-clock start times
 * with Play.Ago. Every test ends with Play.NoErrors, which fails on any script exception since the
 * last start.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

// Issue 6, jobs 1-7: welcome chat, guide tips, producing, the draw, the robot list and detail,
// talent training and repair.
public class RobotTests
{

    [Fact]
    public void WelcomeChatShowsItsLinesThenTheLabAndNeverAgain()
    {
        Play.NewGame();
        Play.CloseTips();
        // Once the opening popups are closed, the start chat is open and PlayerPrefs already holds
        // "yes" under firstenter.
        Assert.True(Play.Shown("Canvas/UI/ui_start"));
        Assert.Equal("yes", PlayerPrefs.GetString("firstenter"));
        // Each Reply shows right line i at once, but the next left line only after a 2 s wait. So
        // the loop checks that line is hidden before the wait and shown after it.
        Play.Wait(2);
        Assert.True(Play.Shown("Canvas/UI/ui_start/window/chat_left/child (0)"));
        for (int i = 0; i < 3; i++)
        {
            Play.Click("UI_Start.Reply");
            Assert.True(Play.Shown("Canvas/UI/ui_start/window/chat_right/child (" + i + ")"));
            Assert.False(Play.Shown("Canvas/UI/ui_start/window/chat_left/child (" + (i + 1) + ")"));
            Play.Wait(2);
            Assert.True(Play.Shown("Canvas/UI/ui_start/window/chat_left/child (" + (i + 1) + ")"));
        }
        // The fourth reply closes the chat and leaves the view on scene 0, with the camera at
        // SceneInitPos[0][0].
        Play.Click("UI_Start.Reply");
        Assert.False(Play.Shown("Canvas/UI/ui_start"));
        Assert.False(Play.Shown("Canvas/UI/ui_start/window/chat_left/child (0)"));
        Assert.Equal(0, GameLogic.OpenSceneIndex);
        Assert.Equal(GameDefine.SceneInitPos[0][0], Camera.main.transform.position.x);

        // Restart reloads from "loading" on the same PlayerPrefs, so the saved firstenter keeps
        // the chat closed in the new game scene.
        Play.Restart();
        Play.Wait(1);
        Assert.Equal("game", Play.Scene);
        Assert.False(Play.Shown("Canvas/UI/ui_start"));
        Play.NoErrors();
    }

    [Fact]
    public void GuideTipsMoveOnOnlyWithTheirOwnAction()
    {
        Play.NewGame();
        Play.CloseTips();
        Assert.Equal(0, GameData.Player.GuideTipIndex);
        // Step 0's guide object is shown. Opening the lab does not advance the guide; opening the
        // robot window does, which hides step 0's object and shows step 1's after a second.
        Assert.True(Play.Shown("Canvas/UI/" + GameConfig.Guide.Path[0]));
        Play.Click("GameLogic.OpenLab");
        Play.Wait(2);
        Assert.Equal(0, GameData.Player.GuideTipIndex);
        Play.Click("UI_Npc.OpenWindow");
        Assert.Equal(1, GameData.Player.GuideTipIndex);
        Assert.False(Play.Shown("Canvas/UI/" + GameConfig.Guide.Path[0]));
        Play.Wait(1);
        Assert.True(Play.Shown("Canvas/UI/" + GameConfig.Guide.Path[1]));
        // Producing moves the guide to step 2, and opening the study window moves it to step 3.
        Play.Click("UI_Npc.ProduceNpc");
        Assert.Equal(2, GameData.Player.GuideTipIndex);
        Play.Click("UI_Npc.CloseWindow");
        Play.Click("UI_Study.OpenWindow Scene/Lab/lab0/Canvas/npc/btn_study");
        Assert.Equal(3, GameData.Player.GuideTipIndex);
        // Leaving the study window before step 3 is done goes back to its start step.
        Play.Click("UI_Study.CloseWindow");
        Assert.Equal(2, GameData.Player.GuideTipIndex);
        Assert.True(Play.Shown("Canvas/UI/" + GameConfig.Guide.Path[2]));
        Assert.False(Play.Shown("Canvas/UI/" + GameConfig.Guide.Path[3]));

        // Step 13 ends on the job board with tip 513; the last step ends with the lab.
        GameData.Player.GuideTipIndex = GameDefine.GuideIndex_03;
        // GuideIndex_03 together with IsFirstRobotGotoWork at 1 puts the guide on the job-board
        // step without playing the steps before it.
        GameData.Player.IsFirstRobotGotoWork = 1;
        Play.Click("UI_Outside.OpenWindow");
        Play.Wait(1);
        Play.Click("UI_Outside.CloseWindow");
        Assert.True(Play.Shows(513));
        Assert.Equal(14, GameData.Player.GuideTipIndex);
        Play.CloseTips();
        // Jumping to step 15 and opening the lab moves the guide to 16 and hides step 15's guide
        // object.
        GameData.Player.GuideTipIndex = 15;
        Play.Click("GameLogic.OpenLab");
        Play.Wait(2);
        Assert.Equal(16, GameData.Player.GuideTipIndex);
        Assert.False(Play.Shown("Canvas/UI/" + GameConfig.Guide.Path[15]));
        Play.NoErrors();
    }

    [Fact]
    public void ProduceARobotForMoneyGemsOrAnAdCut()
    {
        Play.NewGame();
        Play.CloseTips();
        Play.Click("UI_Npc.OpenWindow");
        // The reduce panel starts hidden.
        Assert.False(Play.Shown("Canvas/UI/ui_npc/window/reduce"));
        GameData.Player.Money = 1000;
        // At 1000 money a build shows message 294, does not start and charges nothing. At 150000
        // it starts and costs 50000, as the drop to 100000 shows.
        Play.Click("UI_Npc.ProduceNpc");
        Assert.True(Play.Shows(294));
        Assert.Equal(0, GameData.Player.IsProduceNpc);
        Assert.Equal(1000, GameData.Player.Money);

        GameData.Player.Money = 150000;
        Play.Click("UI_Npc.ProduceNpc");
        Assert.Equal(1, GameData.Player.IsProduceNpc);
        Assert.Equal(100000, GameData.Player.Money);
        Play.Wait(1);
        // After one second the timer text reads 24:00 or 23:59, depending on where the second
        // boundary falls. A second produce click during the build shows message 469 and charges
        // nothing.
        Assert.Matches("^(24:00|23:59)$", Play.Text("Canvas/UI/ui_npc/window/Slider/lefttime"));
        Play.Click("UI_Npc.ProduceNpc");
        Assert.True(Play.Shows(469));
        Assert.Equal(100000, GameData.Player.Money);

        // The ad cuts the build by 40%, once.
        Play.Click("UI_Npc.OpenReduce");
        Assert.True(Play.Shown("Canvas/UI/ui_npc/window/reduce"));
        // Ad type 1 sets IsViewAD_ReduceProduceTime to 1 and hides the panel; a second view shows
        // message 374.
        Play.Click("GameLogic.ViewAd 1");
        Assert.Equal(1, GameData.Player.IsViewAD_ReduceProduceTime);
        Assert.False(Play.Shown("Canvas/UI/ui_npc/window/reduce"));
        Play.Click("GameLogic.ViewAd 1");
        Assert.True(Play.Shows(374));
        // Backdating the start by 65% of ProduceNpcTime finishes the build only because the 40%
        // cut leaves 60% of it. The new robot is the fourth, named D-004, and the ad flag goes
        // back to -1.
        GameData.Player.ProduceNpc_Time = Play.Ago(GameDefine.ProduceNpcTime * 0.65);
        Play.Wait(1);
        Assert.Equal(4, GameData.Npcs.Count);
        Assert.Equal("D-004", GameData.Npc.Name[3]);
        Assert.Equal(0, GameData.Player.IsProduceNpc);
        Assert.Equal(-1, GameData.Player.IsViewAD_ReduceProduceTime);
        Assert.True(Play.Shows(334));
        Play.CloseTips();

        // Buying the rest of a build with gems.
        Play.Click("UI_Npc.ProduceNpc");
        Play.Click("UI_Npc.OpenReduce");
        // With 5 gems ProduceNow shows message 295 and nothing changes. With 100 gems the build
        // finishes at once for 49 or 50 gems.
        GameData.Player.Gem = 5;
        Play.Click("UI_Npc.ProduceNow");
        Assert.True(Play.Shows(295));
        Assert.Equal(4, GameData.Npcs.Count);
        Assert.Equal(5, GameData.Player.Gem);
        GameData.Player.Gem = 100;
        Play.Click("UI_Npc.ProduceNow");
        Assert.Equal(5, GameData.Npcs.Count);
        Assert.InRange(GameData.Player.Gem, 50, 51);
        Assert.Equal(0, GameData.Player.IsProduceNpc);
        Play.CloseTips();
        // After ten seconds the saved robot id list under the PlayerPrefs key 0Npcs holds all five
        // robots.
        Play.Wait(10);
        Assert.Equal("0|1|2|3|4", PlayerPrefs.GetString("0Npcs"));

        // Technology 22 starts builds by itself.
        GameData.Player.TechUnlock[22] = 1;
        // Within a second of unlocking, a build starts by itself and money ends at 0. The unlock
        // is then cleared again.
        Play.Wait(1);
        Assert.Equal(1, GameData.Player.IsProduceNpc);
        Assert.Equal(0, GameData.Player.Money);
        GameData.Player.TechUnlock[22] = 0;

        // No build past the robot cap.
        GameData.Player.IsProduceNpc = 0;
        GameData.Player.Money = 150000;
        while (GameData.Npcs.Count < GameDefine.MaxProduceRobotCount) GameLogic.CreateNpc(0);
        Assert.Equal("D-010", GameData.Npc.Name[9]);
        Assert.Equal("D-100", GameData.Npc.Name[99]);
        Play.Click("UI_Npc.ProduceNpc");
        Assert.True(Play.Shows(565));
        Assert.Equal(0, GameData.Player.IsProduceNpc);
        Assert.Equal(150000, GameData.Player.Money);
        Play.NoErrors();
    }

    [Fact]
    public void MysteryDrawGivesATopRobotThenCoolsDown()
    {
        Play.NewGame();
        Play.CloseTips();
        // Seed 6 fixes the draw's random result.
        UnityEngine.Random.InitState(6);
        Play.Click("UI_Npc.OpenWindow");
        Play.Click("UI_Mystery.OpenWindow");
        // With the starting 100 gems the draw shows message 295. At 400 gems it costs 300, and
        // after 6.1 s the fourth robot exists. Its detail window has replaced both the draw window
        // and the robot window.
        Play.Click("UI_Mystery.Produce");
        Assert.True(Play.Shows(295));
        Assert.Equal(100, GameData.Player.Gem);

        GameData.Player.Gem = 400;
        Play.Click("UI_Mystery.Produce");
        Assert.Equal(100, GameData.Player.Gem);
        Play.Wait(6.1f);
        Assert.Equal(4, GameData.Npcs.Count);
        Assert.False(Play.Shown("Canvas/UI/ui_mystery"));
        Assert.False(Play.Shown("Canvas/UI/ui_npc"));
        Assert.True(Play.Shown("Canvas/UI/ui_npcdetail"));
        Assert.Equal("D-004", Play.Text("Canvas/UI/ui_npcdetail/window/img_infoback/name"));
        // top is the last level index of UpgradeNeedExp. The drawn robot has exactly three talents
        // at that level, Consciousness 30, and Ability from 1.5 up to maxNpcAbility.
        int top = GameConfig.Work.UpgradeNeedExp.Length - 1;
        Assert.Equal(3, GameData.Npc.Talent.Count(t => t[3] == top));
        Assert.Equal(30f, GameData.Npc.Consciousness[3]);
        Assert.InRange(GameData.Npc.Ability[3], 1.5f, GameDefine.maxNpcAbility);

        // Opening during the cooldown shows message 468 and keeps the window shut. Backdating
        // Chou_Time past ChouTime empties it within a second, after which the window opens.
        Play.Click("UI_Mystery.OpenWindow");
        Assert.True(Play.Shows(468));
        Assert.False(Play.Shown("Canvas/UI/ui_mystery"));
        GameData.Player.Chou_Time = Play.Ago(GameDefine.ChouTime + 1);
        Play.Wait(1);
        Assert.Equal(string.Empty, GameData.Player.Chou_Time);
        Play.Click("UI_Mystery.OpenWindow");
        Assert.True(Play.Shown("Canvas/UI/ui_mystery"));
        Play.NoErrors();
    }

    [Fact]
    public void RobotListAndDetailRenameAndLeadOn()
    {
        Play.NewGame();
        Play.CloseTips();
        const string grid = "Canvas/UI/ui_npclist/window/list/scroll/grid";
        // The list's first filter shows robots 1 and 2, and the false filter shows robot 0. Two
        // true clicks show no rows and tip3 instead of tip2; two false clicks then come back to
        // the view whose first row is robot 0, renamed below.
        Play.Click("UI_NpcList.OpenWindow");
        Assert.Equal(new[] { 1, 2 }, Rows(grid));
        Play.Click("UI_NpcList.ChangeSelectType false");
        Assert.Equal(new[] { 0 }, Rows(grid));
        Play.Click("UI_NpcList.ChangeSelectType true");
        Play.Click("UI_NpcList.ChangeSelectType true");
        Assert.Empty(Rows(grid));
        Assert.True(Play.Shown("Canvas/UI/ui_npclist/window/tip/tip3"));
        Assert.False(Play.Shown("Canvas/UI/ui_npclist/window/tip/tip2"));
        Play.Click("UI_NpcList.ChangeSelectType false");
        Play.Click("UI_NpcList.ChangeSelectType false");

        // Renaming the lab robot from its row.
        Play.Click("UI_NpcDetail.OpenWindow " + grid + "#0");
        Play.Click("UI_NpcDetail.OpenChangeName");
        // An empty name shows message 332 and keeps D-001. "Ace" is written to the data, the
        // detail name, the last list row and the lab object's TextMesh, and the rename panel
        // closes.
        Play.Click("UI_NpcDetail.ChangeName \"\"");
        Assert.True(Play.Shows(332));
        Assert.Equal("D-001", GameData.Npc.Name[0]);
        Play.Click("UI_NpcDetail.ChangeName Ace");
        Assert.Equal("Ace", GameData.Npc.Name[0]);
        Assert.Equal("Ace", Play.Text("Canvas/UI/ui_npcdetail/window/img_infoback/name"));
        Assert.Equal("Ace", GameObject.Find(grid).transform.Cast<Transform>().Last().Find("name").GetComponent<UnityEngine.UI.Text>().text);
        Assert.Equal("Ace", GameLogic.Npc.GetChild(0).Find("info/name").GetComponent<TextMesh>().text);
        Assert.False(Play.Shown("Canvas/UI/ui_npcdetail/window/changename"));
        // GotoEarn closes both the detail window and the list. GotoStudy from a reopened detail
        // window opens the study window.
        Play.Click("UI_NpcDetail.GotoEarn");
        Assert.True(Play.Shown("Canvas/UI/ui_earn"));
        Assert.False(Play.Shown("Canvas/UI/ui_npcdetail"));
        Assert.False(Play.Shown("Canvas/UI/ui_npclist"));
        Play.Click("UI_Earn.CloseWindow");
        Play.Click("UI_NpcDetail.OpenWindow2 0");
        Play.Click("UI_NpcDetail.GotoStudy");
        Assert.True(Play.Shown("Canvas/UI/ui_study"));
        Play.Click("UI_Study.CloseWindow");

        // Sending an idle robot to the first lab.
        Play.Click("UI_NpcDetail.OpenWindow2 1");
        Play.Click("UI_NpcDetail.LettoStudy");
        Assert.True(Play.Shows(438));
        Play.Click("GameLogic.NpcLeaveLab_BtnClick Scene/Lab/lab0/Canvas/npc/btn_leave");
        Play.Click("UI_NpcDetail.LettoStudy");
        Assert.True(Play.Shows(439));
        Assert.Equal(0, GameData.Npc.State[1]);
        Play.Click("GameLogic.SetAutoStudyNpc false");
        Play.Click("UI_NpcDetail.LettoStudy");
        Assert.Equal(1, GameData.Lab.NpcId[0]);
        Assert.Equal(1, GameData.Npc.State[1]);
        Play.NoErrors();
    }

    /// <summary>
    /// OptionData IDs of the grid's rows in child order, leaving out those below zero.
    /// </summary>
    static int[] Rows(string grid)
    {
        return GameObject.Find(grid).transform.Cast<Transform>().Select(t => t.GetComponent<OptionData>().ID).Where(id => id >= 0).ToArray();
    }

    [Fact]
    public void TrainATalentWithGems()
    {
        Play.NewGame();
        Play.CloseTips();
        // The first of the five talents whose second value is above zero is raised to
        // MaxStudyLevel, so the cost is UpgradeCost at that level. row then picks that talent's
        // detail row by id.
        int talent = Enumerable.Range(0, 5).First(t => GameData.Npc.Talent[t][1] > 0);
        GameData.Npc.Talent[talent][1] = GameDefine.MaxStudyLevel;
        int cost = GameConfig.Work.UpgradeCost[GameDefine.MaxStudyLevel];
        string row = "Canvas/UI/ui_npcdetail/window/list/scroll/grid#" + talent;
        Play.Click("UI_NpcDetail.OpenWindow2 1");
        Assert.True(Play.Shown("Canvas/UI/ui_npcdetail/window/list/scroll/grid/child(Clone)/btn_upgrade"));

        // One gem short shows message 295 and leaves UpgradeWorkId at -1. With 100 gems the cost
        // is paid and training starts; another click during it shows message 431 and charges
        // nothing.
        GameData.Player.Gem = cost - 1;
        Play.Click("UI_NpcDetail.UpgradeWork " + row);
        Assert.True(Play.Shows(295));
        Assert.Equal(-1, GameData.Npc.UpgradeWorkId[1]);
        GameData.Player.Gem = 100;
        Play.Click("UI_NpcDetail.UpgradeWork " + row);
        Assert.Equal(100 - cost, GameData.Player.Gem);
        Assert.Equal(talent, GameData.Npc.UpgradeWorkId[1]);
        Play.Click("UI_NpcDetail.UpgradeWork " + row);
        Assert.True(Play.Shows(431));
        Assert.Equal(100 - cost, GameData.Player.Gem);

        // Backdating the start past UpgradeWorkTime finishes training within a second. The level
        // rises by one, the slot returns to -1, message 336 shows, and the row's level text
        // matches GetTalentLv.
        GameData.Npc.UpgradeWork_Time[1] = Play.Ago(GameDefine.UpgradeWorkTime + 1);
        Play.Wait(1);
        Assert.Equal(GameDefine.MaxStudyLevel + 1, GameData.Npc.Talent[talent][1]);
        Assert.Equal(-1, GameData.Npc.UpgradeWorkId[1]);
        Assert.True(Play.Shows(336));
        Assert.Equal(GameData.GetTalentLv(GameDefine.MaxStudyLevel + 1), Play.Text("Canvas/UI/ui_npcdetail/window/list/scroll/grid/child(Clone)/lv"));
        Play.NoErrors();
    }

    [Fact]
    public void RepairALabRobotWithMoneyAndTheJobBoardWithGems()
    {
        Play.NewGame();
        Play.CloseTips();
        // A fault of 1 shows the repair button. At 1000 money repair shows message 294; at 150000
        // it pays DealNpcErrorCost[0] and the fault stays until the 4 s repair is over. Then
        // message 436 shows and RepairNpc_Time is empty.
        GameData.Npc.ErrorState[0] = 1;
        Play.Click("UI_NpcDetail.OpenWindow2 0");
        Assert.True(Play.Shown("Canvas/UI/ui_npcdetail/window/btn_dealerror"));
        GameData.Player.Money = 1000;
        Play.Click("UI_NpcDetail.RepairNpc");
        Assert.True(Play.Shows(294));
        Assert.Equal(1000, GameData.Player.Money);
        GameData.Player.Money = 150000;
        Play.Click("UI_NpcDetail.RepairNpc");
        Assert.Equal(150000 - GameDefine.DealNpcErrorCost[0], GameData.Player.Money);
        Assert.Equal(1, GameData.Npc.ErrorState[0]);
        Play.Wait(4);
        Assert.Equal(0, GameData.Npc.ErrorState[0]);
        Assert.True(Play.Shows(436));
        Assert.Equal(string.Empty, GameLogic.RepairNpc_Time);
        Play.Click("UI_NpcDetail.CloseWindow");

        // Robot 0, then robot 1 (auto-study refills lab 0), go to job 0 and fault there.
        GameData.Npc.Talent[0][0] = Math.Max(1, GameData.Npc.Talent[0][0]);
        GameData.Npc.Talent[0][1] = Math.Max(1, GameData.Npc.Talent[0][1]);
        for (int i = 0; i < 2; i++)
        {
            Play.Click("GameLogic.NpcLeaveLab_BtnClick Scene/Lab/lab0/Canvas/npc/btn_leave");
            Play.Click("UI_SelectWork.SelectWork Canvas/UI/ui_selectwork/window/list/scroll/grid#0");
            Play.CloseTips();
            Play.Wait(4);
        }
        Assert.Equal(2, GameData.Npc.State[1]);
        Play.Click("UI_Outside.CloseWindow");
        Play.Wait(1);
        Play.Click("UI_Outside.OpenWindow");
        Play.Wait(1);
        Assert.True(Play.Shown("Canvas/UI/ui_outside"));
        // With both robots at fault 2, RepairAll on the job board with 1 gem shows message 295 and
        // leaves the faults. With 100 gems it costs 2, shows message 566 and clears both faults.
        GameData.Npc.ErrorState[0] = 2;
        GameData.Npc.ErrorState[1] = 2;
        GameData.Player.Gem = 1;
        Play.Click("UI_Outside.RepairAll");
        Assert.True(Play.Shows(295));
        Assert.Equal(2, GameData.Npc.ErrorState[0]);
        GameData.Player.Gem = 100;
        Play.Click("UI_Outside.RepairAll");
        Assert.True(Play.Shows(566));
        Assert.Equal(98, GameData.Player.Gem);
        Assert.Equal(0, GameData.Npc.ErrorState[0]);
        Assert.Equal(0, GameData.Npc.ErrorState[1]);
        Play.NoErrors();
    }
}
