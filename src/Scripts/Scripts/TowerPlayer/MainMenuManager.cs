using UnityEngine;

// The main menu scene's root: it hands the GameManager to the panels, tabs and badges, then opens the fight tab.
public class MainMenuManager : MonoSingleton<MainMenuManager>
{
    public MainMenuPanelNavigation PanelNagivation;
    public MainMenuTabNavigation TabNavigation;
    public NotificationManager NotificationManager;
    public UIWeaponFilter WeaponFilter;
    public MainMenuShouldShowTutorial tutorialCheck;

    public GameManager GameManager { get; private set; }

    void Start()
    {
        GameManager = PrefabMonoSingleton<GameManager>.Instance;

        PanelNagivation.Init(this);
        TabNavigation.Init(this);
        TabNavigation.OpenTab(MainMenuTabNavigation.TabID.FIGHT);
        NotificationManager.Init();
        tutorialCheck.Init(this);

        //Opens the view a push notification asked for
        NotificationNavigationStarter.OpenView();
        HCSystem.Show();
    }
}
