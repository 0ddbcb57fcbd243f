/// <summary>
/// Three distinct integer codes, 0 through 2, classify monsters by category.
/// </summary>
public class MonsterType
{
    public const int Normal = 0;
    public const int Elite = 1;
    public const int Boss = 2;
}
