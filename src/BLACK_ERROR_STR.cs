/// <summary>
/// Message shown in the black market window's error text.
/// </summary>
public enum BLACK_ERROR_STR
{
    INIT,
    COIN_NOT_ENOUGH,
    DIAMOND_NOT_ENOUGH,
    BAG_NOT_ENOUGH,
}
