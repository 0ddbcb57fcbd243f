/*
 * Keeps the client's copy of the player's bag, equipped items and the current map's ground drops,
 * filled only from the server messages and the event registered in the constructor. Bag and equip
 * slots are both keyed by location number, bag slots running from 1 to MConstant.BagLocationEnd,
 * and a slot with no entry counts as empty. OnBagInit rebuilds the bag through UpdateBag, while
 * equip slots arrive separately through OnEquipUpdate, which also raises the events that refresh
 * weapons and skills. Queries combine these dictionaries with the Config item tables and
 * DataMgr.itemData, so those must hold the same item ids and keys.
 */
using System.Collections.Generic;
using MConfig;
using UnityEngine;

public class BagData : MObject, IMData
{
    /// <summary>
    /// Set from each MSG_POTION_UPDATE message.
    /// </summary>
    public int hpPotion;
    public int mpPotion;
    /// <summary>
    /// Entries are added, replaced and removed only by UpdateBag, and each entry's own location
    /// equals its key.
    /// </summary>
    public Dictionary<int, MPsBagItemInfo> dicBag = new Dictionary<int, MPsBagItemInfo>();//key:location
    /// <summary>
    /// Key is the EquipType cast to int; OnEquipUpdate writes it, and an entry with itemKey 0
    /// empties that slot.
    /// </summary>
    public Dictionary<int, MPsBagItemInfo> dicEquip = new Dictionary<int, MPsBagItemInfo>();//key:location
    /// <summary>
    /// Cleared on entering a dungeon and trimmed by MSG_PICK.
    /// </summary>
    public Dictionary<int, MPsDropInfo> dicDrop = new Dictionary<int, MPsDropInfo>();//key:itemIndex
    /// <summary>
    /// Each MSG_OTHER_RECORD_ITEM reply replaces the whole list rather than merging into it.
    /// </summary>
    public List<ulong> otherRecordItemList = new List<ulong>();
    /// <summary>
    /// Its item_weapon row supplies the energy returned when no weapon is equipped or the equipped
    /// one reports zero energy.
    /// </summary>
    public int defaultWeaponID = 11000; //玩家初始武器id
    /// <summary>
    /// The DungeonInfo event shares OnDropInit with MSG_DROP_INIT, so either one clears the drops.
    /// </summary>
    public BagData()
    {
        RegisterMsg(ProtoID.MSG_BAG_INIT, OnBagInit);
        RegisterMsg(ProtoID.MSG_BAG_UPDATE, OnBagUpdate);
        RegisterMsg(ProtoID.MSG_PICK, OnPick);
        RegisterMsg(ProtoID.MSG_DROP_INIT, OnDropInit);
        RegisterMsg(ProtoID.MSG_DROP_UPDATE, OnDropUpdate);
        RegisterMsg(ProtoID.MSG_EQUIP_UPDATE, OnEquipUpdate);

        RegisterMsg(ProtoID.MSG_POTION_UPDATE, OnPotionUpdate);


        RegisterMsg(ProtoID.MSG_OTHER_RECORD_ITEM, OnOtherRecordItem);
        RegisterEvent(EventID.DungeonInfo, OnDropInit);
    }
    /// <summary>
    /// Empties only the bag; equip slots and drops keep their entries.
    /// </summary>
    public void InitData()
    {
        dicBag.Clear();
    }
    /// <summary>
    /// Returns 0 for a slot with no entry, and HasEmptyLocation and GetEmptyBagItemCount treat that
    /// 0 as an empty slot.
    /// </summary>
    public int GetBagItemId(int location)
    {
        if (dicBag.ContainsKey(location))
        {
            return dicBag[location].cfgId;
        }
        return 0;
    }
    public int GetEquipId(EquipType equipType)
    {
        var type = (int)equipType;
        if (dicEquip.ContainsKey(type))
        {
            return dicEquip[type].cfgId;
        }
        return 0;
    }

