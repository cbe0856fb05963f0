/*
 * Checks the start-up path and the menu: the loading scene sends a player with no save to the menu
 * and one with a save straight into the game, the menu's restart wipes the save on its sixth
 * click, and the game saves to PlayerPrefs and is read back by a later run. The helpers read the
 * saved world time, the music mute and the newest toast, and LaterRun imitates a new process by
 * reloading the loading scene and resetting GameData's statics before Play.Restart.
 */
using System;
using System.Globalization;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class SplashMenuTests
{
    /// <summary>
    /// Comparing this with GameData.World.Time shows whether a save has happened since the clock
    /// last moved.
    /// </summary>
    static int[] SavedTime()
    {
        return PlayerPrefsX.GetIntArray("0WorldTime");
    }

    static bool Muted()
    {
        return GameObject.Find("BackgroundMusic").GetComponent<AudioSource>().mute;
    }

    static string LastToast()
    {
        Transform msg = GameObject.Find("Canvas/UI/msg").transform;
        // The newest toast is the last child under Canvas/UI/msg.
        return msg.GetChild(msg.childCount - 1).Find("msg").GetComponent<Text>().text;
    }

    // The program starts from "loading" again, with the statics a new process would have.
    static void LaterRun()
    {
        SceneManager.LoadScene("loading");
        // One frame lets the scene load take effect before InitData clears the statics.
        EngineLoop.Step(EngineLoop.FrameTime);
        GameData.InitData();
        Play.Restart();
    }

    [Fact]
    public void SplashSendsNewPlayerToMenuAndReturningPlayerToGame()
    {
        Play.Fresh();
        // A fresh install lands in the menu with sound, music and autosave stored as yes.
        Assert.Equal("menu", Play.Scene);
        Assert.Equal("yes", PlayerPrefs.GetString("SoundOn"));
        Assert.Equal("yes", PlayerPrefs.GetString("MusicOn"));
        Assert.Equal("yes", PlayerPrefs.GetString("AutoSaveOn"));

        Play.Click("Menu.EnterGame");
        Play.Wait(3);
        // Once a session exists, reloading loading goes to game, not menu: still loading at 2.2 s,
        // game by 2.6 s, and MusicOn keeps the no set before.
        Play.Click("GameLogic.MusicOn false");
        SceneManager.LoadScene("loading");
        EngineLoop.Step(EngineLoop.FrameTime);
        Play.Wait(2.2f);
        Assert.Equal("loading", Play.Scene);
        Play.Wait(0.4f);
        Assert.Equal("game", Play.Scene);
        Assert.Equal("no", PlayerPrefs.GetString("MusicOn"));
        Play.NoErrors();
    }

    [Fact]
    public void MenuBlinksItsLightAndEntersTheGame()
    {
        Play.Fresh();
        Assert.False(Play.Shown("Canvas/UI/btn_restart"));
        Assert.False(Muted());
        // The menu light is off at start, on by 4.8 s and off again by 7.3 s.
        Assert.False(Play.Shown("Scene/light"));
        Play.Wait(4.8f);
        Assert.True(Play.Shown("Scene/light"));
        Play.Wait(2.5f);
        Assert.False(Play.Shown("Scene/light"));

        Play.Click("Menu.EnterGame");
        // Entering shows the loading panel at once; the scene switches between 1.3 and 1.6 s.
        Assert.True(Play.Shown("Canvas/UI/loading"));
        Play.Wait(1.3f);
        Assert.Equal("menu", Play.Scene);
        Play.Wait(0.3f);
        Assert.Equal("game", Play.Scene);
        Play.NoErrors();
    }

    [Fact]
    public void SixthRestartWipesTheSaveAndTheNextNewGameStartsClean()
    {
        Play.NewGame();
        Play.CloseTips();
        Play.Wait(5);
        // Lab 0's Ashcan grows above 0 in play; the NotSame checks later prove that growth stayed
        // in GameData and never reached GameConfig's defaults.
        Assert.True(GameData.Lab.Ashcan[0] > 0);
        Assert.Equal(0, GameData.Lab.NpcId[0]);
        // Language 1 and the review key are set so the wipe can be shown to keep them.
        LanguageBase.SetLanguage(1);
        PlayerPrefs.SetString("review", "yes");
        Play.Click("GameLogic.EnterMenu");
        Play.Wait(2);
        Assert.True(Play.Shown("Canvas/UI/btn_restart"));

        // The first five restarts only count down: toast 525 formatted with the clicks left, 5
        // down to 1, while the scene stays menu and 0Money is kept.
        for (int left = 5; left > 0; left--)
        {
            Play.Click("Menu.Restart");
            Assert.True(Play.Shows(525));
            Assert.Equal(string.Format(LanguageBase.GetString(525), left), LastToast());
            Assert.Equal("menu", Play.Scene);
            Assert.True(PlayerPrefs.HasKey("0Money"));
        }
        // The sixth wipes the save, clears DearPlayer, keeps Language and review, and goes through
        // loading back to a menu without a restart button and with AutoSaveOn at yes again.
        Play.Click("Menu.Restart");
        Assert.Equal("loading", Play.Scene);
        Assert.False(PlayerPrefs.HasKey("0Money"));
        Assert.Equal("", PlayerPrefs.GetString("DearPlayer"));
        Assert.Equal(1, PlayerPrefs.GetInt("Language"));
        Assert.Equal("yes", PlayerPrefs.GetString("review"));
        Play.Wait(3);
        Assert.Equal("menu", Play.Scene);
        Assert.False(Play.Shown("Canvas/UI/btn_restart"));
        Assert.Equal("yes", PlayerPrefs.GetString("AutoSaveOn"));

        Play.Click("Menu.EnterGame");
        Play.Wait(3);
        Assert.Equal("game", Play.Scene);
        // A new game after the wipe starts from config values, 3 robots with only robot 0 in a
        // lab, in arrays that are not the config arrays themselves, so play cannot write into the
        // defaults.
        Assert.Equal(3, GameData.Npc.Name.Count);
        Assert.Equal(new[] { 0, -1, -1 }, GameData.Lab.NpcId);
        Assert.Equal(new[] { -1, -1, -1 }, GameConfig.Lab.NpcId);
        Assert.Equal(new[] { 0, 0, 0 }, GameConfig.Lab.Ashcan);
        Assert.Equal(new[] { 1, 1, 1 }, GameConfig.Lab.UnLock);
        Assert.NotSame(GameConfig.Lab.UnLock, GameData.Lab.Unlock);
        Assert.NotSame(GameConfig.Race.InitRelationship, GameData.Player.RaceRelationship);
        Assert.NotSame(GameConfig.Race.InitRaceFighting, GameData.World.RaceFighting);
        Assert.NotSame(GameConfig.Race.InitRaceArmy, GameData.World.RaceArmy);
        // Language 0 is set back for the tests that follow.
        LanguageBase.SetLanguage(0);
        Play.NoErrors();
    }

    [Fact]
    public void GameSavesAndALaterRunLoadsItAsItWas()
    {
        Play.NewGame();
        Play.CloseTips();
        Assert.Equal(3, PlayerPrefsX.GetIntArray("0Npcs").Length);
        int[] first = SavedTime();
        // Within 11 s the autosave has written a new time; 2 s later memory is ahead again until
        // SaveGame shows 478 and writes it.
        Play.Wait(11);
        Assert.NotEqual(first, SavedTime());

        Play.Wait(2);
        Assert.NotEqual(GameData.World.Time, SavedTime());
        Play.Click("GameData.SaveGame");
        Assert.True(Play.Shows(478));
        Assert.Equal(GameData.World.Time, SavedTime());

        // A share reward is spent so the later run can check that ShareAwardLeft is saved too.
        Play.Click("Share.ShareGame weixin");
        Assert.Equal(GameDefine.shareAwardTimes - 1, GameData.Player.ShareAwardLeft);
        Play.CloseTips();
        Play.Wait(2);
        // Pausing saves the game and stores the leave time as yyyy-MM-dd HH:mm:ss in local time,
        // within a minute of now.
        Play.Do("pause");
        DateTime left = DateTime.ParseExact(PlayerPrefs.GetString("LeaveGame_Time"), "yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
        Assert.True(Math.Abs((DateTime.Now - left).TotalMinutes) < 1);
        Assert.Equal(GameData.World.Time, SavedTime());

        // Arrays are cloned so no comparison can pass by matching an array with itself.
        long money = GameData.Player.Money;
        int gem = GameData.Player.Gem;
        string names = string.Join(",", GameData.Npc.Name);
        int[] labs = (int[])GameData.Lab.NpcId.Clone();
        int[] ashcan = (int[])GameData.Lab.Ashcan.Clone();
        int[] time = (int[])GameData.World.Time.Clone();
        LaterRun();
        Assert.Equal("game", Play.Scene);
        Assert.Equal(money, GameData.Player.Money);
        Assert.Equal(gem, GameData.Player.Gem);
        Assert.Equal(names, string.Join(",", GameData.Npc.Name));
        Assert.Equal(labs, GameData.Lab.NpcId);
        Assert.Equal(ashcan, GameData.Lab.Ashcan);
        Assert.Equal(time, GameData.World.Time);
        Assert.Equal(GameDefine.shareAwardTimes - 1, GameData.Player.ShareAwardLeft);
        Play.NoErrors();
    }

    [Fact]
    public void SettingsStoreTheTogglesMuteTheMusicAndStopTheAutosave()
    {
        Play.NewGame();
        Play.CloseTips();
        Play.Click("UI_Setting.OpenWindow");
        Assert.True(Play.Shown("Canvas/UI/ui_setting"));
        foreach (string tog in new[] { "tog_music", "tog_sound", "tog_autosave" })
            Assert.True(GameObject.Find("Canvas/UI/ui_setting/window/" + tog).GetComponent<Toggle>().isOn);
        Assert.False(Muted());

        // All three off mutes the music at once and stores no for each; with autosave off, 12 s of
        // running clock leave the saved time unchanged.
        Play.Click("GameLogic.MusicOn false");
        Play.Click("GameLogic.SoundOn false");
        Play.Click("GameLogic.AutoSaveOn false");
        Assert.True(Muted());
        Assert.Equal("no", PlayerPrefs.GetString("MusicOn"));
        Assert.Equal("no", PlayerPrefs.GetString("SoundOn"));
        Assert.Equal("no", PlayerPrefs.GetString("AutoSaveOn"));
        int[] saved = SavedTime();
        Play.Wait(12);
        Assert.Equal(saved, SavedTime());
        Assert.NotEqual(saved, GameData.World.Time);

        Play.Click("UI_Setting.CloseWindow");
        Play.Click("UI_Setting.OpenWindow");
        // Reopened, the toggles show their stored off state; music back on unmutes and stores yes.
        foreach (string tog in new[] { "tog_music", "tog_sound", "tog_autosave" })
            Assert.False(GameObject.Find("Canvas/UI/ui_setting/window/" + tog).GetComponent<Toggle>().isOn);
        Play.Click("GameLogic.MusicOn true");
        Assert.False(Muted());
        Assert.Equal("yes", PlayerPrefs.GetString("MusicOn"));

        Play.Click("GameLogic.ContactUs");
        Assert.True(Play.Shows(378));
        Play.NoErrors();
    }

    [Fact]
    public void LanguageWindowListsTheThreeNamesOnce()
    {
        Play.NewGame();
        // The loading text is already string 2200 of the current language.
        Assert.Equal(LanguageBase.GetString(2200), Play.Text("Canvas/UI/loading/Text"));
        Transform grid = GameObject.Find("Canvas/UI/ui_language/window/scroll/grid").transform;
        for (int round = 0; round < 2; round++)
        {
            Play.Click("UI_Language.OpenWindow");
            Assert.True(Play.Shown("Canvas/UI/ui_language"));
            // Open, the grid holds one extra first child plus a row per language, IDs 0 to 2 with
            // names from strings 186 to 188; closing leaves only that first child, and the second
            // round proves reopening adds no duplicate rows.
            Assert.Equal(4, grid.childCount);
            for (int k = 0; k < 3; k++)
            {
                Transform row = grid.GetChild(k + 1);
                Assert.Equal(k, row.GetComponent<OptionData>().ID);
                Assert.Equal(LanguageBase.GetString(186 + k), row.Find("name").GetComponent<Text>().text);
            }
            Play.Click("UI_Language.CloseWindow");
            Assert.False(Play.Shown("Canvas/UI/ui_language"));
            Assert.Equal(1, grid.childCount);
        }
        Play.NoErrors();
    }

    [Fact]
    public void EnterMenuSavesAndLoadsTheMenu()
    {
        Play.NewGame();
        Play.CloseTips();
        Play.Wait(2);
        Assert.NotEqual(GameData.World.Time, SavedTime());
        Play.Click("GameLogic.EnterMenu");
        // EnterMenu saves at once, before the 1.3 to 1.6 s switch to a menu that then shows the
        // restart button.
        Assert.Equal(GameData.World.Time, SavedTime());
        Assert.True(Play.Shown("Canvas/UI/loading"));
        Play.Wait(1.3f);
        Assert.Equal("game", Play.Scene);
        Play.Wait(0.3f);
        Assert.Equal("menu", Play.Scene);
        Assert.True(Play.Shown("Canvas/UI/btn_restart"));
        Play.NoErrors();
    }
}
