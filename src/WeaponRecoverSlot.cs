/*
 * Represents one clickable slot where a weapon's energy recovers. Assigning data either empties
 * the slot when itemKey is 0, or shows the item's sprite, starts the repair animation and shows
 * the remaining time. SetTime shows endTime minus the given time as hh:mm:ss and marks the slot
 * finished at zero. A click on an empty slot opens the recover window. A click on a finished slot
 * with bag space sends a finish request. Both click paths first report this slot as the locked
 * slot.
 */
using System;
using PathologicalGames;
using UnityEngine;

/// <summary>
/// 武器能量恢复的部件，点击触发
/// </summary>
public class WeaponRecoverSlot : BuildingButton
{
    public int index;
    public SpriteRenderer weaponRender;
    public Animator animatorDock;
    public int textSortingOrder;
    public bool isFinished;

    TextMesh textMesh;
    MeshRenderer textMeshRender;

    MPsEnergyRecoverItem _data;
    public MPsEnergyRecoverItem data
    {
        get
        {
            return _data;
        }
        set
        {
            _data = value;
            // An itemKey of 0 means the slot is empty; the early return keeps the item lookup from
            // running.
            if (_data.itemKey == 0)
            {
                weaponRender.sprite = null;
                animatorDock.SetTrigger("idle");
                textMesh.text = string.Empty;
                return;
            }
            var itemInfo = DataMgr.itemData.items[value.itemKey];
            weaponRender.sprite = ResourceManager.LoadPngFromBundle("equipment", itemInfo.itemId) as Sprite;
            animatorDock.ResetTrigger("idle");
            animatorDock.SetTrigger("repair");
            isFinished = false;
            SetTime(_data.beginTime);
        }
    }
    void Awake()
    {
        // This replaces any animatorDock assigned in the Inspector with the Animator on this
        // object.
        animatorDock = GetComponent<Animator>();
        textMeshRender = GetComponentInChildren<MeshRenderer>();
        textMeshRender.sortingLayerName = "Building";
        textMeshRender.sortingOrder = textSortingOrder;
        textMesh = GetComponentInChildren<TextMesh>();
        // This must come after the TextMesh lookup, because the setter writes to textMesh.
        data = default(MPsEnergyRecoverItem);
    }

    protected override void OnClick()
    {
        if (data.itemKey == 0)
        {
            EventManager.CallEvent(EventID.EnergyRecoveringLockedSlot, this);
            UIMixedManager.OpenUIWindow<WeaponEnergyRecoverWindow>();
        }
        else if (isFinished)
        {
            // Clicking a finished slot while the bag is full does nothing.
            if (DataMgr.bagData.HasEmptyLocation())
            {
                EventManager.CallEvent(EventID.EnergyRecoveringLockedSlot, this);
                MPtEnergyRecoverFinish.Send(MProtocolManager.SendByteBuffer, data.itemKey);
            }
        }
    }

    public void SetTime(uint time)
    {
        var endTime = data.endTime;
        // For example, endTime 1000 and time 875 give 125 seconds, shown as "00:02:05". A time
        // past endTime is clamped to 0, which marks the slot finished.
        var remainTime = (int)(endTime - time);
        remainTime = Mathf.Max(remainTime, 0);
        TimeSpan ts = TimeSpan.FromSeconds(remainTime);
        textMesh.text = string.Format("{0:D2}:{1:D2}:{2:D2}", ts.Hours, ts.Minutes, ts.Seconds);
        if (remainTime == 0)
        {
            isFinished = true;
            animatorDock.SetTrigger("idle");
        }
    }
}
