/*
 * Hosts the smith window, which switches between its weapon, skill and sell pages and routes item
 * picks from the scroll list to whichever page is active. Tab selection sets tabType and the list
 * filter, and item selection then reads tabType to choose its target. On open the weapon page is
 * the default. On close every child is cleared and every event is unregistered.
 */
using UnityEngine;

public class SmithWindow : UIWindowBase
{
	public SmithItemScrollView scrollView;
	public SmithTabManager tabManager;
	public SmithWeaponView weaponView;
	public SmithSkillView skillView;
	public SmithSellView sellView;

	public EvolveAnimator evolveAnimator; //进化动画播放器 


	/// <summary>
	/// This is the current page, and OnItemSelect reads it to decide which view receives a picked
	/// item.
	/// </summary>
	private SmithTabType tabType;

	public override void OnOpen(params object[] objs)
	{
		RegisterEvent(EventID.SmithTabSelected, OnTabSeleted);
		RegisterEvent(EventID.SmithItemSelect, OnItemSelect);
		
		//初始化
		scrollView.Init();
		scrollView.RefreshDisplay();
		tabManager.Reset();

		tabType = SmithTabType.Weapon;
		scrollView.SetTabType(SmithTabType.Weapon);
		skillView.gameObject.SetActive(false);
		weaponView.gameObject.SetActive(true);
		sellView.gameObject.SetActive(false);
		
		weaponView.Init();
		weaponView.Refresh();
		// The skill page is only initialised here, because choosing its tab calls Reset, which
		// refreshes it.
		skillView.Init();
		sellView.Init();
		sellView.Refresh();

		// The animator is hidden at open, and each view activates its own animator when it plays.
		evolveAnimator.gameObject.SetActive(false);
	}

	public override void OnClose()
	{
		scrollView.Clear();
		tabManager.Clear();
		weaponView.Clear();
		sellView.Clear();
		skillView.Clear();
		RemoveAllEventAndMsg();
	}


	private void OnTabSeleted(params object[] param)
	{
		// The tab is read from the second event argument, matching SmithTab.OnSelect.
		SmithTab tb = param[1] as SmithTab;
		tabType = tb.type;
		scrollView.SetTabType(tb.type);
		switch (tabType)
		{
			case SmithTabType.Weapon:
				sellView.gameObject.SetActive(false);
				skillView.gameObject.SetActive(false);
				weaponView.gameObject.SetActive(true);
				weaponView.Reset();
				break;
			case SmithTabType.Skill:
				sellView.gameObject.SetActive(false);
				skillView.gameObject.SetActive(true);
				weaponView.gameObject.SetActive(false);
				skillView.Reset();
				break;
			case SmithTabType.Sell:
				skillView.gameObject.SetActive(false);
				weaponView.gameObject.SetActive(false);
				// The weapon page's cost view is hidden explicitly when switching to selling.
				weaponView.costView.gameObject.SetActive(false);
				sellView.gameObject.SetActive(true);
				sellView.Reset();
				break;
			default:
				break;
		}
	}

	private void OnItemSelect(params object[] param)
	{
		CommonItem item = param[0] as CommonItem;
		switch (tabType)
		{
			case SmithTabType.Weapon:
				weaponView.selectedItem.data = item.data;
				weaponView.Refresh();
				break;
			case SmithTabType.Skill:
				skillView.selectedItemData = item.data;
				skillView.Refresh();
				break;
			case SmithTabType.Sell:
				// In the sell page a pick toggles the item: an unselected item is added and a
				// selected one is removed.
				if (!item.isSelected)
				{
					sellView.AddItem(item);
				}
				else
				{
					sellView.RemoveItem(item);
				}
				break;
			default:
				break;
		}
	}
}
