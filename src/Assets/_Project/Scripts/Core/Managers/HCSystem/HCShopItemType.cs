/// <summary>
/// Shop items of the HC system: six numbered packs and a monthly one.
/// </summary>
public enum HCShopItemType
{
    HC_PACK_1,
    HC_PACK_2,
    HC_PACK_3,
    HC_PACK_4,
    HC_PACK_5,
    HC_PACK_6,
    MONTHLY
}
