/// <summary>
/// Where the item shown in ItemDetailsPanel lies: equipped, in the bag, or neither.
/// </summary>
public enum BAG_AREA_TYPE
{
    NONE = 0,
    EQUIP,
    NON_EQUIP,
}