    //通过装备类型获取武器技能id
    public int GetExclusiveSkillId(EquipType equipType)
    {
        var type = (int)equipType;
        if (dicEquip.ContainsKey(type))
        {
            // The equipped item's star, looked up in DataMgr.itemData by itemKey, indexes the
            // weapon's skill array, so star 2 picks skill[2]. Both lookups assume the item is
            // present in Config.item_weapon and in itemData.items.
            return Config.item_weapon[dicEquip[type].cfgId].skill[(int)DataMgr.itemData.items[dicEquip[type].itemKey].star];
        }
        return 0;
    }
    public ulong GetEquipKey(EquipType equipType)
    {
        var type = (int)equipType;
        if (dicEquip.ContainsKey(type))
        {
            return dicEquip[type].itemKey;
        }
        // 0 stands for no item, the same value OnEquipUpdate uses to empty a slot.
        return 0;
    }
    //获取装备的武器能量,没有则返回默认值
    public int GetEquipWeaponEnergy()
    {
        int type = (int)EquipType.Weapon;
        if (dicEquip.ContainsKey(type))
        {
            // Example: an equipped weapon with energy 0 returns the default weapon 11000's
            // configured energy; one with energy 40 returns 40.
            return DataMgr.itemData.items[dicEquip[type].itemKey].energy == 0 ? Config.item_weapon[defaultWeaponID].energy : DataMgr.itemData.items[dicEquip[type].itemKey].energy;

        }
        else
        {
            return Config.item_weapon[defaultWeaponID].energy;
        }
    }
    public MPsBagItemInfo GetEquipInfo(EquipType equipType)
    {
        int type = (int)equipType;
        if (dicEquip.ContainsKey(type))
        {
            return dicEquip[type];
        }
        // null means the slot is empty.
        return null;
    }
    public MPsBagItemInfo GetBagItem(int location)
    {
        if (dicBag.ContainsKey(location))
        {
            return dicBag[location];
        }
        return null;
    }
    /// <summary>
    /// Adds one per bag slot whose cfgId matches, so two slots holding id 5 give 2.
    /// </summary>
    public int GetItemCountInBag(int id)
    {
        int num = 0;
        foreach (var i in dicBag)
        {
            if (i.Value.cfgId == id)
            {
                num++;
            }
        }
        return num;
    }

    /// <summary>
    /// Reads each entry's own location field, which equals the dictionary key because UpdateBag
    /// stores entries under i.location.
    /// </summary>
    public List<int> GetLocationsByItemid(int id)
    {
        List<int> locations = new List<int>();
        foreach (var i in dicBag)
        {
            if (i.Value.cfgId == id)
            {
                locations.Add(i.Value.location);
            }
        }
        return locations;
    }

    void OnPotionUpdate(object proto)
    {
        MPtPotionUpdate mProto = proto as MPtPotionUpdate;
        hpPotion = mProto.hpPotion;
    }

    /// <summary>
    /// Applies every slot change in the message first, then raises events once for the whole batch:
    /// weapon slots raise BagWeaponUpdate and exclusive slots raise UpdateSkills. Each of these
    /// also raises BagSelectStateUpdate, so a batch touching both kinds raises it twice.
    /// </summary>
    void OnEquipUpdate(object proto)
    {
        MPtEquipUpdate msg = proto as MPtEquipUpdate;
        var flag = false;
        bool currentEquipSelectedExclusive = false;
        foreach (var i in msg.listEquip)
        {
            // The slot family is read before the empty check, so unequipping a weapon still raises
            // the weapon events.
            var type = (EquipType)i.location;
            if (type == EquipType.Exclusive
                || type == EquipType.Exclusive1
                || type == EquipType.Exclusive2
            )
            {
                currentEquipSelectedExclusive = true;
            }
            else if (type == EquipType.Weapon
                || type == EquipType.Weapon1
                || type == EquipType.Weapon2
            )
            {
                flag = true;
            }
            // itemKey 0 means the slot is now empty.
            if (i.itemKey == 0)
            {
                if (dicEquip.ContainsKey(i.location))
                {
                    dicEquip.Remove(i.location);
                }
                continue;
            }
            // Indexer assignment adds or replaces, so when a slot repeats in one message the last
            // entry wins.
            dicEquip[i.location] = i;
        }
        if (flag)
        {

            EventManager.CallEvent(EventID.BagWeaponUpdate);
            EventManager.CallEvent(EventID.BagSelectStateUpdate);
        }
        if (currentEquipSelectedExclusive)
        {
            EventManager.CallEvent(EventID.UpdateSkills);
            EventManager.CallEvent(EventID.BagSelectStateUpdate);
        }
    }

