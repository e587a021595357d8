using System.Collections.Generic;

// Turns the game's analytics calls (screen, or category + action + label + value with extra parameters) into
// AnalyticsManager events.
public static class EventBuilder
{
    // The extra parameters of the event being built; AdActions, AdLabels and AdValues read them.
    public static Dictionary<string, object> extraParams;

    public static void Build(ScreenNames.IS screen)
    {
        ScreenNames.lastScreen = ScreenNames.currentScreen;
        ScreenNames.currentScreen = screen;

        if (screen != ScreenNames.IS.UNTRACKED)
            AnalyticsManager.logScreen(screen.ToString().ToLower());
    }

    public static void Build(AdCategories.IS category, AdActions.IS action)
    {
        Build(category, action, AdLabels.IS.DEFAULT, AdValues.IS.DEFAULT, null);
    }

    public static void Build(AdCategories.IS category, AdActions.IS action, Dictionary<string, object> data)
    {
        Build(category, action, AdLabels.IS.DEFAULT, AdValues.IS.DEFAULT, data);
    }

    public static void Build(AdCategories.IS category, AdActions.IS action, AdLabels.IS label)
    {
        Build(category, action, label, AdValues.IS.DEFAULT, null);
    }

    public static void Build(AdCategories.IS category, AdActions.IS action, AdLabels.IS label, AdValues.IS value)
    {
        Build(category, action, label, value, null);
    }

    public static void Build(AdCategories.IS category, AdActions.IS action, AdLabels.IS label, AdValues.IS value, Dictionary<string, object> data)
    {
        extraParams = data;
        AnalyticsManager.logEvent(category.ToString().ToLower(), AdActions.GetValue(action), AdLabels.GetValue(label), AdValues.GetValue(value));
        extraParams = null;
    }

    // A gem pack bought with real money: the hard and the soft currency it gave ("hard", "soft"), in the category of the store it was bought in.
    public static void BuildGemPurchase(Dictionary<string, object> data)
    {
        AdCategories.IS category = AnalyticsHelper.PurchaseCategory != AdCategories.IS.NONE ? AnalyticsHelper.PurchaseCategory : AdCategories.IS.GEMS_PURCHASE;
        Build(category, AdActions.IS.GEM_PURCHASE_HARD, AdLabels.IS.HARD_SOURCE, AdValues.IS.CURRENCY, new Dictionary<string, object> { { AdValues.cCurrency, data["hard"] } });
        Build(category, AdActions.IS.GEM_PURCHASE_SOFT, AdLabels.IS.SOFT_SOURCE, AdValues.IS.CURRENCY, new Dictionary<string, object> { { AdValues.cCurrency, data["soft"] } });
        AdActions.PurchaseEventComplete();
    }
}
