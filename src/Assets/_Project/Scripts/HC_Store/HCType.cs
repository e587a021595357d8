/// <summary>
/// An enum with two values, HC and SC, and no other data.
/// </summary>
public enum HCType
{
    HC,
    SC
}
