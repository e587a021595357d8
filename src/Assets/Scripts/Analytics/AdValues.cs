// The analytics event values: CURRENCY is the event's "currency" parameter (EventBuilder.extraParams), UNIT counts one.
public class AdValues
{
    public enum IS
    {
        DEFAULT,
        CURRENCY,
        UNIT
    }

    public const string cCurrency = "currency";

    public static string GetValue(IS value)
    {
        switch (value)
        {
            case IS.CURRENCY:
                // A key that is present but holds null also gives AdActions.empty. Any other value
                // is sent through ToString, so the number 50 becomes "50".
                if (EventBuilder.extraParams != null && EventBuilder.extraParams.ContainsKey(cCurrency)
                    && EventBuilder.extraParams[cCurrency] != null)
                    return EventBuilder.extraParams[cCurrency].ToString();
                return AdActions.empty;
            case IS.UNIT:
                return "1";
            // DEFAULT, and any value outside the enum, send AdActions.empty.
            default:
                return AdActions.empty;
        }
    }
}
