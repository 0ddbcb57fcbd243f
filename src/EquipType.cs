/// <summary>
/// Equip slot, by the location number the server uses for equipped items (BagData.dicEquip key).
/// Location 0 is not used, so None is 0 and the slots start at 1. The numbers are the slot codes
/// sent in MPtEquip: Weapon 1, Exclusive 2, Exclusive1 7, Exclusive2 8, Weapon1 9, Weapon2 10.
/// </summary>
public enum EquipType
{
    None = 0,
    Weapon = 1,         //武器
    Exclusive = 2,      //专属武功1
    Clothes = 3,        //服装
    Hat = 4,            //帽子
    Ring = 5,           //戒指
    Mantle = 6,         //称号
    Exclusive1 = 7,     //专属武功2
    Exclusive2 = 8,     //专属武功3
    Weapon1 = 9,        //副武器1
    Weapon2 = 10,       //副武器2
    /// <summary>
    /// The equipped skill is the one in the first exclusive slot.
    /// </summary>
    Skill = Exclusive,
}
