/*
 * A window whose only behaviour is closing itself when its close button is released.
 */
using UnityEngine;

public class ObStorageWindow : UIWindowBase
{
    public MButton btnClose;
    private void Start()
    {
        btnClose.onClickUp += OnCloseClick;
    }

    void OnCloseClick(GameObject go)
    {
        UIMixedManager.CloseUIWindow(this);
    }
}
