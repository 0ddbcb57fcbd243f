/// <summary>
/// Star rank of a weapon or skill. Stars run 0 to 4: the level cap is (star + 2) * 5 and the
/// upgrade cost rows are laid out five per quality.
/// </summary>
public enum Star
{
    EMPTY = 0,
    STAR_MAX = 4,
}
