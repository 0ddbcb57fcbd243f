/*
 * Fills the item picker with one CommonItem for each bag location that holds any of the row's item
 * ids, and toggles selection on click. Selection is tracked in two places that must stay in step:
 * each item's isSelected flag and selectedItems here, and the window's set of bag locations,
 * changed through AddItem and RemoveItem. Locations the task already holds for this row are
 * re-marked and re-added to the window while the list is built.
 */
using System.Collections.Generic;
using UnityEngine;

public class TaskItemChooseScrollView : ScrollView
{
    public GameObject itemPrefab;
    public TaskItemChooseWindow window;
    public List<CommonItem> selectedItems = new List<CommonItem>();

    public override void Init()
    {
        // Only selectedItems is reset here; the window's location set is emptied in its own
        // OnClose.
        selectedItems.Clear();
    }

    protected override void OnGetItems()
    {
        itemList.Clear();
        // window.data must already be set, which TaskItemChooseWindow.OnOpen does before it calls
        // RefreshDisplay.
        TaskCellData data = window.data;

        for (int i = 0; i < data.itemIds.Count; i++)
        {
            //找到物品id对应的位置
            List<int> locations = DataMgr.bagData.GetLocationsByItemid(data.itemIds[i]);
            for (int j = 0; j < locations.Count; j++)
            {
                var bagItemInfo = DataMgr.bagData.GetBagItem(locations[j]);
                // The bag entry supplies an item key, which resolves to the full item info shown
                // by the cell.
                var itemInfo = DataMgr.itemData.items[bagItemInfo.itemKey];

                CommonItem item = GameObject.Instantiate(itemPrefab, contentRoot).GetComponent<CommonItem>();
                item.data = itemInfo;

                item.onSingleClickCallback += OnItemSingleClick;

                // Restores earlier picks: a location already in the task's chosenLocations for
                // this row starts selected and goes into the window's set, so confirming without
                // changes keeps it. These items are not added to selectedItems.
                if(data.task.chosenLocations[data.index].Contains(locations[j]))
                {
                    item.isSelected = true;
                    window.AddItem(locations[j]);
                }
                itemList.Add(item);
            }
        }
    }

   

    void OnItemSingleClick(GameObject go)
    {
        CommonItem item = go.GetComponent<CommonItem>();
        if (item.isSelected)
        {
            item.isSelected = false;
            selectedItems.Remove(item);
            int location = DataMgr.bagData.GetItemLocation(item.data.itemKey);
            window.RemoveItem(location);
        }
        else
        {
            // A click that would exceed the row's needed count is ignored. The bag location is
            // looked up again from the item key rather than kept from OnGetItems.
            if (window.CanAdd())
            {

                item.isSelected = true;
                selectedItems.Add(item);
                int location = DataMgr.bagData.GetItemLocation(item.data.itemKey);
                window.AddItem(location);
            }
        }
    }
}
