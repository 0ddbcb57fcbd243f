/*
 * Sends a potion id under message 50 through the caller's builder, clearing the builder first.
 * Parse reads nothing.
 */
using UnityEngine;

class MPtUsePotion : MPtBase
{
    public MPtUsePotion()
    {

    }

    public void Parse(ByteBuffer bb)
    {

    }

    //@param potionid -1 表示服务端随机use 
    public static void Send(FlatBufferBuilder builder, int potionId)
    {
        builder.SimpleClear();
        builder.PutInt(potionId);
        builder.PutInt(50);
        builder.PutInt(builder.GetBufferSize());
        builder.SimpleFinish();
        MTcpManager.instance.Send(builder.DataBuffer.Data, builder.DataBuffer.Position, builder.GetBufferSize());
    }
}
