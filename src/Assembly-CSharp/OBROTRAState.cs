//The player's form, and the requests to change it (E_TransformToBeastMode)
public enum OBROTRAState
{
    OBROTRA,
    ENABLE_BEAST,
    BEAST,
    ENABLE_OBROTRA,
    ENABLE_COCK,
    DISABLE_COCK,
    ENABLE_ASMUND,
    DISABLE_ASMUND,
    WICKED
}
