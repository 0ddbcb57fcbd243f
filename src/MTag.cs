/// <summary>
/// Tag names set on objects in the scenes and prefabs.
/// </summary>
public class MTag
{
    public const string LocalPlayer = "LocalPlayer";
    public const string Monster = "Monster";
    public const string Bullet = "Bullet";
    public const string MonsterBullet = "MonsterBullet";
    public const string Drop = "Drop";
    public const string Gold = "Gold";
    public const string Energy = "Energy";
}
