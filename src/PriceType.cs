/// <summary>
/// Keys of the cost dictionary from ItemHelper.GetCost, as SmithCostView reads them: 1 the gold
/// cost, 2 the second cost (stone for a weapon, skill pages for a skill).
/// </summary>
public enum PriceType
{
    PRICE_COIN = 1,
    PRICE_BOOK = 2,
}
