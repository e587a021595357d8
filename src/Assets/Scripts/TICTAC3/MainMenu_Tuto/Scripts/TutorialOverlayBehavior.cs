/*
 * Scripts the main-menu tutorial as a chain of phases. SelectPhase gives popupManager a text, a
 * number, a callback and an animation type for each OverlayID. Each callback performs the menu
 * action and usually selects the next phase. WEAPONS_TAB leads to WEAPON_BOX on the first run, or
 * to WEAPON_SHOP once the free box was given. WEAPON_SHOP goes to WEAPON_SHOP_WEAPON and then
 * PURCHASE_BUTTON, which marks part 1 shown. LABS goes through ROUND_1, SLOT_1 and the four equip
 * phases to BACK, which shows a popup. START_FIGHT marks part 2 and loads Lab_Round_2. Init must
 * run first, because every callback goes through mainMenuManager.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class TutorialOverlayBehavior : MonoBehaviour {

    public enum OverlayID {
        WEAPONS_TAB,
        WEAPON_SHOP,
        WEAPON_BOX,
        WEAPON_SHOP_WEAPON,
        PURCHASE_BUTTON,
        ROUND_1,
        SLOT_1,
        EQUIP_WEAPON_SHOP_WEAPON,
        EQUIP_WEAPON_BOX_WEAPON,
        EQUIP_BUTTON_WEAPON_SHOP_WEAPON,
        EQUIP_BUTTON_WEAPON_BOX_WEAPON,
        BACK,
        START_FIGHT,
        LABS
    }

    /// <summary>
    /// Indexes into tutorialFXs, so that array needs at least two entries.
    /// </summary>
    private const int CLICK_FX = 0;
    private const int TAP_FX = 1;

    /// <summary>
    /// These names are passed unchanged as weapon identifiers to the shop, the weapon loader, the
    /// selection panel and the UI events.
    /// </summary>
    public const string weaponBoxWeapon = "BAGUETTE";
    public const string weaponShopWeapon = "CHICKEN DRUMSTICKS";
    public const string specialWeapon = "COCK SOCK";

    public MainMenuTutorial manager;
    public MainMenuTutorialPopupManager popupManager;
    private MainMenuManager mainMenuManager;

    public AudioPrefab[] tutorialFXs;

    public void Init(MainMenuManager mainMenuManager) {
        this.mainMenuManager = mainMenuManager;
    }

    /// <summary>
    /// All fourteen OverlayID values have a case. A value cast from an out-of-range int matches
    /// none and does nothing.
    /// </summary>
    public void SelectPhase(OverlayID id) {
        switch (id) {
            case OverlayID.WEAPONS_TAB:
                popupManager.UpdatePopup(id, "TAP THE WEAPONS TAB", 0, WeaponsTab, MainMenuTutorialPopupID.AnimationTypes.SMALL_CYCLE);
                break;
            case OverlayID.WEAPON_BOX:
                popupManager.UpdatePopup(id, "CLAIM A WEAPON BOX", 0, WeaponBoxPoster, MainMenuTutorialPopupID.AnimationTypes.BIG_POSTER);
                break;
            case OverlayID.WEAPON_SHOP:
                popupManager.UpdatePopup(id, "VISIT THE WEAPON SHOP", 0, OpenWeaponShop, MainMenuTutorialPopupID.AnimationTypes.BIG_POSTER);
                break;
            case OverlayID.WEAPON_SHOP_WEAPON:
                popupManager.UpdatePopup(id, "GET THE CHICKEN DRUMSTICKS", 0, SelectWeaponShopWeapon, MainMenuTutorialPopupID.AnimationTypes.SMALL_POSTER);
                break;
            case OverlayID.PURCHASE_BUTTON:
                popupManager.UpdatePopup(id, string.Empty, 0, PurchaseButtonPressed, MainMenuTutorialPopupID.AnimationTypes.PURCHASE_BUTTON);
                break;
            case OverlayID.LABS:
                popupManager.UpdatePopup(id, string.Empty, 1, Labs, MainMenuTutorialPopupID.AnimationTypes.BIG_POSTER);
                break;
            case OverlayID.ROUND_1:
                AnalyticsHelper.LogTutorialScreen("11_part3_checkpoint_tut");
                popupManager.UpdatePopup(id, string.Empty, 1, RoundOne, MainMenuTutorialPopupID.AnimationTypes.BIG_POSTER);
                break;
            case OverlayID.SLOT_1:
                popupManager.UpdatePopup(id, "YOU ARE GONNA NEED SOME SERIOUS WEAPONRY TO DEFEAT THE ILLUMINATI... EQUIP A WEAPON NOW!", 1, SlotOne, MainMenuTutorialPopupID.AnimationTypes.MEDIUM_POSTER);
                break;
            case OverlayID.EQUIP_WEAPON_BOX_WEAPON:
                popupManager.UpdatePopup(id, string.Empty, 1, SelectWeaponBoxWeapon, MainMenuTutorialPopupID.AnimationTypes.SMALL_POSTER);
                break;
            case OverlayID.EQUIP_BUTTON_WEAPON_BOX_WEAPON:
                popupManager.UpdatePopup(id, string.Empty, 0, EquipWeaponBoxWeapon, MainMenuTutorialPopupID.AnimationTypes.PURCHASE_BUTTON);
                break;
            case OverlayID.EQUIP_WEAPON_SHOP_WEAPON:
                popupManager.UpdatePopup(id, string.Empty, 0, SelectWeaponShopWeaponSelection, MainMenuTutorialPopupID.AnimationTypes.SMALL_POSTER);
                break;
            case OverlayID.EQUIP_BUTTON_WEAPON_SHOP_WEAPON:
                popupManager.UpdatePopup(id, string.Empty, 0, EquipWeaponShopWeapon, MainMenuTutorialPopupID.AnimationTypes.PURCHASE_BUTTON);
                break;
            case OverlayID.BACK:
                popupManager.UpdatePopup(id, string.Empty, 0, BackButton, MainMenuTutorialPopupID.AnimationTypes.SMALL_CYCLE);
                break;
            case OverlayID.START_FIGHT:
                popupManager.UpdatePopup(id, "LET'S ROCK OUT WITH OUR COCK SOCK OUT! HIT FIGHT AND SPEND ONE CHICKEN TO CONTINUE", 2, StartFightButton, MainMenuTutorialPopupID.AnimationTypes.LONG_BUTTON);
                break;
        }
    }

    private void WeaponsTab() {
        mainMenuManager.GameManager.soundManager.PlayFXSound(tutorialFXs[TutorialOverlayBehavior.TAP_FX]);
        AnalyticsHelper.LogTutorialScreen("06_weapons_tab_tut");
        mainMenuManager.TabNavigation.OpenTab(MainMenuTabNavigation.TabID.WEAPONS);
        // Branches on the saved flag, so the free box is offered only until WeaponBoxPoster
        // records it.
        if (!mainMenuManager.GameManager.tutorialLoader.TutorialData.hasGivenFreeWeaponBox)
        {
            SelectPhase(OverlayID.WEAPON_BOX);
        }
        else
        {
            SelectPhase(OverlayID.WEAPON_SHOP);
        }
    }

    private void WeaponBoxPoster() {
        mainMenuManager.GameManager.soundManager.PlayFXSound(tutorialFXs[TutorialOverlayBehavior.CLICK_FX]);
        AnalyticsHelper.LogTutorialScreen("07_weapon_box_open_tut");
        popupManager.ClosePopUP();
        // Only positive point totals are cleared; zero or negative totals are left as they are.
        if (WeaponPointsSystem.AvailablePoints > 0) {
            WeaponPointsSystem.AvailablePoints = 0;
        }
        // Deducts 1000 and raises E_PlayerCollectedIllumi with the same 1000.
        mainMenuManager.GameManager.gameLoader.IllumiDeduct(1000);
        Eve.TriggerEvent(new E_PlayerCollectedIllumi(1000));
        mainMenuManager.PanelNagivation.OpenPanelWithID(MainMenuPanelID.WEAPON_BOX, TransitionID.WEAPON_BOX, weaponBoxWeapon);
        // Recorded after the box panel opens, so the next WeaponsTab call goes to the shop
        // instead.
        mainMenuManager.GameManager.tutorialLoader.HasGivenFreeWeaponBox();
    }

    private void OpenWeaponShop() {
        // Explicit cast, which throws if the panel under WEAPON_SHOP is not a WeaponShop.
        WeaponShop shop = (WeaponShop)mainMenuManager.PanelNagivation.RetrievePanelWithID(MainMenuPanelID.WEAPON_SHOP);
        // PurchaseWeapon is called with the weapon box weapon, not the shop weapon, before the
        // shop panel opens.
        shop.PurchaseWeapon(weaponBoxWeapon);
        AnalyticsHelper.LogTutorialScreen("08_weapons_tab_tut");
        mainMenuManager.PanelNagivation.OpenPanelWithID(MainMenuPanelID.WEAPON_SHOP, TransitionID.NONE);
        SelectPhase(OverlayID.WEAPON_SHOP_WEAPON);
    }

    private void SelectWeaponShopWeapon() {
        WeaponShop shop = (WeaponShop)mainMenuManager.PanelNagivation.RetrievePanelWithID(MainMenuPanelID.WEAPON_SHOP);
        shop.SelectWeapon(weaponShopWeapon);
        AnalyticsHelper.LogTutorialScreen("09_weapons_shop_tut");
        // The panel selection and the raised event use the same name, so the shop and event
        // listeners show the same weapon.
        Eve.TriggerEvent(new E_UIWeaponSelected(weaponShopWeapon));
        SelectPhase(OverlayID.PURCHASE_BUTTON);
    }

    private void PurchaseButtonPressed() {
        mainMenuManager.TabNavigation.OpenTab(MainMenuTabNavigation.TabID.FIGHT);
        mainMenuManager.GameManager.soundManager.PlayFXSound(tutorialFXs[TutorialOverlayBehavior.TAP_FX]);
        WeaponItem weapon = mainMenuManager.GameManager.weaponLoader.GetWeaponData(weaponShopWeapon);
        // The price comes from the weapon's rarity in the weapon loader's data.
        int cost = HCSystem.HCCostFromRarity(weapon.weaponRarety);
        // The lambda is handed to TrySpendHC, and the panel changes, popup close and save are
        // inside it.
        HCSystem.TrySpendHC(cost, string.Empty, () => {
            MonoSingleton<PanelManager>.Instance.LoadPanel("Weapon Collection Stamp Panel", weaponShopWeapon);
            mainMenuManager.PanelNagivation.OpenPanelWithID(MainMenuPanelID.NONE, TransitionID.NONE);
            popupManager.ClosePopUP();

            // The Contains check keeps a weapon already owned from being saved again. The save
            // receives a one-item list.
            if (!mainMenuManager.GameManager.weaponLoader.PurchasedWeapon.Contains(weaponShopWeapon)) {
                List<string> list = new List<string>();
                list.Add(weaponShopWeapon);
                mainMenuManager.GameManager.weaponLoader.SavePurchasedWeapons(list);
            }
        }, null);
        
        // Runs right after TrySpendHC returns, without waiting for the lambda, so part 1 is marked
        // shown either way.
        mainMenuManager.GameManager.tutorialLoader.HasShowedMainMenuTutorialPart1();
        AnalyticsHelper.LogTutorialScreen("10_dialogue_tut");
    }

    private void Labs() {
        // Passes "LABS" to the round selection panel, then moves the overlay to ROUND_1.
        mainMenuManager.PanelNagivation.OpenPanelWithID(MainMenuPanelID.ROUND_SELECTION, TransitionID.NONE, "LABS");
        SelectPhase(OverlayID.ROUND_1);
    }

    private void RoundOne() {
        AnalyticsHelper.LogTutorialScreen("12_round_select_tut");
        // Finds the level whose LevelName is "LABS". SlotOne and BackButton repeat the same lookup
        // and pass the result to a panel.
        LevelData levelData = mainMenuManager.GameManager.levelLoader.LevelList.Find(item => { return (item.LevelName == "LABS"); });
        mainMenuManager.PanelNagivation.OpenPanelWithID(MainMenuPanelID.SLOT_SELECTION, TransitionID.NONE, levelData);
        SelectPhase(OverlayID.SLOT_1);
    }

    private void SlotOne() {
        mainMenuManager.GameManager.soundManager.PlayFXSound(tutorialFXs[TutorialOverlayBehavior.TAP_FX]);
        popupManager.ClosePopUP();
        AnalyticsHelper.LogTutorialScreen("13_weapon_select_tut");
        LevelData levelData = mainMenuManager.GameManager.levelLoader.LevelList.Find(item => { return (item.LevelName == "LABS"); });
        // Opens weapon selection with 1 and the LABS level, then points the overlay at the weapon
        // box weapon.
        mainMenuManager.PanelNagivation.OpenPanelWithID(MainMenuPanelID.WEAPONS_SELECTION, TransitionID.WEAPON_SELECTION, 1, levelData);

        SelectPhase(OverlayID.EQUIP_WEAPON_BOX_WEAPON);
    }

    private void SelectWeaponBoxWeapon() {
        WeaponSelection selection = (WeaponSelection)mainMenuManager.PanelNagivation.RetrievePanelWithID(MainMenuPanelID.WEAPONS_SELECTION);
        selection.WeaponSelected(weaponBoxWeapon);
        mainMenuManager.GameManager.soundManager.PlayFXSound(tutorialFXs[TutorialOverlayBehavior.TAP_FX]);
        Eve.TriggerEvent(new E_UIWeaponSelected(weaponBoxWeapon));
        SelectPhase(OverlayID.EQUIP_BUTTON_WEAPON_BOX_WEAPON);
    }

    private void EquipWeaponBoxWeapon() {
        WeaponSelection selection = (WeaponSelection)mainMenuManager.PanelNagivation.RetrievePanelWithID(MainMenuPanelID.WEAPONS_SELECTION);
        // The box weapon is equipped at 0. The shop weapon later goes to 1 and specialWeapon to 2.
        selection.WeaponEquiped(weaponBoxWeapon, 0);
        mainMenuManager.GameManager.soundManager.PlayFXSound(tutorialFXs[TutorialOverlayBehavior.TAP_FX]);
        AnalyticsHelper.LogTutorialScreen("14_weapon_equip_tut");
        SelectPhase(OverlayID.EQUIP_WEAPON_SHOP_WEAPON);
    }

    private void SelectWeaponShopWeaponSelection() {
        WeaponSelection selection = (WeaponSelection)mainMenuManager.PanelNagivation.RetrievePanelWithID(MainMenuPanelID.WEAPONS_SELECTION);
        selection.WeaponSelected(weaponShopWeapon);
        mainMenuManager.GameManager.soundManager.PlayFXSound(tutorialFXs[TutorialOverlayBehavior.TAP_FX]);
        Eve.TriggerEvent(new E_UIWeaponSelected(weaponShopWeapon));
        SelectPhase(OverlayID.EQUIP_BUTTON_WEAPON_SHOP_WEAPON);
    }

    private void EquipWeaponShopWeapon() {
        WeaponSelection selection = (WeaponSelection)mainMenuManager.PanelNagivation.RetrievePanelWithID(MainMenuPanelID.WEAPONS_SELECTION);
        selection.WeaponEquiped(weaponShopWeapon, 1);
        mainMenuManager.GameManager.soundManager.PlayFXSound(tutorialFXs[TutorialOverlayBehavior.TAP_FX]);
        SelectPhase(OverlayID.BACK);
    }

    private void BackButton() {
        SlotSelectionPanel slot = (SlotSelectionPanel)mainMenuManager.PanelNagivation.RetrievePanelWithID(MainMenuPanelID.SLOT_SELECTION);
        // The slot is unlocked by hand and flagged as temporary before specialWeapon is equipped
        // at position 2.
        slot.slotLock.ManualUnlock();
        mainMenuManager.GameManager.inventory.slotIsTemporaryUnlocked = true;

        //equip the special weapon
        WeaponSelection selection = (WeaponSelection)mainMenuManager.PanelNagivation.RetrievePanelWithID(MainMenuPanelID.WEAPONS_SELECTION);
        selection.WeaponEquiped(specialWeapon, 2);

        LevelData levelData = mainMenuManager.GameManager.levelLoader.LevelList.Find(item => { return (item.LevelName == "LABS"); });
        mainMenuManager.PanelNagivation.OpenPanelWithID(MainMenuPanelID.SLOT_SELECTION, TransitionID.NONE, levelData);

        popupManager.ClosePopUP();
        // No next phase is selected here; the Tutorial Third Slot Popup is loaded instead.
        mainMenuManager.GameManager.views.popUpManager.LoadPopUp("Tutorial Third Slot Popup", string.Empty, string.Empty, null, null);
    }

    private void StartFightButton() {
        // Part 2 is marked shown before the scene changes, so the record is written before
        // Lab_Round_2 loads.
        mainMenuManager.GameManager.tutorialLoader.HasShowedMainMenuTutorialPart2();
        AnalyticsHelper.LogTutorialScreen("15_weapon_select_tut");
        HCSystem.Hide();
        WeaponSelection selection = (WeaponSelection)mainMenuManager.PanelNagivation.RetrievePanelWithID(MainMenuPanelID.WEAPONS_SELECTION);
        // specialWeapon is equipped at 2 again, as in BackButton, just before Lab_Round_2 loads.
        selection.WeaponEquiped(specialWeapon, 2);
        LoadingManager.LoadScene("Lab_Round_2");
    }
}