    //进入副本后 清空之前地图掉落数据
    void OnDropInit(object proto)
    {
        dicDrop.Clear();
    }
    void OnDropUpdate(object proto)
    {
        MPtDropUpdate msg = proto as MPtDropUpdate;
        for (var i = 0; i < msg.list.Count; i++)
        {
            // Entries whose itemId is 2 are never stored. Dictionary.Add throws if an itemIndex is
            // already present, so each index must be new since the last clear.
            if (msg.list[i].itemId != 2)
            {
                dicDrop.Add(msg.list[i].itemIndex, msg.list[i]);
            }
        }
    }
    void OnPick(object proto)
    {
        MPtPick pick = proto as MPtPick;
        // Removing an index that is not present returns false and leaves dicDrop unchanged.
        dicDrop.Remove(pick.itemIndex);
    }
    void OnBagUpdate(object proto)
    {
        MPtBagUpdate msg = proto as MPtBagUpdate;
        UpdateBag(msg.arrayItem);
    }

    void OnBagInit(object proto)
    {
        MPtBagInit msg = proto as MPtBagInit;
        // Both dictionaries are cleared but only the bag is refilled; equip slots wait for
        // MSG_EQUIP_UPDATE.
        dicBag.Clear();
        dicEquip.Clear();
        UpdateBag(msg.arrayItem);
    }
    void OnOtherRecordItem(object proto)
    {
        MPtOtherRecordItem reply = proto as MPtOtherRecordItem;
        otherRecordItemList = reply.items;
    }
    /// <summary>
    /// Reads each entry as one of three changes: location 0 removes the bag slot holding that
    /// itemKey, itemKey 0 empties the slot at that location, and anything else replaces whatever is
    /// at its location. Example: {location 0, key 77} deletes the slot holding key 77, {location 4,
    /// key 0} clears slot 4, and {location 4, key 90} stores key 90 in slot 4.
    /// </summary>
    void UpdateBag(MPsBagItemInfo[] array)
    {
        foreach (var i in array)
        {
            if (i.location == 0)
            {
                foreach (var j in dicBag)
                {
                    if (j.Value.itemKey == i.itemKey)
                    {
                        dicBag.Remove(j.Key);
                        // Breaking right after Remove is required, because continuing a foreach
                        // over a dictionary that has just changed throws
                        // InvalidOperationException.
                        break;
                    }
                }
            }
            if (i.itemKey == 0)
            {
                if (dicBag.ContainsKey(i.location))
                {
                    dicBag.Remove(i.location);
                }
                continue;
            }
            // Keeps a location-0 entry with a real key from being stored under key 0.
            if (i.location != 0)
            {
                dicBag[i.location] = i;
            }
        }
    }

