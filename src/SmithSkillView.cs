/*
 * Drives the smith panel's skill page by showing a selected skill item either as a
 * before-and-after comparison of its current and next star or as a single maxed-out card.
 * Selection arrives through the ItemRefresh event or through fields set by the owning window, and
 * Refresh then picks between the empty, not-full and full-star layouts. Init must run before
 * events are handled, and Clear unregisters everything.
 */
using UnityEngine;
using System.Linq;
using MConfig;
using UnityEngine.UI;

public class SmithSkillView : MMonoBehaviour
{
    /// <summary>
    /// Null means nothing is selected, and Refresh then shows only the empty placeholder and hides
    /// the cost view.
    /// </summary>
    public MPsItemInfo selectedItemData;

    public SmithCostView costView;
    
    public CommonItem leftItem;
    public CommonItem rightItem;
    public CommonItem fullItem;

    public SmithSkillCell leftCell;
    public SmithSkillCell rightCell;
    public SmithSkillCell fullCell;

    public GameObject fullStarObject; //满星物体
    public GameObject notFullObject; //非满星物体
    public GameObject emptyObject;

    public EvolveAnimator evolveAnimator; //进化动画播放

    public void Init()
    {
        RegisterEvent(EventID.ItemRefresh, OnItemRefresh);
    }

    public void Clear()
    {
        RemoveAllEventAndMsg();
    }

    /// <summary>
    /// Refresh and ShowAttr together keep exactly one of the empty, not-full and full-star layouts
    /// visible.
    /// </summary>
    public void Refresh()
    {
        if (selectedItemData == null)
        {
            notFullObject.SetActive(false);
            fullStarObject.SetActive(false);
            emptyObject.SetActive(true);
            costView.gameObject.SetActive(false);
            return;
        }

        else
        {
            emptyObject.SetActive(false);
            ShowAttr();
            costView.gameObject.SetActive(true);
            // The cost view is switched to skill pricing each time a skill is shown, because the
            // view is also used in weapon mode.
            costView.type = SmithCostViewType.Skill;
        }
    }

    /// <summary>
    /// Clearing the selection and refreshing returns the page to its empty state, as the window
    /// does when the skill tab is chosen.
    /// </summary>
    public void Reset()
    {
        selectedItemData = null;
        Refresh();
    }


    /// <summary>
    /// This relies on leftItem and rightItem having been filled by the not-full branch of ShowAttr.
    /// </summary>
    public void ShowEvolveAnimation()
    {
        evolveAnimator.gameObject.SetActive(true);
        evolveAnimator.SetData(leftItem,rightItem);
        evolveAnimator.Show();
    }

    private void ShowAttr()
    {
        // Below four stars the page compares the current and next star. For example, at star 2 the
        // left cell reads config for star 2 and the right cell reads it for star 3.
        if (selectedItemData.star < 4)
        {
            fullStarObject.SetActive(false);
            notFullObject.SetActive(true);

            leftItem.data = selectedItemData;
            rightItem.data = selectedItemData;
            // Both items share the same data, so only the displayed star on the right is raised to
            // preview the result.
            rightItem.SetStar((ushort) (selectedItemData.star+1));
            
            var data = PlayerSkillHelper.GetCfgData(selectedItemData.itemId, selectedItemData.star);
            leftCell.cdText.text = string.Format("冷却时间：{0}秒", data.cd);
            leftCell.costText.text = string.Format("消耗：{0}怒气", data.cost);
            // The item's description text id is formatted with the star level's text parameters,
            // which are boxed to objects for the variadic call.
            leftCell.despText.text = Singleton<LanguageHelper>.Instance.GetText(Config.item[selectedItemData.itemId].description,data.text_param.Cast<object>().ToArray());

            var nextData = PlayerSkillHelper.GetCfgData(selectedItemData.itemId, selectedItemData.star + 1);
            rightCell.cdText.text = string.Format("冷却时间：{0}秒", nextData.cd);
            rightCell.costText.text = string.Format("消耗：{0}怒气", nextData.cost);
            rightCell.despText.text = Singleton<LanguageHelper>.Instance.GetText(Config.item[selectedItemData.itemId].description, nextData.text_param.Cast<object>().ToArray());
        }
        else
        {
            // At four stars or more no next level is looked up, and only the current config fills
            // the single full cell.
            fullStarObject.SetActive(true);
            notFullObject.SetActive(false);

            fullItem.data = selectedItemData;
            var data = PlayerSkillHelper.GetCfgData(selectedItemData.itemId, selectedItemData.star);
            fullCell.cdText.text = string.Format("冷却时间：{0}秒", data.cd);
            fullCell.costText.text = string.Format("消耗：{0}怒气", data.cost);
            fullCell.despText.text = Singleton<LanguageHelper>.Instance.GetText(Config.item[selectedItemData.itemId].description,data.text_param.Cast<object>().ToArray());
        }
    }

    /// <summary>
    /// Both smith views listen for this event, so the isActiveAndEnabled check lets only the
    /// visible one take args[0] as its new selection.
    /// </summary>
    private void OnItemRefresh(params object[] args)
    {
        if (isActiveAndEnabled)
        {
            MPsItemInfo item = (MPsItemInfo) (args[0]);
            selectedItemData = item;
            Refresh();
        }
    }
}
