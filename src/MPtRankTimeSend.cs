/*
 * Reports a cleared race level and its time under message 342. Time is put before level because
 * the builder fills from the back, so level precedes time on the wire.
 */
using UnityEngine;

public class MPtRankTimeSend {

	public MPtRankTimeSend () {
	}

    public static void Send(int level, float time)
    {
        FlatBufferBuilder builder = MProtocolManager.SendByteBuffer;
        builder.SimpleClear();
        builder.PutFloat(time);
        builder.PutInt(level);
        builder.PutInt(342);
        builder.PutInt(builder.GetBufferSize());
        builder.SimpleFinish();
        MTcpManager.instance.Send(builder.DataBuffer.Data, builder.DataBuffer.Position, builder.GetBufferSize());
    }

}
