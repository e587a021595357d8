using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class BootTests
{
    // The game boots once a process: its loaders and gem store keep a process-wide "loaded" flag, its static
    // events the handlers of earlier boots' objects and its purchaser the store it connected to; these are
    // cleared as a new process would have them.
    public static void NewProcess()
    {
        foreach (Type type in typeof(GameManager).Assembly.GetTypes())
        {
            foreach (FieldInfo field in type.GetFields(BindingFlags.NonPublic | BindingFlags.Static))
            {
                // "atabaseLoaded" matches both "DatabaseLoaded" and "databaseLoaded"; every
                // private static bool of HCDataSource is cleared as well.
                if (field.FieldType == typeof(bool) && (field.Name.EndsWith("atabaseLoaded") || type == typeof(HCDataSource)))
                {
                    field.SetValue(null, false);
                }
                // && binds tighter than ||. A field is cleared only if it is the backing field of
                // a static event with the same name, or else if it is any private static field of
                // UnityPurchaser.
                if (typeof(Delegate).IsAssignableFrom(field.FieldType) && type.GetEvent(field.Name, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Static) != null
                    || type == typeof(UnityPurchaser))
                {
                    field.SetValue(null, null);
                }
            }
        }
        Eve.ClearAll();
    }

    // Boots the game through the start's path on a fresh profile and waits for the title screen; the server
    // and store stand-ins forget what earlier tests sent them.
    public static GameManager BootFresh()
    {
        NewProcess();
        Amazon.Lambda.GameServerStandIn.Reset();
        UnityEngine.Purchasing.StandInStore.ResetForTest();
        Facebook.Unity.StandInFacebook.ResetForTest();
        // A new random folder for each boot gives every test an empty profile.
        GameHost.Start(Path.Combine(Path.GetTempPath(), "obrotra-tests", Path.GetRandomFileName()));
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
