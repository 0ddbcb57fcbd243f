/*
 * On init, highlights only the first tab and listens for FriendsTabSelected; InitSelect resets the
 * highlight the same way without registering the event again.
 */
using UnityEngine;
using UnityEngine.UI;

public class FriendsTabManager : TabManager
{
    protected override void OnInit()
    {
        tabBaseList[0].selectedImage.enabled = true;
        for (int i = 1; i < tabBaseList.Count; i++)
        {
            tabBaseList[i].selectedImage.enabled = false;
        }
        RegisterEvent(EventID.FriendsTabSelected, OnSelected);
    }

    public void InitSelect()
    {
        tabBaseList[0].selectedImage.enabled = true;
        for (int i = 1; i < tabBaseList.Count; i++)
        {
            tabBaseList[i].selectedImage.enabled = false;
        }
    }
}
