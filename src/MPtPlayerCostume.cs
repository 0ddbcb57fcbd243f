/*
 * Parses a ushort key and an int list of costume ids. Send writes the whole id list through
 * PutList, which calls the lambda once per id to put it as an int, and then adds the protocol id
 * and the length.
 */
using System.Collections.Generic;

public class MPtPlayerCostume : MPtBase
{
    public ushort key;
    public List<int> idList;
    public void Parse(ByteBuffer bb)
    {
        key = bb.ReadUshort();
        idList = bb.ReadList(
        () =>
        {
            return bb.ReadInt();
        }
        );
    }

    public static void Send(FlatBufferBuilder builder, List<int> idList)
    {
        builder.SimpleClear();
        builder.PutList(idList,
        (int id) =>
        {
            builder.PutInt(id);
        }
        );
        builder.PutInt((int)ProtoID.MSG_CURRENT_COSTUME_UPDATE);
        builder.PutInt(builder.GetBufferSize());
        builder.SimpleFinish();

        MTcpManager.instance.Send(builder.DataBuffer.Data, builder.DataBuffer.Position, builder.GetBufferSize());
    }
}
