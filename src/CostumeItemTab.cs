/*
 * Tab that starts unselected and, when selected, broadcasts CostumeItemSelected with its button
 * parameter and itself.
 */
using UnityEngine;

public class CostumeItemTab : TabBase
{
    protected override void OnInit()
    {
        selectedImage.enabled = false;
    }

    protected override void OnSelect()
    {
        EventManager.CallEvent(EventID.CostumeItemSelected, mButton.param, this);
    }
}
