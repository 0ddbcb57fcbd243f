/*
 * Friends tab that raises FriendsTabSelected with its button param and itself when selected.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class FriendsTab : TabBase
{
    public FriendsTabType tabType;

    protected override void OnSelect()
    {
        EventManager.CallEvent(EventID.FriendsTabSelected, mButton.param, this);
    }
}
