/*
 * Holds a sell basket. AddItem shows a copy of a chosen item under itemsLayout and flags the
 * source as selected. RemoveItem destroys the copy with the same itemKey, and Refresh writes the
 * total price into coinText. Releasing btnSell sends a sell message for each eligible copy, then
 * destroys all copies and empties the basket.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class SmithSellView : MonoBehaviour
{
    public GameObject prefabItem;
    public Transform itemsLayout;
    public GameObject emptyObject;
    public Text coinText;
    public MButton btnSell;
    /// <summary>
    /// Holds the displayed copies, not the source items; each copy's data is assigned from its
    /// source.
    /// </summary>
    public List<CommonItem> selectedItems = new List<CommonItem>();

    void Start()
    {
        btnSell.onClickUp += OnSell;
    }

    void OnSell(GameObject go)
    {
        foreach (CommonItem item in selectedItems)
        {
            // Null copies, key 0, equipped items and items at bag location 0 are skipped; only the
            // rest are sent.
            if (item != null && item.data.itemKey != 0)
            {
                if (!DataMgr.bagData.IsEquipped(item.data.itemKey))
                {
                    int loc = DataMgr.bagData.GetItemLocation(item.data.itemKey);
                    if (loc != 0)
                    {
                        MPtItemBagSell.Send(MProtocolManager.SendByteBuffer, item.data.itemKey, loc);
                    }
                }
            }
        }
        // Copies are destroyed right after sending, and Refresh then shows a total of 0.
        foreach (CommonItem item in selectedItems)
        {
            if (item != null)
            {
                Destroy(item.gameObject);
            }
        }
        selectedItems.Clear();
        Refresh();
    }

    /// <summary>
    /// Empties the list without destroying the copies, unlike Clear and Reset.
    /// </summary>
    public void Init()
    {
        selectedItems.Clear();
    }

    public void Clear()
    {
        foreach (CommonItem item in selectedItems)
        {
            if (item != null)
            {
                Destroy(item.gameObject);
            }
        }
        selectedItems.Clear();
    }

    public void Refresh()
    {
        int coin = 0;
        // Two copies priced 30 and 50 give 80. emptyObject is only switched on here, when the
        // basket is empty.
        if (selectedItems.Count > 0)
        {
            foreach (CommonItem item in selectedItems)
            {
                if (item != null)
                {
                    int val = ItemHelper.GetPrice(item.data.itemKey);
                    coin += val;
                }
            }
        }
        else
        {
            emptyObject.SetActive(true);
        }

        coinText.text = coin.ToString();
    }

    public void Reset()
    {
        emptyObject.SetActive(true);
        foreach (CommonItem item in selectedItems)
        {
            if (item != null)
            {
                Destroy(item.gameObject);
            }
        }
        selectedItems.Clear();
    }

    //Add a display item
    public void AddItem(CommonItem item)
    {
        // isSelected on the source keeps the same item from being added twice.
        if (!item.isSelected)
        {
            item.isSelected = true;

            CommonItem c = Instantiate(prefabItem, itemsLayout).GetComponent<CommonItem>();
            c.data = item.data;
            selectedItems.Add(c);

            if (selectedItems.Count > 0)
            {
                emptyObject.SetActive(false);
            }
            else
            {
                emptyObject.SetActive(true);
            }

            Refresh();
        }
    }

    //Remove a display item when click
    public void RemoveItem(CommonItem item)
    {
        if (item.isSelected)
        {
            CommonItem removeItem = null;
            // Only the first copy whose itemKey matches is removed.
            foreach (CommonItem selectedItem in selectedItems)
            {
                if (selectedItem.data.itemKey == item.data.itemKey)
                {
                    removeItem = selectedItem;
                    break;
                }
            }
            if (removeItem != null)
            {
                Destroy(removeItem.gameObject);
                selectedItems.Remove(removeItem);
            }

            item.isSelected = false;

            if (selectedItems.Count > 0)
            {
                emptyObject.SetActive(false);
            }
            else
            {
                emptyObject.SetActive(true);
            }

            Refresh();
        }
    }
}
