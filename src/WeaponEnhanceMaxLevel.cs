/// <summary>
/// Highest weapon level: the cap (star + 2) * 5 at Star.STAR_MAX.
/// </summary>
public enum WeaponEnhanceMaxLevel
{
    LEVEL = 30,
}
