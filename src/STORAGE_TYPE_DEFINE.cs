/// <summary>
/// BagData.GetItemLocation returns 0 when the item is neither in the bag nor equipped.
/// </summary>
public class STORAGE_TYPE_DEFINE
{
    public const int NONE = 0;
}
