/// <summary>
/// Sorts friend entries into friends, applications, search results and recent matches.
/// </summary>
public enum FriendType
{
    None=0,
    Friend=1,
    Application=2,
    Search=3,
    RecentMatch=4
}
