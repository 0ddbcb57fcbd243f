/*
 * Highlights only the first tab on Init, then routes StorageTabSelected events to the inherited
 * OnSelected handler.
 */
using UnityEngine;
using UnityEngine.UI;

public class StorageTabManager : TabManager
{
    public override void Init()
    {
        tabBaseList[0].selectedImage.enabled = true;
        for (int i = 1; i < tabBaseList.Count; i++)
        {
            tabBaseList[i].selectedImage.enabled = false;
        }
        EventManager.RegisterEvent(EventID.StorageTabSelected, OnSelected);
    }
}
