/// <summary>
/// Holds the byte length, four, of a FlatBuffers file identifier.
/// </summary>
public static class FlatBufferConstants
{
    public const int FileIdentifierLength = 4;
}
