using System;
using System.Threading;
using Xunit;

/// <summary>
/// The repair dock's weapon energy recovery, from the start. A new warrior's
/// weapons are full (energy 100); the spare weapon 11000 evolved to star 1 holds up to 110 and
/// recovers the 10 missing points in 3 seconds of the server's clock.
/// </summary>
public class DockTests : HostTests
{
    // The weapon, enhanced to its level cap and evolved by the smith's requests.
    public static ulong Evolved(ulong weapon)
    {
        for (int lv = 2; lv <= 10; lv++)
        {
            MPtItemEnhance.Send(weapon);
        }
        MPtItemEvolve.Send(weapon);
        WaitUntil(() => DataMgr.itemData.items[weapon].star == 1);
        return weapon;
    }

    // The server counts real seconds, which the frames of a test outrun.
    static void WaitForServerTime(uint time)
    {
        while (DateTimeOffset.UtcNow.ToUnixTimeSeconds() < time)
        {
            Thread.Sleep(50);
        }
    }

    [Fact]
    public void ADockedWeaponCountsDownAndComesBackIntoTheBagWithFullEnergy()
    {
        ulong spare = Evolved(SmithTests.Spare());
        WeaponRecoverSlot slot = WeaponRecoverSlotManager.instance.slots[0];
        // Opened again, the list holds each weapon once.
        Type("tap slots[0]", "tap btnClose", "tap slots[0]");
        WeaponEnergyRecoverWindow window = Open<WeaponEnergyRecoverWindow>();
        Assert.Single(window.eneryScrollView.GetComponentsInChildren<RecoverItem>());
        Assert.Equal("00:00:03", ((RecoverItem)window.eneryScrollView.itemList[0]).timeText.text);
        Type("tap itemPrefab(Clone)");
        WeaponEnergyRecoverConfirmWindow confirm = Open<WeaponEnergyRecoverConfirmWindow>();
        Assert.Equal("100", confirm.txtEnergy.text);
        Assert.Equal("110", confirm.txtEnergyMax.text);
        Type("tap btnConfirm");
        WaitUntil(() => slot.data.itemKey == spare);
        Assert.Null(DataMgr.bagData.GetBagItem(1));
        // Still recovering: a tap on its slot collects nothing.
        Type("tap slots[0]", "wait 0.2");
        Assert.Equal(spare, slot.data.itemKey);
        WaitUntil(() => slot.isFinished);
        WaitForServerTime(slot.data.endTime);
        Type("tap slots[0]");
        WaitUntil(() => DataMgr.bagData.GetItemLocation(spare) == 1);
        Assert.Equal(110, DataMgr.itemData.items[spare].energy);
        Assert.Equal(0ul, slot.data.itemKey);
        // Full again, it is not offered.
        Type("tap slots[0]");
        Assert.Empty(Open<WeaponEnergyRecoverWindow>().eneryScrollView.GetComponentsInChildren<RecoverItem>());
    }
}
