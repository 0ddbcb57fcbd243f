/*
 * Holds numeric ids for equipment slots (10000–10999), potion slots, potion items and attribute
 * entries, plus a lookup into the config constant table.
 */
using UnityEngine;


public class MConstant
{
	public const int EquipLocationBegin = 10000;
	public const int EquipLocationEnd = 10999;
	public const int HpPotionLocation = 11001;
	public const int MpPotionLocation = 11002;
	public static int BagLocationEnd = 12;
    public const int HpPotionID = 100;
	public const int MpPotionID = 101;

    public const int MIN_DMG = 1026;
    public const int ATTR_HP = 1028;
    public const int ATTR_DEF = 1029;
    public const int ATTR_ATK = 1030;
    public const int ATTR_SPD = 1031;
    public const int ATTR_DEX = 1032;
    public const int ATTR_VIT = 1033;
    public const int ATTR_CRI = 1034;

    /// <summary>
    /// Returns the configured value for id, or logs an error and returns defualtVal when the table
    /// has no such key.
    /// </summary>
    public static float GetConstant(int id,int defualtVal = 0)
    {
        if(MConfig.Config.constant.ContansKey(id))
        {
            return MConfig.Config.constant[id].value;
        }
        Debug.LogError("not found constant,id:" + id);
        return defualtVal;
    }
}
