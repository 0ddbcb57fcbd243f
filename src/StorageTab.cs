/*
 * Raises StorageTabSelected with its button parameter and itself when selected.
 */
using UnityEngine;
using UnityEngine.UI;

public class StorageTab : TabBase
{
    public StorageTabType type;

    protected override void OnSelect()
    {
        EventManager.CallEvent(EventID.StorageTabSelected, mButton.param, this);
    }
}
