using UnityEngine;

/// <summary>
/// Base of every window opened through UIMixedManager. Init/OnInit run once after the window is
/// loaded, OnOpen on every open, OnClose when it is closed (the window is then hidden and kept).
/// </summary>
public class UIWindowBase : UIBase
{
    /// <summary>
    /// Layer of the window; UIMixedManager.s_UILayerManager looks windows up by it.
    /// </summary>
    public UIType m_UIType = UIType.Normal;

    public virtual void OnOpen(params object[] args)
    {

    }

    public virtual void OnClose()
    {

    }

    public virtual void OnHide()
    {

    }

    /// <summary>
    /// Close button handler (MButton.onClickUp).
    /// </summary>
    public void OnBtnClose(GameObject go)
    {
        UIMixedManager.CloseUIWindow(this);
    }
}
