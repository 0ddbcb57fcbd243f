/*
 * A timed reward row: it shows a countdown text and a CommonItem built under commonItemRoot. Init
 * rebuilds that CommonItem and must run before SetData, which reuses it. Clicking the row shows
 * the CommonItem's selected frame.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using System.Linq;

public class RecoverItem : ClickItem
{
    public Text timeText;
    public GameObject commonItemPrefab;
    public Transform commonItemRoot;
    public CommonItem commonItem;
    public MPsItemInfo data;
    public string timeString;

    //初始化
    public void Init(MPsItemInfo itemInfo, uint timeSeconds)
    {
        data = itemInfo;
        //倒计时
        SetTime(timeSeconds);
        if (commonItemRoot.childCount > 0)
        {
            // Earlier children are destroyed so that only the new CommonItem remains.
            foreach (var _item in commonItemRoot.Cast<Transform>().ToList())
            {
                Destroy(_item.gameObject);
            }
        }
        GameObject cgo = (GameObject)Instantiate(commonItemPrefab, commonItemRoot);
        commonItem = cgo.GetComponent<CommonItem>();
        commonItem.SetData(itemInfo);
        // With clicking and raycasts off on the inner CommonItem, clicks reach this row instead.
        commonItem.canClick = false;

        commonItem.GetComponent<Image>().raycastTarget = false;
        // Every call to Init adds OnItemClick to the single-click event once more.
        onSingleClickCallback += OnItemClick;
    }

    /// <summary>
    /// Sets the data.该方法用于保证简报面板的奖励时间是一致的，
    /// 因为简报的信息是服务器更新所需时间信息到结束的情况下推送过来的
    /// </summary>
    /// <param name="itemInfo">Item info.</param>
    /// <param name="timeSeconds">Time seconds.</param>
	public void SetData(MPsItemInfo itemInfo, uint timeSeconds)
    {
        data = itemInfo;
        //倒计时
        SetTime(timeSeconds);
        // Reuses the commonItem created by Init, so Init must have run first.
        commonItem.SetData(itemInfo);
    }

    public void OnItemClick(GameObject go)
    {
        Selected();
    }

    public void Selected()
    {
        commonItem.selectedFrame.SetActive(true);
    }
    public void UnSelected()
    {
        commonItem.selectedFrame.SetActive(false);
    }

    public void SetTime(uint leftTime)
    {

        TimeSpan ts = TimeSpan.FromSeconds(leftTime);
        // TimeSpan.Hours is the hours part within a day, so the text covers less than 24 hours;
        // for example, 3725 seconds shows 01:02:05.
        timeString = string.Format("{0:D2}:{1:D2}:{2:D2}", ts.Hours, ts.Minutes, ts.Seconds);

        timeText.text = timeString;
    }

}
