/// <summary>
/// Sub-attribute combination of an item (MPsItemInfo.attrType, conf_sub_attr_type_prob.type_id).
/// JH_ATK to SPD_VIT_CRI is one contiguous range: ItemHelper.AttrTypeMapToHeroAttrs builds a list
/// for every value in it.
/// </summary>
public enum AttrType
{
    JH_ATK = 1,
    JH_DEX,
    JH_SPD,
    JH_VIT,
    JH_CRI,

    ATK_DEX,
    ATK_SPD,
    ATK_VIT,
    ATK_CRI,
    DEX_SPD,
    DEX_VIT,
    DEX_CRI,
    SPD_VIT,
    SPD_CRI,
    VIT_CRI,

    ATK_DEX_SPD,
    ATK_DEX_VIT,
    ATK_DEX_CRI,
    ATK_SPD_VIT,
    ATK_SPD_CRI,
    ATK_VIT_CRI,
    DEX_SPD_VIT,
    DEX_SPD_CRI,
    DEX_VIT_CRI,
    SPD_VIT_CRI,
}
