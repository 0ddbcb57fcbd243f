/*
 * Builds the list for the current tab. SetTabType stores the tab and calls RefreshDisplay, and the
 * OnGetItems override dispatches to the weapon, skill or sell builder. Each builder replaces
 * itemList with newly instantiated itemPrefab rows under contentRoot. The ItemRefresh and
 * ItemDelete events, subscribed in Init, patch rows by itemKey instead of rebuilding. Init starts
 * on the Weapon tab.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Lists bag items for the blacksmith tabs and raises SmithItemSelect when one is clicked.
/// </summary>
public class SmithItemScrollView : ScrollView
{
    public GameObject itemPrefab;

    /// <summary>
    /// The last clicked row, set only in OnItemSingleClick.
    /// </summary>
    CommonItem selectedItem;
    SmithTabType tabType;

    public override void Init()
    {
        tabType = SmithTabType.Weapon;

        RegisterEvent(EventID.ItemRefresh, OnItemRefresh);
        RegisterEvent(EventID.ItemDelete, OnItemDelete);
    }

    public void SetTabType(SmithTabType type)
    {
        tabType = type;
        RefreshDisplay();
    }

    protected override void OnGetItems()
    {
        switch (tabType)
        {
            case SmithTabType.Weapon:
                GetWeaponItems();
                break;
            case SmithTabType.Skill:
                GetSkillItems();
                break;
            case SmithTabType.Sell:
                GetSellItems();
                break;
            default:
                break;
        }
    }



    void OnItemRefresh(params object[] args)
    {
        // args[0] must be an MPsItemInfo, and every row with the same itemKey is given it as its
        // data.
        var info = (MPsItemInfo)args[0];
        foreach (var g in itemList)
        {
            CommonItem item = g as CommonItem;
            if (item.data.itemKey == info.itemKey)
            {
                item.data = info;
            }
        }
    }

    void OnItemDelete(params object[] args)
    {
        // args[0] must be a boxed ulong. A matching row is removed from itemList and its
        // GameObject destroyed.
        ulong itemKey = (ulong)args[0];
        for (int i = 0; i < itemList.Count; i++)
        {
            CommonItem item = itemList[i] as CommonItem;
            if (item.data.itemKey == itemKey)
            {
                itemList.RemoveAt(i);
                Destroy(item.gameObject);
            }
        }
    }

    void GetWeaponItems()
    {
        // The weapon and skill tabs read GetAllKeys, while the sell tab reads GetAllKeysInBag;
        // entries whose itemId is 0 are skipped.
        List<ulong> keyList = DataMgr.bagData.GetAllKeys();
        List<MPsItemInfo> tempList = new List<MPsItemInfo>();
        for (int i = 0; i < keyList.Count; i++)
        {
            MPsItemInfo item = DataMgr.itemData.GetItem(keyList[i]);
            if (item.itemId != 0)
            {
                if (ItemHelper.IsWeapon(item.itemId))
                {
                    tempList.Add(item);
                }
            }
        }

        // A fresh list replaces the previous itemList on every build.
        itemList = new List<ClickItem>();

        // Sorted with MPsItemInfo's own comparison before the rows are created, so row order
        // follows it.
        tempList.Sort();

        foreach (var item in tempList)
        {
            CommonItem itemClickItem = Instantiate(itemPrefab, contentRoot).GetComponent<CommonItem>();
            itemClickItem.data = item;
            // Rows react to single clicks only, and their isWeapon and isSkill flags record which
            // tab built them.
            itemClickItem.canDoubleClick = false;
            itemClickItem.onSingleClickCallback += OnItemSingleClick;
            itemClickItem.isWeapon = true;
            itemClickItem.isSkill = false;
            itemList.Add(itemClickItem);
        }
    }

    /// <summary>
    /// Works like GetWeaponItems but keeps items that pass ItemHelper.IsSkill and flags their rows
    /// as skills.
    /// </summary>
    void GetSkillItems()
    {
        List<ulong> keyList = DataMgr.bagData.GetAllKeys();
        List<MPsItemInfo> tempList = new List<MPsItemInfo>();
        for (int i = 0; i < keyList.Count; i++)
        {
            MPsItemInfo item = DataMgr.itemData.GetItem(keyList[i]);
            if (item.itemId != 0)
            {
                if (ItemHelper.IsSkill(item.itemId))
                {
                    tempList.Add(item);
                }
            }
        }

        itemList = new List<ClickItem>();

        tempList.Sort();

        foreach (var item in tempList)
        {
            CommonItem itemClickItem = Instantiate(itemPrefab, contentRoot).GetComponent<CommonItem>();
            itemClickItem.data = item;
            itemClickItem.canDoubleClick = false;
            itemClickItem.onSingleClickCallback += OnItemSingleClick;
            itemClickItem.isWeapon = false;
            itemClickItem.isSkill = true;
            itemList.Add(itemClickItem);
        }
    }

    void GetSellItems()
    {
        List<ulong> keyList = DataMgr.bagData.GetAllKeysInBag();
        List<MPsItemInfo> tempListWeapons = new List<MPsItemInfo>();
        List<MPsItemInfo> tempListSkills = new List<MPsItemInfo>();
        List<MPsItemInfo> tempListOthers = new List<MPsItemInfo>();
        for (int i = 0; i < keyList.Count; i++)
        {
            MPsItemInfo item = DataMgr.itemData.GetItem(keyList[i]);
            if (item.itemId != 0)
            {
                // An item goes to the first group whose test matches: weapon first, then skill,
                // otherwise the other group.
                if (ItemHelper.IsWeapon(item.itemId))
                {
                    tempListWeapons.Add(item);
                }
                else if (ItemHelper.IsSkill(item.itemId))
                {
                    tempListSkills.Add(item);
                }
                else
                {
                    tempListOthers.Add(item);
                }
            }
        }

        itemList = new List<ClickItem>();

        // Each group is sorted on its own, and the groups are appended as weapons, then skills,
        // then others. So every weapon row precedes every skill row, whatever their sort keys.
        tempListWeapons.Sort();
        tempListSkills.Sort();
        tempListOthers.Sort();

        foreach (var item in tempListWeapons)
        {
            CommonItem itemClickItem = Instantiate(itemPrefab, contentRoot).GetComponent<CommonItem>();
            itemClickItem.data = item;
            itemClickItem.canDoubleClick = false;
            itemClickItem.onSingleClickCallback += OnItemSingleClick;
            itemClickItem.isWeapon = true;
            itemClickItem.isSkill = false;
            itemList.Add(itemClickItem);
        }

        foreach (var item in tempListSkills)
        {
            CommonItem itemClickItem = Instantiate(itemPrefab, contentRoot).GetComponent<CommonItem>();
            itemClickItem.data = item;
            itemClickItem.canDoubleClick = false;
            itemClickItem.onSingleClickCallback += OnItemSingleClick;
            itemClickItem.isWeapon = false;
            itemClickItem.isSkill = true;
            itemList.Add(itemClickItem);
        }

        foreach (var item in tempListOthers)
        {
            CommonItem itemClickItem = Instantiate(itemPrefab, contentRoot).GetComponent<CommonItem>();
            itemClickItem.data = item;
            itemClickItem.canDoubleClick = false;
            itemClickItem.onSingleClickCallback += OnItemSingleClick;
            itemClickItem.isWeapon = false;
            itemClickItem.isSkill = false;
            itemList.Add(itemClickItem);
        }
    }

    void OnItemSingleClick(GameObject go)
    {
        // The row is looked up from the clicked GameObject, and the CommonItem component itself is
        // the event argument.
        selectedItem = go.GetComponent<CommonItem>();
        EventManager.CallEvent(EventID.SmithItemSelect, selectedItem);
    }
}
