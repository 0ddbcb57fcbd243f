/*
 * Tab button for the smith window that carries its page type.
 */
using UnityEngine;
using UnityEngine.UI;

public class SmithTab:TabBase
{
	public SmithTabType type;
		
	protected override void OnSelect()
	{
		// Passes the button's param and this tab, and the window reads the tab back from the
		// second argument.
		EventManager.CallEvent(EventID.SmithTabSelected, mButton.param, this);
	}
}
