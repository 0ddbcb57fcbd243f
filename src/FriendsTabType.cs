/// <summary>
/// There is no zero member, so default(FriendsTabType) names no tab.
/// </summary>
public enum FriendsTabType
{
    Friends = 1, //好友
    Application = 2, //申请
    Search = 3, //搜索
    RecentMatch = 4 //最近对战
}
