using UnityEngine.UI;
using Xunit;

/// <summary>
/// The smith, the equipment management of the anvil and the weapon enhance window, from the start.
/// A new warrior has 100 gold, no stones or skill pages, wears weapon 11001
/// and skills 12011-12013 and carries the spare weapon 11000 in bag slot 1; a weapon level of star 0
/// costs 5 gold, its evolve at level 10 50 gold, a skill's first evolve 20 gold.
/// </summary>
public class SmithTests : HostTests
{
    static MPsItemInfo Item(ulong key)
    {
        return DataMgr.itemData.items[key];
    }

    static int Gold
    {
        get { return DataMgr.currencyData.gold; }
    }

    // A new warrior in the town; the key of its spare weapon.
    public static ulong Spare()
    {
        CreateRecord("roleObjects[0]");
        return DataMgr.bagData.GetBagItem(1).itemKey;
    }

    [Fact]
    public void TheSmithEnhancesAWeaponToItsCapThenEvolvesItAndTooLittleGoldShowsTheCodesMessage()
    {
        ulong spare = Spare();
        Type("tap Forging");
        SmithWindow smith = Open<SmithWindow>();
        Type("tap itemPrefab(Clone)");
        Assert.Equal(spare, smith.weaponView.selectedItem.data.itemKey);
        for (int lv = 2; lv <= 10; lv++)
        {
            Type("tap btn");
            WaitUntil(() => Item(spare).lv == lv);
        }
        Assert.Equal(55, Gold);
        Assert.Equal("确定进化武器吗？", smith.weaponView.costView.costTipText.text);
        Type("tap btn");
        WaitUntil(() => Item(spare).star == 1 && Item(spare).lv == 1);
        Assert.Equal("5", smith.weaponView.costView.ownCoinText.text);
        Assert.Equal("10", smith.weaponView.costView.costCoinText.text);
        Type("tap btn");
        Assert.Equal("红石或金币数量不足", Open<MessageWindow>().GetComponentInChildren<Text>().text);
        Assert.Equal(1, Item(spare).lv);
    }

    [Fact]
    public void TheSmithEvolvesASkillBookForGoldAndSellsTheChosenBagItems()
    {
        CreateRecord("roleObjects[0]");
        ulong skill = DataMgr.bagData.GetEquipKey(EquipType.Exclusive);
        Type("tap Forging");
        SmithWindow smith = Open<SmithWindow>();
        Type("tap tabBaseList[1]/mButton", "tap itemPrefab(Clone)", "tap btn");
        WaitUntil(() => Item(skill).star == 1);
        Assert.Equal(80, Gold);
        // The next star costs a skill page, which a new record does not have.
        Assert.False(smith.weaponView.costView.btn.enabled);
        Type("tap tabBaseList[2]/mButton", "tap itemPrefab(Clone)");
        Assert.Equal("10", smith.sellView.coinText.text);
        Type("tap btnSell");
        WaitUntil(() => Gold == 90);
        Assert.Null(DataMgr.bagData.GetBagItem(1));
    }

    [Fact]
    public void TheAnvilsEquipmentManagementEnhancesAWeaponAndSellsABagItem()
    {
        ulong spare = Spare();
        Type("drag moveJoystick 1 0 1", "tap btnAction");
        Open<EquipManageWindow>();
        Type("tap itemPrefab(Clone)");
        EquipEnhanceWindow enhance = Open<EquipEnhanceWindow>();
        Assert.Equal("5", enhance.txtGold.text);
        Type("tap btnLv");
        WaitUntil(() => Item(spare).lv == 2 && Gold == 95);
        Assert.Equal("Lv.3", enhance.rightLv.text);
        Type("tap btnClose", "tap tabBaseList[1]/mButton", "tap itemPrefab(Clone)");
        Assert.Equal("10", enhance.txtGold.text);
        Type("tap btnSell");
        WaitUntil(() => Gold == 105 && !DataMgr.itemData.items.ContainsKey(spare));
    }

    [Fact]
    public void TheWeaponEnhanceWindowEnhancesAWeaponAndSellsNoWornItem()
    {
        ulong spare = Spare();
        Type("tap btnTalk");
        WeaponEnhanceWindow window = Open<WeaponEnhanceWindow>();
        Type("tap itemPrefab(Clone)", "tap btnEnhance");
        WaitUntil(() => Item(spare).lv == 2 && Gold == 95);
        Assert.Equal("Lv.2", ((Item)window.weaponScrollView.itemList[0]).textLv.text);
        Type("tap itemPrefab(Clone)#1");
        Assert.Equal("装备中，不可销售", window.textSellPrice.text);
        Type("tap btnSell", "wait 0.3");
        Assert.Equal(95, Gold);
        Assert.Equal(11001, DataMgr.bagData.GetEquipId(EquipType.Weapon));
    }
}
