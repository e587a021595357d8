/// <summary>
/// Lists six weapon categories, from FIST to THROWABLE, with NONE last.
/// </summary>
public enum WeaponType
{
    FIST,
    SHORT,
    MEDIUM,
    LONG,
    THROWABLE,
    NONE
}
