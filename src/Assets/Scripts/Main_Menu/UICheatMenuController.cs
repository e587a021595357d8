/*
 * Debug menu that survives scene loads. Static Init instantiates the CheatMenu prefab from
 * Resources only when no instance exists and the prefab has EnableCheatMenuButton set. Each new
 * instance hides MenuRoot in Start, and ToggleVisible opens or closes it. The public methods are
 * button handlers that change currency, energy, weapon points, unlocks, scores and saved data
 * through the GameManager and static systems. Several of them reload the active scene so its
 * screens rebuild from the changed data.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UICheatMenuController : MonoBehaviour
{
    public bool EnableCheatMenuButton;
    public GameObject MenuRoot;

    /// <summary>
    /// Static so the loaded prefab is reused across Init calls.
    /// </summary>
    static GameObject Prefab;

    private void Awake()
    {
        // Keeps the menu through the scene reloads its own handlers start. Init's
        // existing-instance check stops a second copy from being made.
        DontDestroyOnLoad(gameObject);
    }

    private void Start()
    {
        Close();
    }

    public static void Init()
    {

        if (FindObjectOfType<UICheatMenuController>() != null)
            return;

        if (Prefab == null)
            Prefab = Resources.Load<GameObject>("Prefabs/CheatMenu");
        
        // The flag is read from the prefab asset, so it decides whether any instance is ever
        // created.
        if (!Prefab.GetComponent<UICheatMenuController>().EnableCheatMenuButton)
            return;
        
        Instantiate(Prefab);
    }

    public void ToggleVisible()
    {
        if (MenuRoot.activeSelf)
            Close();
        else
            Open();
    }

    public void GiveCredit()
    {
        PrefabMonoSingleton<GameManager>.Instance.gameLoader.IllumiTopUp(1000);
        // Credits 1000 to the stored balance, then raises the collected event for the same amount.
        Eve.TriggerEvent(new E_PlayerCollectedIllumi(1000));
    }

    public void UnlockAllLevels()
    {
        foreach (LevelData level in PrefabMonoSingleton<GameManager>.Instance.levelLoader.LevelList)
        {
            level.unlocked = true;
        }
        LoadingManager.LoadScene(LoadingManager.ActiveScene);
    }

    public void UnlockAllItems()
    {
        // The ids returned by GetUnLockedWeapons(true) are saved as purchased, then the scene
        // reloads.
        List<string> ids = PrefabMonoSingleton<GameManager>.Instance.weaponLoader.GetUnLockedWeapons(true);
        PrefabMonoSingleton<GameManager>.Instance.weaponLoader.SavePurchasedWeapons(ids);

        LoadingManager.LoadScene(LoadingManager.ActiveScene);
    }

    public void ResetData()
    {
        // Overwrites save slot "data3" with an empty PurchasedWeapons and reloads the weapon
        // database before locking weapons and levels.
        MobileSaveLoadManager.SaveData<PurchasedWeapons>("data3", new PurchasedWeapons());
        PrefabMonoSingleton<GameManager>.Instance.weaponLoader.LoadDatabase();

        foreach (WeaponItem weapon in PrefabMonoSingleton<GameManager>.Instance.weaponLoader.WeaponList)
        {
            weapon.unlocked = false;
        }
        foreach (LevelData level in PrefabMonoSingleton<GameManager>.Instance.levelLoader.LevelList)
        {
            level.unlocked = false;
        }
        // The first level is unlocked again after the loop, so LevelList must not be empty.
        PrefabMonoSingleton<GameManager>.Instance.levelLoader.LevelList[0].unlocked = true;
        LoadingManager.LoadScene(LoadingManager.ActiveScene);
    }

    public void SkipTutorial()
    {
        LoadingManager.LoadScene("Main Menu");
    }

    public void SpendEnergy()
    {
        EnergySystemManager.SpendOrWarn(false);
    }

    public void CreditEnergy()
    {
        EnergySystemManager.Instance.Credit(1);
    }

    public void KillAllEnemy()
    {
        // Only broadcasts GAME_COMPLETED. Listeners handle it as a won round, and enemies are not
        // touched here.
        Eve.TriggerEvent(new E_RoundState(RoundState.GAME_COMPLETED));
    }

    public void CreditWP()
    {
        WeaponPointsSystem.Credit(100);
        // The credit animation starts from the middle of the screen.
        WeaponPointsSystem.AnimateCreditFrom(100, new Vector3(Screen.width / 2, Screen.height / 2, 1), 0f);
    }

    public void SpendWP()
    {
        WeaponPointsSystem.Spend();
        // Spends with no amount given, then animates a credit of 1 from the middle of the screen.
        WeaponPointsSystem.AnimateCreditFrom(1, new Vector3(Screen.width / 2, Screen.height / 2, 1), 0f);
    }

    public void SocialLogin()
    {

    }

    public void SocialLeaderboard()
    {
        PlatformsSystem.Show(PlatformLeaderboardsId.obrotra_leaderboard_1);
    }

    public void SocialIncreaseScore()
    {

        PrefabMonoSingleton<GameManager>.Instance.gameLoader.GameData.arenaScore += 1000;
        // Raises the stored arena score by 1000, posts it to the leaderboard, then saves.
        PlatformsSystem.PostScore(PrefabMonoSingleton<GameManager>.Instance.gameLoader.GameData.arenaScore, PlatformLeaderboardsId.obrotra_leaderboard_1);
        PrefabMonoSingleton<GameManager>.Instance.gameLoader.GameDataSave();
    }

    public void SocialAwardAchievement()
    {
        PlatformsSystem.Award(PlatformAchievementId.obrotra_achievement_1);
    }

    public void AchievementsReset()
    {
    }

    public void CreditHC()
    {
        HCSystem.CreditHC(100);
        // The hard currency credit reuses the WeaponPointsSystem credit animation.
        WeaponPointsSystem.AnimateCreditFrom(100, new Vector3(Screen.width / 2, Screen.height / 2, 1), 0f);
    }

    public void SpendHC()
    {
        // Success calls the empty OnSpendHCSucess, and no failure callback is given.
        HCSystem.TrySpendHC(100, string.Empty,OnSpendHCSucess, null);
    }

    public void ResetMegaDealsADCap()
    {
        // Sets the stored wait time to the current UTC time.
        PrefabMonoSingleton<GameManager>.Instance.gameLoader.GameData.watch_video_wait_time = DateTime.UtcNow;
    }

    void Open()
    {
        MenuRoot.SetActive(true);
    }

    void Close()
    {
        MenuRoot.SetActive(false);
    }

    void OnSpendHCSucess()
    {
     
    }

}
