/*
 * Drives the smith panel's weapon page. A selected item shows an enhance preview (level and
 * changed stats), an evolve preview (next star at level 1), or full-star stats. The selection
 * comes from the window or from ItemRefresh, and Refresh chooses the empty or filled layout before
 * ShowAttr picks the branch. OnBtnUpgrade applies the same star and level thresholds to choose
 * between an enhance request and an evolve request.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.Serialization;
using UnityEngine.UI;
using Random = UnityEngine.Random;

public class SmithWeaponView : MMonoBehaviour
{
	public CommonItem			selectedItem;
	public CommonItem			leftItem; //进化作对照的物体
	public CommonItem			rightItem; //进化之后的物体
	public SmithCostView		costView;
	public Text					costTipText;
	public Text					ownCoinText;
	public Text					costCoinText;
	public Text					ownStoneText;
	public Text					costStoneText;
	/// <summary>
	/// Index 0 is reserved for the level row, and the remaining entries take attribute rows in
	/// dictionary order.
	/// </summary>
	public SmithWeaponAttrCell[]	cells;
	/// <summary>
	/// Full-star rows fill from index 0 and use only the left value.
	/// </summary>
	public SmithWeaponAttrCell[]	fullCells;
	public Transform			attrLayout;
	public Transform			coinCell;
	public Transform			stoneCell;
	public GameObject			fullStarObject; //满星物体
	public GameObject			notFullObject; //非满星物体
	public GameObject			emptyObject;
	public GameObject			enhanceObject;
	public GameObject			evolveObject;
	public Animator				enhanceAnimator; //强化动画播放
	public EvolveAnimator		evolveAnimator; //进化动画播放

	public void Init()
	{
		RegisterEvent(EventID.ItemRefresh, OnItemRefresh);
	}

	/// <summary>
	/// The selected data is dropped along with all event registrations.
	/// </summary>
	public void Clear()
	{
		selectedItem.data = null;
		RemoveAllEventAndMsg();
	}

	public void Reset()
	{
		selectedItem.data = null;
		Refresh();
	}

	public void ShowEvolveAnimation()
	{
		evolveAnimator.gameObject.SetActive(true);
		evolveAnimator.SetData(leftItem,rightItem);
		evolveAnimator.Show();
	}

	/// <summary>
	/// The request type follows the same rule that ShowAttr displays. Weapons below their per-star
	/// level cap are enhanced, weapons at the cap are evolved, and exclusive items can only be
	/// evolved.
	/// </summary>
	private void OnBtnUpgrade(GameObject go)
	{
		if (selectedItem != null && selectedItem.data.itemKey != 0)
		{
			switch ((ItemType)selectedItem.data.type)
			{
				case ItemType.ITEM_TYPE_WEAPON:
				//满星不能强化进化，满级不能强化
				if (selectedItem.data.star <= 4 && selectedItem.data.lv < 30)
				{
					// The cap is (star + 2) * 5. For example, at star 2 it is 20, so level 19
					// sends an enhance request and level 20 sends an evolve request.
					int num = (selectedItem.data.star + 2) * 5; //每星的强化上限递增5
					if (selectedItem.data.lv < num)
					{
						MPtItemEnhance.Send(selectedItem.data.itemKey);
					}
					else
					{
						MPtItemEvolve.Send(selectedItem.data.itemKey);
					}
				}
				break;
				
				case ItemType.ITEM_TYPE_EXCLUSIVE:
				//满星不能强化进化
					if (selectedItem.data.star <= 4)
					{
						MPtItemEvolve.Send(selectedItem.data.itemKey);
					}
					break;
				default:
					break;
			}
		}
	}

	/// <summary>
	/// Refresh must run after the selection changes, because ShowAttr reads selectedItem.data
	/// directly.
	/// </summary>
	public void Refresh()
	{
		if (selectedItem.data == null)
		{
			selectedItem.gameObject.SetActive(false);
			notFullObject.SetActive(false);
			fullStarObject.SetActive(false);
			emptyObject.SetActive(true);
			selectedItem.gameObject.SetActive(false);
			costView.gameObject.SetActive(false);
			return;
		}
		else
		{
			emptyObject.SetActive(false);
			selectedItem.gameObject.SetActive(true);
			ShowAttr();
			costView.gameObject.SetActive(true);
			costView.type = SmithCostViewType.Weapon;
		}
	}

	private void ShowAttr()
	{
		// Star 4 or below with a level under 30 counts as not full, and every other case falls
		// through to the full-stat layout.
		if (selectedItem.data.star <= 4 && selectedItem.data.lv < 30)
		{
			notFullObject.SetActive(true);
			fullStarObject.SetActive(false);

			int num = (selectedItem.data.star + 2) * 5; //每星的强化上限递增5

			// This uses the same per-star cap as OnBtnUpgrade. At star 4 the cap is 30, so within
			// this branch the item can always be enhanced.
			if (selectedItem.data.lv < num) //可以强化
			{
				enhanceObject.SetActive(true);
				evolveObject.SetActive(false);

				// All rows are hidden first so rows left over from a previous item with more stats
				// don't stay visible.
				for (int i = 0; i < cells.Length; i++)
				{
					cells[i].gameObject.SetActive(false);
				}

				Dictionary<HeroAttr, int> curAttrDatas = ItemHelper.GetWeaponAttr(selectedItem.data); //当前属性值
				// The next-level dictionary is indexed by each current key, so it has to contain
				// every key of the current one.
				Dictionary<HeroAttr, int> nextAttrDatas = ItemHelper.GetWeaponAttrAtLv(selectedItem.data, selectedItem.data.lv+1); //下一级属性值

				cells[0].textAttr.text = "等级";
				cells[0].textLeft.text = selectedItem.data.lv.ToString();
				cells[0].textRight.text = (selectedItem.data.lv + 1).ToString();
				cells[0].gameObject.SetActive(true);

				int showCell = 1;

				foreach (var pair in curAttrDatas)
				{
					// Only nonzero stats that change at the next level are listed. Once the cells
					// run out, the remaining stats are silently skipped.
					if (pair.Value != 0 && showCell < cells.Length && pair.Value != nextAttrDatas[pair.Key])
					{
						cells[showCell].textLeft.text = pair.Value.ToString();
						cells[showCell].textRight.text = nextAttrDatas[pair.Key].ToString();
						cells[showCell].textAttr.text = GetAttrText(pair.Key);
						cells[showCell].gameObject.SetActive(true);
						showCell++;
					}
				}
			}
			else //可以进化
			{
				enhanceObject.SetActive(false);
				evolveObject.SetActive(true);

				leftItem.data = selectedItem.data;
				rightItem.data = selectedItem.data;
				// The preview shows the item after evolving, which is one star higher and back at
				// level 1.
				rightItem.SetStar((ushort)(selectedItem.data.star + 1));
				rightItem.SetLv((ushort)(1));
			}
		}
		else //满星满级，只显示满属性
		{
			notFullObject.SetActive(false);
			fullStarObject.SetActive(true);

			for (int i = 0; i < fullCells.Length; i++)
			{
				fullCells[i].gameObject.SetActive(false);
			}

			Dictionary<HeroAttr, int> curAttrDatas = ItemHelper.GetWeaponAttr(selectedItem.data);
			int showCell = 0;


			foreach (var pair in curAttrDatas)
			{
				// Zero-valued stats are hidden, and rows stop once fullCells is exhausted.
				if (pair.Value != 0 && showCell < fullCells.Length)
				{
					fullCells[showCell].textLeft.text = pair.Value.ToString();
					fullCells[showCell].textAttr.text = GetAttrText(pair.Key);
					fullCells[showCell].gameObject.SetActive(true);
					showCell++;
				}
			}
		}
	}

	/// <summary>
	/// Maps a stat type to its localized label through fixed text ids, and any unmapped stat yields
	/// an empty string.
	/// </summary>
	private string GetAttrText(HeroAttr attrType)
	{
		switch (attrType)
		{
			case HeroAttr.MIN_DMG:
				return Singleton<LanguageHelper>.Instance.GetText(1026);
			case HeroAttr.MAX_DMG:
				return Singleton<LanguageHelper>.Instance.GetText(1027);
			case HeroAttr.ATTR_HP:
				return Singleton<LanguageHelper>.Instance.GetText(1028);
			case HeroAttr.ATTR_DEF:
				return Singleton<LanguageHelper>.Instance.GetText(1029);
			case HeroAttr.ATTR_SPD:
				return Singleton<LanguageHelper>.Instance.GetText(1031);
			case HeroAttr.ATTR_VIT:
				return Singleton<LanguageHelper>.Instance.GetText(1033);
			case HeroAttr.ATTR_ATK:
				return Singleton<LanguageHelper>.Instance.GetText(1030);
			case HeroAttr.ATTR_CRI:
				return Singleton<LanguageHelper>.Instance.GetText(1034);
			case HeroAttr.ATTR_DEX:
				return Singleton<LanguageHelper>.Instance.GetText(1032);
			default:
				return string.Empty;
		}
	}

	/// <summary>
	/// Only the visible weapon page takes args[0] as its new selection, and the inactive skill page
	/// ignores the same event.
	/// </summary>
	private void OnItemRefresh(params object[] args)
	{
		if (isActiveAndEnabled)
		{
			MPsItemInfo item = (MPsItemInfo) (args[0]);
			selectedItem.data = item;
			Refresh();
		}
	}
}
