/// <summary>
/// How a dungeon chosen in the selection windows is entered.
/// </summary>
public enum DungeonMode
{
    Single,
    Multiple,
    Rank,
    RankMultiple,
}
