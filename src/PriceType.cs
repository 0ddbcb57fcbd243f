/// <summary>
/// Keys of the cost dictionary from ItemHelper.GetCost: the currency codes of gold and of the
/// second cost (stone or skill page), see CurrencyType.
/// </summary>
public enum PriceType
{
    PRICE_COIN = 1,
    PRICE_BOOK = 2,
}
