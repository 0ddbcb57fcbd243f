/*
 * Each test drives the game through the HostTests helpers. CreateRecord makes a character, Type
 * sends taps and waits by object path, and Open<T> or WaitUntil waits for a window or a condition.
 * The outcome is then checked in DataMgr's bag, item and currency data as well as in the window's
 * widgets. Equip, discard, sell and store requests finish later, so they are awaited with
 * WaitUntil, while each cancel path waits a fixed time and then asserts nothing changed.
 */
using UnityEngine.UI;
using Xunit;

/// <summary>
/// The bag, item details, equipment, discard, sale, storage and the weapon cycle, from the start.
/// A new warrior wears its weapon 11001 and skills 12011-12013 and carries the
/// spare weapon 11000 in bag slot 1.
/// </summary>
public class BagTests : HostTests
{
    // The first bag cell (with #n the n+1-th) and the equipment slot of EquipType i + 1.
    const string Cell = "nonEquipManager/commonItemPrefab(Clone)";

    static string Slot(int i)
    {
        return "itemRootArray[" + i + "]/commonItemPrefab(Clone)";
    }

    static BagData Bag
    {
        get { return DataMgr.bagData; }
    }

    /// <summary>
    /// Makes a record with the first role choice, opens the bag from the main screen and returns
    /// the window once it is shown.
    /// </summary>
    static BagWindow OpenBag()
    {
        CreateRecord("roleObjects[0]");
        Type("tap btnBag");
        return Open<BagWindow>();
    }

    /// <summary>
    /// The second attribute row's value, read as the damage range: 6-12 with the starting weapon
    /// 11001, 4-8 once the spare 11000 is worn.
    /// </summary>
    static string Damage(BagWindow bag)
    {
        return bag.attrs[1].Find("Text (1)/Text").GetComponent<Text>().text;
    }

    [Fact]
    public void TheBagShowsTheClassAttributesEquipmentAndItemsAndAnEmptyCellOpensNothing()
    {
        BagWindow bag = OpenBag();
        Assert.Equal("战士", bag.textJob.text);
        Assert.Equal("6-12", Damage(bag));
        Assert.Equal(11001, bag.equipManager.itemArray[0].data.itemId);
        Assert.Equal(12011, bag.equipManager.itemArray[1].data.itemId);
        // The third equipment slot is empty, so its cell object is inactive rather than showing
        // blank data.
        Assert.False(bag.equipManager.itemArray[2].gameObject.activeSelf);
        Assert.Equal(11000, bag.nonEquipManager.itemArray[0].data.itemId);
        Assert.Null(bag.nonEquipManager.itemArray[1].data);
        // Cell#1 is the second bag cell, which holds nothing, so tapping it must open no tips
        // window.
        Type("tap " + Cell + "#1");
        Assert.Null(UIMixedManager.GetUI<TipsWindow>());
    }

    [Fact]
    public void ItemDetailsShowNameClassAttributesAndDescriptionAndASecondTapHidesThem()
    {
        OpenBag();
        Type("tap " + Cell);
        ItemDetailsPanel details = Open<TipsWindow>().itemDetailsPanel;
        Assert.Equal("木棍", details.commonInfo.nameText.text);
        Assert.Equal("品质:白色", details.commonInfo.quialityText.text);
        Assert.Equal("伤害:3-6", details.weaponInfo.weaponMainAttr.damageText.text);
        // With the details open, tapping another item switches them to the skill 12011; tapping
        // the same item again at the next step hides the panel.
        Type("tap " + Slot(1));
        Assert.Equal("战士技能1", details.commonInfo.nameText.text);
        Assert.Equal("战士", details.commonInfo.jobText.text);
        Assert.Equal("冷却:5秒", details.skillInfo.cdText.text);
        Assert.Equal("造成10点伤害，持续1秒", details.skillInfo.descriptionText.text);
        Type("tap " + Slot(1));
        Assert.False(details.gameObject.activeSelf);
    }

    [Fact]
    public void EquippingSwapsBagAndSlotAndTheDamageFollowsTheWeapon()
    {
        BagWindow bag = OpenBag();
        // btnEquips[0] picks the main weapon slot, so the worn 11001 goes back to bag location 1.
        Type("tap " + Cell, "tap btnEquip", "tap weaponPanel/btnEquips[0]");
        WaitUntil(() => Bag.GetEquipId(EquipType.Weapon) == 11000);
        Assert.Equal(11001, Bag.GetBagItemId(1));
        // The damage text is refreshed after the data changes, hence the wait.
        WaitUntil(() => Damage(bag) == "4-8");
        // Unequipping the skill puts it in location 2, the first free one, since location 1 now
        // holds 11001.
        Type("tap " + Slot(1), "tap btnEquip");
        WaitUntil(() => Bag.GetEquipId(EquipType.Exclusive) == 0);
        Assert.Equal(12011, Bag.GetBagItemId(2));
        Assert.False(bag.equipManager.itemArray[1].gameObject.activeSelf);
        Assert.Equal(12011, bag.nonEquipManager.itemArray[1].data.itemId);
    }

