/*
 * Shows up to eight weapons in energy recovery in fixed slots and ticks their remaining time.
 * Refresh requests the time and fills the slots from energyRecoverData. The MSG_TIME reply sets
 * currentTime and starts a repeating tick that advances it locally. New-item events fill the first
 * inactive slot. A finish message sends a bag add and an energy restore for the matching slot,
 * then hides it.
 */
using System.Collections.Generic;
using UnityEngine;

public class WeaponEnergyRecoveringView : MMonoBehaviour
{
    /// <summary>
    /// Needs at least eight entries, since ResetItems hides slots 0–7.
    /// </summary>
    public WeaponEnergyRecoveringItem[] items;
    int itemCount = 0;
    uint currentTime;

    // Start is called before the first frame update
    void Start()
    {
        RegisterEvent(EventID.EnergyRecoveringAll, OnEnergyItemAll);
        RegisterEvent(EventID.EnergyRecoveringNew, OnEnergyItemNew);

        RegisterMsg(ProtoID.MSG_TIME, OnTime);

        RegisterMsg(ProtoID.MSG_ENERGY_RECOVER_FINISH, OnItemFinish);
        Refresh();
    }

    public void Refresh()
    {
        // The time request goes out before the slots are filled; remaining times appear only after
        // OnTime starts the tick.
        MProtocolManager.Send(ProtoID.MSG_TIME);
        OnEnergyItemAll(null);
    } 

    void ResetItems()
    {
        for (int i = 0; i < 8; i++)
        {
            items[i].gameObject.SetActive(false);
        }

    }

    void OnEnergyItemAll(object[] param)
    {
        ResetItems();
        Dictionary<ulong, MPsEnergyRecoverItem> itemDic = DataMgr.energyRecoverData.items;
        int i = 0;
        // itemCount counts the slots filled since the last full refresh.
        this.itemCount = itemDic.Count;
        // Slots are filled from 0 in the dictionary's enumeration order.
        foreach (var data in itemDic)
        {
            items[i].gameObject.SetActive(true);
            items[i].data = data.Value;
            i++;
        }
    }

    void OnEnergyItemNew(object[] param)
    {

        MPsEnergyRecoverItem item = (MPsEnergyRecoverItem)param[0];
        // Uses the first hidden slot. Its time is first drawn against the item's begin time, e.g.
        // begin 500 and end 800 shows 300 until the next tick.
        int slot = 0;
        while (items[slot].gameObject.activeSelf) slot++;
        items[slot].gameObject.SetActive(true);
        items[slot].data = item;
        items[slot].SetTime(item.beginTime);
        itemCount++;
    }

    void OnTime(object p)
    {
        MPtTime pro = p as MPtTime;
        currentTime = pro.time;

        // Cancelling first keeps a single repeating tick even when several time replies arrive.
        CancelAllDelay();
        DelayRepeat(0, 1, ()=> {
            RefreshTime();
        });
    }

    void RefreshTime()
    {
        for (int i = 0, count = items.Length; i < count; i ++)
        {
            if (items[i] != null)
            {
                // Only slots whose data has a non-zero endTime are redrawn.
                if (items[i].data.endTime != 0)
                {
                    items[i].SetTime(currentTime);
                }
            }
        }

        // Time advances by one after the slots are drawn, so the received value is shown on the
        // first tick.
        currentTime ++;
    }

    void OnItemFinish(object p)
    {
        MPtEnergyRecoverFinish pro = p as MPtEnergyRecoverFinish;

        for (int i = 0, count = items.Length; i < count; i ++)
        {
            if (items[i] != null)
            {
                // Matches by item key. Each matching slot sends a bag add, restores the weapon's
                // energy through MainWeaponManager and is hidden.
                if (items[i].data.itemKey == pro.itemKey)
                {
                    MPtBagAddItem.Send(MProtocolManager.SendByteBuffer, items[i].data.itemKey);
                    MainWeaponManager.instance.RecoverWeaponEnergy(items[i].data.itemKey);
                    items[i].gameObject.SetActive(false);
                }
            }
        }
    }

}
