/// <summary>
/// Result of a friend search shown by ConfirmSearch.
/// </summary>
public enum ConfirmSearchState
{
    NewName,
    FriendName,
    Self,
    NotFound,
}
