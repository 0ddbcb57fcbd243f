/*
 * Lists stored items in a scroll view filtered by the selected storage tab. Init resets the tab to
 * All and subscribes to unstorage replies and item deletions. OnGetItems rebuilds itemList from
 * all items: it sorts them, filters by tab, drops any key held in the bag or in
 * otherRecordItemList, and instantiates one clickable cell each. Clicking a cell opens the details
 * tip. Unstorage replies and delete events destroy the matching cell.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 储藏室内容滚动组件
/// </summary>
public class StorageScrollView : ScrollView {
    public GameObject itemPrefab;

    Item selectedItem;

    StorageTabType tabType;

    /// <summary>
    /// Calls Init once the component starts.
    /// </summary>
    protected override void Start() {
        Init();
    }
    /// <summary>
    /// Every call resets the filter to All.
    /// </summary>
    public override void Init() {
        tabType = StorageTabType.All;

        RegisterMsg(ProtoID.MSG_ITEM_UNSTORAGE, OnUnstorage);
        RegisterEvent(EventID.ItemDelete, OnItemDelete);
    }

    /// <summary>
    /// Changes the filter and rebuilds the display at once.
    /// </summary>
    public void SetItemType(StorageTabType type)
    {
        tabType = type;
        RefreshDisplay();
    }

    protected override void OnGetItems()
    {
        var allItems = DataMgr.itemData.GetAllItems();
        allItems.Sort();

        // A new list is built on each call, so earlier cells' entries are dropped from it.
        itemList = new List<ClickItem>();

        var mainItems = DataMgr.bagData.GetAllKeys();

        foreach(var item in allItems)
        {
            ItemType type = (ItemType)item.type;

            switch(tabType)
            {
                // The All tab keeps every item type and filters only by where the item is held.
                case StorageTabType.All:
                    if (DataMgr.bagData.otherRecordItemList.Contains(item.itemKey) || mainItems.Contains(item.itemKey))
                        continue;
                    break;
                case StorageTabType.Weapon:
                    if (type != ItemType.ITEM_TYPE_WEAPON)
                        continue;
                    break;
                case StorageTabType.Skill:
                    if (type != ItemType.ITEM_TYPE_EXCLUSIVE)
                        continue;
                    break;
                case StorageTabType.Hat:
                    if (type != ItemType.ITEM_TYPE_HAT_1 && type != ItemType.ITEM_TYPE_HAT_2 && type != ItemType.ITEM_TYPE_HAT_3)
                        continue;
                    break;
                case StorageTabType.Cloth:
                    if (type != ItemType.ITEM_TYPE_CLOTH_1 && type != ItemType.ITEM_TYPE_CLOTH_2 && type != ItemType.ITEM_TYPE_CLOTH_3)
                        continue;
                    break;
                case StorageTabType.Ring:
                    if (type != ItemType.ITEM_TYPE_RING)
                        continue;
                    break;
                case StorageTabType.Mantle:
                    if (type != ItemType.ITEM_TYPE_MANTLE)
                        continue;
                    break;
                    
            }

            // This exclusion applies to every tab, so items in the bag or in otherRecordItemList
            // never appear.
            if (DataMgr.bagData.otherRecordItemList.Contains(item.itemKey) || mainItems.Contains(item.itemKey))
                continue;

            GameObject itemObj = Object.Instantiate(itemPrefab, contentRoot);

            CommonItem commItem = itemObj.GetComponent<CommonItem>();
            commItem.data = item;
            commItem.onSingleClickCallback += OnItemSingleClick;

            itemList.Add(commItem);
        }
    }

    /// <summary>
    /// Passes the cell's data, press position and size to the tips window in STORAGE_ITEM_DETAILS
    /// mode.
    /// </summary>
    void OnItemSingleClick(GameObject go)
    {
        CommonItem item = go.GetComponent<CommonItem>();
        //打开详情窗口
        UIMixedManager.OpenUIWindow<TipsWindow>(null, TIPS_TYPE.STORAGE_ITEM_DETAILS, item.data, item.pressPos, item.sizeData);
    }

    /// <summary>
    /// Only the cell's GameObject is destroyed; its entry stays in itemList until OnGetItems builds
    /// a new list.
    /// </summary>
    void OnUnstorage(object p)
    {
        MPtItemUnstorage pt = p as MPtItemUnstorage;

        var uiItem = itemList.Find((item)=> {
            var commonItem = item as CommonItem;
            return commonItem.data.itemKey == pt.itemKey;
        });

        if (uiItem != null)
        {
            Object.Destroy(uiItem.gameObject);
        }
    }

    private void OnItemDelete(object[] param)
    {
        // param[0] must be a boxed ulong; unboxing any other type throws InvalidCastException.
        ulong itemKey = (ulong)param[0];
        var uiItem = itemList.Find((item) => {
            var commonItem = item as CommonItem;
            return commonItem.data.itemKey == itemKey;
        });

        if (uiItem != null)
        {
            Object.Destroy(uiItem.gameObject);
        }
    }
}