    [Fact]
    public void DiscardingAsksFirstAndTheItemIsGoneAfterTheReply()
    {
        // The drop button shows outside the town only.
        EnterDungeon();
        Type("tap btnBag");
        Open<BagWindow>();
        // The keys are taken before discarding so the items' removal from itemData can be checked
        // afterwards.
        ulong weapon = Bag.GetBagItem(1).itemKey;
        ulong skill = Bag.GetEquipKey(EquipType.Exclusive);
        // After the cancel, the 0.2 s wait gives any request time to land before asserting the
        // weapon is still there.
        Type("tap " + Cell, "tap btnDrop", "tap btnCancel", "wait 0.2");
        Assert.Equal(11000, Bag.GetBagItemId(1));
        Type("tap btnDrop", "tap btnOK");
        WaitUntil(() => Bag.GetBagItem(1) == null && !DataMgr.itemData.items.ContainsKey(weapon));
        Type("tap " + Slot(1), "tap btnDrop", "tap btnOK");
        WaitUntil(() => Bag.GetEquipId(EquipType.Exclusive) == 0 && !DataMgr.itemData.items.ContainsKey(skill));
    }

    [Fact]
    public void SellingPaysTheItemsPriceInGoldAndCancelSellsNothing()
    {
        OpenBag();
        Type("tap " + Slot(1), "tap btnSell", "tap btnCancel", "wait 0.2");
        Assert.Equal(12011, Bag.GetEquipId(EquipType.Exclusive));
        Type("tap btnSell", "tap btnOK");
        // Selling the skill brings gold to 110, and the main window shows the same amount once the
        // bag closes.
        WaitUntil(() => DataMgr.currencyData.gold == 110);
        Assert.Equal(0, Bag.GetEquipId(EquipType.Exclusive));
        Type("tap btnClose");
        Assert.Equal("110", Open<MainWindow>().textGold.text);
    }

    [Fact]
    public void PuttingAnItemIntoStorageTakesItOutOfTheBag()
    {
        BagWindow bag = OpenBag();
        ulong key = Bag.GetBagItem(1).itemKey;
        Type("tap " + Cell, "tap btnStorage");
        // Storing keeps the item in itemData and marks it; only its bag location and first cell
        // are emptied.
        WaitUntil(() => DataMgr.itemData.items[key].isStoraged);
        Assert.Null(Bag.GetBagItem(1));
        Assert.Null(bag.nonEquipManager.itemArray[0].data);
    }

    [Fact]
    public void TheStorageListsStoredItemsByTabAndTakesOneBackIntoTheBag()
    {
        OpenBag();
        // Both the spare weapon and the skill are stored, so the default tab lists 2 rows.
        Type("tap " + Cell, "tap btnStorage", "tap " + Slot(1), "tap btnStorage");
        WaitUntil(() => Bag.GetBagItem(1) == null && Bag.GetEquipId(EquipType.Exclusive) == 0);
        Type("tap btnClose", "tap Storage");
        StorageScrollView rows = Open<StorageWindow>().scrollView;
        Assert.Equal(2, rows.itemList.Count);
        // The third tab filters the list to the skill; itemList may keep null entries, hence the
        // FindAll.
        Type("tap tabBaseList[2]/mButton", "wait 0.1");
        Assert.Equal(12011, Assert.Single(rows.itemList.FindAll(r => r != null)).GetComponent<CommonItem>().data.itemId);
        // Taken back, the skill goes to location 1, the first free one, and the list empties.
        Type("tap itemPrefab(Clone)", "tap btnBag");
        WaitUntil(() => Bag.GetBagItemId(1) == 12011);
        WaitUntil(() => rows.itemList.FindAll(r => r != null).Count == 0);
    }

    [Fact]
    public void TheWeaponButtonSwitchesToTheNextChargedWeaponAndIgnoresASecondTapForASecond()
    {
        OpenBag();
        // btnEquips[1] puts the spare in the second weapon slot, Weapon1.
        Type("tap " + Cell, "tap btnEquip", "tap weaponPanel/btnEquips[1]");
        WaitUntil(() => Bag.GetEquipId(EquipType.Weapon1) == 11000);
        // Two taps in a row: the first swaps the weapons and the second falls inside the
        // one-second lockout. After 0.3 s, Weapon1 still holding 11001 shows there was no swap
        // back.
        Type("tap btnClose", "tap btnChangeWeapon", "tap btnChangeWeapon");
        WaitUntil(() => Bag.GetEquipId(EquipType.Weapon) == 11000);
        Type("wait 0.3");
        Assert.Equal(11001, Bag.GetEquipId(EquipType.Weapon1));
        // Past the lockout, one tap swaps the weapons back.
        Type("wait 1", "tap btnChangeWeapon");
        WaitUntil(() => Bag.GetEquipId(EquipType.Weapon) == 11001);
    }

    [Fact]
    public void TakingAnItemOutOfStorageIntoAFullBagShowsTheCodesMessage()
    {
        OpenBag();
        Type("tap " + Cell, "tap btnStorage");
        WaitUntil(() => Bag.GetBagItem(1) == null);
        Type("tap btnClose", "tap Storage", "tap itemPrefab(Clone)");
        Open<TipsWindow>();
        // Every location from 1 to BagLocationEnd is filled directly in the client's bag data, so
        // the take-out is refused with the full-bag message while the tips window stays open.
        for (int location = 1; location <= MConstant.BagLocationEnd; location++)
        {
            Bag.dicBag[location] = new MPsBagItemInfo { location = location, itemKey = 100, cfgId = 11000 };
        }
        Type("tap btnBag");
        Assert.Equal("背包已满", Open<MessageWindow>().GetComponentInChildren<Text>().text);
        Assert.True(UIMixedManager.GetUI<TipsWindow>().gameObject.activeSelf);
    }
}
