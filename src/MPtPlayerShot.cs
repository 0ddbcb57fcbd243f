/*
 * Sends a shot direction as shorts in sixteenths, y put before x, then id 3 and a literal size 8,
 * the bytes of two shorts plus the id.
 */
using UnityEngine;

public class MPtPlayerShot : MPtBase
{
    public int key;
	public static int MessageId = 3;

	public MPtPlayerShot()
    {
    }

    public void Parse(ByteBuffer bb)
    {
        key = bb.ReadInt();
    }

    public static void Send(FlatBufferBuilder builder, Vector3 direction)
    {
        builder.SimpleClear();
        // Scaled by 16 and rounded: a y of 0.5 is sent as 8.
        builder.PutShort((short)Mathf.RoundToInt(direction.y * 16));
		builder.PutShort((short)Mathf.RoundToInt(direction.x * 16));
        builder.PutInt(3);
        builder.PutInt(8);
        builder.SimpleFinish();
        MTcpManager.instance.Send(builder.DataBuffer.Data,
            builder.DataBuffer.Position, builder.GetBufferSize());
    }
}
