/*
 * The weapon box reveal panel. Each open picks or receives a weapon and saves it as purchased if
 * it is new. It then credits beast points for its rarity and sets up the big card and the
 * background colour. Screen taps move a small state machine forward: the first tap plays the owned
 * or not-owned opening and then brings in the points shield. The second tap leaves the panel,
 * opens the collection stamp for a new weapon, or, for a duplicate, offers a rewarded-video reroll
 * when an ad is available. A watched reroll reopens the panel in the REOPEN state, and that state
 * offers no further reroll.
 */
using System.Collections;
using System.Collections.Generic;
using System;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class WeaponBoxPanel : MainMenuPanel
{
    #region Animator Related

    private const string OWNED_TRIGGER = "box_owned";
    private const string NOT_OWNED_TRIGGER = "box_not_owned";
    private const string CARD_TAP_TRIGGER = "card_tap";
    private const string EXIT_TRIGGER = "reset";

    #endregion

    #region Enums

    /// <summary>
    /// OPEN and REOPEN wait for the opening tap. OPENED and REOPENED wait for the tap that leaves
    /// the panel, and only OPENED offers the reroll.
    /// </summary>
    enum BOXSTATE
    {
        OPEN,
        OPENED,
        REOPEN,
        REOPENED
    }

    #endregion

    #region Image Colors

    public Image background;

    #endregion

    #region Reference

    public UIWeaponShieldAnimator shield;
    public AwardAnimation awardAnimation;
    public UIBigCardBase bigCard;
    public Animator animator;
    public Button screenButton;
    public GameObject backButton;
    /// <summary>
    /// Background colours indexed by rarity: 0 is common, 1 is rare and 2 is legendary. At least
    /// three entries are needed.
    /// </summary>
    public Color[] bgColors;

    #endregion

    #region Booleans

    private bool isOwned;

    #endregion

    #region Ints

    private int weaponPoints;

    #endregion

    #region String

    private string chosenWeapon;

    #endregion

    #region Custom Enum - BOXSTATE

    /// <summary>
    /// Kept across Close, so a REOPEN set by ReloadWeaponBox survives until the next Open.
    /// </summary>
    private BOXSTATE boxState;

    #endregion



    #region PanelOverrides

    // MainMenuPanel Override Method
    public override void Init(MainMenuManager mainMenuManager)
    {
        base.Init(mainMenuManager);
        shield.Init(mainMenuManager.GameManager);
    }

    public override void Open(object[] parameter)
    {
        base.Open(parameter);
        // Reset here; SetUpWeapon sets it to true when the weapon was already purchased.
        isOwned = false;

        if (boxState != BOXSTATE.REOPEN)  // This means you are on the first time opening the box
        {
            boxState = BOXSTATE.OPEN;
        }

        shield.gameObject.SetActive(false);
        screenButton.gameObject.SetActive(true);

        string weaponName = string.Empty;
        // The first parameter, when given, is the weapon to reveal. With none, the weapon is empty
        // and SetUpWeapon picks one at random.
        if (parameter.Length > 0)
            weaponName = parameter[0] as string;

        // SetUpWeapon also credits points, so every Open awards points, including opens that
        // follow a reroll.
        chosenWeapon = SetUpWeapon(weaponName);
        bigCard.InitCard(chosenWeapon);
        this.backButton.SetActive(false);

        // You need to reset your animations 
        animator.enabled = true;
        screenButton.interactable = true;        
    
        // EVENT CALL       
        OneSignalHandler.RegisterTag(OneSignalHandler.handledTags.SC_COUNT, mainMenuManager.GameManager.gameLoader.GameData.currentIllumi.ToString());
        EventBuilder.Build(AdCategories.IS.WEAPON_BOX_MM, AdActions.IS.WEAPON_UNLOCK, new Dictionary<string, object>() { { "weapon-name", chosenWeapon } });
    }

    public override void Close()
    {
        base.Close();
        screenButton.interactable = false;
        animator.enabled = true;
        // Resets the animator for the next open and removes the shield that BringShield showed.
        animator.SetTrigger(EXIT_TRIGGER);
        shield.RemoveShield();
    }

    #endregion

    #region Button Actions

    public void WatchVideo()
    {
        // Without an available ad zone the call does nothing.
        if (mainMenuManager.GameManager.adsManager.IsZoneAvailable(AdsConfig.zones.WEP_REROLL_REWAREDED))
        {
            EventBuilder.Build(AdCategories.IS.WEAPON_BOX_MM, AdActions.IS.WEAPON_REROLL_REWARDED, null);
           
            // The ad is shown after the length of the animator state that is currently playing.
            this.StartCoroutine(this.PlayAdAfter(this.animator.GetCurrentAnimatorStateInfo(0).length * 1.0f));
        }
    }

    public void OnScreenClick()
    {      
        switch (boxState)
        {
            case BOXSTATE.OPEN:
                // Taps are blocked until BringShield finishes. That is the current state's length
                // plus 0.15 seconds, plus the time the shield and counter take.
                DoOpenBox(isOwned);
                screenButton.interactable = false;         
                StartCoroutine(BringShield(animator.GetCurrentAnimatorStateInfo(0).length + 0.15f));
                boxState = BOXSTATE.OPENED;
                break;
            case BOXSTATE.REOPEN:
                DoOpenBox(isOwned);
                screenButton.interactable = false;
                StartCoroutine(BringShield(animator.GetCurrentAnimatorStateInfo(0).length + 0.15f));
                boxState = BOXSTATE.REOPENED;
                break;
            case BOXSTATE.OPENED:
                if (isOwned)
                {
                    if (mainMenuManager.GameManager.adsManager.IsZoneAvailable(AdsConfig.zones.WEP_REROLL_REWAREDED))
                    {
                        shield.RemoveShield();                               
                        screenButton.interactable = false;    
                        screenButton.gameObject.SetActive(false);
                        animator.SetTrigger(CARD_TAP_TRIGGER);
                        this.backButton.SetActive(true);
                    } 
                    else
                    {
                        mainMenuManager.PanelNagivation.OpenPanelWithID(MainMenuPanelID.NONE, TransitionID.NONE);
                    }                                                           
                }
                else
                {                  
                    // A new weapon closes this panel and opens the collection stamp panel for the
                    // chosen weapon.
                    mainMenuManager.PanelNagivation.OpenPanelWithID(MainMenuPanelID.NONE, TransitionID.NONE);
                    mainMenuManager.GameManager.views.panelManager.LoadPanel("Weapon Collection Stamp Panel", chosenWeapon);
                }

                break;
            case BOXSTATE.REOPENED:
                if (isOwned)
                {
                    mainMenuManager.PanelNagivation.OpenPanelWithID(MainMenuPanelID.NONE, TransitionID.NONE);
                }
                else
                {                    
                    mainMenuManager.PanelNagivation.OpenPanelWithID(MainMenuPanelID.NONE, TransitionID.NONE);
                    mainMenuManager.GameManager.views.panelManager.LoadPanel("Weapon Collection Stamp Panel", chosenWeapon);
                }
                break;
        }
    }
    
    public void BackButton()
    {
        mainMenuManager.PanelNagivation.OpenPanelWithID(MainMenuPanelID.NONE, TransitionID.NONE);
    }

    #endregion

    #region Private Methods - Setting up Stuffs

    string SetUpWeapon(string weaponName)
    {
        string weapon;
        // This is for first time random stuffs
        if (string.IsNullOrEmpty(weaponName))
        {
            AmazonConfig config = mainMenuManager.GameManager.amazonManager.configHandler.Configuration;
            weapon = mainMenuManager.GameManager.weaponLoader.GetRandomWeaponBasedOnProbability(config.gold_weapon_win_percentage_per_card, config.green_weapon_win_percentage_per_card);
        }
        else
        {
            weapon = weaponName;
        }

        // Only a weapon not yet purchased is saved. A weapon already purchased marks the box as
        // owned, which changes the opening animation and the options of the second tap.
        if (!mainMenuManager.GameManager.weaponLoader.PurchasedWeapon.Contains(weapon))
        {
            List<string> newPurchasedWeapons = new List<string>();
            newPurchasedWeapons.Add(weapon);
            mainMenuManager.GameManager.weaponLoader.SavePurchasedWeapons(newPurchasedWeapons);
        }
        else
        {
            isOwned = true;
        }

        WeaponItem weaponData = mainMenuManager.GameManager.weaponLoader.GetWeaponData(weapon);

        // Setting up rarety color for the backfground
        SetColorRarity(weaponData.weaponRarety);
        // Setting up credits
        weaponPoints = WeaponPointsSystem.GetPointsFromRarety(weaponData.weaponRarety);
        
        EventBuilder.Build(AdCategories.IS.WEAPON_BOX_MM, AdActions.IS.BEAST_POINTS_EARN, new Dictionary<string, object>() { { "currency", weaponPoints.ToString() } });

        // The shield gets the points now but is shown later in BringShield.
        shield.UpdatePoints(weaponPoints, false);
        WeaponPointsSystem.Credit(weaponPoints);

        return weapon;
    }

    void SetColorRarity(Rarety rarety)
    {
        // A rarity not listed below leaves this as the default colour with every channel at 0.
        Color col = new Color();

        switch (rarety)
        {
            case Rarety.COMMON:
                col = bgColors[0];
                break;
            case Rarety.RARE:
                col = bgColors[1];
                break;
            case Rarety.LEGENDARY:
                col = bgColors[2];
                break;
        }
        background.color = col;
    }

    #endregion
    
    #region Private Methods (Animations)

    void DoOpenBox(bool isOwned)
    {        
        if (isOwned)
        {
            animator.SetTrigger(OWNED_TRIGGER);
        }
        else
        {
            animator.SetTrigger(NOT_OWNED_TRIGGER);
        }
    }
    #endregion
    
    #region Coroutines

    IEnumerator BringShield(float delay)
    {        
        // The shield appears after the opening animation. After 0.15 seconds the counter runs and
        // the credit animation starts at the big card.
        yield return new WaitForSeconds(delay);
        shield.gameObject.SetActive(true);
        shield.BringShield();
        yield return new WaitForSeconds(0.15f);
        shield.StartCounterAnimation();
        awardAnimation.AnimateCredit(weaponPoints, bigCard.transform.position);
        // Waits 0.15 seconds per point before taps work again. For example, 5 points gives 0.75
        // seconds.
        yield return new WaitForSeconds(((float)weaponPoints) * 0.15f);
        screenButton.interactable = true;    
    }

    private void ReloadWeaponBox()
    {
        // Set before the panel reopens so that Open keeps REOPEN instead of resetting to OPEN.
        boxState = BOXSTATE.REOPEN;
        mainMenuManager.PanelNagivation.OpenPanelWithID(MainMenuPanelID.WEAPON_BOX, TransitionID.WEAPON_BOX);
    }

    private IEnumerator PlayAdAfter(float delay)
    {
        yield return new WaitForSeconds(delay);

        InternetCheck.CheckForInternet(delegate
        {
            // Once the ad succeeds, the watched video is recorded locally and with the user
            // handler, and then the box reopens with a new weapon.
            this.mainMenuManager.GameManager.adsManager.ShowAD(AdsConfig.zones.WEP_REROLL_REWAREDED).Success(delegate {
                this.mainMenuManager.GameManager.gameLoader.VideoWatched("pack_rewarded");
                this.mainMenuManager.GameManager.amazonManager.userHandler.UpdateADRewardedVideos("pack_rewarded");
                this.ReloadWeaponBox();
            });
        }, delegate
        {
            // The second callback of the internet check leaves the panel.
            this.BackButton();
        });
    }

    #endregion
}
