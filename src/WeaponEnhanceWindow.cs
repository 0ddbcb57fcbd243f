/*
 * Drives an upgrade-and-sell window for one selected item. OnOpen subscribes to item-click,
 * item-refresh and close events, stops the local player moving and fills weaponScrollView; OnClose
 * removes the events and clears the list. Clicking an item copies its data into selectedItem and
 * redraws the attribute preview, cost and sell price. The enhance and sell buttons send protocol
 * messages, and ItemRefresh for the same itemKey redraws the preview and cost.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class WeaponEnhanceWindow : UIWindowBase
{
	public int selectedWeaponId = 0;
	public ulong selectedWeaponKey = 0;

	public WeaponScrollView weaponScrollView;
	public Image selectedWeaponIcon;		
	public Text selectedWeaponName;
	/// <summary>
	/// Display Item whose data is overwritten on each selection; an itemKey of 0 in its data means
	/// nothing is selected, which the enhance and sell handlers check.
	/// </summary>
	public Item selectedItem;
	public MButton btnEnhance;
	public MButton btnSell;
	public MButton btnClose;
	/// <summary>
	/// Rows for the attribute preview; ShowAttrGrowth can fill at most this many.
	/// </summary>
	public WeaponEnhanceAttrItem[] attrItems = new WeaponEnhanceAttrItem[6];
	public Text textGold;
	public Text textStone;
	public Text textSellPrice;
	/// <summary>
	/// Gold and stone for the next step, reset and recomputed by ShowCost.
	/// </summary>
	int cost = 0;
	int stone = 0;

	private void Start()
	{
		btnClose.onClickUp += OnCloseClick;
		btnEnhance.onClickUp += EnhanceWeapon;
        btnSell.onClickUp += SellWeapon;
	}

	public override void OnOpen(params object[] objs)
	{
		// These registrations are paired with RemoveAllEventAndMsg in OnClose.
		RegisterEvent(EventID.ItemSingleClicked, OnWeaponSelected);
		RegisterEvent(EventID.CloseWindow, OnCloseWindow);
        RegisterEvent(EventID.ItemRefresh, OnItemRefresh);

        // Movement stays off until OnCloseClick or OnCloseWindow turns it back on.
        MPlayerManager.instance.localPlayer.DisableMoving();
        weaponScrollView.InitView();
	}

	public override void OnClose()
	{
		RemoveAllEventAndMsg();
		weaponScrollView.ClearView();
	}

	void OnWeaponSelected(params object[] args)
	{
		// args[0] must be an Item; any other type makes the as-cast null, and the next line
		// throws.
		Item newSelectedItem = args[0] as Item;
		selectedItem.data = newSelectedItem.data;
		selectedItem.Refresh();

		ShowAttrGrowth();
		ShowCost();
        ShowSellPrice();
	}

    void OnItemRefresh(params object[] args)
    {
        MPsItemInfo itemInfo = (MPsItemInfo)args[0];
        // Refreshes for other items are ignored; only the selected itemKey is redrawn.
        if (selectedItem.data.itemKey == itemInfo.itemKey)
        {
            selectedItem.data = itemInfo;
            selectedItem.Refresh();
            if(itemInfo.type == (int)ItemType.ITEM_TYPE_EXCLUSIVE)
            {
                // When the refreshed item is exclusive, the local player's skills are reloaded.
                MPlayerManager.instance.localPlayer.SetSkills();
            }                
            ShowAttrGrowth();
            ShowCost();
        }
    }

    void EnhanceWeapon(GameObject o)
	{
		if(selectedItem != null && selectedItem.data.itemKey != 0)
		{
            if (ItemHelper.IsWeapon(selectedItem.data.itemId))
            {
                // Level cap per star is (star+2)*5, so star 0 caps at 10, star 1 at 15 and star 4
                // at 30.
                int maxLv = (selectedItem.data.star + 2) * 5;

                // At the cap the item evolves to the next star unless it is at star 4; below the
                // cap it enhances one level; star 4 at level 30 sends nothing.
                if (selectedItem.data.lv >= maxLv && selectedItem.data.star != 4)
                {
                    MPtItemEvolve.Send(selectedItem.data.itemKey);
                }
                else if (selectedItem.data.lv < maxLv)
                {
                    MPtItemEnhance.Send(selectedItem.data.itemKey);
                }
            }
            else if(ItemHelper.IsSkill(selectedItem.data.itemId))
            {
                // Skills have no level step here; each press evolves until star 4.
                if (selectedItem.data.star != 4)
                {
                    MPtItemEvolve.Send(selectedItem.data.itemKey);
                }
            }                
		}
	}

    void SellWeapon(GameObject o)
    {
        if (selectedItem != null && selectedItem.data.itemKey != 0)
        {
            // Equipped items and items with no storage location are not sold.
            if (DataMgr.bagData.IsEquipped(selectedItem.data.itemKey)) //如果是穿戴中的，不可出售
                return;

            int itemLocation = DataMgr.bagData.GetItemLocation(selectedItem.data.itemKey);
            if (itemLocation == STORAGE_TYPE_DEFINE.NONE)
                return;

            MPtItemBagSell.Send(MProtocolManager.SendByteBuffer, selectedItem.data.itemKey, itemLocation);

            if (selectedItem.data.type > (int)ItemType.ITEM_TYPE_EXCLUSIVE)
                return;

            int price = 0;
            switch ((Quality)ItemHelper.GetQuality(selectedItem.data.itemId, selectedItem.data.itemKey))
            {
                case Quality.QUALITY_WHITE:
                    price = 500;
                    break;
                case Quality.QUALITY_BLUE:
                    price = 1000;
                    break;
                case Quality.QUALITY_PURPLE:
                    price = 1500;
                    break;
                case Quality.QUALITY_GOLD:
                    price = 2000;
                    break;
            }
        }
    }

    /// <summary>
    /// Maps each shown attribute to its localized label by text id; attributes outside the list get
    /// an empty label.
    /// </summary>
    string GetAttrText(HeroAttr attrType)
	{
		switch(attrType)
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
		}
		return string.Empty;
	}
	
	void ShowAttrGrowth()
	{
        // Only weapons show the growth preview; other items hide every row.
        if (!ItemHelper.IsWeapon(selectedItem.data.itemId))
		{
			for (int i = 0; i < attrItems.Length; i++)
			{
				attrItems[i].gameObject.SetActive(false);
			}
			return;
		}

		// Level 30 is the star-4 cap, so a fully upgraded weapon hides all rows.
		if(selectedItem.data.star <= 4 && selectedItem.data.lv < 30)
		{
			Dictionary<HeroAttr, int> valueDic = ItemHelper.GetWeaponAttr(selectedItem.data);
			Dictionary<HeroAttr, int> growthDic = ItemHelper.GetWeaponAttrAtLv(selectedItem.data, selectedItem.data.lv + 1);
            int maxLv = (selectedItem.data.star + 2) * 5;
            // At the current cap the next step is evolving, so the right column shows the next
            // star at level 1: star 1 at level 15 previews star 2 at level 1.
            if (selectedItem.data.lv >= maxLv)
            {
                growthDic = ItemHelper.GetWeaponAttrAtStarAtLv(selectedItem.data, selectedItem.data.star + 1, 1);
            }

            for (int i = 0; i < attrItems.Length; i++)
			{
				attrItems[i].gameObject.SetActive(false);
			}

			int k = 0;
			// Rows are filled in dictionary order, skipping zero values; growthDic must hold every
			// shown key, and at most attrItems.Length nonzero attributes fit.
			foreach (KeyValuePair<HeroAttr, int> pair in valueDic)
			{
				if(pair.Value != 0)
				{
					attrItems[k].textLeft.text = pair.Value.ToString();
					attrItems[k].textRight.text = growthDic[pair.Key].ToString();
					attrItems[k].textAttr.text = GetAttrText(pair.Key);
					attrItems[k].gameObject.SetActive(true);
					k++;
				}
			}
		}
		else
		{
			for (int i = 0; i < attrItems.Length; i++)
			{
				attrItems[i].gameObject.SetActive(false);
			}
		}
	}

    void ShowCost()
    {
        cost = 0;
        stone = 0;
        if (selectedItem.data.type == (int)ItemType.ITEM_TYPE_WEAPON)
        {
            // The cost table row is quality * 5 + star, so quality 2 at star 1 reads row 11.
            int quality = MConfig.Config.item[selectedItem.data.itemId].quality;
            int maxLv = (selectedItem.data.star + 2) * 5;
            if (selectedItem.data.lv >= maxLv)
            {
                if (selectedItem.data.star != 4)
                {
                    // At the cap, star_cost[0] is gold and star_cost[1] is stones for the evolve;
                    // star 4 leaves both at 0.
                    cost = MConfig.Config.weapon_upgrade_cost[quality * 5 + selectedItem.data.star].star_cost[0];
                    stone = MConfig.Config.weapon_upgrade_cost[quality * 5 + selectedItem.data.star].star_cost[1];
                }
            }
            else
            {
                // Below the cap, level lv reads cost[lv - 1], so level 1 reads cost[0]; lv must be
                // at least 1.
                cost = MConfig.Config.weapon_upgrade_cost[quality * 5 + selectedItem.data.star].cost[selectedItem.data.lv - 1];
            }                
            textGold.text = cost.ToString();
            textStone.text = stone.ToString();
        }
        else if(selectedItem.data.type == (int)ItemType.ITEM_TYPE_EXCLUSIVE)
        {
            if (selectedItem.data.star != 4)
            {
                // Exclusive cost doubles per star: 500 at star 0, 1000 at star 1 and 4000 at star
                // 3; star 4 costs 0.
                cost = (int)Mathf.Pow(2, selectedItem.data.star) * 500;
            }
            textGold.text = cost.ToString();
            textStone.text = stone.ToString();
        }
        else
        {
            // Other types show fixed text in place of a gold cost, and stone stays 0.
            textGold.text = "不可强化";
            textStone.text = stone.ToString();
        }
    }

    void ShowSellPrice()
    {
        // With nothing selected, the sell-price text keeps its previous value.
        if (selectedItem != null && selectedItem.data.itemKey != 0)
        {
            if (!DataMgr.bagData.IsEquipped(selectedItem.data.itemKey))
            {
                // Types above exclusive sell for a flat 500; weapons and exclusives are priced by
                // quality, with 0 for any quality outside the four listed.
                if (selectedItem.data.type > (int)ItemType.ITEM_TYPE_EXCLUSIVE)
                {
                    textSellPrice.text = "500";
                    return;
                }
                int price = 0;
                switch ((Quality)ItemHelper.GetQuality(selectedItem.data.itemId, selectedItem.data.itemKey))
                {
                    case Quality.QUALITY_WHITE:
                        price = 500;
                        break;
                    case Quality.QUALITY_BLUE:
                        price = 1000;
                        break;
                    case Quality.QUALITY_PURPLE:
                        price = 1500;
                        break;
                    case Quality.QUALITY_GOLD:
                        price = 2000;
                        break;
                }
                textSellPrice.text = price.ToString();
            }
            else
                textSellPrice.text = "装备中，不可销售";
        }
    }

    void OnCloseClick(GameObject go)
	{
        // Both close paths re-enable movement before closing, undoing DisableMoving from OnOpen.
        MPlayerManager.instance.localPlayer.EnableMoving();
        UIMixedManager.CloseUIWindow(this);
	}

	void OnCloseWindow(params object[] args)
	{
        MPlayerManager.instance.localPlayer.EnableMoving();
        UIMixedManager.CloseUIWindow(this);
	}
}