    /// <summary> 清空数据(必须把所有数据清空 并且注销事件)
    /// <para>切换角色 重登账号需要调用</para> 
    /// </summary> 
    public void ClearData()
    {
        // Unregisters the message and event handlers, so later server messages no longer update
        // this object.
        RemoveAllEventAndMsg();
    }
    //武器相关
    //是否是有效装备，如果不是，打印log,并且返回false
    public static bool IsEquip(int equipId)
    {
        // Checks only that the id exists in Config.item, so items of any type pass.
        if (!Config.item.ContansKey(equipId))
        {
            Debug.LogError("不是装备：" + equipId);
            return false;
        }

        return true;
    }
    //有没有配置规定只有哪些角色能装备
    public static bool CanEquip(int itemId)
    {
        // Config.item[itemId] must exist. A first equip_class entry of 0 lets any role equip the
        // item; otherwise the current roleId must be in the list. Example: {0} passes every role,
        // while {2,3} passes only roles 2 and 3.
        conf_item itemConfig = Config.item[itemId];
        int heroId = DataMgr.playerData.roleId;
        if (itemConfig.equip_class[0] == 0 || itemConfig.equip_class.Contains(heroId))
        {
            return true;
        }
        return false;
    }
    //检查装备能不能装备到某个位置上
    public static bool CanEquipToType(int itemId, EquipType equipType)
    {

        if (!Config.item.ContansKey(itemId))
        {
            Debug.LogError("不是装备：" + itemId);
            return false;
        }
        conf_item itemConfig = Config.item[itemId];
        bool isSame = false;

        // Each slot family accepts only its own item types, and Clothes and Hat accept any of
        // their three. A slot not listed here, such as None, leaves isSame false.
        switch (equipType)
        {
            case EquipType.Weapon:
            case EquipType.Weapon1:
            case EquipType.Weapon2:
                isSame = itemConfig.type == (ushort)ItemType.ITEM_TYPE_WEAPON;
                break;
            case EquipType.Exclusive:
            case EquipType.Exclusive1:
            case EquipType.Exclusive2:
                isSame = itemConfig.type == (ushort)ItemType.ITEM_TYPE_EXCLUSIVE;
                break;
            case EquipType.Clothes:
                isSame = itemConfig.type == (ushort)ItemType.ITEM_TYPE_CLOTH_1 || itemConfig.type == (ushort)ItemType.ITEM_TYPE_CLOTH_2 || itemConfig.type == (ushort)ItemType.ITEM_TYPE_CLOTH_3;
                break;
            case EquipType.Hat:
                isSame = itemConfig.type == (ushort)ItemType.ITEM_TYPE_HAT_1 || itemConfig.type == (ushort)ItemType.ITEM_TYPE_HAT_2 || itemConfig.type == (ushort)ItemType.ITEM_TYPE_HAT_3;
                break;
            case EquipType.Ring:
                isSame = itemConfig.type == (ushort)ItemType.ITEM_TYPE_RING;
                break;
            
            case EquipType.Mantle:
                isSame = itemConfig.type == (ushort)ItemType.ITEM_TYPE_MANTLE;
                break;
        }
        if (!isSame)
        {
            return false;
        }
        // The type matched, so the role check in CanEquip decides the result.
        return CanEquip(itemId);
    }

    //bag是不是有余位养
    internal bool HasEmptyLocation()
    {
        // Slot 0 is never checked; bag slots run from 1 up to and including BagLocationEnd.
        for (int i = 1; i <= MConstant.BagLocationEnd; i++)
        {
            if (GetBagItemId(i) == 0)
            {
                return true;
            }
        }
        return false;
    }

    /** 返回背包空的数量 **/
    public int GetEmptyBagItemCount()
    {
        int count = 0;
        // Same scan as HasEmptyLocation but counting every empty slot: 20 slots with 15 filled
        // give 5.
        for (int i = 1; i <= MConstant.BagLocationEnd; i++)
        {
            if (GetBagItemId(i) == 0)
            {
                count++;
            }
        }
        return count;
    }

    //武器相关
    public static bool IsWeapon(int id)
    {
        if (Config.item_weapon.ContansKey(id))
        {
            return true;
        }
        return false;
    }
    public static bool CanWeaponEquip(int id)
    {
        // Config.item[id] must also exist. Unlike CanEquip, no 0 entry admits all roles: the
        // current roleId must be listed and the item type must be weapon.
        if (Config.item_weapon.ContansKey(id))
        {
            var c = Config.item[id];
            int heroId = DataMgr.playerData.roleId;
            if (c.type == (ushort)ItemType.ITEM_TYPE_WEAPON && c.equip_class.Contains(heroId))
            {
                return true;
            }
            return false;
        }
        return false;
    }

