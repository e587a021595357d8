/*
 * Handles the two answers of the not-enough-gems popup. Each logs analytics, then either opens the
 * store and calls InProgressHCWarning, or calls FailHCWarning.
 */
using UnityEngine;

public class HCRefill : MonoBehaviour
{
    public void ShowStore()
    {
        EventBuilder.Build(AdCategories.IS.NOT_ENOUGH_GEMS_POPUP, AdActions.IS.YES);
        HCSystem.ShowStore();
        HCSystem.InProgressHCWarning();
    }

    public void CloseAndFail()
    {
        EventBuilder.Build(AdCategories.IS.NOT_ENOUGH_GEMS_POPUP, AdActions.IS.NO);
        HCSystem.FailHCWarning();
    }
}
