/*
 * A scroll list of the items that are not in the bag. OnGetItems builds it from DataMgr.itemData,
 * and the ItemRefresh, ItemAdd and ItemDelete events registered in Init keep it up to date. Each
 * row is an Item made from itemPrefab under this transform, with double click turned off.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ObStorageScrollView : ScrollView
{
    public GameObject itemPrefab;

    public override void Init()
    {
        RegisterEvent(EventID.ItemRefresh, OnItemRefresh);
        RegisterEvent(EventID.ItemAdd, OnItemAdd);
        RegisterEvent(EventID.ItemDelete, OnItemDelete);
    }

    protected override void OnGetItems()
    {
        var tempItems = DataMgr.itemData.GetAllItemsNotInBag();
        // A new list replaces itemList on each call.
        itemList = new List<ClickItem>();
        foreach (MPsItemInfo itemInfo in tempItems)
        {
            GameObject go = Instantiate(itemPrefab, transform);
            Item item = go.GetComponent<Item>();
            item.data = itemInfo;
            item.canDoubleClick = false;
            item.Refresh();
            itemList.Add(item);
        }
    }

    void OnItemRefresh(params object[] args)
    {
        // args[0] carries the full updated item info, and every row whose itemKey matches is
        // refreshed with it.
        MPsItemInfo itemInfo = (MPsItemInfo)args[0];
        //刷新数据
        for (int i = 0; i < itemList.Count; i++)
        {
            var _item = itemList[i] as Item;
            if (_item.data.itemKey == itemInfo.itemKey)
            {
                _item.data = itemInfo;
                _item.Refresh();
            }
        }
    }

    void OnItemAdd(params object[] args)
    {
        // A new row is appended at the end of itemList.
        MPsItemInfo itemInfo = (MPsItemInfo)args[0];
        //刷新数据
        GameObject go = Instantiate(itemPrefab, transform);
        Item item = go.GetComponent<Item>();
        item.data = itemInfo;
        item.canDoubleClick = false;
        item.Refresh();
        itemList.Add(item);
    }

    void OnItemDelete(params object[] args)
    {
        // args[0] carries the item's unique key, and the unboxing cast needs exactly a boxed
        // ulong.
        ulong itemUid = (ulong)args[0];
        //刷新数据
        for (int i = 0; i < itemList.Count; i++)
        {
            var _item = itemList[i] as Item;
            if (_item.data.itemKey == itemUid)
            {
                itemList.RemoveAt(i);
                Destroy(_item.gameObject);
            }
        }
    }
}
