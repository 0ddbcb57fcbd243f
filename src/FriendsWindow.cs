using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Runs the friends window. It switches between the friends, application, search and recent-match
/// panels, keeps the friend-count label current and throttles the request that reloads friend data.
/// OnOpen registers event handlers on the window and on each child view. OnClose removes all of
/// them again, so every open must be matched by a close or the handlers are registered twice.
/// </summary>
public class FriendsWindow : UIWindowBase {
    public FriendsTabManager tabManager;
    public FriendsScrollView friendsScrollView;
    public ApplicationScrollview applicationScrollView;
    public RecentMatchScrollview recentMatchScrollview;
    public FriendsSerach search;

    public Text txtFriendsCount;

    /// <summary>
    /// Minimum gap between two MPtFriendsInit requests made by reopening the window.
    /// </summary>
    public float refreshIntervalSeconds = 10f;

    FriendsTabType tabType;

    /// <summary>
    /// Zero means no request has been sent yet. OnInit sets it, so the first OnOpen always sends.
    /// </summary>
    private float startTimeSeconds;
    public override void OnInit() {
        base.OnInit();
        startTimeSeconds = 0f;
    }

    public override void OnOpen(params object[] objs) {

        RegisterEvent(EventID.FriendsNumberChanged, OnFriendsNumberChanged);
        RegisterEvent(EventID.FriendsTabSelected, OnTabSeleted);

        friendsScrollView.RegisterAllEventAndMsg();
        applicationScrollView.RegisterAllEventAndMsg();
        recentMatchScrollview.RegisterAllEventAndMsg();
        search.RegisterAllEventAndMsg();
        search.OnOpen();
        // Label format is current/max, for example "好友数量 12/50".
        txtFriendsCount.text = string.Format("好友数量 {0}/{1}", DataMgr.friendsData.FriendsNumber, DataMgr.friendsData.friendsMaxNumber);
        tabManager.InitSelect();
        // The handler reads the tab from the second argument, the same shape as the
        // FriendsTabSelected event, so the direct call passes null first.
        OnTabSeleted( null, new FriendsTab{ tabType = FriendsTabType.Friends});

        // Example with an interval of 10: at 25 s after a request sent at 12 s, 13 s have passed,
        // so another request is sent. At 18 s it is skipped.
        var passTimeSeconds = Time.realtimeSinceStartup - startTimeSeconds;
        if(passTimeSeconds >= refreshIntervalSeconds || Mathf.Approximately(startTimeSeconds, 0f)) {
            startTimeSeconds = Time.time;
            MPtFriendsInit.Send();
        }
    }

    public override void OnClose() {

        friendsScrollView.RemoveAllEventAndMsg();
        applicationScrollView.RemoveAllEventAndMsg();
        recentMatchScrollview.RemoveAllEventAndMsg();
        search.RemoveAllEventAndMsg();
        RemoveAllEventAndMsg();
    }

    /// <summary>
    /// Hides all four panels first and then shows only the one that matches the tab type. An
    /// unknown type leaves every panel hidden.
    /// </summary>
    void OnTabSeleted(params object[] param) {
        FriendsTab tab = param[1] as FriendsTab;
        tabType = tab.tabType;

        friendsScrollView.gameObject.SetActive(false);
        applicationScrollView.gameObject.SetActive(false);
        recentMatchScrollview.gameObject.SetActive(false);
        search.gameObject.SetActive(false);
        switch (tabType) {
            case FriendsTabType.Friends:
                friendsScrollView.gameObject.SetActive(true);
                break;
            case FriendsTabType.Application:
                applicationScrollView.gameObject.SetActive(true);
                break;
            case FriendsTabType.Search:
                search.gameObject.SetActive(true);
                break;
            case FriendsTabType.RecentMatch:
                recentMatchScrollview.gameObject.SetActive(true);
                break;
            default:
                break;
        }

    }

    void OnFriendsNumberChanged(params object[] param) {
        // param[0] must be a boxed int holding the new friend count; the maximum still comes from
        // DataMgr.
        int FriendsNumber = (int)param[0];
        txtFriendsCount.text = string.Format("好友数量 {0}/{1}", FriendsNumber, DataMgr.friendsData.friendsMaxNumber);
    }
}
