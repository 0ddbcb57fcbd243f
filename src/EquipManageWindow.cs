/*
 * Window that hosts the equipment scroll view and tabs; opening it wires tab selection to switch
 * the scroll view's tab, and closing clears both and removes the events.
 */
using UnityEngine;

public class EquipManageWindow : UIWindowBase
{
    public EquipManageScrollView scrollView;
    public EquipManageTabManager tabManager;

    private void Start()
    {
    }

    public override void OnOpen(object[] objs)
    {
        EventManager.RegisterEvent(EventID.EquipManageTabSelected, OnTabSeleted);
        scrollView.Init();
        scrollView.RefreshDisplay();
        tabManager.Init();
    }

    public override void OnClose()
    {
        scrollView.Clear();
        tabManager.Clear();
        RemoveAllEventAndMsg();
    }

    private void OnTabSeleted(params object[] param)
    {
        // param[1] is the tab itself, as sent by EquipManageTab.OnSelect.
        EquipManageTab tab = param[1] as EquipManageTab;
        scrollView.SetTabType(tab.type);
    }
}
