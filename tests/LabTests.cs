/*
 * Drives a fresh new game through Play's host commands and checks the lab side of the shared
 * GameData state: rebuilding a robot, moving robots between labs, studying, errands, lab devices,
 * the rubbish bins and the robots' per-tick upkeep. Each test calls Start and then issues clicks
 * of the form Class.Method with an optional object path. It moves time forward with Play.Wait or
 * single EngineLoop.Step frames, and asserts on GameData arrays and on the Text that is visible.
 * Every test ends with Play.NoErrors, so a script exception thrown during its steps fails the test
 * even when every assert passed.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

// Issue 6, jobs 8-14: rebuild, moving robots through the labs, study, errands, lab devices,
// rubbish and the robots' upkeep every tick.
public class LabTests
{
    /// <summary>
    /// Row paths of the study, errand and lab device lists. The host resolves the trailing "#N" to
    /// the child whose OptionData ID is N, so appending a number picks a course, errand or device
    /// by its id rather than by its position in the list.
    /// </summary>
    const string Study = "Canvas/UI/ui_study/window/list/scroll/grid#";
    const string Earn = "Canvas/UI/ui_earn/window/list/scroll/grid#";
    const string Device = "Canvas/UI/ui_labdevice/window/list/scroll/grid#";

    // The lab robot object of a robot, or null.
    static Transform NpcObject(int npcId)
    {
        // Scans the children of GameLogic.Npc by OptionData ID. A robot that has left the labs has
        // no child here, which the tests use to check that its object was removed.
        foreach (Transform npc in GameLogic.Npc)
            if (npc.GetComponent<OptionData>().ID == npcId) return npc;
        return null;
    }

    // A new game with the welcome notice closed, so world time runs.
    static void Start()
    {
        Play.NewGame();
        // CloseTips confirms each popup in the tip container until it is empty, stepping one frame
        // after each, so the game's clock is free to run afterwards.
        Play.CloseTips();
    }

    [Fact]
    public void RebuildSendsAWorkingRobotBackToIdle()
    {
        Start();
        // Leaving lab 0 opens the work selection list. Picking row 0 sets State to 2 and WorkId to
        // 0, the working state that the rebuild must clear.
        Play.Click("GameLogic.NpcLeaveLab_BtnClick Scene/Lab/lab0/Canvas/npc/btn_leave");
        Play.CloseTips();
        Play.Click("UI_SelectWork.SelectWork Canvas/UI/ui_selectwork/window/list/scroll/grid#0");
        Assert.Equal(2, GameData.Npc.State[0]);
        Assert.Equal(0, GameData.Npc.WorkId[0]);

        // OpenWindow2 opens the detail window by robot index rather than by a row path.
        Play.Click("UI_NpcDetail.OpenWindow2 0");
        // The rebuild dialog pauses world time, and cancelling it resumes time without touching
        // the robot's state.
        Play.Click("UI_NpcDetail.OpenRebuild");
        Assert.False(GameLogic.TimeGo);
        Play.Click("UI_NpcDetail.CloseRebuild");
        Assert.True(GameLogic.TimeGo);
        Assert.Equal(2, GameData.Npc.State[0]);

        Play.Click("UI_NpcDetail.OpenRebuild");
        // Confirming sets State to 0 and sets WorkId and WorkState to -1. It also closes the
        // detail window and restarts time. Message 433 is formatted with the robot's name, so
        // Shows(string) compares the whole line.
        Play.Click("UI_NpcDetail.ConfirmRebuild");
        Assert.True(Play.Shows(string.Format(LanguageBase.GetString(433), GameData.Npc.Name[0])));
        Assert.Equal(0, GameData.Npc.State[0]);
        Assert.Equal(-1, GameData.Npc.WorkId[0]);
        Assert.Equal(-1, GameData.Npc.WorkState[0]);
        Assert.False(Play.Shown("Canvas/UI/ui_npcdetail"));
        Assert.True(GameLogic.TimeGo);
        Play.NoErrors();
    }

    [Fact]
    public void RobotsMoveThroughTheLabs()
    {
        Start();
        // Auto study is off so that no idle robot moves into lab 0 once robot 0 has left it, and
        // lab 0 stays empty for the check below.
        Play.Click("GameLogic.SetAutoStudyNpc false");
        // The data changes at once: robot 0's Lab, lab 1's NpcId and robot 0's first
        // LabStudiedMark entry are all set on the click. The object only walks to lab 1 over time,
        // so its height is checked after a three-second wait, to three decimal places.
        Play.Click("GameLogic.NpcMovetoLab_BtnClick Scene/Lab/lab0/Canvas/btn_next");
        Assert.Equal(1, GameData.Npc.Lab[0]);
        Assert.Equal(0, GameData.Lab.NpcId[1]);
        Assert.Equal(1, GameData.Npc.LabStudiedMark[0][0]);
        Play.Wait(3);
        Assert.Equal(GameConfig.Lab.Pos_Y[1], NpcObject(0).position.y, 3);
        Assert.Equal(-1, GameData.Lab.NpcId[0]);

        // With auto study on, an idle robot fills the empty lab 0 by itself.
        Play.Click("GameLogic.SetAutoStudyNpc true");
        Play.Wait(3);
        Assert.Equal(1, GameData.Lab.NpcId[0]);
        // With auto study back on, robot 1 takes lab 0 within three seconds, carrying State 1 and
        // getting its own lab object.
        Assert.Equal(1, GameData.Npc.State[1]);
        Assert.NotNull(NpcObject(1));

        // Lab 1 is taken by robot 0: the move is refused.
        Play.Click("GameLogic.NpcMovetoLab_BtnClick Scene/Lab/lab0/Canvas/btn_next");
        // The refusal is message 339 formatted with robot 0's name. Both labs keep their robots.
        Assert.True(Play.Shows(string.Format(LanguageBase.GetString(339), GameData.Npc.Name[0])));
        Assert.Equal(1, GameData.Lab.NpcId[0]);
        Assert.Equal(0, GameData.Lab.NpcId[1]);

        // Leaving from lab 1 clears both sides of the robot-lab link in one step. It removes the
        // object, shows message 340 and opens the work selection list.
        Play.Click("GameLogic.NpcLeaveLab_BtnClick Scene/Lab/lab1/Canvas/npc/btn_leave");
        Assert.Equal(2, GameData.Npc.State[0]);
        Assert.Equal(-1, GameData.Npc.Lab[0]);
        Assert.Equal(-1, GameData.Lab.NpcId[1]);
        Assert.Null(NpcObject(0));
        Assert.True(Play.Shows(string.Format(LanguageBase.GetString(340), GameData.Npc.Name[0])));
        Assert.True(Play.Shown("Canvas/UI/ui_selectwork"));
        Play.NoErrors();
    }

    [Fact]
    public void StudyRaisesTheRobotAndTheLabStudiesByItself()
    {
        Start();
        // money and exp are baselines. Money is forced to 1000 only for the too-poor check and
        // then restored, so the later cost arithmetic starts from the new game's own sum.
        long money = GameData.Player.Money;
        int exp = GameData.Npc.TalentExp[0][0];
        Play.Click("UI_Study.OpenWindow Scene/Lab/lab0/Canvas/npc/btn_study");
        // A locked course leads to the device that unlocks it.
        Play.Click("UI_Study.GotoStudy " + Study + "1");
        Assert.True(Play.Shown("Canvas/UI/ui_labdevice"));
        Play.Click("UI_LabDevice.CloseWindow");
        GameData.Player.Money = 1000;
        // At 1000 money course 0 shows message 294 and charges nothing.
        Play.Click("UI_Study.GotoStudy " + Study + "0");
        Assert.True(Play.Shows(294));
        Assert.Equal(1000, GameData.Player.Money);
        GameData.Player.Money = money;

        // A successful start charges Study.Cost[0] at once and closes the window. After 3.5 s the
        // talent experience has risen, curStudy has reached Progress[0] and the study window is
        // open again.
        Play.Click("UI_Study.GotoStudy " + Study + "0");
        Assert.Equal(money - GameConfig.Study.Cost[0], GameData.Player.Money);
        Assert.False(Play.Shown("Canvas/UI/ui_study"));
        Play.Wait(3.5f);
        Assert.True(GameData.Npc.TalentExp[0][0] > exp);
        Assert.True(GameData.Npc.curStudy[0] >= GameConfig.Study.Progress[0]);
        Assert.True(Play.Shown("Canvas/UI/ui_study"));

        // A faulted robot is sent to repair: it pays and is fixed after 4 s.
        GameData.Npc.ErrorState[0] = 1;
        money = GameData.Player.Money;
        // The faulted robot is not studied. Message 443 appears, the detail window opens and
        // DealNpcErrorCost[0] is charged instead of the course cost; the 4.5 s wait covers the 4 s
        // repair.
        Play.Click("UI_Study.GotoStudy " + Study + "0");
        Assert.True(Play.Shows(443));
        Assert.True(Play.Shown("Canvas/UI/ui_npcdetail"));
        Assert.Equal(money - GameDefine.DealNpcErrorCost[0], GameData.Player.Money);
        Play.Wait(4.5f);
        Assert.Equal(0, GameData.Npc.ErrorState[0]);
        Play.Click("UI_NpcDetail.CloseWindow");

        // Consciousness at its top: the lab 2 course is refused.
        Play.Click("GameLogic.NpcMovetoLab_BtnClick Scene/Lab/lab0/Canvas/btn_next");
        Play.Click("GameLogic.NpcMovetoLab_BtnClick Scene/Lab/lab1/Canvas/btn_next");
        Play.Wait(3);
        // At maxNpcConsciousness, course 9 shows message 445 and the money stays the same.
        GameData.Npc.Consciousness[0] = GameDefine.maxNpcConsciousness;
        money = GameData.Player.Money;
        Play.Click("UI_Study.OpenWindow Scene/Lab/lab2/Canvas/npc/btn_study");
        Play.Click("UI_Study.GotoStudy " + Study + "9");
        Assert.True(Play.Shows(445));
        Assert.Equal(money, GameData.Player.Money);
        Play.Click("UI_Study.CloseWindow");

        // Once lab 0's auto-study device is built, its robot studies every 3 ticks by itself.
        int npc = GameData.Lab.NpcId[0];
        Assert.NotEqual(-1, npc);
        float study = GameData.Npc.curStudy[npc];
        money = GameData.Player.Money;
        // Setting LabBuild_Time[11] to "finish" marks the device as built without a build. The
        // bounds are at-least, because four seconds may hold more than one three-tick study, each
        // adding Progress[0] and charging Study.Cost[0].
        GameData.Player.LabBuild_Time[11] = "finish";
        Play.Wait(4);
        Assert.True(GameData.Npc.curStudy[npc] >= study + GameConfig.Study.Progress[0]);
        Assert.True(GameData.Player.Money <= money - GameConfig.Study.Cost[0]);
        Play.NoErrors();
    }

    [Fact]
    public void ErrandSpendsEnergyForMoney()
    {
        Start();
        long money = GameData.Player.Money;
        Play.Click("UI_Earn.OpenWindow Scene/Lab/lab0/Canvas/npc/btn_earn");
        // A locked errand leads to the research that unlocks it.
        Play.Click("UI_Earn.GotoEarn " + Earn + "1");
        Assert.True(Play.Shown("Canvas/UI/ui_technology"));
        Play.Click("UI_Technology.CloseWindow");
        // With curEnergy at 100, errand 0 shows message 444 and pays nothing. Energy is then set
        // to full for the real run.
        GameData.Npc.curEnergy[0] = 100;
        Play.Click("UI_Earn.GotoEarn " + Earn + "0");
        Assert.True(Play.Shows(444));
        Assert.Equal(money, GameData.Player.Money);
        GameData.Npc.curEnergy[0] = GameData.Npc.maxEnergy[0];

        // After 6.5 s the earnings must lie between 2700 and 16500 and equal MonthMoney exactly,
        // which needs the month tally to start at zero in a new game. Energy must have fallen by
        // about Earn.Cost[0]; the extra 10 leaves room for the energy the robot regains during the
        // wait.
        Play.Click("UI_Earn.GotoEarn " + Earn + "0");
        Play.Wait(6.5f);
        long earned = GameData.Player.Money - money;
        Assert.InRange(earned, 2700, 16500);
        Assert.Equal(earned, GameData.Player.MonthMoney);
        Assert.InRange(GameData.Npc.curEnergy[0], 1, GameData.Npc.maxEnergy[0] - GameConfig.Earn.Cost[0] + 10);

        // A faulted robot goes to repair instead.
        GameData.Npc.ErrorState[0] = 1;
        // The errand window closes and the detail window opens with message 443. The fault clears
        // once the 4 s repair has passed.
        Play.Click("UI_Earn.GotoEarn " + Earn + "0");
        Assert.True(Play.Shows(443));
        Assert.False(Play.Shown("Canvas/UI/ui_earn"));
        Assert.True(Play.Shown("Canvas/UI/ui_npcdetail"));
        Play.Wait(4.5f);
        Assert.Equal(0, GameData.Npc.ErrorState[0]);
        Play.NoErrors();
    }

    [Fact]
    public void LabDeviceFinishesAndUnlocksACourse()
    {
        Start();
        long money = GameData.Player.Money;
        // In lab 0, device 1 shows message 466. Device 0 is then built: its cost is paid,
        // LabBuildId[0] becomes 0 and message 463 shows. Device 4, clicked while device 0 is
        // building, shows message 465.
        Play.Click("UI_LabDevice.OpenWindow Scene/Lab/lab0/Canvas/lab/btn_device");
        Play.Click("UI_LabDevice.Build " + Device + "1");
        Assert.True(Play.Shows(466));
        Play.Click("UI_LabDevice.Build " + Device + "0");
        Assert.Equal(money - GameConfig.LabDevice.Cost[0], GameData.Player.Money);
        Assert.Equal(0, GameData.Player.LabBuildId[0]);
        Assert.True(Play.Shows(463));
        Play.Click("UI_LabDevice.Build " + Device + "4");
        Assert.True(Play.Shows(465));
        Play.Click("UI_LabDevice.CloseWindow");

        // With 100 money, lab 1's device 5 shows message 294 and lab 2's device 8 shows message
        // 464. Neither starts, so only lab 0 holds a build id and the money is untouched.
        GameData.Player.Money = 100;
        Play.Click("UI_LabDevice.OpenWindow Scene/Lab/lab1/Canvas/lab/btn_device");
        Play.Click("UI_LabDevice.Build " + Device + "5");
        Assert.True(Play.Shows(294));
        Play.Click("UI_LabDevice.CloseWindow");
        Play.Click("UI_LabDevice.OpenWindow Scene/Lab/lab2/Canvas/lab/btn_device");
        Play.Click("UI_LabDevice.Build " + Device + "8");
        Assert.True(Play.Shows(464));
        Play.CloseTips();
        Play.Click("UI_LabDevice.CloseWindow");
        Assert.Equal(100, GameData.Player.Money);
        Assert.Equal(new[] { 0, -1, -1 }, GameData.Player.LabBuildId);

        // Its time has passed: it finishes on the next tick, and the rest of that tick still runs
        // (the bins fill after the devices are checked).
        GameData.Player.LabBuild_Time[0] = DateTime.Now.AddHours(-1).ToString("yyyy-MM-dd HH:mm:ss");
        int ashcan = GameData.Lab.Ashcan[0];
        for (int i = 0; i < 20 && GameData.Player.LabBuild_Time[0] != "finish"; i++)
            EngineLoop.Step(EngineLoop.FrameTime);
        Assert.Equal("finish", GameData.Player.LabBuild_Time[0]);
        // Ashcan grows by exactly one on that tick, proving the tick went on after finishing the
        // device. Finishing frees the lab's build slot, unlocks course 1 and shows message 323
        // with the lab's name and the course's name.
        Assert.Equal(ashcan + 1, GameData.Lab.Ashcan[0]);
        Assert.Equal(-1, GameData.Player.LabBuildId[0]);
        Assert.Equal(1, GameData.Player.StudyUnlock[1]);
        Assert.True(Play.Shows(string.Format(LanguageBase.GetString(323), LanguageBase.GetString(GameConfig.Lab.NameId[0]),
            LanguageBase.GetString(GameConfig.Study.NameId[1]))));
        Play.CloseTips();

        Play.Click("UI_LabDevice.OpenWindow Scene/Lab/lab0/Canvas/lab/btn_device");
        // Building device 0 again after it has finished shows message 536.
        Play.Click("UI_LabDevice.Build " + Device + "0");
        Assert.True(Play.Shows(536));
        Play.NoErrors();
    }

    [Fact]
    public void TappingAFullBinCleansItForAReward()
    {
        Start();
        // Touching a bin below the full level shows message 494, keeps time running and starts no
        // rubbish effect.
        Play.Do("touch Scene/Lab/lab0/ashcan");
        Play.Wait(0.2f);
        Assert.True(Play.Shows(494));
        Assert.True(GameLogic.TimeGo);
        Assert.False(Play.Shown("SmallScene/Effect/Rubbish"));

        // The bin is set one short of LabAshcan[1], and one second of ticks is enough for the full
        // sign to show.
        GameData.Lab.Ashcan[0] = GameDefine.LabAshcan[1] - 1;
        Play.Wait(1);
        Assert.True(Play.Shown("Scene/Lab/lab0/ashcan/full"));
        long money = GameData.Player.Money;
        int gem = GameData.Player.Gem;
        // Touching the full bin pauses time and plays the rubbish effect. Two seconds later the
        // reward is either LabRubbishAwardGem gems or at least 80% of LabRubbishAwardMoney[1]. By
        // then the bin is below LabAshcan[0], the effect and full sign are gone, and time runs
        // again.
        Play.Do("touch Scene/Lab/lab0/ashcan");
        Play.Wait(0.2f);
        Assert.False(GameLogic.TimeGo);
        Assert.True(Play.Shown("SmallScene/Effect/Rubbish"));
        Play.Wait(2);
        Assert.True(GameData.Player.Gem == gem + GameDefine.LabRubbishAwardGem
            || GameData.Player.Money - money >= GameDefine.LabRubbishAwardMoney[1] * 0.8f);
        Assert.True(GameData.Lab.Ashcan[0] < GameDefine.LabAshcan[0]);
        Assert.False(Play.Shown("Scene/Lab/lab0/ashcan/full"));
        Assert.False(Play.Shown("SmallScene/Effect/Rubbish"));
        Assert.True(GameLogic.TimeGo);
        Play.NoErrors();
    }

    [Fact]
    public void RobotsRecoverStudyFaultAndGainExperienceEveryTick()
    {
        Start();
        // Seeding makes the random outcomes of the ticks repeatable, including when the lab robot
        // faults.
        UnityEngine.Random.InitState(6);
        GameData.Player.GuideTipIndex = GameDefine.GuideIndex_02 + 1;
        // Robot 0 goes to work; robot 1 takes lab 0 by itself.
        Play.Click("GameLogic.NpcLeaveLab_BtnClick Scene/Lab/lab0/Canvas/npc/btn_leave");
        Play.CloseTips();
        Play.Click("UI_SelectWork.SelectWork Canvas/UI/ui_selectwork/window/list/scroll/grid#0");
        Play.Wait(1);
        Assert.Equal(1, GameData.Lab.NpcId[0]);

        int exp = GameData.Npc.TalentExp[0][0];
        // Robots 1 and 2 both start at 500 energy, and one second later each is between 510 and
        // 520. So the lab robot and the idle robot both regain energy. Lab 0's energy slider shows
        // curEnergy over maxEnergy.
        GameData.Npc.curEnergy[1] = 500;
        GameData.Npc.curEnergy[2] = 500;
        Play.Wait(1);
        Assert.InRange(GameData.Npc.curEnergy[1], 510, 520);
        Assert.InRange(GameData.Npc.curEnergy[2], 510, 520);
        Assert.Equal((float)GameData.Npc.curEnergy[1] / GameData.Npc.maxEnergy[1],
            GameLogic.Labs[0].Find("Canvas/npc/energy/Slider").GetComponent<Slider>().value, 3);
        // Only the lab robot studies; idle robot 2 stays at exactly 0.
        Assert.True(GameData.Npc.curStudy[1] > 0);
        Assert.Equal(0f, GameData.Npc.curStudy[2]);

        // The lab robot faults sooner or later and then stops studying.
        for (int i = 0; i < 1000 && GameData.Npc.ErrorState[1] == 0; i++)
        {
            Play.Wait(1);
            Play.CloseTips();
        }
        Assert.Equal(1, GameData.Npc.ErrorState[1]);
        Assert.NotEqual(0, NpcObject(1).GetComponent<RoleAni>().STATE_ERROR);
        float study = GameData.Npc.curStudy[1];
        Play.Wait(2);
        Assert.Equal(study, GameData.Npc.curStudy[1]);
        Assert.True(GameData.Npc.TalentExp[0][0] > exp);
        Play.NoErrors();
    }
}
