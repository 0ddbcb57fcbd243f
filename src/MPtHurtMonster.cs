/// <summary>
/// Sends the key of a hurt monster followed by the hurt-monster id and the size counted before it,
/// 8 bytes for the two ints.
/// </summary>
public class MPtHurtMonster
{
    public MPtHurtMonster() { }

    public static void Send(FlatBufferBuilder builder,int monsterKey)
    {
        builder.SimpleClear();
        builder.PutInt(monsterKey);
        builder.PutInt((int)ProtoID.MSG_HURT_MONSTER);
        builder.PutInt(builder.GetBufferSize());
        builder.SimpleFinish();
        MTcpManager.instance.Send(builder.DataBuffer.Data,
            builder.DataBuffer.Position, builder.GetBufferSize());
    }
}
