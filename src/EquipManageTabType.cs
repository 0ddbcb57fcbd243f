/// <summary>
/// Tabs of EquipManageWindow.
/// </summary>
public enum EquipManageTabType
{
    Enhance,
    Sell,
}
