/// <summary>
/// Dungeon type sent with a friend match request. The invited friend gets it back in
/// MPtMatchFriendAsk.dungeonType and compares it with DungeonType.Mul / DungeonType.RankMul.
/// </summary>
public enum EDungeonType
{
    NotRank = 2,
    Rank = 4,
}
