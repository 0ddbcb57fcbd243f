/*
 * Tracks weapons whose energy is recovering, keyed by item key, from three server messages. The
 * full-list message inserts or overwrites every entry, does not remove keys it leaves out and
 * raises no event. A new-item message adds and announces only an unknown key. A finish message
 * removes and announces only a known key. ClearData calls RemoveAllEventAndMsg and leaves the
 * dictionary as it is.
 */
using System.Collections.Generic;

public class WeaponEnergyRecoverData : MObject, IMData
{
    public Dictionary<ulong, MPsEnergyRecoverItem> items = new Dictionary<ulong, MPsEnergyRecoverItem>();
    public WeaponEnergyRecoverData()
    {
        RegisterMsg(ProtoID.MSG_ENERGY_RECOVER_ALL , new ProtocalHander(OnItemAll));
        RegisterMsg(ProtoID.MSG_ENERGY_RECOVER_NEW , new ProtocalHander(OnItemNew));
        RegisterMsg(ProtoID.MSG_ENERGY_RECOVER_FINISH , new ProtocalHander(OnItemFinishRecover));
    }

    private void OnItemAll(object p)
    {
        var msg = p as MPtEnergyRecoverAll;
        foreach(MPsEnergyRecoverItem item in msg.items)
        {
            if (items.ContainsKey(item.itemKey))
                items[item.itemKey] = item;
            else
                items.Add(item.itemKey,item);
        }
    }

    private void OnItemNew(object p)
    {
        var msg = p as MPtEnergyRecoverNew;
        // A repeated new message for a key already present is ignored, so the stored entry is kept
        // and no second event fires.
        if(items.ContainsKey(msg.item.itemKey) == false)
        {
            items.Add(msg.item.itemKey, msg.item);
            EventManager.CallEvent(EventID.EnergyRecoveringNew, msg.item);
        }
    }

    private void OnItemFinishRecover(object p)
    {
        var msg = p as MPtEnergyRecoverFinish;
        // A finish for an unknown key raises no event.
        if(items.ContainsKey(msg.itemKey))
        {
            items.Remove(msg.itemKey);
            EventManager.CallEvent(EventID.EnergyRecoveringFinish, msg.itemKey);
        }
    }

    public void ClearData()
    {
        RemoveAllEventAndMsg();
    }
}
