/*
 * Preview slot for one costume part, with reset and clear buttons. Reset shows the slot's starting
 * id again and clear hides the slot. Each raises an event carrying the preview type of the slot's
 * CostumeTab.
 */
using UnityEngine;

public class CostumePartPreivew : CostumeIconBase
{
    public MButton btnReset;
    public MButton btnClear;
    public int resetID;

    protected override void OnInit()
    {
        base.OnInit();
        btnReset.onClickUp += OnResetClick;
        btnClear.onClickUp += OnClearClick;
    }

    public void Reset()
    {
        SetIconData(resetID);
    }

    public void OnResetClick(GameObject go)
    {
        // With no starting id there is nothing to restore, so reset behaves as clear.
        if(resetID == 0)
        {
            OnClearClick(go);
            return;
        }

        gameObject.SetActive(true);
        SetIconData(resetID);
        EventManager.CallEvent(EventID.CostumePartReset, resetID, (tab as CostumeTab).currentPreviewType);
    }

    void OnClearClick(GameObject go)
    {
        // A slot with cfgID 0 is already empty, so no event is raised.
        if(info.cfgID == 0)
        {
            return;
        }

        gameObject.SetActive(false);
        EventManager.CallEvent(EventID.CostumePartClear, (tab as CostumeTab).currentPreviewType);
    }
}
