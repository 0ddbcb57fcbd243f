/// <summary>
/// BagData.GetItemLocation returns 0 when the item is not in the bag or equipped.
/// </summary>
public class BagHelper
{
    public const int BAG_LOCATION_NONE = 0;
}
