using System;
using UnityEngine;

public class NotificationNavigationStarter
{
    private static Action OnViewLoaded;

    private static bool hasCustemNavigation;

    private static string sceneName = "Main Menu";

    public static void Setup(Action onViewLoaded, string _sceneName = "")
    {
        if (PrefabMonoSingleton<GameManager>.Instance.tutorialLoader.TutorialData
            .hasShowedMainMenuTutorialPart2)
        {
            OnViewLoaded = onViewLoaded;
            sceneName = _sceneName != string.Empty ? _sceneName : sceneName;
            hasCustemNavigation = true;
        }
    }

    public static bool Navigate()
    {
        bool hasCustemDated = (hasCustemNavigation && (LoadingManager.ActiveScene != sceneName));

        if (hasCustemDated)
        {
            LoadingManager.LoadScene(sceneName);
        }

        return hasCustemDated;
    }

    public static void OpenView()
    {
        if (hasCustemNavigation && OnViewLoaded != null)
        {
            OnViewLoaded();
        }
        hasCustemNavigation = false;
    }
}
