/*
 * Builds the mega-deals list each time the panel opens and tears it down when it closes.
 * InitializeUIDeals always spawns the watch-video card; it spawns the free-currency, Facebook,
 * Twitter and link cards only when the configuration or saved progress allows. SpawnDeal
 * instantiates each prefab, initialises it with this manager and its id, and parents it under
 * container. The social cards remove themselves through RemoveDeal, which finds a card by its
 * dealID.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class UIMegaDealsManager : MainMenuPanel
{
    public enum MegaDealsID
    {
        WEAPON_DEAL,
        FACEBOOK_DEAL,
        TWITTER_DEAL,
        WATCH_VIDEO_DEAL,
        FREE_ILLUMI_DEAL,
        OPEN_URL_DEAL_1,
        OPEN_URL_DEAL_2,
        OPEN_URL_DEAL_3
    }

    public UIFreeIllumiDeal illumiDealUI;
    public UIFacebookDeal facebookDealUI;
    public UITwitterDeal twitterDealUI;
    public UIWatchVideoDeal watchVidelDealUI;
    public UICustomDeal urlDealUI1;
    public Transform container;

    /// <summary>
    /// Live card instances: SpawnDeal adds them, RemoveDeal takes one out, and Close empties the
    /// list.
    /// </summary>
    private List<UIDeal> deals = new List<UIDeal>();
    private RectTransform rectTransform;
    #region INITIALIZING

    public override void Init(MainMenuManager mainMenuManager)
    {
        base.Init(mainMenuManager);
        rectTransform = GetComponent<RectTransform>();
    }

    public override void Open(object[] param)
    {
        base.Open(param);
        InitializeUIDeals();
    }

    public override void Close()
    {
        base.Close();

        for (int i = 0; i < deals.Count; i++)
            Destroy(deals[i].gameObject);

        deals.Clear();
    }

    #endregion

    #region EVENTS

    public void BackButton()
    {
        mainMenuManager.PanelNagivation.OpenPanelWithID(MainMenuPanelID.NONE, TransitionID.NONE);
    }

    public void RemoveDeal(MegaDealsID ID)
    {
        // Only the first card with the given id is removed; an id with no card does nothing.
        UIDeal deal = deals.Find((UIDeal item) => { return item.dealID == ID; });

        if (deal != null)
        {
            deals.Remove(deal);
            Destroy(deal.gameObject);
        }
    }

    #endregion

    private void InitializeUIDeals()
    {
        SpawnDeal(MegaDealsID.WATCH_VIDEO_DEAL, watchVidelDealUI);

        if (mainMenuManager.GameManager.amazonManager.configHandler.Configuration.mega_deal_free_currency_isOn)
        {
            SpawnDeal(MegaDealsID.FREE_ILLUMI_DEAL, illumiDealUI);
        }

        if (mainMenuManager.GameManager.gameLoader.GameData.facebookLiked == false)
        {
            SpawnDeal(MegaDealsID.FACEBOOK_DEAL, facebookDealUI);
        }

        if (mainMenuManager.GameManager.gameLoader.GameData.twitterFollowed == false)
        {
            SpawnDeal(MegaDealsID.TWITTER_DEAL, twitterDealUI);
        }

        AmazonConfig config = mainMenuManager.GameManager.amazonManager.configHandler.Configuration;
        string[] links = { config.mega_deal_link_1, config.mega_deal_link_2, config.mega_deal_link_3 };
        for (int i = 0; i < links.Length; i++)
        {
            if (string.IsNullOrEmpty(links[i]) == false)
            {
                // Relies on the three OPEN_URL_DEAL values being consecutive, so i = 2 yields
                // OPEN_URL_DEAL_3. Every link card comes from the urlDealUI1 prefab, which picks
                // its own link from the id.
                SpawnDeal(MegaDealsID.OPEN_URL_DEAL_1 + i, urlDealUI1);
            }
        }
    }

    private void SpawnDeal(MegaDealsID id, UIDeal deal)
    {
        UIDeal instance = Instantiate(deal);
        instance.Init(this, mainMenuManager, id);
        instance.transform.SetParent(container.transform);
        // SetParent keeps the world transform by default, so local scale is reset to one to match
        // the container.
        instance.transform.localScale = Vector3.one;
        deals.Add(instance);
    }

    private void IncreaseWidth()
    {
        // offsetMax is the upper-right corner offset, so adding 550 to x widens the rect to the
        // right.
        rectTransform.offsetMax = new Vector2(rectTransform.offsetMax.x + 550, rectTransform.offsetMax.y);
    }
}
