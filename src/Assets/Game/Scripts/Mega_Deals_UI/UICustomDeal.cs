/*
 * Shows one of the configurable link deals. Init records the managers and id, and InitializeDeals
 * then uses the id to pick the matching link, image bytes and analytics slot from the
 * configuration. Pressing the card logs an offer event tagged with that slot and opens the stored
 * link. UIMegaDealsManager spawns one instance for each non-empty link and gives it
 * OPEN_URL_DEAL_1, _2 or _3, so the id passed to Init decides which of the three configuration
 * entries the card shows.
 */
using UnityEngine;
using UnityEngine.UI;

public class UICustomDeal : UIDeal {

    public Image image;

    private  string url;
    private int _reward;
    /// <summary>
    /// Analytics slot that Action reports; InitializeDeals sets it together with url.
    /// </summary>
    private AdActions.IS action;

    public override void Init(UIMegaDealsManager megadealManager, MainMenuManager mainMenuManager, UIMegaDealsManager.MegaDealsID id)
    {
        base.Init(megadealManager, mainMenuManager, id);
        // Must come after base.Init, because InitializeDeals reads the mainMenuManager that
        // base.Init stores.
        InitializeDeals(id);
    }

    public override void Action()
    {
        EventBuilder.Build(AdCategories.IS.OFFERS_MM, action);

        Application.OpenURL(url);
    }

    private void InitializeDeals(UIMegaDealsManager.MegaDealsID id)
    {
        // Each case fills url, sprite and action only when its link is non-empty. An id outside
        // the three URL values leaves all three untouched.
        switch (id)
        {
            case UIMegaDealsManager.MegaDealsID.OPEN_URL_DEAL_1:
                {
                    if (string.IsNullOrEmpty(mainMenuManager.GameManager.amazonManager.configHandler.Configuration.mega_deal_link_1) == false)
                    {
                        this.url = mainMenuManager.GameManager.amazonManager.configHandler.Configuration.mega_deal_link_1;
                        this.image.sprite = SpriteFromByteArray(mainMenuManager.GameManager.amazonManager.configHandler.Configuration.mega_deal_image_1);
                        action = AdActions.IS.OFFER_SLOT_1;
                    }
                    break;
                }
            case UIMegaDealsManager.MegaDealsID.OPEN_URL_DEAL_2:
                {
                    if (string.IsNullOrEmpty(mainMenuManager.GameManager.amazonManager.configHandler.Configuration.mega_deal_link_2) == false)
                    {
                        this.url = mainMenuManager.GameManager.amazonManager.configHandler.Configuration.mega_deal_link_2;
                        this.image.sprite = SpriteFromByteArray(mainMenuManager.GameManager.amazonManager.configHandler.Configuration.mega_deal_image_2);
                        action = AdActions.IS.OFFER_SLOT_2;
                    }
                    break;
                }
            case UIMegaDealsManager.MegaDealsID.OPEN_URL_DEAL_3:
                {
                    if (string.IsNullOrEmpty(mainMenuManager.GameManager.amazonManager.configHandler.Configuration.mega_deal_link_3) == false)
                    {
                        this.url = mainMenuManager.GameManager.amazonManager.configHandler.Configuration.mega_deal_link_3;
                        this.image.sprite = SpriteFromByteArray(mainMenuManager.GameManager.amazonManager.configHandler.Configuration.mega_deal_image_3);
                        action = AdActions.IS.OFFER_SLOT_3;
                    }
                    break;
                }
        }
    }

    private Sprite SpriteFromByteArray(byte[] byteArray)
    {
        // The 4x4 size is only a starting size: LoadImage decodes the PNG or JPG bytes and resizes
        // the texture to the decoded image.
        Texture2D texture = new Texture2D(4, 4, TextureFormat.RGB24, false);
        texture.LoadImage(byteArray);
        // The sprite covers the whole decoded texture, with its pivot at the centre.
        return Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), new Vector2(0.5f, 0.5f));
    }
}
