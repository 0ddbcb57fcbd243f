/*
 * Save-slot list that fills slot i with record ID i + 1 on each open and destroys itself when any
 * slot's create button is pressed.
 */
using UnityEngine;
using UnityEngine.UI;

[XLua.LuaCallCSharp]
public class RecordWindow : UIWindowBase
{
    public RecordItemUI[] arrItems = new RecordItemUI[6];

    public override void OnOpen(params object[] args)
    {
        for (int i = 0; i < arrItems.Length; i++)
        {
            arrItems[i].create.onClick.AddListener(OnCreate);
            arrItems[i].SetData(i + 1);
        }
    }

    void OnCreate()
    {
        UIMixedManager.DestroyUI(this);
    }
}
