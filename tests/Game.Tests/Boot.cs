using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class BootTests
{
    // Boots the game through the start's path on a fresh profile and waits for the title screen.
    public static GameManager BootFresh()
    {
        string profile = Path.Combine(Path.GetTempPath(), "obrotra-tests", Path.GetRandomFileName());
        Eve.ClearAll();
        GameHost.Start(profile);
        Assert.True(EngineHost.RunUntil(GameHost.TitleScreenReady, 120f), "the title screen did not come up");
        return GameManager.Instance;
    }

    [Fact]
    public void AFreshProfileBootsToTheTitleScreenWithTheDataLoaded()
    {
        GameManager gameManager = BootFresh();

        Assert.Equal(new[] { "Lab_Round_1" }, gameManager.levelLoader.GetUnlockedLevels().ToArray());
        Assert.Equal(1000, gameManager.gameLoader.GameData.currentIllumi);
        Assert.Equal(25, gameManager.gameLoader.GameData.currentHardCurrency);
        Assert.True(gameManager.bootController.completeWithInternet);
        Assert.Empty(EngineHost.Exceptions);
    }
}
