/*
 * Popup that shows the configured currency cost of a weapon pack and animates itself in and out.
 */
using TMPro;
using UnityEngine;

public class WeaponBoxPopUp : PopUp
{
    public TextMeshProUGUI illumiAmountComponent;
    public PopUpAnimation popUpAnimation;

    public override void Open(string id, string Title, string Message, System.Action closeAction, System.Action yesAction)
    {
        base.Open(id, Title, Message, closeAction, yesAction);

        int illumiAmount = gameManager.amazonManager.configHandler.Configuration.weapon_pack_currency_purchase_cost;

        popUpAnimation.AnimationIn();
        illumiAmountComponent.text = illumiAmount.ToString();
    }

    public override void Close()
    {
        // Starts the out animation, whose callback closes the popup through PopUpManager.
        // base.Close runs right away, without waiting for the animation.
        popUpAnimation.AnimationOut(ClosePopUp);
        base.Close();
    }

    private void ClosePopUp()
    {
        PopUpManager.Instance.ClosePopUp();
    }
}
