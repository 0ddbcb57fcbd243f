/*
 * Bag scroll view that builds one Item row per bag entry, weapons first, then skills, then
 * everything else, with single click only. Clicking a row outlines it, removes the outline from
 * the previous one and raises ItemSingleClicked. InitView registers refresh, add and delete events
 * and redraws; ClearView removes those registrations. Events keep the rows in step: refresh
 * replaces data on matching rows, add appends a row and delete destroys matching rows.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Assertions;

public class WeaponScrollView : ScrollView
{
    public GameObject itemPrefab;
    private Item selectedItem;

    /// <summary>
    /// Left empty so no events are registered until InitView is called.
    /// </summary>
    public override void Init()
    {
    }

    public void InitView()
    {
        RegisterEvent(EventID.ItemRefresh, OnItemRefresh);
        RegisterEvent(EventID.ItemAdd, OnItemAdd);
        RegisterEvent(EventID.ItemDelete, OnItemDelete);
        RefreshDisplay();
    }

    /// <summary>
    /// Only unregisters events; existing rows stay in place.
    /// </summary>
    public void ClearView()
    {
        RemoveAllEventAndMsg();
    }

    protected override void OnGetItems()
    {
        var keys = DataMgr.bagData.GetAllKeys();
        List<MPsItemInfo> weaponList = new List<MPsItemInfo>();
        List<MPsItemInfo> skillList = new List<MPsItemInfo>();
        List<MPsItemInfo> otherList = new List<MPsItemInfo>();
        for (int i = 0; i < keys.Count; i++)
        {
            var data = DataMgr.itemData.GetItem(keys[i]);
            // Entries whose itemId is 0 are skipped and get no row.
            if (data.itemId != 0)
            {
                if (ItemHelper.IsWeapon(data.itemId))
                {
                    weaponList.Add(data);
                }
                else if (ItemHelper.IsSkill(data.itemId))
                {
                    skillList.Add(data);
                }
                else
                {
                    otherList.Add(data);
                }
            }
        }
        // itemList is rebuilt in three passes to keep the weapon, skill, other order, e.g. keys
        // holding a skill, a weapon and a potion yield weapon, skill, potion.
        itemList = new List<ClickItem>();
        foreach (var data in weaponList)
        {
            Item item = Object.Instantiate(itemPrefab, transform).GetComponent<Item>();
            item.data = data;
            item.canDoubleClick = false;
            item.onSingleClickCallback += OnItemSingleClick;
            item.isWeapon = true;
            item.isSkill = false;
            item.Refresh();
            itemList.Add(item);
        }
        foreach (var data in skillList)
        {
            Item item = Object.Instantiate(itemPrefab, transform).GetComponent<Item>();
            item.data = data;
            item.canDoubleClick = false;
            item.onSingleClickCallback += OnItemSingleClick;
            item.isWeapon = false;
            item.isSkill = true;
            item.Refresh();
            itemList.Add(item);
        }
        foreach (var data in otherList)
        {
            Item item = Object.Instantiate(itemPrefab, transform).GetComponent<Item>();
            item.data = data;
            item.canDoubleClick = false;
            item.onSingleClickCallback += OnItemSingleClick;
            item.isWeapon = false;
            item.isSkill = false;
            item.Refresh();
            itemList.Add(item);
        }
    }

    private void OnItemSingleClick(GameObject go)
    {
        if (selectedItem != null)
        {
            selectedItem.HideOutline();
        }
        var weaponItem = go.GetComponent<Item>();
        weaponItem.ShowOutline();
        selectedItem = weaponItem;
        EventManager.CallEvent(EventID.ItemSingleClicked, weaponItem);
    }

    private void OnItemRefresh(params object[] args)
    {
        // Every row with the same itemKey gets the new data and redraws.
        MPsItemInfo data = (MPsItemInfo)args[0];
        for (int i = 0; i < itemList.Count; i++)
        {
            var item = itemList[i] as Item;
            if (item.data.itemKey == data.itemKey)
            {
                item.data = data;
                item.Refresh();
            }
        }
    }

    private void OnItemAdd(params object[] args)
    {
        // Added rows go to the end of the list, outside the weapon, skill, other grouping, and
        // keep the prefab's isWeapon and isSkill values.
        MPsItemInfo data = (MPsItemInfo)args[0];
        Item item = Object.Instantiate(itemPrefab, transform).GetComponent<Item>();
        item.data = data;
        item.canDoubleClick = false;
        item.onSingleClickCallback += OnItemSingleClick;
        item.Refresh();
        itemList.Add(item);
    }

    private void OnItemDelete(params object[] args)
    {
        // The event's first arg must be the item key as a boxed ulong.
        ulong key = (ulong)args[0];
        for (int i = 0; i < itemList.Count; i++)
        {
            
            var item = itemList[i] as Item;
            if (item.data.itemKey == key)
            {
                itemList.RemoveAt(i);
                Destroy(item.gameObject);
            }
        }
    }
}
