/*
 * Clicking sends its chat message id through BarrageWindow, then closes that window.
 */
using UnityEngine;

public class ChatItem : ClickItem
{
    public int chatMsgId;

    protected override void OnClick()
    {
        base.OnClick();
        BarrageWindow.instance.SendBarrage(chatMsgId);
        UIMixedManager.CloseUIWindow<BarrageWindow>(true);
    }

}
