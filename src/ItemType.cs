public enum ItemType
{
    ITEM_TYPE_CURRENCY = 1,
    ITEM_TYPE_POTION = 2, //药水
    ITEM_TYPE_TREASURE_BOX = 5,
    ITEM_TYPE_DUNGEON_KEY = 7, //副本钥匙
    /// <summary>
    /// Gear types run contiguously from 101 to 110, apart from the lower consumable and currency
    /// types.
    /// </summary>
    ITEM_TYPE_WEAPON = 101, //武器
    ITEM_TYPE_EXCLUSIVE = 102, //专属物
    ITEM_TYPE_CLOTH_1 = 103,//服装(上))
    ITEM_TYPE_CLOTH_2 = 104,//服装(中)
    ITEM_TYPE_CLOTH_3 = 105,//服装(下)
    ITEM_TYPE_HAT_1 = 106,//帽子
    ITEM_TYPE_HAT_2 = 107,//翅膀
    ITEM_TYPE_HAT_3 = 108,//披风
    ITEM_TYPE_RING = 109,//戒指
    ITEM_TYPE_MANTLE = 110,//称号
    /// <summary>
    /// Not a type code: the item id of a gold drop (MMonsterManager.OnDropUpdate spawns gold for
    /// itemId 2), compared with a drop's itemId.
    /// </summary>
    COIN = 2, //金币的物品id
}
