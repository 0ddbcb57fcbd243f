using UnityEngine;

public class WeaponWindow : UIWindowBase
{
	public MButton btnClose;

	private void Start()
	{
		btnClose.onClickUp += OnCloseClick;
	}

	private void OnCloseClick(GameObject go)
	{
        UIMixedManager.CloseUIWindow(this);
        // CloseWindow also closes WeaponEnhanceWindow and restores player movement.
        EventManager.CallEvent(EventID.CloseWindow);
	}
}
