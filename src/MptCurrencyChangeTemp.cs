/*
 * Parses gold, power and diamond as three ints, in that order. Send has no payload, so its length
 * covers only the protocol id.
 */
using UnityEngine;

public class MptCurrencyChangeTemp : MPtBase
{
    public int gold;
    public int power;
    public int diamond;
    public void Parse(ByteBuffer bb)
    {
        gold = bb.ReadInt();
        power = bb.ReadInt();
        diamond = bb.ReadInt();
    }

    public static void Send()
    {
        var builder = MProtocolManager.SendByteBuffer;
        builder.SimpleClear();

        builder.PutInt((int)ProtoID.MSG_CURRENCY_CHANGE_TEMP);
        builder.PutInt(builder.GetBufferSize());
        builder.SimpleFinish();

        MTcpManager.instance.Send(builder.DataBuffer.Data, builder.DataBuffer.Position, builder.GetBufferSize());
    }
}
