/// <summary>
/// What a lobby building opens when tapped (BuildingButton).
/// </summary>
public enum BuildingType
{
    Forging,
    Storage,
    Costume,
    BlackMarket,
    NpcTask1,
    NpcTask2,
    NpcTask3,
    NpcTaskSpecial,
    MailBox,
    Ranking,
}
