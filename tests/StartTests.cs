/*
 * Starts a new game and runs 60 s, expecting 3 robots, news entries and the first configured news
 * toast.
 */
using UnityEngine;
using Xunit;

public class StartTests
{
    [Fact]
    public void NewPlayerEntersTheGameAndTheWorldRuns()
    {
        Play.NewGame();
        Play.Wait(60);
        Assert.Equal(3, GameData.Npc.Name.Count);
        Assert.NotEmpty(GameData.News.Info);
        Assert.True(Play.Shows(GameConfig.News.InfoId[0]));
        Play.NoErrors();
    }
}
