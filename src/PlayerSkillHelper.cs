/*
 * Resolves a weapon item's skill from config. The weapon row's skill list is indexed by star
 * level. The key overloads first read that star from the owned item in DataMgr.itemData, and
 * GetCfgData then fetches the matching player_skill row.
 */
using UnityEngine;
public static class PlayerSkillHelper
{
    public static int GetSkillID(int itemID,int star)
    {
        return MConfig.Config.item_weapon[itemID].skill[star];
    }

    public static int GetSkillID(int itemID, ulong skillKey)
    {
        // The owned item is looked up by its key, so that item must already be present in
        // itemData.
        return GetSkillID(itemID, (int)DataMgr.itemData.items[skillKey].star);
    }

    public static MConfig.conf_player_skill GetCfgData(int itemID,int star)
    {
        int id = GetSkillID(itemID, star);
        return MConfig.Config.player_skill[id];
    }

    public static MConfig.conf_player_skill GetCfgData(int itemID, ulong skillKey)
    {
        int id = GetSkillID(itemID, skillKey);
        return MConfig.Config.player_skill[id];
    }

}
