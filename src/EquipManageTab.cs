/*
 * A tab that, when selected, raises EquipManageTabSelected with its button param and itself, so
 * listeners can read its type.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class EquipManageTab : TabBase
{
    public EquipManageTabType type;

    protected override void OnSelect()
    {
        EventManager.CallEvent(EventID.EquipManageTabSelected, mButton.param, this);
    }
}
