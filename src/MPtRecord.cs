/*
 * Send writes only MessageId 35 and a 4-byte size, the id's bytes; Parse reads a list of MPsRecord
 * entries into listRecord, replacing any earlier list.
 */
using System.Collections.Generic;

public class MPtRecord : MPtBase
{
    public const int MessageId = 35;
    public List<MPsRecord> listRecord;

    public MPtRecord()
    {
    }

    public void Parse(ByteBuffer bb)
    {
        listRecord = bb.ReadList<MPsRecord>();
    }

    public static void Send(FlatBufferBuilder builder)
    {
        builder.SimpleClear();
        builder.PutInt(MessageId);
        builder.PutInt(builder.GetBufferSize());
        builder.SimpleFinish();
        MTcpManager.instance.Send(builder.DataBuffer.Data,
            builder.DataBuffer.Position, builder.GetBufferSize());
    }
}
