/// <summary>
/// Black market box. The value is the box's id in the black_market config and the box type sent
/// to and read from the server.
/// </summary>
public enum BOX_TYPE
{
    NORMAL = 1,
    GOOD = 2,
    GREAT = 3,
}
