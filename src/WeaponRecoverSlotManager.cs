/*
 * Keeps the slots array in step with recover data and server time. Init fills the slots in order
 * from energyRecoverData and then asks the server for the time. Each time reply restarts a
 * one-second repeating tick that updates unfinished slots and then advances currentTime by one. A
 * slot names itself the lockedSlot before it acts. New-item events then fill that slot, and finish
 * messages add its item to the bag, restore the weapon's energy and empty the slot.
 */
using UnityEngine;

/// <summary>
/// 武器能量恢复部件管理类
/// </summary>
public class WeaponRecoverSlotManager : MMonoBehaviour
{
    public static WeaponRecoverSlotManager instance;
    public WeaponRecoverSlot[] slots = new WeaponRecoverSlot[9];
    uint currentTime;
    int itemCount;
    WeaponRecoverSlot lockedSlot;

    void Awake()
    {
        instance = this;
        RegisterEvent(EventID.EnergyRecoveringNew, OnEnergyItemNew);
        RegisterEvent(EventID.EnergyRecoveringLockedSlot, OnLockedSlot);
        RegisterMsg(ProtoID.MSG_ENERGY_RECOVER_FINISH, OnItemFinish);
        RegisterMsg(ProtoID.MSG_TIME, OnTime);
    }

    void Start()
    {
        Init();
    }

    public void Init()
    {
        var items = DataMgr.energyRecoverData.items;
        int index = 0;
        itemCount = items.Count;
        foreach (var data in items)
        {
            // The n-th entry in the dictionary's enumeration order goes to slots[n].
            slots[index].data = data.Value;
            index++;
        }
        itemCount = index;
        MProtocolManager.Send(ProtoID.MSG_TIME);
    }

    void OnLockedSlot(params object[] param)
    {
        lockedSlot = (WeaponRecoverSlot)param[0];
    }

    void OnEnergyItemNew(params object[] param)
    {
        var data = (MPsEnergyRecoverItem)param[0];
        lockedSlot.data = data;
    }

    void OnTime(object p)
    {
        var msg = p as MPtTime;
        currentTime = msg.time;
        // Pending delays are cancelled first, so repeated time replies restart the tick instead of
        // stacking more of them.
        CancelAllDelay();
        DelayRepeat(0, 1f, () =>
        {
            RefreshTime();
        });
    }

    void RefreshTime()
    {
        for (int i = 0, j = slots.Length; i < j; i++)
        {
            if (slots[i] != null)
            {
                if (slots[i].data.itemKey != 0 && !slots[i].isFinished)
                {
                    slots[i].SetTime(currentTime);
                }
            }
        }
        // The increment comes after the update, so the first tick uses the server's time
        // unchanged.
        currentTime++;
    }

    void OnItemFinish(object p)
    {
        var msg = p as MPtEnergyRecoverFinish;
        // This relies on the slot having set lockedSlot when it was clicked. The item key is read
        // before the slot is emptied on the last line.
        MPtBagAddItem.Send(MProtocolManager.SendByteBuffer, lockedSlot.data.itemKey);
        MainWeaponManager.instance.RecoverWeaponEnergy(lockedSlot.data.itemKey);
        lockedSlot.data = default(MPsEnergyRecoverItem);
    }
}
