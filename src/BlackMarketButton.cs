/*
 * Opens the black market window when this button reports a click release; the handler is attached
 * once in Start.
 */
using UnityEngine;

public class BlackMarketButton : MButton {
    public int DummyIndex = 1;

    void Start()
    {
        base.onClickUp += new OnClickUp( Execute );
    }

    private void Execute( GameObject go )
    {
        UIMixedManager.OpenUIWindow<BlackMarketWindow>();
    }
}