    /// <summary>
    /// Collects weapon keys from bag slots first and then from equip slots, using
    /// ItemHelper.IsWeapon rather than this class's IsWeapon.
    /// </summary>
    public List<ulong> GetAllWeaponsKey()
    {
        List<ulong> datalist = new List<ulong>();
        foreach (var i in dicBag)
        {
            if (i.Value != null && ItemHelper.IsWeapon(i.Value.cfgId))
            {
                datalist.Add(i.Value.itemKey);
            }
        }
        foreach (var i in dicEquip)
        {
            if (i.Value != null && ItemHelper.IsWeapon(i.Value.cfgId))
            {
                datalist.Add(i.Value.itemKey);
            }
        }
        return datalist;
    }
    public List<ulong> GetAllKeys()
    {
        List<ulong> datalist = new List<ulong>();
        foreach (var i in dicBag)
        {
            datalist.Add(i.Value.itemKey);
        }
        foreach (var i in dicEquip)
        {
            datalist.Add(i.Value.itemKey);
        }
        return datalist;
    }
    public List<ulong> GetAllKeysInBag()
    {
        List<ulong> datalist = new List<ulong>();
        foreach (var i in dicBag)
        {
            datalist.Add(i.Value.itemKey);
        }
        return datalist;
    }

    /// <summary>
    /// Returns equip slot numbers (Weapon1 or Weapon2 as int), not item keys, for items
    /// DataMgr.itemData reports as having energy; the main Weapon slot is left out.
    /// </summary>
    public List<int> GetOtherWeaponHasEnergyWeapons()
    {
        List<int> datalist = new List<int>();
        foreach (var i in dicEquip)
        {
            if (i.Value != null)
            {
                if (i.Key == (int)EquipType.Weapon1 || i.Key == (int)EquipType.Weapon2)
                {
                    if (DataMgr.itemData.HasEnergy(i.Value.itemKey))
                    {
                        datalist.Add(i.Key);
                    }
                }
            }
        }
        return datalist;
    }

    public bool IsWeaponEquipped(ulong itemKey)
    {
        // GetEquipType gives None when no equip slot holds the key; the check below then compares
        // that slot's key again, so true means the item is equipped somewhere.
        EquipType equip = GetEquipType(itemKey);
        if (!dicEquip.ContainsKey((int)equip))
        {
            return false;
        }
        return dicEquip[(int)equip].itemKey == itemKey;
    }

    public bool IsEquipped(ulong itemKey)
    {
        foreach (var i in dicEquip)
        {
            if (i.Value.itemKey == itemKey)
            {
                return true;
            }
        }
        return false;
    }
    public bool IsInBagArea(ulong itemKey)
    {
        foreach (var i in dicBag)
        {
            if (i.Value.itemKey == itemKey)
            {
                return true;
            }
        }
        return false;
    }

    /** 查找到itemkey 在装备上的location和 背包里的location**/
    public int GetItemLocation(ulong itemKey)
    {
        // Bag slots are searched before equip slots, and 0 means not found. The number alone does
        // not say which dictionary it came from, so pair it with IsInBagArea or IsEquipped.
        foreach (var i in dicBag)
        {
            if (i.Value.itemKey == itemKey)
            {
                return i.Key;
            }
        }
        foreach (var i in dicEquip)
        {
            if (i.Value.itemKey == itemKey)
            {
                return i.Key;
            }
        }
        return 0;
    }

    /** 获取装备类型 **/
    public EquipType GetEquipType(ulong itemKey)
    {
        foreach (var i in dicEquip)
        {
            if (i.Value.itemKey == itemKey)
            {
                return (EquipType)i.Key;
            }
        }
        // None is returned for any item not in an equip slot, including items that sit in the bag.
        return EquipType.None;
    }

    /** 得到一个bag里的空位 **/
    public int GetEmptyLocation()
    {
        // Returns the lowest empty slot, or 0 when every slot from 1 to BagLocationEnd is filled;
        // a slot whose entry has itemKey 0 also counts as empty.
        for (int i = 1; i <= MConstant.BagLocationEnd; i++)
        {
            if (!dicBag.ContainsKey(i))
            {
                return i;
            }
            else
            {
                if (dicBag[i].itemKey == 0)
                    return i;
            }
        }
        return 0;
    }
    public List<int> GetAllItemIdInBag()
    {
        List<int> ids = new List<int>();
        foreach (var item in dicBag)
        {
            // Ids repeat once per slot, so two slots of the same item give that id twice, and
            // entries with cfgId 0 are skipped.
            if (item.Value.cfgId != 0)
            {
                ids.Add(item.Value.cfgId);
            }
        }
        return ids;
    }
}
