/*
 * Base list view. RefreshDisplay empties contentRoot and itemList, then calls OnGetItems, which
 * subclasses override to build the new rows. Init is also a hook and is called once from Start.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ScrollView : MMonoBehaviour
{
    public List<ClickItem> itemList;
    public Transform contentRoot;

    protected virtual void Start()
    {
        // Items an event listed while the view was still hidden stay listed.
        if (itemList == null)
        {
            itemList = new List<ClickItem>();
        }
        Init();
    }
    /// <summary>
    /// 初始化工作
    /// </summary>
    public virtual void Init()
    {

    }
    /// <summary>
    /// 删除工作
    /// </summary>
    public void Clear()
    {
        RemoveAllEventAndMsg();
    }


    /// <summary>
    /// 刷新显示
    /// </summary>
    public void RefreshDisplay()
    {
        RemoveItems();
        GetItems();
    }

    void GetItems()
    {
        OnGetItems();
    }

    void RemoveItems()
    {
        foreach (Transform t in contentRoot)
        {
            // Destroy is deferred to the end of the frame and is meant for play mode, so
            // DestroyImmediate is used in the editor.
            if (Application.isPlaying)
            {
                Destroy(t.gameObject);
            }
            else DestroyImmediate(t.gameObject);
        }
        itemList.Clear();
    }

    void RemoveItem(ItemBase itemToRemove, ScrollView scrollList)
    {
        // Walks backward so that RemoveAt does not shift entries still waiting to be checked;
        // every matching entry is removed.
        for (int i = scrollList.itemList.Count - 1; i >= 0; i--)
        {
            if (scrollList.itemList[i] == itemToRemove)
            {
                scrollList.itemList.RemoveAt(i);
            }
        }
    }
    protected virtual void OnGetItems()
    {
    }
}
