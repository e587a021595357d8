/// <summary>
/// Lists three rarity tiers, ordered from COMMON up to LEGENDARY.
/// </summary>
public enum Rarety
{
    COMMON,
    RARE,
    LEGENDARY
}
