/// <summary>
/// Asset bundle names passed to ResourceManager.
/// </summary>
public class ResourceBundle
{
    public const string EQUIPMENT = "equipment";
}
