/*
 * On Init, highlights only the first tab and routes EquipManageTabSelected events to the base
 * OnSelected handler.
 */
using UnityEngine;
using UnityEngine.UI;

public class EquipManageTabManager : TabManager
{
    public override void Init()
    {
        // Requires at least one tab in tabBaseList.
        tabBaseList[0].selectedImage.enabled = true;
        for (int i = 1; i < tabBaseList.Count; i++)
        {
            tabBaseList[i].selectedImage.enabled = false;
        }
        EventManager.RegisterEvent(EventID.EquipManageTabSelected, OnSelected);
    }
}
