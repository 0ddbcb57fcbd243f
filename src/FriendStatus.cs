/// <summary>
/// Lists a friend's presence states, with None as the zero default.
/// </summary>
public enum FriendStatus
{
    None = 0,
    Offline = 1,
    Online = 2,
    MatchBattle = 3
}
