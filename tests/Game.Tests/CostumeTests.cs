using Xunit;

/// <summary>
/// The costume wardrobe, from the start. A new record has unlocked the hair 2001,
/// the eyes 3001, the hat 5001 and the cloth 7001 and wears nothing; the hats list 5001, then the
/// locked 5002 and 5003.
/// </summary>
public class CostumeTests : HostTests
{
    const string Item = "costumeIconPrefab(Clone)";

    static CostumeWindow OpenWardrobe()
    {
        CreateRecord("roleObjects[0]");
        Type("tap Costume");
        CostumeWindow wardrobe = Open<CostumeWindow>();
        // The list makes one item a frame.
        WaitUntil(() => wardrobe.costumeScrollView.currentItemList.Count == 3);
        return wardrobe;
    }

    [Fact]
    public void ASavedCostumeIsWornAtTheNextLoginAndALockedOneCannotBePicked()
    {
        CostumeWindow wardrobe = OpenWardrobe();
        Type("tap " + Item + "#1");
        Assert.False(wardrobe.PartManager.hat.gameObject.activeSelf);
        Type("tap " + Item, "tap btnSave");
        WaitUntil(() => DataMgr.costumeData.currentCostumeList.Contains(5001));
        Restart();
        LogIn("ann", "pw");
        Open<RecordWindow>();
        Type("tap play");
        Open<MainWindow>();
        Type("tap Costume");
        wardrobe = Open<CostumeWindow>();
        Assert.True(wardrobe.PartManager.hat.gameObject.activeSelf);
        Assert.Equal(5001, wardrobe.PartManager.hat.resetID);
    }

    [Fact]
    public void ClosingAsksWhetherToSaveAndCancelDropsTheChange()
    {
        OpenWardrobe();
        Type("tap tabBaseList[4]/mButton", "tap " + Item, "tap btnClose");
        Open<ConfirmWindow>();
        Type("tap btnCancel", "wait 0.3");
        Assert.Empty(DataMgr.costumeData.currentCostumeList);
        Type("tap Costume", "tap tabBaseList[4]/mButton", "tap " + Item, "tap btnClose", "tap btnOK");
        WaitUntil(() => DataMgr.costumeData.currentCostumeList.Contains(7001));
        Assert.True(Open<MainWindow>().gameObject.activeSelf);
    }
}
