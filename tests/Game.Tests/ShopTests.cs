using System.Linq;
using Xunit;

/// <summary>
/// The mall and the black market draw, from the start. A new record's purse
/// holds 100 gold and 50 diamonds. Mall entries: 1 (200 gold for 10 diamonds), 2 (2000 gold for 80),
/// 3 (the spare weapon 11000 for 5); boxes: NORMAL (50 gold: a weapon and a costume), GOOD (20
/// diamonds) and GREAT (100 diamonds).
/// </summary>
public class ShopTests : HostTests
{
    static readonly int[] Weapons = { 11000, 11001, 11002, 11003, 11004, 11005 };
    static readonly int[] Costumes = { 2002, 4001, 5002, 7002 };

    static CurrencyData Purse
    {
        get { return DataMgr.currencyData; }
    }

    [Fact]
    public void TheMallTradesDiamondsForGoldAndTooFewDiamondsShowTheShortage()
    {
        CreateRecord("roleObjects[0]");
        Type("tap btnDiamondSwopGold");
        MallWindow mall = Open<MallWindow>();
        Type("tap btnMall");
        WaitUntil(() => mall.textGold.text == "300");
        Assert.Equal("40", mall.textDiamond.text);
        Type("tap btnMall#1");
        Assert.Equal("钻石不足，请充值~", Open<MessageWindow>().GetComponentInChildren<UnityEngine.UI.Text>().text);
        Type("wait 0.3");
        Assert.Equal(40, Purse.diamond);
    }

    [Fact]
    public void AMallEntryOfAnItemPutsItIntoTheBag()
    {
        CreateRecord("roleObjects[0]");
        Type("tap btnDiamondSwopGold");
        Open<MallWindow>();
        Type("tap btnMall#2");
        // The server sends the bag before the purse.
        WaitUntil(() => Purse.diamond == 45);
        Assert.Equal(11000, DataMgr.bagData.GetBagItem(2).cfgId);
        Assert.Equal(100, Purse.gold);
    }

    [Fact]
    public void ADrawTakesItsCostAndShowsTheDrawnItemAndCostumeAndTooFewDiamondsSendNothing()
    {
        CreateRecord("roleObjects[0]");
        Type("tap BlackMarket");
        BlackMarketWindow market = Open<BlackMarketWindow>();
        Type("tap boxButtonArray[2]");
        Assert.Equal("钻石不足", market.errorText.text);
        Type("tap boxButtonArray[0]");
        WaitUntil(() => market.drawPage.activeSelf);
        Assert.Equal("50", market.textGold.text);
        Assert.Equal(2, market.drawPage.GetComponent<DrawPage>().itemGroup.childCount);
        Assert.Contains(DataMgr.bagData.GetBagItem(2).cfgId, Weapons);
        int costume = DataMgr.costumeData.unlockedCostumeList.Last();
        Assert.Contains(costume, Costumes);
        // The server keeps the costume: the next start lists it as unlocked.
        Restart();
        LogIn("ann", "pw");
        Open<RecordWindow>();
        Type("tap play");
        Open<MainWindow>();
        Assert.Contains(costume, DataMgr.costumeData.unlockedCostumeList);
    }

    [Fact]
    public void ADrawNeedsABagSlotForEachItemItGives()
    {
        CreateRecord("roleObjects[0]");
        Type("drag moveJoystick 0 -1 1");
        Open<GMWindow>();
        Type("type input 11000,11000,11000,11000,11000,11000,11000,11000,11000,11000,11000", "tap btn");
        WaitUntil(() => DataMgr.bagData.GetEmptyBagItemCount() == 0);
        Type("tap btnClose", "tap BlackMarket");
        BlackMarketWindow market = Open<BlackMarketWindow>();
        Type("tap boxButtonArray[0]", "wait 0.3");
        Assert.Equal("背包空间不足", market.errorText.text);
        Assert.Equal(100, Purse.gold);
    }
}
