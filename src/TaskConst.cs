/// <summary>
/// Integer codes for tasks. TaskItemType values are compared with a task's type, and TaskUnitType
/// values with each requirement unit's type. Specific means the unit names its ids directly, while
/// other unit types are passed as keys to the text lookup, and the level values also pick dungeon
/// icons.
/// </summary>
public class TaskItemType
{    
    public const int Monster = 0;
    /// <summary>
    /// Only Item tasks are checked against bag contents when a Task is built; all other types use
    /// progress counts.
    /// </summary>
    public const int Item = 1;
    public const int LevelComplete = 2;
}

public class TaskUnitType
{
    /// <summary>
    /// Only Specific units load their tip icon and name from the first id's monster config.
    /// </summary>
    public const int Specific = 0;
    public const int Boss = 201;
    public const int Monster = 202;
    public const int Weapon = 203;
    public const int WeaponSword = 204;
    public const int WeaponBow = 205;
    public const int WeaponMage = 206;
    public const int WeaponPriest = 207;
    public const int WeaponNinjia = 208;
    public const int HatHeavy = 209;
    public const int HatMedium = 210;
    public const int HatLight = 211;
    public const int ClothHeavy = 212;
    public const int ClothMedium = 213;
    public const int ClothLight = 214;
    public const int Ring = 215;
    public const int Mantle = 216;
    public const int Skill = 217;
    /// <summary>
    /// The Level and MultiLevel runs share icon ids 1–8 in the same order.
    /// </summary>
    public const int Level1 = 250;
    public const int Level2 = 251;
    public const int Level3 = 252;
    public const int Level4 = 253;
    public const int Level5 = 254;
    public const int Level6 = 255;
    public const int Level7 = 256;
    public const int Level8 = 257;
    public const int MultiLevel1 = 258;
    public const int MultiLevel2 = 259;
    public const int MultiLevel3 = 260;
    public const int MultiLevel4 = 261;
    public const int MultiLevel5 = 262;
    public const int MultiLevel6 = 263;
    public const int MultiLevel7 = 264;
    public const int MultiLevel8 = 265;
}
