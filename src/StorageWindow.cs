/*
 * On each open, subscribes to tab selection, initialises and fills the scroll view, and resets the
 * tabs. Closing removes every event and message registration and clears both.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// the storage window
/// </summary>
public class StorageWindow : UIWindowBase {
    public MButton btnClose;
    public StorageScrollView scrollView;
    public StorageTabManager tabManager;

    private void Start() {
        btnClose.onClickUp += OnCloseClick;
    }

    public override void OnOpen(params object[] objs) {
        EventManager.RegisterEvent(EventID.StorageTabSelected, OnTabSeleted);

        scrollView.Init();
        scrollView.RefreshDisplay();
        tabManager.Init();
    }

    public override void OnClose() {
        RemoveAllEventAndMsg();
        scrollView.Clear();
        tabManager.Clear();
    }

    void OnCloseClick(GameObject go) {
        UIMixedManager.CloseUIWindow(this);
    }

    /// <summary>
    /// param[1] must be the StorageTab itself, matching the argument order of StorageTab.OnSelect;
    /// its type becomes the scroll view filter.
    /// </summary>
    private void OnTabSeleted(params object[] param)
    {
        StorageTab st = param[1] as StorageTab;

        scrollView.SetItemType(st.type);
    }
}
