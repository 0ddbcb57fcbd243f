/// <summary>
/// Text ids in language_cn. The same ids are written as numbers in ItemDetailsPanel,
/// StorageItemDetailWindow, SmithWeaponView and WeaponEnhanceWindow.
/// </summary>
public class ELang
{
    /// <summary>
    /// The item detail ids run one apart from 1006 to 1023, so an id placed between two of them
    /// would shift every later one and no longer match language_cn.
    /// </summary>
    public const int UI_ITEM_INFO_LV = 1006;
    public const int UI_ITEM_INFO_TIER = 1007;
    public const int UI_ITEM_INFO_SKILL_CD = 1008;
    public const int UI_ITEM_INFO_ARMOR_TYPE_CLOTH = 1009;
    public const int UI_ITEM_INFO_ARMOR_TYPE_MANTLE = 1010;
    public const int UI_ITEM_INFO_ARMOR_TYPE_RING = 1011;
    public const int UI_ITEM_INFO_WEAPON_ENERGY = 1012;
    public const int UI_ITEM_INFO_SKILL_TIMES = 1013;
    public const int UI_ITEM_INFO_MAIN_DAMAGE = 1014;
    public const int UI_ITEM_INFO_MAIN_ATTACK_SPEED = 1015;
    /// <summary>
    /// HP to CRI here follow the same order as the enhance attribute ids, each exactly 12 lower: HP
    /// 1016 pairs with 1028 and CRI 1022 pairs with 1034.
    /// </summary>
    public const int UI_ITEM_INFO_HP = 1016;
    public const int UI_ITEM_INFO_DEF = 1017;
    public const int UI_ITEM_INFO_ATK = 1018;
    public const int UI_ITEM_INFO_SPD = 1019;
    public const int UI_ITEM_INFO_DEX = 1020;
    public const int UI_ITEM_INFO_VIT = 1021;
    public const int UI_ITEM_INFO_CRI = 1022;
    public const int UI_ITEM_INFO_EFFECT = 1023;

    /// <summary>
    /// The enhance ids run one apart from 1026 to 1034, with the two damage bounds first.
    /// </summary>
    public const int UI_ENHANCE_ATTR_MIN_DMG = 1026;
    public const int UI_ENHANCE_ATTR_MAX_DMG = 1027;
    public const int UI_ENHANCE_ATTR_HP = 1028;
    public const int UI_ENHANCE_ATTR_DEF = 1029;
    public const int UI_ENHANCE_ATTR_ATK = 1030;
    public const int UI_ENHANCE_ATTR_SPD = 1031;
    public const int UI_ENHANCE_ATTR_DEX = 1032;
    public const int UI_ENHANCE_ATTR_VIT = 1033;
    public const int UI_ENHANCE_ATTR_CRI = 1034;
}
