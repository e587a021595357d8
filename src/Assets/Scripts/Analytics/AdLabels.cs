/*
 * Maps an AdLabels.IS value to the label string of an analytics event. ROUND and SLOT read the
 * extra parameters of the event being built, and round labels are taken from a scene name. Missing
 * data yields AdActions.empty. Labels without a case of their own are sent as their lowercase enum
 * name, so LOGIN becomes "login".
 */
using System;

// The analytics event labels; GetValue reads the event's extra parameters (EventBuilder.extraParams) where it needs them.
public class AdLabels
{
    public enum IS
    {
        DEFAULT,
        LOGIN,
        ROUND,
        LAST_ROUND,
        SLOT,
        HARD_SINK,
        HARD_SOURCE,
        SOFT_SINK,
        SOFT_SOURCE
    }

    public const string cRound = "round";
    public const string cSlotPosition = "slotPosition";

    public static string GetValue(IS label)
    {
        switch (label)
        {
            case IS.DEFAULT:
                return AdActions.empty;
            case IS.ROUND:
                string round = GetParamValue(cRound) as string;
                // A round parameter passed with the event wins over the active scene's name.
                return GetRound(round != null ? round : LoadingManager.ActiveScene);
            case IS.LAST_ROUND:
                return GetRound(LoadingManager.PreviousScene);
            case IS.SLOT:
                object slot = GetParamValue(cSlotPosition);
                // slotPosition counts from zero, so a value of 2 gives "slot3".
                return slot != null ? "slot" + (Convert.ToInt32(slot) + 1) : AdActions.empty;
            default:
                return label.ToString().ToLower();
        }
    }

    // round_12, for a round's scene
    static string GetRound(string sceneName)
    {
        if (string.IsNullOrEmpty(sceneName) || !AnalyticsHelper.FindInName(sceneName.ToLower(), cRound))
            return AdActions.empty;
        return "round_" + AnalyticsHelper.GetRoundNumber(sceneName);
    }

    static object GetParamValue(string key)
    {
        if (EventBuilder.extraParams != null && EventBuilder.extraParams.ContainsKey(key))
            return EventBuilder.extraParams[key];
        return null;
    }
}
