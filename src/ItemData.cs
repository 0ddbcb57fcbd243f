/*
 * Keeps the client's copy of the player's items, keyed by itemKey, in step with server item
 * messages. The constructor binds each protocol message to a handler. A full list replaces the
 * cache. New, delete, evolve and enhance messages each change one entry and raise ItemAdd,
 * ItemDelete or ItemRefresh. An energy-recovery event refills a weapon's energy locally. The query
 * methods read the same dictionary, two of them filtering against keys from DataMgr.bagData, and
 * ItemHelper reads it directly for price and quality.
 */
using System.Collections.Generic;
using UnityEngine;
using System;
using System.Linq;

public class ItemData : MObject, IMData
{
    /// <summary>
    /// Holds references to MPsItemInfo instances, which Find can return as null. GetItem and Find
    /// therefore hand out the stored objects themselves, so a caller that modifies one changes the
    /// cached entry.
    /// </summary>
    public Dictionary<ulong, MPsItemInfo> items = new Dictionary<ulong, MPsItemInfo>();

    public ItemData()
    {
        // These registrations stay active until ClearData removes them.
        RegisterMsg((int)ProtoID.MSG_ITEM_ALL, OnItemAll);
        RegisterMsg((int)ProtoID.MSG_ITEM_EVOLVE, OnItemEvolve);
        RegisterMsg((int)ProtoID.MSG_ITEM_ENHANCE, OnItemEnhance);
        RegisterMsg((int)ProtoID.MSG_ITEM_NEW, OnItemNew);
        RegisterMsg((int)ProtoID.MSG_ITEM_DELETE, OnItemDelete);
        RegisterMsg((int)ProtoID.MSG_ITEM_STORAGE, OnItemStorage);

        RegisterEvent(EventID.EnergyRecoveringFinish, OnEnergyRecoverFinish);
    }

    private void OnItemAll(object p)
    {
        // A full snapshot starts from empty, so any item missing from the message drops out of the
        // cache.
        items.Clear();
        MPtItemAll msg = p as MPtItemAll;
        foreach (var item in msg.itemArray)
        {
            // If one snapshot repeats a key, the later entry overwrites the earlier one.
            if (items.ContainsKey(item.itemKey))
            {
                items[item.itemKey] = item;
            }
            else
            {
                items.Add(item.itemKey, item);
            }
        }
    }

    private void OnItemEvolve(object p)
    {
        MPtItemEvolve msg = p as MPtItemEvolve;
        MPsItemInfo item;
        if (items.TryGetValue(msg.itemKey, out item))
        {
            item.star = msg.newStar;
            // Evolving sets the new star and resets the level to 1.
            item.lv = 1;
            items[msg.itemKey] = item;
            EventManager.CallEvent(EventID.ItemRefresh, item);
        }
    }

    private void OnItemEnhance(object p)
    {
        MPtItemEnhance msg = p as MPtItemEnhance;
        MPsItemInfo item;
        if (items.TryGetValue(msg.itemKey, out item))
        {
            item.lv = msg.newLv;
            items[msg.itemKey] = item;
            EventManager.CallEvent(EventID.ItemRefresh, item);
        }
    }

    private void OnItemNew(object p)
    {
        MPtItemNew msg = p as MPtItemNew;
        // A key already present is ignored and raises no ItemAdd event.
        if (!items.ContainsKey(msg.item.itemKey))
        {
            items.Add(msg.item.itemKey, msg.item);
            EventManager.CallEvent(EventID.ItemAdd, msg.item);
        }
    }

    private void OnItemDelete(object p)
    {
        MPtItemDelete msg = p as MPtItemDelete;
        if (items.ContainsKey(msg.itemKey))
        {
            items.Remove(msg.itemKey);
            // The event carries only the key, since the entry is already gone.
            EventManager.CallEvent(EventID.ItemDelete, msg.itemKey);
        }
    }

    private void OnItemStorage(object p)
    {
        MPtItemStorage msg = p as MPtItemStorage;
        MPsItemInfo item;
        if (items.TryGetValue(msg.itemKey, out item))
        {
            // Unlike the other handlers this neither writes the entry back nor raises
            // ItemRefresh.
            item.isStoraged = true;
        }
    }

    private void OnEnergyRecoverFinish(object[] param)
    {
        // param[0] must be a boxed ulong or the unboxing cast throws; an unknown key is ignored.
        ulong itemKey = (ulong)param[0];
        MPsItemInfo serverEquipData;
        if (items.TryGetValue(itemKey, out serverEquipData))
        {
            // Energy is set to the star-adjusted maximum from ItemHelper.GetWeaponMaxEnergy.
            int maxEnergy = ItemHelper.GetWeaponMaxEnergy(serverEquipData.itemId, serverEquipData.star);
            serverEquipData.energy = (ushort)maxEnergy;
            items[itemKey] = serverEquipData;
        }
    }

    public void ClearData()
    {
        // Only unregisters handlers; the items dictionary keeps its contents.
        RemoveAllEventAndMsg();
    }

    public MPsItemInfo GetItem(ulong itemKey)
    {
        // On a miss, TryGetValue overwrites value with the default, so an unknown key returns
        // null, like Find.
        MPsItemInfo value = new MPsItemInfo();
        if (items.TryGetValue(itemKey, out value))
        {
            return value;
        }
        return value;
    }

    public List<MPsItemInfo> GetAllItems()
    {
        List<MPsItemInfo> matList = items.Values.ToList();
        return matList;
    }

    public List<MPsItemInfo> GetAllItemsNotInBag()
    {
        List<MPsItemInfo> list = new List<MPsItemInfo>();
        // Items whose key appears anywhere in the bag's key list are left out; Contains is a
        // linear scan of that list.
        List<ulong> keys = DataMgr.bagData.GetAllKeys();
        foreach (var kv in items)
        {
            if (!keys.Contains(kv.Value.itemKey))
            {
                list.Add(kv.Value);
            }
        }
        return list;
    }

    public List<MPsItemInfo> GetAllWeapons()
    {
        List<MPsItemInfo> list = new List<MPsItemInfo>();
        foreach (var kv in items)
        {
            int itemType = kv.Value.type;
            if (ItemHelper.IsWeaponType(itemType))
            {
                list.Add(kv.Value);
            }
        }
        return list;
    }

    public List<MPsItemInfo> GetAllWeaponsInBag()
    {
        // An item is kept only if it is a weapon type and also among the bag's weapon keys.
        List<ulong> keys = DataMgr.bagData.GetAllWeaponsKey();
        List<MPsItemInfo> list = new List<MPsItemInfo>();
        foreach (var kv in items)
        {
            int itemType = kv.Value.type;
            if (ItemHelper.IsWeaponType(itemType) && keys.Contains(kv.Key))
            {
                list.Add(kv.Value);
            }
        }
        return list;
    }

    public bool HasEnergy(ulong itemKey)
    {
        // The key must exist: the dictionary indexer throws KeyNotFoundException otherwise.
        return items[itemKey].energy > 0;
    }

    public MPsItemInfo Find(ulong itemKey)
    {
        if (!items.ContainsKey(itemKey)) return null;
        return items[itemKey];
    }
}
