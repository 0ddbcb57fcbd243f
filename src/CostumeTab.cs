/*
 * Overriding OnSelect, raises the CostumeTabSelected event with its button's param and itself.
 */
using UnityEngine;

public class CostumeTab : TabBase
{
    public COSTUME_PART_PREVIEW_TYPE currentPreviewType;
    protected override void OnSelect()
    {
        EventManager.CallEvent(EventID.CostumeTabSelected, mButton.param, this);
    }
}
