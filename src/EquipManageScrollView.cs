/*
 * Lists bag items for the equipment management window, with content that depends on the selected
 * tab. Init sets the tab to Enhance and subscribes to item refresh and delete events. SetTabType
 * switches the tab and calls RefreshDisplay, and OnGetItems then builds the rows for that tab.
 * Rows are grouped as weapons, then skills, then other items on the Sell tab only, with each group
 * sorted. Clicking any row opens EquipEnhanceWindow with the clicked CommonItem and the current
 * tab.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class EquipManageScrollView : ScrollView
{
    /// <summary>
    /// Prefab instantiated for each item; it must carry a CommonItem component.
    /// </summary>
    public GameObject itemPrefab;
    /// <summary>
    /// Last clicked row, handed to EquipEnhanceWindow.
    /// </summary>
    private CommonItem selectedItem;
    /// <summary>
    /// Decides what OnGetItems builds and is passed on to the opened window; values other than
    /// Enhance and Sell build no rows.
    /// </summary>
    private EquipManageTabType tabType;

    public override void Init()
    {
        tabType = EquipManageTabType.Enhance;
        this.RegisterEvent(EventID.ItemRefresh, OnItemRefresh);
        this.RegisterEvent(EventID.ItemDelete, OnItemDelete);
    }

    public void SetTabType(EquipManageTabType type)
    {
        tabType = type;
        RefreshDisplay();
    }

    protected override void OnGetItems()
    {
        switch (tabType)
        {
            case EquipManageTabType.Enhance:
                GetEnhanceItems();
                break;

            case EquipManageTabType.Sell:
                GetSellItems();
                break;

            default:
                break;
        }
    }

    private void OnItemRefresh(params object[] args)
    {
        // args[0] carries the new item info, and every row with a matching itemKey gets its data
        // replaced.
        MPsItemInfo info = (MPsItemInfo)args[0];
        foreach (CommonItem item in itemList)
        {
            if (item.data.itemKey == info.itemKey)
            {
                item.data = info;
            }
        }
    }

    private void OnItemDelete(params object[] args)
    {
        // args[0] is the item key as a ulong; a matching row is taken out of itemList and its
        // GameObject destroyed.
        ulong key = (ulong)args[0];

        for (int i = 0; i < itemList.Count; ++i)
        {
            CommonItem item = itemList[i] as CommonItem;
            if (item.data.itemKey == key)
            {
                itemList.RemoveAt(i);
                Destroy(item.gameObject);
            }
        }
    }

    private void GetEnhanceItems()
    {
        // The Enhance tab reads keys from GetAllKeys, while the Sell tab reads them from
        // GetAllKeysInBag.
        List<ulong> itemKeys = DataMgr.bagData.GetAllKeys();
        List<MPsItemInfo> weaponList = new List<MPsItemInfo>();
        List<MPsItemInfo> skillList = new List<MPsItemInfo>();

        for (int i = 0; i < itemKeys.Count; ++i)
        {
            MPsItemInfo itemData = DataMgr.itemData.GetItem(itemKeys[i]);
            // Entries whose itemId is 0 are skipped.
            if (itemData.itemId == 0)
                continue;

            // Items that are neither weapon nor skill are dropped on this tab; only the Sell tab
            // keeps them.
            if (ItemHelper.IsWeapon(itemData.itemId))
            {
                weaponList.Add(itemData);
            }
            else if (ItemHelper.IsSkill(itemData.itemId))
            {
                skillList.Add(itemData);
            }
        }

        // itemList is replaced with a fresh list, and rows are added group by group, so weapons
        // always come before skills.
        itemList = new List<ClickItem>();

        // Each group is sorted by MPsItemInfo's own comparison inside its own list, so sorting
        // never mixes groups.
        weaponList.Sort();
        skillList.Sort();

        foreach (var item in weaponList)
        {
            CommonItem itemMono = GameObject.Instantiate(itemPrefab, contentRoot).GetComponent<CommonItem>();
            itemMono.data = item;
            // Double click is turned off, so the single-click callback is what opens the window.
            itemMono.canDoubleClick = false;
            itemMono.onSingleClickCallback += OnItemSingleClick;
            // The isWeapon and isSkill flags record which group the row came from.
            itemMono.isWeapon = true;
            itemMono.isSkill = false;
            itemList.Add(itemMono);
        }
        foreach (var item in skillList)
        {
            CommonItem itemMono = GameObject.Instantiate(itemPrefab, contentRoot).GetComponent<CommonItem>();
            itemMono.data = item;
            itemMono.canDoubleClick = false;
            itemMono.onSingleClickCallback += OnItemSingleClick;
            itemMono.isWeapon = false;
            itemMono.isSkill = true;
            itemList.Add(itemMono);
        }
    }

    /// <summary>
    /// Same build as GetEnhanceItems, but over the bag keys and with a third group for items that
    /// are neither weapon nor skill.
    /// </summary>
    private void GetSellItems()
    {
        List<ulong> itemKeys = DataMgr.bagData.GetAllKeysInBag();
        List<MPsItemInfo> weaponList = new List<MPsItemInfo>();
        List<MPsItemInfo> skillList = new List<MPsItemInfo>();
        List<MPsItemInfo> propItemList = new List<MPsItemInfo>();

        for (int i = 0; i < itemKeys.Count; ++i)
        {
            MPsItemInfo itemData = DataMgr.itemData.GetItem(itemKeys[i]);
            if (itemData.itemId == 0)
                continue;

            if (ItemHelper.IsWeapon(itemData.itemId))
            {
                weaponList.Add(itemData);
            }
            else if (ItemHelper.IsSkill(itemData.itemId))
            {
                skillList.Add(itemData);
            }
            else
            {
                propItemList.Add(itemData);
            }
        }

        itemList = new List<ClickItem>();

        weaponList.Sort();
        skillList.Sort();
        propItemList.Sort();

        foreach (var item in weaponList)
        {
            CommonItem itemMono = GameObject.Instantiate(itemPrefab, contentRoot).GetComponent<CommonItem>();
            itemMono.data = item;
            itemMono.canDoubleClick = false;
            itemMono.onSingleClickCallback += OnItemSingleClick;
            itemMono.isWeapon = true;
            itemMono.isSkill = false;
            itemList.Add(itemMono);
        }
        foreach (var item in skillList)
        {
            CommonItem itemMono = GameObject.Instantiate(itemPrefab, contentRoot).GetComponent<CommonItem>();
            itemMono.data = item;
            itemMono.canDoubleClick = false;
            itemMono.onSingleClickCallback += OnItemSingleClick;
            itemMono.isWeapon = false;
            itemMono.isSkill = true;
            itemList.Add(itemMono);
        }
        foreach (var item in propItemList)
        {
            CommonItem itemMono = GameObject.Instantiate(itemPrefab, contentRoot).GetComponent<CommonItem>();
            itemMono.data = item;
            itemMono.canDoubleClick = false;
            itemMono.onSingleClickCallback += OnItemSingleClick;
            // Other items have both flags false.
            itemMono.isWeapon = false;
            itemMono.isSkill = false;
            itemList.Add(itemMono);
        }
    }

    /// <summary>
    /// Both tabs open the same window, and the tab type passed along lets it tell enhance from
    /// sell.
    /// </summary>
    private void OnItemSingleClick(GameObject go)
    {
        //点击装备强化，技能强化和装备出售列表任意一个按钮弹出装备强化窗口
        selectedItem = go.GetComponent<CommonItem>();
        switch (tabType)
        {
            case EquipManageTabType.Enhance:
                UIMixedManager.OpenUIWindow<EquipEnhanceWindow>(null, selectedItem, tabType);
                break;

            case EquipManageTabType.Sell:
                UIMixedManager.OpenUIWindow<EquipEnhanceWindow>(null, selectedItem, tabType);
                break;

            default:
                break;
        }
    }
}
