/*
 * On init, marks every tab whose button parameter is 0 as selected and subscribes the base
 * OnSelected handler to CostumeTabSelected.
 */
using System.Collections.Generic;
using UnityEngine;

public class CostumeTabManager : TabManager
{
    protected override void OnInit()
    {
        List<TabBase> _tabs = tabBaseList.FindAll(tab => tab.mButton.param == 0);
        _tabs.ForEach(item => item.selectedImage.enabled = true);
        EventManager.RegisterEvent(EventID.CostumeTabSelected, OnSelected);
    }
}
