/// <summary>
/// 角色瞬移请求
/// </summary>
class MPtTransport : MPtBase
{
    public float x;
    public float y;
    public MPtTransport()
    {

    }

    /// <summary>
    /// Reads the x and y position as two floats.
    /// </summary>
    public void Parse(ByteBuffer bb)
    {
        x = bb.ReadFloat();
        y = bb.ReadFloat();
    }

    /// <summary>
    /// 发送
    /// 
    /// @参数 playerKey
    /// </summary>
    public static void Send(FlatBufferBuilder builder, int playerKey)
    {
        // Only the key is put here. Message id 55 and the builder go to the TCP manager's other
        // Send overload.
        builder.PutInt(playerKey);
        MTcpManager.instance.Send((ushort)55, builder);
    }
}
